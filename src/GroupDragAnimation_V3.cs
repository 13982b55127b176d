/*
 * Rotates three group panels through three slots on a horizontal drag, turning drag distance into
 * a step and the offset indexNum into each panel's target slot. OnDrag accumulates distance,
 * OnEndDrag passes any nonzero step to MoveGroupPanel, which tweens every panel to its slot's
 * position and scale, and OnCompleteHandler then unlocks the front panel, sets the mode select
 * button and tells the quest information manager which group is shown. SkipMoveGroupPanel places
 * panels without tweens, and drags are ignored while a tutorial controller exists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class GroupDragAnimation_V3 : MonoBehaviour, IDragHandler, IEndDragHandler
{
	/// <summary>
	/// Target positions and scales are indexed by slot, with slot 0 at the front; the code reads
	/// slots 0 to 2 and panels 0 to 2, so each list needs at least three entries.
	/// </summary>
	[SerializeField]
	private List<GameObject> m_GroupPanel = new List<GameObject>();
	[SerializeField]
	private List<Vector2> m_TargetPos = new List<Vector2>();
	[SerializeField]
    private List<float> m_TargetScale = new List<float>();

    
    [SerializeField]
    private QuestInformationSceneManager_V3 suestInfoManager;

    public bool[] activeCheck = new bool[3];

    [SerializeField]
    private GameObject modeSelectButton;

	public float dragValue;
	public int indexNum;

	public int value;
	public int index;

	public float animationTime = 1.0f;

	public void OnDrag(PointerEventData eventData)
	{
        //ドラッグを無効にします。
        if (TutorialProcessController_V3.INSTANCE != null)
        {
            return;
        }

		dragValue += eventData.delta.x;

		// Each full 100 px of drag counts as one step. The cast truncates toward zero, so both
		// directions need 100 px: -30 and +30 give 0, while +250 gives 2.
		value = (int)(dragValue / 100);

	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// A drag shorter than 100 px leaves value at 0, so nothing moves; both counters are reset
		// either way for the next drag.
		if (value != 0)
		{
			MoveGroupPanel(value);
		}
	
		value = 0;

		dragValue = 0;
	}

	/// <summary>
	/// パネルを動かします。
	/// マイナスは右へ、プラスは左へ。
	/// </summary>
	/// <param name="_value"></param>
	public void MoveGroupPanel(int _value)
	{

			// Only the sign is used, so a drag worth 2 steps still rotates by one: indexNum 2
			// becomes 0 on a forward step and 0 becomes 2 on a backward step.
			if (_value > 0)
			{
                indexNum++;
				indexNum = indexNum % 3;
			}
			else if (_value < 0)
			{
                indexNum--;
                indexNum = indexNum < 0 ? 2 : indexNum;
			}

			if (_value != 0)
			{
				for (int i = 0; i < m_GroupPanel.Count; i++)
				{
					m_GroupPanel[i].transform.FindChild("SnepLockPanel").gameObject.SetActive(true);
					m_GroupPanel[i].transform.FindChild("GroupPanel").gameObject.SetActive(false);

					// With indexNum 1, panel 0 goes to slot 1, panel 1 to slot 2 and panel 2 to
					// slot 0.
					int position = (i + indexNum) % 3;

					if (position == 0)
					{
						// The front panel is moved to sibling index 2, the last of three, so it
						// draws over the others.
						m_GroupPanel[i].transform.SetSiblingIndex(2);
					}

					float scaleValue = m_TargetScale[position];
					iTween.ScaleTo(m_GroupPanel[i], iTween.Hash("scale", new Vector3(scaleValue, scaleValue, scaleValue), "isLocal", true, "time", animationTime));
					iTween.MoveTo(m_GroupPanel[i], iTween.Hash("x", m_TargetPos[position].x, "y", m_TargetPos[position].y, "isLocal", true, "time", animationTime));
				}
				// Runs as soon as the tweens start, not when they end.
				OnCompleteHandler();
			}
	}

	/// <summary>
	/// アニメーション無しでパネルを動かす
	/// </summary>
	public void SkipMoveGroupPanel(int _value)
	{
		// Maps a panel number to the offset that brings that panel to slot 0: panel 1 needs
		// indexNum 2 because (1 + 2) % 3 is 0. Any other value keeps the current offset.
		switch (_value)
		{
			case 0:
				indexNum=0;
				break;
			case 1:
				indexNum=2;
				break;
			case 2:
				indexNum=1;
				break;
			default:
				break;
		}

		for (int i = 0; i < m_GroupPanel.Count; i++)
		{
			m_GroupPanel[i].transform.FindChild("SnepLockPanel").gameObject.SetActive(true);
			m_GroupPanel[i].transform.FindChild("GroupPanel").gameObject.SetActive(false);

			int position = (i + indexNum) % 3;

			if (position == 0)
			{
				m_GroupPanel[i].transform.SetSiblingIndex(2);
			}


				float scaleValue = m_TargetScale[position];
				m_GroupPanel[i].GetComponent<RectTransform>().localScale = new Vector3(scaleValue, scaleValue, scaleValue);
				m_GroupPanel[i].GetComponent<RectTransform>().localPosition = new Vector3(m_TargetPos[position].x, m_TargetPos[position].y, 0);

		}
		OnCompleteHandler();

	}
    public void TutoorialOnActive(int num)
    {

        // Unlocks the given panel and sets the button from its flag, but always hides GaryPanel,
        // unlike OnCompleteHandler.
        m_GroupPanel[num].transform.FindChild("SnepLockPanel").gameObject.SetActive(false);
    m_GroupPanel[num].transform.FindChild("GroupPanel").gameObject.SetActive(true);
    //スターボタン制御
    modeSelectButton.GetComponent<Button>().enabled = activeCheck[num];
    modeSelectButton.transform.FindChild("GaryPanel").gameObject.SetActive(false);

    }

	private void OnCompleteHandler()
	{
        // Each case handles the panel in slot 0 for this offset, i = (3 - indexNum) % 3, which is
        // why offset 2 handles panel 1 and offset 1 handles panel 2. index and the force leader
        // change only for an active panel; the button state and ForceStatusUpdate follow the front
        // panel regardless.
        switch (indexNum)
        {
        case 0:
                //アクティブ状態なら
            if (activeCheck[0])
            {
                m_GroupPanel[0].transform.FindChild("SnepLockPanel").gameObject.SetActive(false);
                m_GroupPanel[0].transform.FindChild("GroupPanel").gameObject.SetActive(true);

                index = 0;

                //フォースリーダーの制御
                GlobalDatas_V3.m_userdata.m_force_leader = 0;
            }

            //スターボタンの制御
            modeSelectButton.GetComponent<Button>().enabled = activeCheck[0];
            modeSelectButton.transform.FindChild("GaryPanel").gameObject.SetActive(!activeCheck[0]);

            //アタックリストの切り替え
            suestInfoManager.ForceStatusUpdate(0);
            break;
        case 2:
            //アクティブ状態なら
            if (activeCheck[1])
            {
                m_GroupPanel[1].transform.FindChild("SnepLockPanel").gameObject.SetActive(false);
                m_GroupPanel[1].transform.FindChild("GroupPanel").gameObject.SetActive(true);

                index = 1;

                //フォースリーダーの制御
                GlobalDatas_V3.m_userdata.m_force_leader = 1;
            }

            //スターボタンの制御
            modeSelectButton.GetComponent<Button>().enabled = activeCheck[1];
            modeSelectButton.transform.FindChild("GaryPanel").gameObject.SetActive(!activeCheck[1]);

            //アタックリストの切り替え
            suestInfoManager.ForceStatusUpdate(1);
            break;
        case 1:
            //アクティブ状態なら
            if (activeCheck[2])
            {
                m_GroupPanel[2].transform.FindChild("SnepLockPanel").gameObject.SetActive(false);
                m_GroupPanel[2].transform.FindChild("GroupPanel").gameObject.SetActive(true);

                index = 2;

                //フォースリーダーの制御
                GlobalDatas_V3.m_userdata.m_force_leader = 2;
            }

            //スターボタンの制御
            modeSelectButton.GetComponent<Button>().enabled = activeCheck[2];
            modeSelectButton.transform.FindChild("GaryPanel").gameObject.SetActive(!activeCheck[2]);

            //アタックリストの切り替え
            suestInfoManager.ForceStatusUpdate(2);
            break;
        default:
            break;
        }


	}

}
