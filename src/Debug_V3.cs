/*
 * Debug overlay that persists across scene loads. It offers actions to jump to the title, menu or
 * home scenes, delete the stored user id and password keychain entries, show a message, and queue
 * a batch of master-data downloads. The title and menu jumps hand MenuScene a fresh sub-scene
 * list, while the home jump loads a scene by name. OnValueChanged hides the overlay, and it comes
 * back only when GGENE_BREAK loads.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// デバッグ用クラス
/// </summary>
public class Debug_V3 : SingletonMonoBehaviour<Debug_V3>{
		[SerializeField]
		private Text DebugMessageText;
		[SerializeField]
		private GameObject skipButton;
		[SerializeField]
		private ScrollRect areaSelectScrollRect;
		[SerializeField]
		private Text areaSelectContextPosition;
		[SerializeField]
		private Transform debugTextPanel;
		[SerializeField]
		private Text versionText;
		[SerializeField]
		private Text dataText;
		[SerializeField]
		private Text serverText;
		[SerializeField]
		private Text termIDText;
		[SerializeField]
		private bool debug;

		void Start(){
				// When the shared Instance is another object, that older object is destroyed
				// rather than this one, so the copy that started last is the one kept.
				if (SingletonMonoBehaviour<Debug_V3>.Instance != this) {
						Destroy (SingletonMonoBehaviour<Debug_V3>.Instance.gameObject);
				}
				
				DontDestroyOnLoad (gameObject);
		}

		void OnLevelWasLoaded(){
				// Reactivates the overlay after GGENE_BREAK loads, undoing any hide done by
				// OnValueChanged; other scenes leave its active state as it was.
				if (Application.loadedLevelName == "GGENE_BREAK") {
						gameObject.SetActive (true);
				}

		}

		void Update ()
		{
		}

		/// <summary>
		/// ゲーム起動待ちの状態をスキップ、タイトル画面に処理を移行させる
		/// </summary>
		public void SkipConditionScene()
		{
				// GameTitleを開くように仕込んで終了
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]{
						new GameTitle(MenuScene.m_instance)
				});
				// Same sub-scene list as GoToHomeScene, plus hiding the skip button;
				// SetSkipButtonActive can show it again.
				skipButton.SetActive (false);
		}

		public void GoToHomeScene(){
				// GameTitleを開くように仕込んで終了
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]{
						new GameTitle(MenuScene.m_instance)
				});
		}

		public void GoToMenuScene(){
				// v2
				// 一番右に基地コンソールを開くように仕込んで終了
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[]{
						new MainWindow(MenuScene.m_instance,false,false)
				});
		}

		public void GoToVer3HomeScene(){
				// ver3
				// ホームシーン
				Application.LoadLevel ( "HomeScene_V3" );
		}

		public void DebugMessage(string message){
				DebugMessageText.text = message;
		}

		public void DeleteUserData(){
				iOSKeychainPlugin.deleteKeychainItem ("ggene.user.id");
				iOSKeychainPlugin.deleteKeychainItem ("ggene.user.password");
		}

		public void SetSkipButtonActive(bool flag){
				skipButton.SetActive (flag);
		}

		public void connentTest(){
				// The four threads are queued on the shared list first, and StartConnet is called
				// last.
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllAceMasterCharacterThread ( true ));
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllAceMasterCoreThread ( true ));
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllScenarioInfoMasterThread( true ));
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetAllAceMasterUnitThread( false ));
				SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
		}

		public void OnValueChanged(Vector2 vec){
				// Any value change reported to this handler hides the whole overlay, not just one
				// panel.
				gameObject.SetActive (false);
		}

		public void SetDebugTextActive(bool active){
		}
}
