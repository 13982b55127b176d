/*
 * Writes a before value and an optional after value into two text labels, each prefixed by an
 * optional caption.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArousalApplyStatus_V3 : MonoBehaviour
{
    [SerializeField]
    private Text m_BeforText = null;
    [SerializeField]
    private Text m_AfterText = null;

    public void ApplyStatus(long _BeforeValue, long _AfterValue, string _BeforeText="", string _AfterText="")
    {
        m_BeforText.text = _BeforeText + _BeforeValue.ToString();
        m_AfterText.text = _AfterText + _AfterValue.ToString();
        m_AfterText.gameObject.SetActive(true);
    }

    public void ApplyStatus(long _BeforeValue, string _BeforeText = "")
    {
        m_BeforText.text = _BeforeText + _BeforeValue.ToString();
        // Hides the after label, which the two-value overload turns on, so its old text stays off
        // screen.
        m_AfterText.gameObject.SetActive(false);
    }
}
