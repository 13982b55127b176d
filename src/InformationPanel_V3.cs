/*
 * Holds the help texts for an information bar and scrolls the current text from right to left in
 * an endless loop. Callers pass one of the public strings, or any other text, to SetText. A
 * changed text stops the running tween and starts the UpdateTweenAnimetion coroutine, which waits
 * one frame and then starts a looping iTween move. The text shown before the change is kept, so
 * SetLastText can put it back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InformationPanel_V3 : MonoBehaviour
{
    /// <summary>
    /// [NonSerialized] keeps these public strings out of Unity serialization, so the values set in
    /// code are always used and cannot be edited in the Inspector; this one has no initializer and
    /// stays null until a caller sets it.
    /// </summary>
    [NonSerialized]
    public string HomeSceneScene_Text;

    /// <summary>
    /// 説明文テキスト（インスペクターで指定するテキスト）
    /// </summary>
    [SerializeField]
    private Text informationText;

    /// <summary>
    /// An empty string, so passing it clears the bar, and it still restarts the scroll if the bar
    /// was not already empty.
    /// </summary>
    [NonSerialized]
    public string Default_Text = string.Empty;

    [NonSerialized]
    public string QuestSelect_Text = "出撃するシナリオを選択できます。";

    [NonSerialized]
    public string PresentBoxScene_Text_Normal = "受け取りBOXは30日間保存されます。30日以上経過したアイテムは削除されますので注意してください。";

    [NonSerialized]
    public string PresentBoxScene_Text_Sort = "受け取るアイテムのソートが行えます。";

    [NonSerialized]
    public string DetailPopup_Text_Unit = "MSの詳細画面です。";

    [NonSerialized]
    public string DetailPopup_Text_Ace_Unit = "エースMSの詳細画面です。";

    [NonSerialized]
    public string DetailPopup_Text_Ship = "戦艦の詳細画面です。";

    [NonSerialized]
    public string DetailPopup_Text_Character = "キャラクターの詳細画面です。";

    [NonSerialized]
    public string DetailPopup_Text_Ace_Character = "エースキャラの詳細画面です。";

    [NonSerialized]
    public string DetailPopup_Text_OP = "オプションパーツの詳細画面です。";

    [NonSerialized]
    public string DetailPopup_Text_Item = "アイテムの詳細画面です。";

    [NonSerialized]
    public string DetailPopup_Text_Etc = "etc.の詳細画面です。";

    [NonSerialized]
    public string ListScene_Text_AceUnit = "あなたが所持している「エース機」のリストです。";

    [NonSerialized]
    public string ListScene_Text_AceCharacter = "あなたが所持している「エースキャラクター」のリストです。";

    [NonSerialized]
    public string ListScene_Text_Unit = "あなたが所持している「モビルスーツ（MS）」のリストです。";

    [NonSerialized]
    public string ListScene_Text_Character = "あなたが所持している「キャラクター」のリストです。";

    [NonSerialized]
    public string ListScene_Text_Ship = "あなたが所持している「戦艦」のリストです。";

    [NonSerialized]
    public string ListScene_Text_OP = "あなたが所持している「オプションパーツ（OP）」のリストです。";

    [NonSerialized]
    public string ListScene_Text_Item = "あなたが所持している「アイテム」のリストです。";

    [NonSerialized]
    public string ListScene_Text_Core = "あなたが所持している「コア」のリストです。";

    [NonSerialized]
    public string ListScene_Text_Dev_Execute = "開発中の「モビルスーツ（MS）」と「キャラクター」のリストです。";

    [NonSerialized]
    public string ListScene_Text_SortPopup = "リストの並び順を変更できます。ソート方法を指定してください。";

    [NonSerialized]
    public string OptionScene_Text_Normal = "サウンドやイベントスキップの設定が行えます。";

    [NonSerialized]
    public string OptionScene_Text_Push = "プッシュ通知の設定が行えます。";

    [NonSerialized]
    public string AreaSelectScene_Text = "出撃するエリアを選択できます。";

    [NonSerialized]
    public string ResultScene_Text = "獲得した戦利品です。";

    [NonSerialized]
    public string ResultScene_Lose_Text = "クエスト結果です。";

    [NonSerialized]
    public string QuestInformationScene_Text_Commond = "選択したシナリオの「指令」を確認できます。";

    [NonSerialized]
    public string QuestInformationScene_Text_Information = "選択したシナリオの報酬を確認できます。";

    [NonSerialized]
    public string ModeSelectScene_Text = "一人でプレイするかマルチプレイを行うか選択できます。";

    [NonSerialized]
    public string QuestStartScene_Text = "操作するエースを選択できます。エースをタップで部隊の編成を行えます。";

    [NonSerialized]
    public string EditScene_Text_ForceOK = "「搭載上限内」で、チーム編成を行ってください。";

    [NonSerialized]
    public string EditScene_Text_ForceNG = "最低限、「戦艦」と「エース（エース機ｘ１、エースキャラクターｘ１）」を選択しなければ、「グループ」として出撃できません。";

    [NonSerialized]
    public string EditScene_Text_ForceError3 = "「搭載上限」をオーバーしています。「搭載上限内」でチームを編成してください。";

    [NonSerialized]
    public string DevelopScene_Target_Select = "開発したい対象(MS/キャラクター)を選択してください。";

    [NonSerialized]
    public string DevelopScene_Status_Confirm = "この設定で開発/招集を行います｡よろしければ[開発/招集する]を選択してください｡使用した素材は無くなりますのでご注意ください。";

    [NonSerialized]
    public string DevelopScene_Status_Developing = "開発/招集中です。";

    [NonSerialized]
    public string DevelopScene_Status_Develop_Finished = "開発/招集が完了しました。";

    [NonSerialized]
    public string ArousalScene_Target_Select = "覚醒させたい対象(MS/キャラクター)を選択してください。";

    [NonSerialized]
    public string ArousalScene_Material_Select = "覚醒素材にする対象(MS/キャラクター)を選択してください。素材にした対象は無くなりますのでご注意ください。";

    [NonSerialized]
    public string ArousalScene_Target_Select_After = "この設定で覚醒を行います｡よろしければ[決定]を選択してください｡";

    [NonSerialized]
    public string ArousalScene_Confirm = "この設定で覚醒を行います｡よろしければ[覚醒]を選択してください｡使用した素材は無くなりますのでご注意ください。";

    [NonSerialized]
    public string StepUpScene_None_Target_Select = "強化したい対象(MS/キャラクター)を選択してください。";

    [NonSerialized]
    public string StepUpScene_Target_Select = "強化したい対象(MS/キャラクター)を選択してください。強化したいエースを長押しすると現在のステータスが表示されます。";

    [NonSerialized]
    public string StepUpScene_Core_Select = "強化素材にするコアを選択してください。素材にしたコアは無くなりますのでご注意ください。強化したいエースを長押しすると現在のステータスが表示されます。";

    [NonSerialized]
    public string StepUpScene_Confirm_Button_Active = "この組み合わせでよろしければ[決定]を選択してください。";

    [NonSerialized]
    public string StepUpScene_Confirm = "この設定で強化を行います｡よろしければ[強化]を選択してください｡使用した素材は無くなりますのでご注意ください。";

    [NonSerialized]
    public string JunkScene_TarSelect = "ジャンク/除隊したい対象(MS/キャラクター)を選択してください。";

    [NonSerialized]
    public string JunkScene_Confirm = "ジャンク/除隊した対象(MS/キャラクター)は無くなりますのでご注意ください。表示されるコアの中からランダムでコアが数量分獲得できます。未公開のシリーズコアは排出されません。";

    [NonSerialized]
    public string JunkScene_Proceeding = "ジャンク/除隊を実行中です。";

    [NonSerialized]
    public string JunkScene_Completed = "ジャンク/除隊が完了しました。";

    [NonSerialized]
    public string JunkScene_Result = "獲得したアイテムです。";

    [NonSerialized]
    public string JunkScene_DuringTab = "ジャンク/除隊を実行中、完了したMS/キャラクターです。時間表示がなくなると「完了」します。";

    [NonSerialized]
    public string RestrengthenScene_TarSelect = "再強化したい対象を選んでください。";

    [NonSerialized]
    public string RestrengthenScene_CardSelect = "再強化に使用するカードを選択してください。";

    [NonSerialized]
    public string RestrengthenScene_TarMaterialList = "再強化素材を選んでください。使用した素材は無くなりますのでご注意ください。";

    [NonSerialized]
    public string RestrengthenScene_ChangeWeapons = "入れ替えたい内容を選択してください。";

    [NonSerialized]
    public string RestrengthenScene_Confilm = "この設定で再強化を行います｡よろしければ[再強化する]を選択してください｡使用した素材は無くなりますのでご注意ください。";

    [NonSerialized]
    public string RestrengthenScene_Finished = "再強化が完了しました。";

    [NonSerialized]
    public string RestrengthenScene_After_Select_Material = "この設定でよろしければ[再強化内容確認]を選択してください｡";

    /// <summary>
    /// 文字列の速さ
    /// </summary>
    [SerializeField]
    private float textSpeed = 150f;

    /// <summary>
    /// 文字列の位置X。ここで調整した時の位置をゼロ地点として動作する。
    /// </summary>
    [SerializeField]
    private float PosX = 400f;

    /// <summary>
	/// Start this instance.
	/// </summary>
    private void Start()
    {

    }

    /// <summary>
    /// 説明文テキストを入れる
    /// </summary>
    /// <param name="text">説明文テキスト</param>
    public void SetText(string text)
    {
        
		// Unity's bool test on a component is false when it is unassigned or destroyed, and then
		// SetText does nothing.
		if (informationText) {

			// Setting the same text again touches neither lastText nor the tween, so repeated
			// calls do not restart the scroll.
			if (informationText.text != text) {
				// Example: the bar shows A and SetText(B) stores A here; SetLastText then shows A
				// and stores B, so two calls in a row swap between the two texts.
				lastText = informationText.text;
				informationText.text = text;
				//動きを止めて再開
				iTween.Stop(informationText.gameObject);
				// The coroutine is started by name, so the string must match the method name
				// exactly; a rename is only noticed at runtime.
				StartCoroutine ("UpdateTweenAnimetion");
			}

		}
        
    }

    /// <summary>
    /// Holds the text shown before the latest change, and stays null until the first change.
    /// </summary>
    private string lastText;

    //反映されやすかったので
    public void SetLastText()
    {
        // Goes through SetText, so it does nothing when the previous text equals the current one,
        // and otherwise restarts the scroll.
        SetText(lastText);
    }

    /// <summary>
    /// 説明文に動きを入れる
    /// </summary>
    private IEnumerator UpdateTweenAnimetion()
    {
        // Waiting one frame means sizeDelta is read after the frame in which the text changed, not
        // right away.
        yield return null;

        // Start and end points mirror each other around 0, with PosX as padding on both sides.
        // Example: width 600 with PosX 400 gives 700, so the text runs from x=700 to -700, which
        // is 1400 units at 150 per second, about 9.3 s per pass.
        float toPosX = PosX + (informationText.rectTransform.sizeDelta.x / 2);
        informationText.rectTransform.localPosition = new Vector3(toPosX, informationText.rectTransform.localPosition.y, informationText.rectTransform.localPosition.z);
        // The loop starts whatever the text's width is, and this file stops it only in SetText.
        iTween.MoveTo(informationText.gameObject,
            iTween.Hash(
                "x", -toPosX,
                "isLocal", true,
                "speed", textSpeed,
                "easeType", iTween.EaseType.linear,
                "loopType", iTween.LoopType.loop
            )
        );
    }
}
