/*
 * Keeps the all-push-notification switch in step with a pair of ON and OFF toggles, and shows a
 * popup when the player changes it. OptionSceneManager_V3 sets the state through
 * OnToggleChange_PushNotice after loading the server record, and reads pushNoticeSwitch when
 * saving. initFlg makes the next ON or OFF handler call after such a set return silently.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プッシュ通知パネル管理
/// </summary>
public class PushNoticePanelManager_V3 : MonoBehaviour
{
    /// <summary>
    /// 全てのプッシュ通知切替用ON
    /// </summary>
    [SerializeField]
    private Toggle pushToggleON;

    /// <summary>
    /// 全てのプッシュ通知切替用OFF
    /// </summary>
    [SerializeField]
    private Toggle pushToggleOFF;

	[SerializeField]
	private GameObject popupPrefab;

    [SerializeField]
    private Transform popupPanel;

    /// <summary>
    /// プッシュ通知のスイッチ
    /// </summary>
    public bool pushNoticeSwitch;

    /// <summary>
    /// Set by OnToggleChange_PushNotice and cleared by whichever ON or OFF handler runs first
    /// afterwards. While it is true, that handler neither changes pushNoticeSwitch nor creates a
    /// popup.
    /// </summary>
    public bool initFlg;

    /// <summary>
    /// プッシュ通知を切り替える
    /// </summary>
    /// <param name="flg"></param>
    public void OnToggleChange_PushNotice(bool flg)
    {
        // 一応ここでフラグを立てる
        initFlg = true;

        pushNoticeSwitch = flg;

        if (pushNoticeSwitch == true)
        {
            pushToggleON.isOn = true;
            pushToggleOFF.isOn = false;
        }
        else
        {
            pushToggleOFF.isOn = true;
            pushToggleON.isOn = false;
        }
    }

    /// <summary>
    /// トグルボタンのON
    /// </summary>
    public void OnToggleChange_PushON()
    {
        // はじめのみ行わない
        if (initFlg)
        {
            initFlg = false;
            return;
        }
        // Acts only when the ON toggle is on; otherwise the call changes nothing.
        if (pushToggleON.isOn)
        {
            pushNoticeSwitch = true;
            // The popup is parented under popupPanel with its scale reset to one, then given its
            // message.
            GameObject obj = Instantiate(popupPrefab);
            obj.transform.SetParent(popupPanel);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<RedTextPopup_V3>().Init("プッシュ通知の機能をONにしました。", "");
        }
    }

    /// <summary>
    /// トグルボタンのOFF
    /// </summary>
    public void OnToggleChange_PushOFF()
    {
        // はじめのみ行わない
        if (initFlg)
        {
            initFlg = false;
            return;
        }
        if (pushToggleOFF.isOn)
        {
            pushNoticeSwitch = false;
            GameObject obj = Instantiate(popupPrefab);
            obj.transform.SetParent(popupPanel);
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<RedTextPopup_V3>().Init("プッシュ通知の機能をOFFにしました。", "※プッシュ通知で配布される\n「ゴールドガチャ件配布」が無効になります。");
        }
    }
}
