using System.Collections.Generic;

/// <summary>
/// BGM・SE・ボイスの再生管理。音の出力装置は持たず、再生中の音を名前で管理するだけ。
/// 音はサウンドパック（init/addCpkで渡すパス）から読む。
/// </summary>
public class IRes_SoundManager
{
	/// <summary>
	/// 出力するスピーカー
	/// </summary>
	public enum SPEAKER
	{
		BOTH,
		LEFT,
		RIGHT,
	}

	bool m_enable = false;
	List<string> m_cpkList = new List<string>();
	string m_bgm = string.Empty;
	string m_voice = string.Empty;
	//再生中のSE（番号→パス）
	Dictionary<int, string> m_seList = new Dictionary<int, string>();
	int m_seNumber = 0;

	float m_bgmVolume = 1f;
	float m_seVolume = 1f;
	float m_voiceVolume = 1f;

	public float BgmVolume {
		get { return m_bgmVolume; }
		set { m_bgmVolume = IRes.Math.Common.CLAMP(1f, 0f, value); }
	}
	public float SeVolume {
		get { return m_seVolume; }
		set { m_seVolume = IRes.Math.Common.CLAMP(1f, 0f, value); }
	}
	public float VoiceVolume {
		get { return m_voiceVolume; }
		set { m_voiceVolume = IRes.Math.Common.CLAMP(1f, 0f, value); }
	}

	/// <summary>
	/// サウンドパックを読み込んで再生できる状態にする
	/// </summary>
	public void init(bool enable, string[] cpkList) {
		m_enable = enable;
		m_cpkList.Clear();
		addCpk(cpkList);
	}

	public void addCpk(string[] cpkList) {
		if (cpkList != null) {
			m_cpkList.AddRange(cpkList);
		}
	}

	public void exit() {
		stopBGM();
		stopSeAll();
		m_voice = string.Empty;
		m_cpkList.Clear();
		m_enable = false;
	}

	/// <summary>
	/// SEを再生し、止めるときに使う番号を返す
	/// </summary>
	public int playSe(string path, int loop = 0) {
		if (!m_enable || path == null) {
			return -1;
		}
		m_seNumber++;
		m_seList[m_seNumber] = path;
		return m_seNumber;
	}

	public int playSe(string path, SPEAKER speaker) {
		return playSe(path, 0);
	}

	public void stopSe(int number) {
		m_seList.Remove(number);
	}

	public void stopSeAll() {
		m_seList.Clear();
	}

	public void playBGM(string path) {
		if (!m_enable || path == null) {
			return;
		}
		m_bgm = path;
	}

	public void stopBGM() {
		m_bgm = string.Empty;
	}

	public void playVoice(string path, int loop) {
		if (!m_enable || path == null) {
			return;
		}
		m_voice = path;
	}
}
