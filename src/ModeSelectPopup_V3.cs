/*
 * Drives the play mode selection popup: Start resolves the multi and single play panels, blocks or
 * disables choices according to the mode already selected in the scenario data and resets the
 * image and button states, while Appear and Disappear slide the popup vertically with iTween.
 * IsMove is true from the start of the slide-in until its oncomplete callback, and the slide-out
 * ends by deactivating both the parent object and the popup panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectPopup_V3 : MonoBehaviour
{
	//演出速度
	[SerializeField]
	private float disappearSpeed = 0.2f;
	[SerializeField]
	private float appearSpeed = 0.5f;

	//消える位置
	[SerializeField]
	private float DisappearPosX = 900f;
    [SerializeField]
    private float DisappearPosY;

	[SerializeField]
	private GameObject popupPanel;


	//モード選択パネル
	[SerializeField]private GameObject multiPlayMask;
	[SerializeField]private GameObject singlePlayPanel;

    [SerializeField]
    private Image[] images;
    [SerializeField]
    private Button[] buttons;
    [SerializeField]
    private Image commingSoon;

    private bool isMove = false;
    private const bool isOpenMulti = true;
    public bool IsMove
    {
        get { return isMove; }
        set { isMove = value; }
    }
	void Start ()
	{
		if (multiPlayMask == null)
		{
			
			// A serialized reference is kept; the child lookup only fills a missing one.
			multiPlayMask = transform.FindChild("MultiPlayPanel").gameObject;
		}
		
		if (singlePlayPanel == null)
		{
			singlePlayPanel = transform.FindChild("SinglePlayPanel").gameObject;
		}

		if (ScenarioData_V3.selectedInfo.type == (int)SelectMode.MultiPlay || ScenarioData_V3.selectedInfo.type == (int)SelectMode.RevengeMode)
		{
            multiPlayMask.transform.FindChild("TouchBlockMask").gameObject.SetActive(true);

		}
        if (ScenarioData_V3.selectedInfo.type == (int)SelectMode.SinglePlay || ScenarioData_V3.selectedInfo.type == (int)SelectMode.JEWEL)
        {
            singlePlayPanel.GetComponent<SinglePlayPanel_V3>().SetModeDisable();
        }
        commingSoon.enabled = false;

        // buttons is indexed by the images count, so it needs at least as many entries.
        for (int i = 0; i < images.Length; i++)
        {
            images[i].color = Color.white;
            buttons[i].enabled = true;
        }
	}

	//開演出
	public void Appear()
	{
		// Only y is tweened afterwards, so the popup keeps DisappearPosX as its resting x.
		this.transform.localPosition = new Vector2(DisappearPosX,DisappearPosY);
		StartMove();

	}

	//閉演出
	public void Disappear()
	{
       
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
      

		iTween.MoveTo(gameObject, iTween.Hash("y",DisappearPosY,"isLocal",true,"time",disappearSpeed, "oncomplete", "destroyGameObject"));
	}

/// <summary>
/// マルチプレイのマスクの表示非表示
/// trueだと有効
/// falseだと無効
/// </summary>
/// <param name="flg"></param>
/// 
    public void SetMultiPlayEnable(bool flg)
    {
        // The mask covers the multi play panel, so it is shown when flg is false.
        multiPlayMask.SetActive(!flg);
    }


	private void destroyGameObject()
	{
		transform.parent.gameObject.SetActive(false);
        popupPanel.SetActive(false);
	
	}

	private void StartMove()
	{

        IsMove = true;

        popupPanel.SetActive(true);
		iTween.MoveTo(gameObject, iTween.Hash("y", 0, "isLocal", true, "time", appearSpeed, "oncomplete","MoveFinish"));

	}
    private void MoveFinish()
    {
        IsMove = false;
    }
}
