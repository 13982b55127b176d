using UnityEngine;

/// <summary>
/// V3のサウンド管理。SEとBGMは番号で指定する(SEの番号は SoundCall_V3.CallSE と同じ)。
/// 音はV2と同じ IResSceneManager.m_soundManager で鳴らすので、オプションの音量とミュートがそのまま効く。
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
		// If the V2 sound manager does not exist yet, the call does nothing and raises no error.
		if (IResSceneManager.m_soundManager != null)
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(se), 0);
		}
	}

	public void PlayBGM(int bgm)
	{
		if (IResSceneManager.m_soundManager != null)
		{
			IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(bgm));
		}
	}

	public void StopBGM()
	{
		if (IResSceneManager.m_soundManager != null)
		{
			IResSceneManager.m_soundManager.stopBGM();
		}
	}
}
