/*
 * Runs the login bonus scene. On start it fills the popup panel and then starts the move
 * animation, which turns the home button on when it ends. Leaving the scene hides the animation
 * object and passes the scene load as a callback to the shared connection canvas.
 */
using UnityEngine;

public class LoginBonusSceneManager_V3 : MonoBehaviour {
	[SerializeField] private LoginBonusPopupPanel_V3	loginBonusPopupPanel;
	[SerializeField] private GameObject			homeButton;
	[SerializeField] private SceneMoveManager_V3		sceneMoveManager;
	[SerializeField] private MoveObjectController_V3	moveObjectController;
    bool showMessage = false;
	[SerializeField] private Transform animationTrans;

	void Start()
	{
		loginBonusPopupPanel.Init ();
        moveObjectController.StartAnimation();
    }

    void onMoveComplete()
    {
        homeButton.SetActive(true);
    }


	void Update()
	{
	}

	public void SetHomeButtonActive(bool active)
	{
		homeButton.SetActive(active);
	}
   

	public void HomeButton()
	{
		MoveSceneTo("HomeScene_V3");
	}

    public void MoveSceneTo(string name)
    {
		animationTrans.gameObject.SetActive(false);

		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection( () => { Application.LoadLevel(name); } );
     }
}
