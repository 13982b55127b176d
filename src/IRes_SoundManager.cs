/// <summary>
/// BGM・SE・ボイスの再生管理。音の出力装置は作り直していないので、鳴らす処理は何もしない。
/// SEの再生は止めるときに使う番号を返す。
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

	bool m_enable = false;
	int m_seNumber = 0;

	public float BgmVolume { get; set; }
	public float SeVolume { get; set; }
	public float VoiceVolume { get; set; }

	/// <summary>
	/// サウンドパック（cpkList）を読み込んで再生できる状態にする
	/// </summary>
	public void init(bool enable, string[] cpkList) {
		m_enable = enable;
	}

	public void addCpk(string[] cpkList) {
	}

	public void exit() {
		m_enable = false;
	}

	/// <summary>
	/// SEを再生し、止めるときに使う番号を返す（再生できないときは-1）
	/// </summary>
	public int playSe(string path, int loop = 0) {
		if (!m_enable || path == null) {
			return -1;
		}
		m_seNumber++;
		return m_seNumber;
	}

	public int playSe(string path, SPEAKER speaker) {
		return playSe(path, 0);
	}

	public void stopSe(int number) {
	}

	public void stopSeAll() {
	}

	public void playBGM(string path) {
	}

	public void stopBGM() {
	}

	public void playVoice(string path, int loop) {
	}
}
