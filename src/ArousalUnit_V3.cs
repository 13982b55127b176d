/*
 * One selectable icon in the awakening list. Set fills in its sprite, level text and mask. OnClick
 * looks up the awakening panel by scene path, hands it this icon's sprite, switches it to the core
 * view and closes the list popup.
 */
using PrilaLio;
using UnityEngine;
using UnityEngine.UI;

public class ArousalUnit_V3 : MonoBehaviour
{
    //覚醒パネルのパス
    const string ArousalPanelPath = "Canvas/ArousalPanel";

    //---------------------------
    //フィールド
    //---------------------------
    [SerializeField]
    UnityEngine.UI.Image unitIcon;

    //アイコンのレベル
    [SerializeField]
    Text level;

    //マスクオブジェ
    [SerializeField]
    GameObject maskObj;

    [SerializeField]
    ArousalListPopup_V3 arousalListPopup;

    /// <summary>
    /// パーツ表示と初期化
    /// </summary>
    /// <param name="sprite">アイコン</param>
    /// <param name="text">レベル</param>
    /// <param name="active">マスクオブジェクト</param>
    public void Set(Sprite sprite, string text, bool active)
    {
        unitIcon.sprite = sprite;
        level.text = text;
        // A true flag means the unit is available, so the mask is hidden; false shows it.
        if (active)
        {
            maskObj.SetActive(false);
        }
        else
        {
            maskObj.SetActive(true);
        }
    }

    /// <summary>
    /// ボタンを押して出力
    /// </summary>
    public void OnClick()
    {
        //ArousalPanelを取得
        var arousalPanel = GameObject.Find(ArousalPanelPath).GetComponent<ArousalPanel_V3>();

        //押したアイコンを表示
        arousalPanel.SetTargetImageButton(unitIcon.sprite);

        //CoreビューのUIを表示
        arousalPanel.SetCoreView();

        // The popup is closed only after the panel has taken the sprite and switched views.
        arousalListPopup.Disappear();
    }
}
