/*
 * Turns presses on a list icon into either a long-press status popup or a release action, and
 * passes drag events on to the enclosing ScrollRect so the list still scrolls when a drag starts
 * on an icon. Update adds up press time. After 0.5 s, and only when no tutorial controller exists,
 * it asks listData to open its status popup and clears the press. Clearing the press makes the
 * later OnPointerUp return early. Release plays a sound. Only while a tutorial controller exists
 * does release also advance the tutorial step and invoke getItemID with this icon's itemID.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EditIcon_V3 : MonoBehaviour, IDragHandler, IEventSystemHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler, IBeginDragHandler, IPointerExitHandler, IPointerEnterHandler {
	
	/// <summary>
	/// Callback signature that receives the icon's itemID when the icon is released.
	/// </summary>
	public delegate void GetItemID( string itemID );
	
	public string itemID = string.Empty;
	
	public string uniqueID = string.Empty;
	
	/// <summary>
	/// Invoked from OnPointerUp only inside the tutorial branch; EditUnitIcon_V3 assigns
	/// OnPushIconDelegate here.
	/// </summary>
	public GetItemID getItemID;
	
	public ListIcon_V3 listData;
	
	float dragTolerance = 50f;
	private bool onPressed = false;
	
	private bool onEnterFlg = false;
	
	/// <summary>
	/// Seconds accumulated in Update while pressed; reset to zero on release, on exit and when the
	/// long press fires.
	/// </summary>
	private float pressTime = 0.0f;
	
	private float dragRange = 0.0f;

	private UnityEngine.UI.ScrollRect scrollRect;

	void Start()
	{
		// Every drag handler below dereferences this, so the icon must sit under a ScrollRect.
		scrollRect = this.transform.GetComponentInParent<UnityEngine.UI.ScrollRect> ();
	}
	
	void Update()
	{
		if(onPressed == true && listData != null)
		{
			pressTime += Time.deltaTime;
			// With a 0.5 s threshold at 60 fps the popup opens after about 30 frames of holding;
			// while a tutorial runs the long press never fires.
			if(pressTime >= 0.5f && TutorialProcessController_V3.INSTANCE == null)
			{
				if(itemID != string.Empty)
				{
					listData.openStatusPopup();
				}
				
				// Clearing the press here stops the following OnPointerUp from also treating the
				// long press as a tap; this runs even when itemID is empty and no popup opened.
				onPressed = false;
				pressTime = 0f;
			}
		}
	}

	public void OnPointerDown(PointerEventData ped)
	{
		onPressed = true;
		onEnterFlg = true;
		
		dragRange = 0;
	}
	
	public void OnPointerUp(PointerEventData ped)
	{
		Debug.Log("OnPointerUP!!!!!!!!!!!!"+onPressed);
		// Also reached after pointer exit or a fired long press, since both clear onPressed.
		if(onPressed == false)
		return;
		
		Debug.Log("PROSESS!!!!!!!!!!!!!!");
		if(onPressed == true)
		{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_SE);
		}
		
		// Each tutorial step that waits on this icon moves to its next step; the MS_START1 and
		// CR_START2 steps, and any step not listed, leave progress unchanged.
		if(TutorialProcessController_V3.INSTANCE != null) {
			switch (TutorialProcessController_V3.INSTANCE.progress) {
			case TutorialProcessController_V3.TutorialProgress.EDIT_ACE_DECISION_CHAR:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_AUTO_ORGANIZATION;
				break;
				
			case TutorialProcessController_V3.TutorialProgress.EDIT_SHIP_DECISION_UNIT:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_SELECT_UNIT;
				break;
				
			case TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_DECISION_UNIT:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_SELECT_CHAR;
				break;
				
			case TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_DECISION_CHAR:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_TEAM_SELECT_TACTICS;
				break;
				
			case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_START1:
				break;
				
			case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ITEM1:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_COMPLETE;
				// Requires a ListIcon_V3 on this same GameObject.
				GetComponent<ListIcon_V3>().DevelopSceneButton();
				break;
			
			case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_SELECT:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_CHECK1;
				GetComponent<ListIcon_V3>().DevelopSceneButton();
				break;

			case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_START2:
				break;
				
			case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ITEM2:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_COMPLETE;
				GetComponent<ListIcon_V3>().DevelopSceneButton();
				break;
				
			case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_SELECT:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_CHECK1;
				GetComponent<ListIcon_V3>().DevelopSceneButton();
				break;
				
			case TutorialProcessController_V3.TutorialProgress.EDIT_ACE_DECISION_UNIT:
				TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_CHAR;
				break;
			}
			
			if(getItemID != null) {
				getItemID(itemID);
			}
		}
		
		onPressed = false;
		pressTime = 0;	
	}
	
	public void OnBeginDrag (PointerEventData eventData)
	{
		// The icon implements the drag handlers, so drag events stop here instead of reaching the
		// parent ScrollRect; forwarding each one keeps the list scrollable.
		scrollRect.OnBeginDrag (eventData);
	}
	
	public void OnEndDrag (PointerEventData eventData)
	{
		scrollRect.OnEndDrag (eventData);
	}
	
	public void OnDrag (PointerEventData eventData)
	{
		if(dragRange >= dragTolerance)
		{
		}
		scrollRect.OnDrag (eventData);
	}

	public void OnPointerExit(PointerEventData ped)
	{
		// Moving off the icon cancels the press, so a later release does nothing.
		onPressed = false;
		pressTime = 0;
		dragRange = 0;
	}
	
	public void OnPointerEnter(PointerEventData ped)
	{
		// During a tutorial, entering the icon arms it as pressed, so a release over it runs the
		// tap logic without a pointer-down on this icon.
		if (TutorialProcessController_V3.INSTANCE != null) {
			Debug.Log("OnPointerEnter!!!!!!!!!!!!!!!!!!!!!!!");
			onPressed = true;
			onEnterFlg = true;
			dragRange = 0;
		}
	}

}
