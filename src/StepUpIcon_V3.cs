/*
 * Base for step-up icons that tell a tap from a long press. A pointer down starts a timer in
 * Update; holding 0.5 seconds fires LongPress, but only for an item id other than empty or "0".
 * Releasing earlier fires OnClick, and leaving the icon cancels both.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class StepUpIcon_V3 : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IPointerExitHandler
{

	public StepUpSceneManager_V3.StepUpType type;
	public ListIconData_V3 iconData;
	private bool onPressed = false;
	private float pressTime = 0;

	//機体・人材ステータス表示関連
	[SerializeField]
	protected GameObject stepUpAceUnitStatusPopup;
	[SerializeField]
	protected GameObject stepUpAceCharacterStatusPopup;

	public abstract void LongPress();
	public abstract void OnClick();

	public string itemID = "0";


	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (onPressed)
		{
			pressTime += Time.deltaTime;
			if ((pressTime) >= 0.5f)
			{
				if (itemID != string.Empty && itemID != "0")
				{

					SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);

					LongPress();
				}
				// Cleared even when LongPress was skipped, so the later release does not also fire
				// OnClick.
				onPressed = false;
				pressTime = 0;
			}
		}
	}

	public void OnPointerDown(PointerEventData ped)
	{
		onPressed = true;
	}
	public void OnPointerUp(PointerEventData ped)
	{
		if (onPressed)
		{
			OnClick();


			SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);
		}
		onPressed = false;
		pressTime = 0;
	}
	public void OnPointerExit(PointerEventData ped)
	{
		onPressed = false;
		pressTime = 0;
	}
}
