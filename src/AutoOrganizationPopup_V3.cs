/*
 * A sliding popup of auto-organization choices. Init stores one callback per button and slides the
 * panel in from DisappearPosX to x = 0 over appearSpeed seconds. Each button handler runs its
 * callback first, then slides the panel back out and destroys it when the iTween move ends. Both
 * exit paths turn on maskPanel before moving, and the cancel path also hides the parent object
 * before destroying.
 */
using UnityEngine;

public class AutoOrganizationPopup_V3 : MonoBehaviour {

	public delegate void Callback();
	[SerializeField]
	private GameObject maskPanel;

	private Callback LeaveCallback;
	private Callback AttackImportanceCallback;
	private Callback HpImportanceCallback;
	private Callback LevelImportanceCallback;
	private Callback SpeedImportanceCallback;
	private Callback DefenseImportanceCallback;

	[SerializeField]
	private float disappearSpeed = 0.2f;

	[SerializeField]
	private float appearSpeed = 0.5f;

	[SerializeField]
	private float DisappearPosX = 760;


	#region ボタンの処理

	/// <summary>
	/// Only when the tutorial is waiting at EDIT_AUTO_LEAVEL does leaving advance it to
	/// EDIT_AUTO_COMPLET; other tutorial steps are left alone.
	/// </summary>
	public void LeaveButton()
	{
		if(TutorialProcessController_V3.INSTANCE != null 
		   && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.EDIT_AUTO_LEAVEL)
		{
			TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_AUTO_COMPLET;
		}

		LeaveCallback();

		//移動完了時（Disappear）にゲームオブジェクトを破棄する処理を追加。
		Disappear();
	}

	public void AttackImportanceButton()
	{
		AttackImportanceCallback();
		Disappear();
	}

	public void HPImportanceButton()
	{
		HpImportanceCallback();
		Disappear();
	}

	public void LevelImportanceButton()
	{
		LevelImportanceCallback();
		Disappear();
	}

	public void SpeedImportanceButton()
	{
		SpeedImportanceCallback();
		Disappear();
	}

	public void DefenseImportanceButton()
	{
		DefenseImportanceCallback();
		Disappear();
	}

	#endregion

	/// <summary>
	/// Must run before any button is pressed, since the button handlers call the stored callbacks
	/// without a null check.
	/// </summary>
	public void Init(Callback leaveButton,Callback attackButton,Callback hpButton,Callback levelButton,Callback speedButton,Callback defenseButton)
	{
		this.LeaveCallback = leaveButton;
		this.AttackImportanceCallback = attackButton;
		this.HpImportanceCallback = hpButton;
		this.LevelImportanceCallback = levelButton;
		this.SpeedImportanceCallback = speedButton;
		this.DefenseImportanceCallback = defenseButton;

		//movetoの実行
		Appear();
	}


	public void Appear()
	{
		//移動開始前に位置を戻しておく
		this.transform.localPosition = new Vector2(DisappearPosX, 0);

		StartMove ();
	}

	/// <summary>
	/// The oncomplete string names a method on this object, so renaming destroyGameObject or
	/// CancelDestroyGameObject stops the tween's completion call from finding it.
	/// </summary>
	public void Disappear()
	{
		maskPanel.SetActive(true);
		iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal",true, "time", disappearSpeed, "oncomplete", "destroyGameObject"));
	}

	public void CancelDisappear()
	{
		maskPanel.SetActive(true);
		iTween.MoveTo(this.gameObject, iTween.Hash("x", DisappearPosX, "isLocal",true, "time", disappearSpeed, "oncomplete", "CancelDestroyGameObject"));
	}

	void CancelDestroyGameObject()
	{
		this.gameObject.transform.parent.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	void destroyGameObject()
	{
		//オブジェクトの破棄
		Destroy (this.gameObject);
	}

	void StartMove()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "isLocal",true, "time", appearSpeed));
	}
}
