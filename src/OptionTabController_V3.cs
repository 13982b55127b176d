/*
 * Switches between the option panel and the push notice panel, keeping one of the two active and
 * playing the system sound effect on each switch.
 */
using UnityEngine;

public class OptionTabController_V3 : MonoBehaviour 
{
    /// <summary>
    /// オプション
    /// </summary>
    public GameObject OptionPanelObject;

    /// <summary>
    /// プッシュ通知
    /// </summary>
    public GameObject PushNoticePanelObject;

    public void OptionTab()
    {
        OptionPanelObject.SetActive(true);
        PushNoticePanelObject.SetActive(false);
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);
    }

    public void PushNoticeTab()
    {
        PushNoticePanelObject.SetActive(true);
        OptionPanelObject.SetActive(false);
        SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);
    }
}
