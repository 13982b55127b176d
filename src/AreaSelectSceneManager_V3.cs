/*
 * Runs the area select scene. Start sets the information text, plays the menu BGM, queues four
 * network requests and starts the connection. Update waits until the request list is empty, then
 * initializes the scroll view and header once and shows the tutorial mask if a tutorial instance
 * exists. MoveSceneTo loads a scene by name inside the connection canvas callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AreaSelectSceneManager_V3 : MonoBehaviour {

#pragma warning disable

	[SerializeField]
	private SceneMoveManager_V3 sceneMoveManager;

	[SerializeField]
	private ScenarioHeaderPanel_V3 scenarioHeaderPanel;

	[SerializeField]
	private AreaSelectScrollView_V3 areaSelectScorllView;

	[SerializeField]
	private InformationPanel_V3 informationPanel;

	[SerializeField]
	private Sprite[] titleSp;


#pragma warning restore

	[SerializeField]
	private bool Test = false;

	private bool setData = false;

	private void Start()
	{
		informationPanel.SetText (informationPanel.AreaSelectScene_Text);

		SingletonMonoBehaviour<SoundManager_V3> .Instance.PlayBGM (SingletonMonoBehaviour<SoundManager_V3>.Instance.Menu_1);

		// All four requests share the IS_DUMMY_CONNECT_QUEST flag. They are all queued before
		// StartConnet runs.
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createBaseTopLoadUserInfoThread (NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.CreateLoadAllScenerioStateThread (NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetGpThread (NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add (SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllScenarioInfoMasterThread (NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet ();

		// This runs before Update, which reads TutorialProcessController_V3.INSTANCE after loading
		// finishes.
		TutorialProcessController_V3.FindObjectInHierarchy ();


	}

	private void Update()
	{
		// An empty networkThreadObjectList is taken to mean loading is done. It is checked every
		// frame until then.
		if(SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0)
		{
			if(!setData)
			{
				areaSelectScorllView.Init();
				scenarioHeaderPanel.Init(true);

				// setData makes the initialization run only once, even though the list stays empty
				// on later frames.
				setData = true;

				if(TutorialProcessController_V3.INSTANCE != null)
				{
					TutorialProcessController_V3.INSTANCE.ShowTutorialMask();
				}

			}
		}

	}

	public void MoveSceneTo(string name)
	{
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(() => {
			// The scene loads only when StartConnection invokes this callback, not when
			// MoveSceneTo returns.
			Application.LoadLevel(name);
		});
	}
}
