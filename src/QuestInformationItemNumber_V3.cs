/*
 * Shows an item count as a row of per-digit RawImages, using layout values that
 * QuestItemController derives from the number.
 */
using UnityEngine;

public class QuestInformationItemNumber_V3 : MonoBehaviour
{
    [SerializeField]
    private QuestInformationItemManager_V3 m_itemManager;
    [SerializeField]
    private RectTransform m_xTransform;
    [SerializeField]
    private RectTransform m_numbersTransform;
    [SerializeField]
    private UnityEngine.UI.RawImage[] m_numbers;
    [SerializeField]
    private Transform m_myTransform;

    private ALVEDEX.Scene.Common.Quest.QuestItemController m_questItemController = new ALVEDEX.Scene.Common.Quest.QuestItemController();

    public void SetNumber(int num)
    {
        var xPositions = new[]
        {
            -16f,
            -21f,
            -28f,
        };
        var numberPositions = new[]
        {
            -25f,
            -21f,
            -13f,
        };

        m_questItemController.SetItemNum(num);
        // Four or more digits shrink the x scale to 0.6; fewer digits use 0.8.
        if (m_myTransform != null) { m_myTransform.localScale = new Vector3(m_questItemController.digit >= 4 ? 0.6f : 0.8f, 1f, 1f); }
        var index = m_questItemController.GetIndex();
        num = m_questItemController.itemNum;

        // The controller's index picks one of three offset pairs for m_xTransform and the number
        // row, so it must be 0, 1 or 2.
        m_xTransform.localPosition = new Vector3(xPositions[index], 0f, 0f);
        m_numbersTransform.localPosition = new Vector3(numberPositions[index], 0f, 0f);

        for(int i = 0;i < m_numbers.Length;i++)
        {
            // Digits fill from the last image backwards: for 305 the last image shows 5, the one
            // before it 0, then 3. Images past the digit count are hidden.
            var obj = m_numbers[m_numbers.Length - (i + 1)];
            if (i < m_questItemController.digit)
            {
                obj.gameObject.SetActive(true);
                obj.texture = m_itemManager.GetNumberTexture(num - ((num / 10) * 10));
            }
            else
            {
                obj.gameObject.SetActive(false);
            }
            num /= 10;
        }

        gameObject.SetActive(true);
    }

    public void DisableTo()
    {
        gameObject.SetActive(false);
    }
}
