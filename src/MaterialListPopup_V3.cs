/*
 * Shows a popup listing unit or character material icons, lets the player select up to a required
 * count, and hands the selection back. Each setScrollView overload shows the popup, stores the
 * completion callback and required count, switches the tab and list images, clears old icons,
 * collects item_ids and passes them to init. init resets the selection and builds one icon per id,
 * wiring each to SelectCheckCallBack, which toggles selection within the limit and refreshes the
 * count display. OnClickRequiredButton reports the selection and hides the popup, so a
 * setScrollView call must come first to set the completion callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class MaterialListPopup_V3 : MonoBehaviour
{
    /// <summary>
    /// ポップアップのリストに表示する内容
    /// キャラorユニット
    /// </summary>
    public enum ListMember
    {
        Unit = 0,//ユニット
        Char = 1//キャラ
    }
    [SerializeField]
    private ArousalPopupList_V3 popupController;//ポップアップに添付しているコントローラ
    [SerializeField]
    private Transform content;//アイコンの表示位置
    [SerializeField]
    private GameObject materialIconObj;//アイコンの一つ分のオブジェクト
    [SerializeField]
    private Image UnitListImage;//ユニットリスト画像の参照情報
    [SerializeField]
    private Image CharListImage;//キャラリスト画像の参照情報
    [SerializeField]
    private GameObject UnitListTabObj;//ユニットタブオブジェクトの参照情報
    [SerializeField]
    private GameObject CharListTabObj;//キャラタブオブジェクトの参照情報
    [SerializeField]
    private ListLimit_V3 listLimit;//必要数の参照情報
    /// <summary>
    /// Holds the selected item ids in click order; the same instance is passed to the completion
    /// callback and is cleared by the next init.
    /// </summary>
    private List<String> m_SelectMaterialList=new List<String>();//選択されたアイコンリスト
    [SerializeField]
    private ListMember viewName ;//スクロールビューの表示を分けるための情報
    [SerializeField]
    private InformationPanel_V3 informationPanel;//案内パネルのレファレンス
    //ボタン押した時の情報
    public delegate void delegateCallbackRequiredButton(bool flag, ArousalSceneManager_V3.STEP step);
    /// <summary>
    /// Set by SetDelegateFunc; stays null until then, and the confirm button skips it in that case.
    /// </summary>
    private delegateCallbackRequiredButton callbackRequiredButton = null;

    /*カスタムイベント
    * 完了通知
    */
    public delegate void CompletionDelegate(List<string> selectIconList);
    /// <summary>
    /// Assigned on every setScrollView call, so only the latest caller receives the selection.
    /// </summary>
    private CompletionDelegate m_CompletionCallBack;//material管理者が渡してくれたイベントを受け取る
    private int m_RequiredNum;//必要数
    /// <summary>
    ///スクロールに綺麗に並べてアイコン生成を行う
    /// キャラリストをオープン
    /// </summary>
    /// <param name="datas"></param>
    public void setScrollView(List<CharData> datas,int requiredNum,CompletionDelegate completionDelegate)
    {

        popupController.Appear();
        m_CompletionCallBack = completionDelegate;
        m_RequiredNum= requiredNum;
        List<string> all = new List<string>();
        UnitListImage.enabled = false;
        CharListImage.enabled = true;
        UnitListTabObj.SetActive(false);
        CharListTabObj.SetActive(true);
        //削除
        foreach (Transform n in content)
        {
            // Destroy is deferred to the end of the frame, so the old icons are still children of
            // content while init adds new ones.
            Destroy(n.gameObject);
        }
        foreach (CharData n in datas)
        {
            all.Add(n.item_id);
        }
        //scroll情報の初期化
        init(all, ListMember.Char);
    }
    /// <summary>
    ///スクロールに綺麗に並べてアイコン生成を行う
    ///ユニットリストをオープン
    /// </summary>
    /// <param name="datas"></param>
    public void setScrollView(List<UnitData> datas, int requiredNum, CompletionDelegate completionDelegate)
    {
        
        popupController.Appear();
        m_CompletionCallBack = completionDelegate;
        m_RequiredNum = requiredNum;
        List<string> all = new List<string>();
        UnitListImage.enabled = true;
        CharListImage.enabled = false;
        UnitListTabObj.SetActive(true);
        CharListTabObj.SetActive(false);
        //削除
        foreach (Transform n in content)
        {
            Destroy(n.gameObject);
        }
        foreach (UnitData n in datas)
        {
            all.Add(n.item_id);
        }
        //scroll情報の初期化
        init(all, ListMember.Unit);
    }
    /// <summary>
    /// スクロールビューの初期化とアイコンを生成
    /// </summary>
    /// <param name="itemIDDatas"></param>
    /// <param name="name"></param>
    public void init(List<string> itemIDDatas, ListMember name)
    {
        // viewName decides which guidance text InfomationTextUpdate shows.
        viewName = name;
        // Clearing here keeps picks from the previous list from counting toward the new one.
        m_SelectMaterialList.Clear();
        for (int i = 0; i < itemIDDatas.Count; i++)
        {
            //アイコン生成
            GameObject obj = Instantiate(materialIconObj);
            // Local position and scale are reset after parenting so each icon starts at the origin
            // with unit scale under content.
            obj.transform.SetParent(content);
            obj.transform.localPosition = new Vector3(0, 0, 0);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.gameObject.name = "MaterialIcon";
            obj.GetComponent<MaterialIcon_V3>().MaterialPanelInit(name, SelectCheckCallBack, itemIDDatas[i]);
        }
        // Shows the starting count, "0" of the required number, because the selection was just
        // cleared.
        listLimit.Set("" + m_SelectMaterialList.Count, "" + m_RequiredNum);
    }
    /// <summary>
    /// アイコンをクリックした時のメソッド
    /// </summary>
    /// <param name="itemID"></param>
    public bool SelectCheckCallBack(string itemID)
    {
        bool iret = false;
        // A second click on a selected id always deselects it, even when the limit is reached.
        if (m_SelectMaterialList.Contains(itemID))
        {
            m_SelectMaterialList.Remove(itemID);
            iret = false;
        }
        else
        {
            // With requiredNum 2: A is added (true), B is added (true), C is refused because the
            // count is 2 (false), then A again is removed (false). With requiredNum 0 nothing can
            // be selected.
            if (m_SelectMaterialList.Count < m_RequiredNum)
            {
                m_SelectMaterialList.Add(itemID);
                iret = true;
            }else if (m_SelectMaterialList.Count >= m_RequiredNum)
            {
                // The return value tells the icon whether it is now selected, so a refused pick
                // reports false.
                iret = false;;
            }
        }
        listLimit.Set("" + m_SelectMaterialList.Count, "" + m_RequiredNum);
        return iret;
    }
    /// <summary>
    /// 確認ボタンが押された時の実装
    /// </summary>
    public void OnClickRequiredButton()
    {
        // Reports that the flow may move to the confirmation step.
        if (callbackRequiredButton != null)
        {
            //　次のシーンに移動できるかのフラグ
            callbackRequiredButton(true,ArousalSceneManager_V3.STEP.STEP_CONFIRMATION);
        }
        SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
        // Passes the live selection list, not a copy.
        m_CompletionCallBack(m_SelectMaterialList);
        popupController.Disappear();
    }
    /// <summary>
    /// 案内パネルのテキストを変更
    /// </summary>
    public void InfomationTextUpdate(){

        if(informationPanel==null){
            // Looks the panel up by its path under the Canvas only when no reference was assigned.
            informationPanel = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
        }

        // どのリストを表示しているか
        switch (viewName)
        {
            case ListMember.Unit:
                if (informationPanel != null)
                {
                    informationPanel.SetText(informationPanel.ListScene_Text_Unit);
                }
                break;
            case ListMember.Char:
                if (informationPanel != null)
                {
                    informationPanel.SetText(informationPanel.ListScene_Text_Character);
                }
                break;
        }
    }
    /// <summary>
    /// Shows the sort-popup guidance text only when activeFlg is true and a panel is already
    /// assigned; unlike InfomationTextUpdate, it does not look the panel up.
    /// </summary>
    public void InfomationSortText(bool activeFlg)
    {
        if (informationPanel != null && activeFlg)
        {
            informationPanel.SetText(informationPanel.ListScene_Text_SortPopup);
        }
    }

    /// <summary>
    /// material_managerのデリゲートと紐づける
    /// </summary>
    /// <param name="func"></param>
    public void SetDelegateFunc(delegateCallbackRequiredButton func)
    {
        // Replaces any earlier callback; passing null turns off the step notification on confirm.
        callbackRequiredButton = func;
    }
}
