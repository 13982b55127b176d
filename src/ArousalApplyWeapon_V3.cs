/*
 * Shows a weapon's name, power and hit values in three labels, and marks a new weapon with a badge
 * and red text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArousalApplyWeapon_V3 : MonoBehaviour
{
    [SerializeField]
    private Text m_NameText = null;
    [SerializeField]
    private Text m_PowerText = null;
    [SerializeField]
    private Text m_HitText = null;
    [SerializeField]
    private GameObject m_NewImage= null;

    public void ApplyWeapon(string _NameText, long _PowerValue, long _HitValue, bool newFlg=false)
    {
        m_NameText.text = _NameText;
        m_PowerText.text = _PowerValue.ToString();
        m_HitText.text = _HitValue.ToString();
        m_NewImage.SetActive(newFlg);

        // Both branches set the colors, so a later call with newFlg false turns text back from red
        // to white.
        if (newFlg)
        {
            m_NameText.color = Color.red;
            m_PowerText.color = Color.red;
            m_HitText.color = Color.red;
        }
        else
        {
            m_NameText.color = Color.white;
            m_PowerText.color = Color.white;
            m_HitText.color = Color.white;
        }
    }
}
