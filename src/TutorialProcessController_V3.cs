/*
 * Runs a step-by-step tutorial driven by one progress value. Clicks or direct assignment change
 * the step, and the setter pushes each change to a view mask: the highlighted target, optional
 * step text loaded from a CSV, whether the mask is shown, and the tutorial camera around battle.
 * The text table is filled in Start, and the object survives scene loads until a scene named
 * GGENE_BREAK is loaded. A skip popup can end the tutorial or jump to a step chosen by the saved
 * user tutorial process.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

public class TutorialProcessController_V3 : SingletonMonoBehaviour<TutorialProcessController_V3>
{
	//チュートリアル進行状況
	public enum TutorialProgress
	:int
	{
		/// <summary>
		/// Explicit values start at -1, so HOME_SELECT is 0, EDIT_ACE_SELECT_UNIT is 6, and each
		/// later member is one more than the one before; OnClickButton and the setter depend on
		/// this numbering.
		/// </summary>
		NULL = -1,
		HOME_SELECT,                 //ホーム画面
		SCENARIO_SELECT,             //ステージ選択
		MAP_SELECT,                  //マップ
		COMMAND_SELECT,              //コマンド
		PLAY_MODE_SELECT,            //プレイモード選択
		GROUP_EDIT_SELECT,           //グループ編成
		EDIT_ACE_SELECT_UNIT,        //ユニット選択
		EDIT_ACE_DECISION_UNIT,      //ユニット決定
		EDIT_ACE_SELECT_CHAR,        //キャラ選択
		EDIT_ACE_DECISION_CHAR,      //キャラ決定
		EDIT_SHIP_SELECT_UNIT,       //ユニット選択
		EDIT_SHIP_DECISION_UNIT,     //ユニット決定
		EDIT_SHIP_SELECT_CHAR,       //キャラ選択
		EDIT_SHIP_DECISION_CHAR,     //キャラ決定
		EDIT_TEAM_SELECT_UNIT,       //ユニット選択
		EDIT_TEAM_DECISION_UNIT,     //ユニットを並び替える
		EDIT_TEAM_SELECT_CHAR,       //キャラ選択
		EDIT_TEAM_DECISION_CHAR,     //キャラを並び替える
		EDIT_TEAM_SELECT_TACTICS,    //戦術を選ぶ
		EDIT_AUTO_ORGANIZATION,      //自動編成する
		EDIT_AUTO_LEAVEL,            //レベル表示
		EDIT_AUTO_COMPLET,           //決定
		EDIT_SHIP_SELECT_SUBMIT,     //出撃ボタン選択
		GROUP_BATTLE_START_SELECT,   //スタートボタン選択
		BATTLE_START,                //戦闘開始 
		BATTLE_END,                  //戦闘終了
		RESULT_INIT,                 //リザルト開始
		TUTORIAL_END,                //チュートリアル終了
		DESTROY,                     //コントローラー破棄
		DEVELOPMENT_SELECT,          //開発のアイコン << ここまでチュートリアル >>
		DEVELOPMENT_MS_SELECT,       //開発画面への進行
		DEVELOPMENT_MS_CHECK1,       //開発画面の参照
		DEVELOPMENT_MS_CHECK2,       //開発画面の参照
		DEVELOPMENT_MS_START,        //開発画面の参照完了
		DEVELOPMENT_MS_START_CHECK,  //開発画面の参照完了
		DEVELOPMENT_MS_START1,       //開発開始のやりかた
		DEVELOPMENT_MS_ITEM_BUTTON,  //開発アイテムボタンを押す
		DEVELOPMENT_MS_ITEM_SELECT,  //開発アイテムを選択
		DEVELOPMENT_MS_ITEM_USE,     //開発アイテムを使用する
		DEVELOPMENT_MS_ITEM1,        //開発アイテムの説明
		DEVELOPMENT_MS_COMPLETE,     //開発開始
		DEVELOPMENT_MS_ANIME,        //開発アニメーション
		DEVELOPMENT_CR_TAB,          //クルーのタブ表示
		DEVELOPMENT_CR_SELECT,       //クルーを選ぶ
		DEVELOPMENT_CR_CHECK1,       //開発成功以外の参照
		DEVELOPMENT_CR_CHECK2,       //データ参照
		DEVELOPMENT_CR_START,        //開発開始の説明
		DEVELOPMENT_CR_START_CHECK,  //開発開始の説明
		DEVELOPMENT_CR_START1,       //開発基礎点
		DEVELOPMENT_CR_START2,       //開発確立
		DEVELOPMENT_CR_ITEM_BUTTON,  //確立アップはアイテムを使ってあげよう
		DEVELOPMENT_CR_ITEM_SELECT,  //確立アップはアイテムを使ってあげよう
		DEVELOPMENT_CR_ITEM_USE,     //確立アップはアイテムを使ってあげよう
		DEVELOPMENT_CR_ITEM1,        //確立アップ
		DEVELOPMENT_CR_ITEM2,        //確立アップ
		DEVELOPMENT_CR_COMPLETE,     //完了前チェック
		DEVELOPMENT_CR_ANIME,        //完了のアニメーション説明
		DEVELOPMENT_BACK,            //ホームにかえろう
		COMMAND_SELECT_WAIT,         //コマンド選択待ち
	}

	[SerializeField]
	TutoriaViewMask_V3 tutorialViewMask = null;
	/// <summary>
	/// Maps a step's int value to its display text; filled by TutorialTextCSV.
	/// </summary>
	Dictionary<int , string > processText = new Dictionary<int , string>();

	public static TutorialProcessController_V3 INSTANCE = null;
	/// <summary>
	/// Stores the base class Instance in the static INSTANCE field and returns it.
	/// </summary>
	public static TutorialProcessController_V3 FindObjectInHierarchy()
	{
		INSTANCE = Instance;
		return INSTANCE;
	}

	//チュートリアルで参考にしているもの
	[SerializeField]
	TutorialProcessController_V3.TutorialProgress tutorialProgress;
	public TutorialProcessController_V3.TutorialProgress progress
	{
		get
		{
			return tutorialProgress;
		}
		set
		{
			// This compares the old value before it is overwritten, so leaving
			// DEVELOPMENT_MS_SELECT starts a one second click block.
			if (tutorialProgress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_SELECT)
			{
				StartCoroutine(WaitBlock(1.0f));
			}


			tutorialProgress = value;
			// The mask gets the new step as an int, and text is sent only for steps that have a
			// CSV entry.
			tutorialViewMask.MaskTargetUpdate((int)tutorialProgress);
			//テキストの反映が存在する場合
			if (processText.ContainsKey((int)tutorialProgress))
			{
				tutorialViewMask.TargetTextUpdate((int)tutorialProgress, processText[(int)tutorialProgress]);
			}

			//地上戦闘開始
			if (tutorialProgress == TutorialProcessController_V3.TutorialProgress.BATTLE_START)
			{
				tutorialCamera.gameObject.SetActive(false);
			}
			//地上戦闘終了
			else if (tutorialProgress == TutorialProcessController_V3.TutorialProgress.BATTLE_END)
			{
				tutorialCamera.gameObject.SetActive(true);
				gameObject.SetActive(true);
			}


			//フィールド
			if ((int)tutorialProgress < (int)TutorialProcessController_V3.TutorialProgress.EDIT_ACE_SELECT_UNIT && (int)tutorialProgress != (int)TutorialProcessController_V3.TutorialProgress.HOME_SELECT)
			{
				tutorialViewMask.HideMaskPos();
			}
			else
			{
				tutorialViewMask.ShowMaskPos();
			}
		}
	}

	[SerializeField]
	UnityEngine.Camera tutorialCamera;

	[SerializeField]
	GameObject skipPopup;
	[SerializeField]
	ResultButtonPanel_V3 skipButton;

	public void SkipCheckPopup()
	{
		GameObject popup = GameObject.Instantiate(skipPopup) as GameObject;
		Transform PopupPanel = transform.FindChild("PopupPanel");
		PopupPanel.gameObject.SetActive(true);
		popup.transform.parent = PopupPanel;
		popup.transform.localScale = Vector3.one;
		popup.transform.localPosition = Vector3.zero;
		string str;



        // Both the message and the second callback's target step depend on whether the saved
        // process is below 400.
        if (GlobalDatas_V3.m_userdata.m_tutorialProcess < 400)
			str="チュートリアルをスキップしますか？";
		else
			str="チュートリアルを再開せずに\nスキップしますか？";


		


		// The first callback hides ProgressPanel, moves to RESULT_INIT and goes home; the second
		// sets a step and shows the mask again.
		popup.GetComponent<CommonPopup_V3>().Init(str, ()=>{
			//チュートリアル終了
			transform.FindChild("ProgressPanel").gameObject.SetActive(false);
			progress = TutorialProcessController_V3.TutorialProgress.RESULT_INIT;
			skipButton.HomeButton();
		}, ()=>{

      if (GlobalDatas_V3.m_userdata.m_tutorialProcess < 400)
				progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_SELECT;
			else
				progress = TutorialProcessController_V3.TutorialProgress.HOME_SELECT;

			ShowTutorialMask();});

	}

	public void ShowTutorialMask()
	{
		tutorialViewMask.ShowMaskPos();
	}

	public void OnClickButton()
	{
		//ブロック中はおけない
		if(isBlock)return;
		switch(progress)
		{
		// Two steps skip ahead instead of adding one: MS_ITEM_BUTTON jumps over ITEM_SELECT and
		// ITEM_USE, and CR_ITEM_BUTTON jumps over ITEM_SELECT, ITEM_USE and ITEM1.
		case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ITEM_BUTTON:
			progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ITEM1;
			break;
		case TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ITEM_BUTTON:
			progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ITEM2;
			break;
		default:
			// Every other step moves to the next enum value, e.g. MAP_SELECT (2) becomes
			// COMMAND_SELECT (3).
			progress = (TutorialProcessController_V3.TutorialProgress)((int)progress + 1);
			break;
		}
	}
	[SerializeField]
	bool isBlock = false;
	/// <summary>
	/// Sets isBlock for waitTime seconds; OnClickButton ignores clicks until it is cleared.
	/// </summary>
	public IEnumerator WaitBlock(float waitTime)
	{
		isBlock = true;
		yield return new WaitForSeconds(waitTime);
		isBlock = false;
	}

	void TutorialTextCSV()
	{
		processText = new Dictionary<int , string>();
		List<string> processText_temp = TutorialCSVReader(GameResourcesRoot.V3_PATH + "tutorial/tutorial_text.csv");
		if (processText_temp == null)
			return;
		// Every four split entries are treated as one row; i = 0 is skipped as the header row.
		// Entry i+1 is parsed as the key and entry i+2 is the text.
		for (int i = 0 ; i < processText_temp.Count - 4 ; i += 4)
		{
			//フィールドが文字列の場合は除去
			if (i != 0)
			{
				int index = int.Parse(processText_temp[i + 1]);
				string text = processText_temp[i + 2];
				// If a key appears twice, the first text is kept.
				if (!this.processText.ContainsKey(index))
				{
					// Literal backslash-n sequences in the file become real line breaks.
					text = text.Replace("\\n", "\n");
					this.processText.Add(index, text);
				}
			}
		}
	}

	public List<string> TutorialCSVReader(string csv)
	{
		   byte[] buffer = FileLoader.load(csv);
		if (buffer == null)
			return null;
		   // Decodes UTF-16 little-endian and skips the first two bytes, the byte order mark.
		   string str = System.Text.Encoding.Unicode.GetString(buffer, 2, buffer.Length - 2);
		str = str.Replace("\"", string.Empty);
		// Quotes are removed, then the text is split on commas and line-break characters, so each
		// CRLF leaves an empty entry between the \r and the \n.
		return new List<string>(str.Split(new char[]{',', '\r', '\n'}));
	}

	void Start()
	{
		// Keeps the controller alive across scene loads; OnLevelWasLoaded ends that.
		DontDestroyOnLoad(gameObject);
		TutorialTextCSV();
	}

	void OnLevelWasLoaded()
	{
		if(Application.loadedLevelName == "GGENE_BREAK")
		{
			DestroyInstance();
		}
	}
	[ContextMenu("TestFuncSetProgress")]
	void TestFuncSetProgress()
	{
		// Assigning the current value back runs the setter again and refreshes the mask, text and
		// camera; it is reached from the component's context menu.
		progress = tutorialProgress;
	}
}
