/*
 * Switches the quest screen between the normal and event quest lists by tweening the two
 * ScrollRects sideways with iTween and restyling the two tab buttons. Init picks the starting tab,
 * and TabButton handles taps with a sound. Both routes go through SetScrollViewToNormalQuest or
 * SetScrollViewToEventQuest, which end in updateTabView. updateTabView stores the shown tab in
 * current, which GetCurrent returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestSelectTabView_V3 : MonoBehaviour {
    [SerializeField]
    QuestSelectScrollView_V3 questSelectScrollView;
    [SerializeField]
    InformationPanel_V3 informationPanel;

    [SerializeField]
    private ScrollRect normalScrollRect;
    [SerializeField]
    private ScrollRect eventScrollRect;
    [SerializeField]
    private Sprite[] normalTabSp;
    [SerializeField]
    private Sprite[] eventTabSp;

    /*
     *  swipeScrollView 関連
     * */
    [SerializeField]
    float scrollViewMoveSpeed;

    [SerializeField]
    float scrollViewDisappearX;

    [SerializeField]
    float scrollViewAppearX;

    /// <summary>
    /// The tab last shown by updateTabView, returned by GetCurrent.
    /// </summary>
    QuestSelectScrollView_V3.QuestType current;

    public QuestSelectScrollView_V3.QuestType GetCurrent()
    {
        return current;
    }

    public void Init(bool hasEvent = false)
    {
        if (hasEvent)
        {
            // The event tab button is activated here only when hasEvent is true; otherwise it
            // keeps whatever active state the scene gave it.
            transform.FindChild("EventQuest").gameObject.SetActive(true);
            SetScrollViewToEventQuest();
        }
        else
        {
            SetScrollViewToNormalQuest();
        }
    }

    public void TabButton(int type)
    {
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);

        // The int from the button is cast to QuestType; values matching neither case do nothing
        // beyond the sound.
        switch((QuestSelectScrollView_V3.QuestType)type)
        {
            case QuestSelectScrollView_V3.QuestType.NormalQuest:
                SetScrollViewToNormalQuest();
                break;
            case QuestSelectScrollView_V3.QuestType.EventQuest:
                // The event tab switches only when HaveEven finds a master scenario of type 2;
                // otherwise the tap just plays the sound.
                if (ScenarioContent_V3.HaveEven(ScenarioData_V3.MasterScenarioInfoList))
                {
                    SetScrollViewToEventQuest();
                }
                break;
        }
    }

    public void SetScrollViewToNormalQuest()
    {
        moveScrollViewTo(normalScrollRect.gameObject, scrollViewAppearX);
        moveScrollViewTo(eventScrollRect.gameObject, scrollViewDisappearX);
        updateTabView(QuestSelectScrollView_V3.QuestType.NormalQuest);
    }

    public void SetScrollViewToEventQuest()
    {
        // The normal list moves to the negated hide position, so the two lists hide on opposite
        // sides: with scrollViewDisappearX 800, normal view puts the event list at +800 and event
        // view puts the normal list at -800.
        moveScrollViewTo(normalScrollRect.gameObject, -scrollViewDisappearX);
        moveScrollViewTo(eventScrollRect.gameObject, scrollViewAppearX);
        updateTabView(QuestSelectScrollView_V3.QuestType.EventQuest);
    }

    public void updateTabView(QuestSelectScrollView_V3.QuestType type)
    {
        current = type;
        Button _normalTabBtn = transform.FindChild("NormalQuest").GetComponent<Button>();
        Button _eventTabBtn = transform.FindChild("EventQuest").GetComponent<Button>();

        if(type == QuestSelectScrollView_V3.QuestType.NormalQuest)
        {
            // The selected tab's button is disabled so it can't be pressed again. Sprite index 1
            // is used for the selected tab and 0 for the other, so each sprite array needs at
            // least two entries.
            _normalTabBtn.enabled = false;
            _eventTabBtn.enabled = true;

            _normalTabBtn.image.sprite = normalTabSp[1];
            _normalTabBtn.transform.FindChild("Animation").gameObject.SetActive(true);

            _eventTabBtn.image.sprite = eventTabSp[0];
            _eventTabBtn.transform.FindChild("Animation").gameObject.SetActive(false);
        }
        else if (type == QuestSelectScrollView_V3.QuestType.EventQuest)
        {
            _normalTabBtn.enabled = true;
            _eventTabBtn.enabled = false;

            _normalTabBtn.image.sprite = normalTabSp[0];
            _normalTabBtn.transform.FindChild("Animation").gameObject.SetActive(false);

            _eventTabBtn.image.sprite = eventTabSp[1];
            _eventTabBtn.transform.FindChild("Animation").gameObject.SetActive(true);
        }
    }

    void moveScrollViewTo(GameObject scrollView, float x)
    {
        // The move is in local x and driven by speed, so the tween time grows with the distance to
        // travel.
        iTween.MoveTo(scrollView, iTween.Hash("x", x, "speed", scrollViewMoveSpeed, "isLocal", true));
    }
}
