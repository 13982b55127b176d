/*
 * Moves the player between the home screen, the shop and several other scenes. OnClick plays the
 * confirm sound when a sound manager exists, then requests the Ver2 home scene. The static shop
 * entry points store the scene to come back to in backScene, clear interseptListScene and request
 * the shop. Later, BackSceneToVer3 reads backScene to choose a scene name, loads that scene when
 * the connection canvas runs its callback, and resets backScene to NONE. backScene therefore has
 * to be set before leaving for the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeSceneTitleButton_V3 : MonoBehaviour {

	[SerializeField]
	private HomeSceneManager_V3 homeSceneManager;
	[SerializeField]
	private GameObject			commonPopup;

	[SerializeField]
	private Transform			commonPopupPanel;

	/// <summary>
	/// ショップから帰ってきた画面を指定する
	/// </summary>
	public enum GoBackToScene
	{
		NONE = 0,
		DEVELOP,
		JUNK,
		QUEST_START,
		LIST_MS,
		LIST_CHARA,
		LIST_SHIP,
		LIST_OP,
		LIST_ITEM,
	}

	public static GoBackToScene backScene	= GoBackToScene.NONE;

	public static GoBackToScene interseptListScene	= GoBackToScene.NONE;

	public void OnClick()
	{
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
		{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}

		IResSceneManager.RequestSceneVer2Home();
	}

	private static void GoVer2Shop()
	{
		interseptListScene = GoBackToScene.NONE;
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
		{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}

		IResSceneManager.RequestSceneShop();
	}

	/// <summary>
	/// jshopへ遷移する
	/// </summary>
	public static void OnClickGotoVer2ShopDevelop()
	{
		backScene = GoBackToScene.DEVELOP;
		GoVer2Shop();
	}

	/// <summary>
	/// jshopへ遷移する
	/// </summary>
	public static void OnClickGotoVer2ShopJunk()
	{
		backScene = GoBackToScene.JUNK;
		GoVer2Shop();
	}

	/// <summary>
	/// jshopへ遷移する
	/// </summary>
	public static void OnClickGotoVer2ShopQuest()
	{
		backScene = GoBackToScene.QUEST_START;
		GoVer2Shop();
	}

	/// <summary>
	/// ver3シーンへ戻る
	/// </summary>
	public static void BackSceneToVer3()
	{
		string sceneName = string.Empty;
		switch(backScene)
		{
		case GoBackToScene.NONE:
			sceneName = "HomeScene_V3";
			break;
		case GoBackToScene.JUNK:
			sceneName = "JunkScene_V3";
			break;
		case GoBackToScene.DEVELOP:
			sceneName = "DevelopmentScene_V3";
			break;
		case GoBackToScene.QUEST_START:
			sceneName = "QuestInformationScene_V3";
			break;
		}

		// Values with no case, such as the LIST_ ones, leave the name empty, so they also go back
		// to HomeScene_V3.
		if (string.IsNullOrEmpty(sceneName))
		{
			sceneName = "HomeScene_V3";
		}

		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(()=>
		{
			Application.LoadLevel(sceneName);	
		});

		// The callback uses the sceneName already chosen above, so clearing backScene here does
		// not change where it goes.
		backScene = GoBackToScene.NONE;
	}
}
