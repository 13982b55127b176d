/*
 * Drives the mode select scene. At start it picks the title sprite for the selected series, queues
 * a save-data load thread on the network manager, starts the connection, and shows the tutorial
 * mask if a tutorial controller exists. Scene changes go through the connection canvas.
 */
using UnityEngine;

public class ModeSelectSceneManager_V3 : MonoBehaviour {
	[SerializeField] private ModeSelectHeaderPanel_V3	modeSelectHeaderPanel;
	[SerializeField] private SceneMoveManager_V3 		sceneMoveManager;
	[SerializeField] private InformationPanel_V3		informationPanel;
	[SerializeField] private UnityEngine.UI.Image		titleText;
	[SerializeField] private Sprite[]					titleSp;

	private void Start() {
		titleText.sprite = getTitleText();
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createLoadSaveDataThread( false ));
		SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
		
        if(TutorialProcessController_V3.INSTANCE != null){
            TutorialProcessController_V3.INSTANCE.ShowTutorialMask();
        }
	}

	void Update() {
		// Header and information text are refreshed only on frames where the network thread list
		// is empty, so the values shown follow the queued load.
		if( SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0 )
		{
			// スタミナ回復処理
			modeSelectHeaderPanel.SetEN(GlobalDatas.m_userdata.UpdateActionEn.ToString() + "/" + GlobalDatas.m_userdata.m_maxEN);
			modeSelectHeaderPanel.SetGP( GlobalDatas.m_userdata.m_money.ToString() );
			informationPanel.SetText( informationPanel.ModeSelectScene_Text );
		}
	}

	public void MoveSceneTo(string name)
	{
		ConnectCanvas_V3 ccv3 = SingletonMonoBehaviour<ConnectCanvas_V3>.Instance;
		ccv3.StartConnection( () => { Application.LoadLevel(name); } );
	}

	/// <summary>
	/// Series 1 uses titleSp[0] and series 98 uses titleSp[1]. Any other series returns the Sprite
	/// created on the first line.
	/// </summary>
	private Sprite getTitleText()
	{
		Sprite sp = new Sprite();
		if(ScenarioData_V3.selectedSeriesID == 1)
		{
			sp = titleSp[0];
		}
		else if(ScenarioData_V3.selectedSeriesID == 98)
		{
			sp = titleSp[1];
		}
		return sp;
	}
}
