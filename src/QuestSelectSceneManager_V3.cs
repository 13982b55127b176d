/*
 * On start, queues four network jobs for user info, GP, scenario master info and scenario states,
 * then starts the connection. Update waits until the job list is empty and then, once, initializes
 * the header, tab and scroll views and shows the tutorial mask if a tutorial controller exists.
 * MoveSceneTo loads a scene through ConnectCanvas_V3.
 */
using UnityEngine;

public class QuestSelectSceneManager_V3 : MonoBehaviour
{
	[SerializeField]
	private SceneMoveManager_V3 sceneMoveManager;

	[SerializeField]
	private ScenarioHeaderPanel_V3 questSelectHeaderPanel;

	[SerializeField]
	private QuestSelectScrollView_V3 questSelectScrollView;

	[SerializeField]
	private QuestSelectTabView_V3 questSelectTabView;

	[SerializeField]
	private InformationPanel_V3 informationPanel;

	[SerializeField]
	private bool Test;

	/// <summary>
	/// Set after the first successful setup so Update builds the views only once.
	/// </summary>
	bool		setData;

	void Start()
	{
		informationPanel.SetText(informationPanel.QuestSelect_Text);
		// サーバーと通信を行う
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createBaseTopLoadUserInfoThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetGpThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.createGetAllScenarioInfoMasterThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		NetworkManager_V3.Instance.networkThreadObjectList.Add(NetworkManager_V3.Instance.CreateLoadAllScenerioStateThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST));
		
		NetworkManager_V3.Instance.StartConnet();
	
		TutorialProcessController_V3.FindObjectInHierarchy();
	}

	void Update()
	{
		// コネクト終了後、表示データを展開する
		if (NetworkManager_V3.Instance.networkThreadObjectList.Count == 0 && setData == false)
		{
			questSelectHeaderPanel.Init(false);
			bool isHard = false;
			// Stops at the first scenario whose type is above 2. For example, types 1, 1, 3 give
			// true; an empty list leaves false.
			foreach (ScenarioInfoBaseParam_V3 d in ScenarioData_V3.MasterScenarioInfoList)
			{
				isHard = d.type > 2;
				if (isHard) break;
			}
			questSelectTabView.Init(isHard);
			questSelectScrollView.Init();
			Debug.Log(ScenarioData_V3.MasterScenarioInfoList.Count);
			setData = true;

		    if (TutorialProcessController_V3.INSTANCE != null) 
		    {
		        TutorialProcessController_V3.INSTANCE.ShowTutorialMask ();
		    }
		}
	}

	/// <summary>
	/// シーンの移動ボタンを押した時のシーン遷移メソッド ロードシーン経由でシーン遷移を行う
	/// </summary>
	/// <param name="name"></param>
	public void MoveSceneTo(string name)
	{
		// The scene load runs as the delegate handed to StartConnection.
		ConnectCanvas_V3.Instance.StartConnection(delegate() { Application.LoadLevel(name); });
	}
}
