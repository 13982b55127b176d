using UnityEngine;

/// <summary>
/// BGM・SE・ボイスの再生管理。音はエンジンのAudioSourceで鳴らす（BGM1つ、ボイス1つ、SEは同時にSE_CHANNEL個まで）。
/// SEの再生は止めるときに使う番号を返す。音量が0のSEとボイスは鳴らさない。
/// </summary>
public class IRes_SoundManager
{
	/// <summary>
	/// 出力するスピーカー
	/// </summary>
	public enum SPEAKER
	{
		BOTH,
	}

	/// <summary>
	/// 同時に鳴らせるSEの数（すべて鳴っているときは一番古いSEを止めて鳴らす）
	/// </summary>
	const int SE_CHANNEL = 8;

	bool m_enable = true;
	int m_seNumber = 0;
	AudioSource m_bgm;
	string m_bgmPath;
	AudioSource m_voice;
	AudioSource[] m_se = new AudioSource[SE_CHANNEL];
	// 各SEチャンネルで鳴っているSEの番号
	int[] m_seNumbers = new int[SE_CHANNEL];
	float m_bgmVolume = 1f;
	float m_seVolume = 1f;
	float m_voiceVolume = 1f;

	public IRes_SoundManager() {
		GameObject obj = new GameObject("IRes_SoundManager");
		Object.DontDestroyOnLoad(obj);
		m_bgm = obj.AddComponent<AudioSource>();
		m_bgm.loop = true;
		m_voice = obj.AddComponent<AudioSource>();
		for (int i = 0; i < SE_CHANNEL; i++) {
			m_se[i] = obj.AddComponent<AudioSource>();
		}
	}

	/// <summary>
	/// 鳴っているBGMにもすぐ反映する
	/// </summary>
	public float BgmVolume {
		get { return m_bgmVolume; }
		set { m_bgmVolume = value; m_bgm.volume = value; }
	}

	public float SeVolume {
		get { return m_seVolume; }
		set {
			m_seVolume = value;
			foreach (AudioSource se in m_se) {
				se.volume = value;
			}
		}
	}

	public float VoiceVolume {
		get { return m_voiceVolume; }
		set { m_voiceVolume = value; m_voice.volume = value; }
	}

	/// <summary>
	/// 鳴らせる状態にする（サウンドパック（cpkList）は読まず、音はパスで読む）
	/// </summary>
	public void init(bool enable, string[] cpkList) {
		m_enable = enable;
	}

	public void addCpk(string[] cpkList) {
	}

	/// <summary>
	/// すべての音を止め、次のinitまで鳴らさない
	/// </summary>
	public void exit() {
		stopBGM();
		stopSeAll();
		m_voice.Stop();
		m_enable = false;
	}

	/// <summary>
	/// SEを再生し、止めるときに使う番号を返す（再生できないときは-1）。loopが0でなければ止めるまで繰り返す
	/// </summary>
	public int playSe(string path, int loop = 0) {
		if (!m_enable || path == null || m_seVolume <= 0f) {
			return -1;
		}
		int channel = 0;
		for (int i = 0; i < SE_CHANNEL; i++) {
			if (!m_se[i].isPlaying) {
				channel = i;
				break;
			}
			if (m_seNumbers[i] < m_seNumbers[channel]) {
				channel = i;
			}
		}
		m_seNumber++;
		m_seNumbers[channel] = m_seNumber;
		play(m_se[channel], path, loop != 0, m_seVolume);
		return m_seNumber;
	}

	public int playSe(string path, SPEAKER speaker) {
		return playSe(path, 0);
	}

	/// <summary>
	/// playSeが返した番号のSEを止める（鳴り終わったものは何もしない）
	/// </summary>
	public void stopSe(int number) {
		for (int i = 0; i < SE_CHANNEL; i++) {
			if (m_seNumbers[i] == number) {
				m_se[i].Stop();
			}
		}
	}

	public void stopSeAll() {
		foreach (AudioSource se in m_se) {
			se.Stop();
		}
	}

	/// <summary>
	/// BGMを切り替える（同じBGMが鳴っていればそのまま）。音量0でも鳴らしておき、音量を戻すと聞こえる
	/// </summary>
	public void playBGM(string path) {
		if (!m_enable || path == null) {
			return;
		}
		if (m_bgm.isPlaying && m_bgmPath == path) {
			return;
		}
		m_bgmPath = path;
		play(m_bgm, path, true, m_bgmVolume);
	}

	public void stopBGM() {
		m_bgm.Stop();
	}

	/// <summary>
	/// ボイスを鳴らす（鳴っているボイスは止まる）
	/// </summary>
	public void playVoice(string path, int loop) {
		if (!m_enable || path == null || m_voiceVolume <= 0f) {
			return;
		}
		play(m_voice, path, loop != 0, m_voiceVolume);
	}

	void play(AudioSource source, string path, bool loop, float volume) {
		source.Stop();
		source.clip = Resources.Load<AudioClip>(path);
		source.loop = loop;
		source.volume = volume;
		source.Play();
	}
}
