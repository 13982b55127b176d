using UnityEngine;

/// <summary>
/// V3のサウンド管理。SEとBGMは番号で指定する(SEの番号は SoundCall_V3.CallSE と同じ)。
/// 音を鳴らす装置は無いので、今鳴らしているBGMと最後に鳴らしたSEを覚えておくだけ。
/// </summary>
public class SoundManager_V3 : SingletonMonoBehaviour<SoundManager_V3>
{
	// BGM
	public int Menu_1 = 1;

	// SE
	public int System_SE = 1;
	public int System_Message_On_SE = 2;
	public int System_Message_Off_SE = 3;
	public int Confirm_SE = 4;
	public int Get_Item_SE = 6;

	/// <summary>
	/// 再生中のBGM(0 は停止中)
	/// </summary>
	public int CurrentBGM { get; private set; }

	/// <summary>
	/// 最後に再生したSE
	/// </summary>
	public int LastSE { get; private set; }

	void Awake()
	{
		// シーンをまたいで鳴らし続ける
		if (Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	public void PlaySE(int se)
	{
		LastSE = se;
	}

	/// <summary>
	/// 同じBGMが鳴っているときは頭から鳴らし直さない
	/// </summary>
	public void PlayBGM(int bgm)
	{
		if (CurrentBGM == bgm)
		{
			return;
		}
		CurrentBGM = bgm;
	}

	public void StopBGM()
	{
		CurrentBGM = 0;
	}
}
