/*
 * Routes the Android back key, or OnClickBackKey, to the most recently added handler in a static
 * list filled by AndroidEscapeKeyAssist_V3. When that list is empty and no network threads are
 * running, it invokes m_SendEvent instead. controlFlg is cleared after each handled press, and it
 * is set true again by an assist's OnEnable or OnDisable and by Start and Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class AndroidEscapeKey_V3 : MonoBehaviour {

	[SerializeField] UnityEngine.Events.UnityEvent	m_SendEvent		= null;

	[HideInInspector]
	public static List<UnityEngine.Events.UnityEvent> m_SendEventStack = new List<UnityEngine.Events.UnityEvent>();

	[HideInInspector]
	public static bool controlFlg = true;

	void Start()
	{
		controlFlg = true;
	}

	void OnDestroy()
	{
		// Static stack outlives scenes, so each scene's instance empties it when destroyed.
		m_SendEventStack.Clear ();
	}

	//リセット用
	public void Init() {
		m_SendEventStack.Clear ();
		Start();
	}
	
	private	void Update()
	{
		bool onActiveVal = false;
		if(SingletonMonoBehaviour<WebViewManager_V3>.Instance != null) {
			onActiveVal = SingletonMonoBehaviour<WebViewManager_V3>.Instance.GetWebviewOnActive();
		}

		// Presses are ignored while a tutorial controller exists or the web view reports itself
		// active.
		if( controlFlg && this.enabled && TutorialProcessController_V3.INSTANCE == null && !onActiveVal
		   && Application.platform == RuntimePlatform.Android 
		   && Input.GetKeyDown( KeyCode.Escape ))
		{
			if (m_SendEventStack.Count != 0) {
				controlFlg = false;
				PopEventStack ();

			} else {
				if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0) {
					controlFlg = false;
					SendLevelPopup ();
				}
			}
		}
	}

	public void OnClickBackKey()
	{
		if( controlFlg && this.enabled){
			if (m_SendEventStack.Count != 0) {
				controlFlg = false;
				PopEventStack ();

			} else {
				if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0) {
					controlFlg = false;
					SendLevelPopup ();
				}
			}
		}
	}
	
	private void PopEventStack()
	{
		int pos = m_SendEventStack.Count - 1;
		// The last entry is invoked but left in the list; it leaves only when its assist is
		// disabled.
		UnityEngine.Events.UnityEvent sendEvent = m_SendEventStack [pos];
		sendEvent.Invoke();
	}

	private	void SendLevelPopup()
	{
		m_SendEvent.Invoke ();
	}
}
