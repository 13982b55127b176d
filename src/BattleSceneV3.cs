/*
 * Drives one V3 battle through the Unity lifecycle. Awake sizes the logical screen, Start builds
 * BattleSceneV3Main from createNextParam and hands it to MenuScene, and OnDestroy drops it and
 * turns IRes frame drawing off again. createNextParam reads the selected scenario and the
 * BattleData_V3 instance, and both may be absent. _battleSceneV3Main is static, so
 * OnSpAttackButton only does something between Start and OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// "BattleScene_V3"のシーンに置く. 選んだシナリオとBattleData_V3の配置から戦闘(BattleSceneV3Main)を作り、
/// MenuSceneに積んで動かす. 画面の大きさ(v3_width, v3_height)もここで決める.
/// </summary>
public class BattleSceneV3 : MonoBehaviour
{
	public static BattleSceneV3Main _battleSceneV3Main = null;

	//V3の画面の大きさ. 高さは480で、幅は画面の縦横比に合わせる(720以上)
	public static int v3_width = IResSceneManager.WINDOW_WIDTH;
	public static int v3_height = IResSceneManager.WINDOW_HEIGHT;
	//横に広い画面で720の戦場を中央に置くためのずれ
	public static float aspect_offset = 0f;

	//Command_missionの時間(フレーム)を秒にする
	public const int ApplicationFrameRate = 60;

	[SerializeField]
	private BattleUIV3 battleUI;
	[SerializeField]
	private SpAttackPopupV3 spAttackPopup;

	void Awake()
	{
		v3_height = IResSceneManager.WINDOW_HEIGHT;
		v3_width = IResSceneManager.WINDOW_WIDTH;
		// Guards against a zero height; the width then stays at the default.
		if (Screen.height > 0)
		{
			// The width follows the screen ratio at height 480, e.g. 1920x1080 gives 1920 * 480 /
			// 1080 = 853; narrower screens keep the default width.
			v3_width = Math.Max(IResSceneManager.WINDOW_WIDTH, (int)(Screen.width * (float)v3_height / Screen.height));
		}
		// Negative on wide screens, e.g. width 853 gives (720 - 853) / 2 = -66.5.
		aspect_offset = (IResSceneManager.WINDOW_WIDTH - v3_width) / 2f;
	}

	void Start()
	{
		_battleSceneV3Main = new BattleSceneV3Main(MenuScene.m_instance, battleUI, spAttackPopup, createNextParam());
		MenuScene.m_instance.clearAddScene(_battleSceneV3Main);
		// 戦場はIResで描くので、V3の画面の間止めている描画を戻す
		IResSceneManager.frameDraw = true;
	}

	void OnDestroy()
	{
		_battleSceneV3Main = null;
		IResSceneManager.frameDraw = false;
	}

	/// <summary>
	/// 必殺攻撃ボタン(シーンのボタンから呼ぶ).
	/// </summary>
	public void OnSpAttackButton()
	{
		if (_battleSceneV3Main != null)
		{
			_battleSceneV3Main.OpenSpAttack();
		}
	}

	/// <summary>
	/// 選んだシナリオと配置データから戦闘の引数を作る.
	/// </summary>
	public static BattleScene.NextParam createNextParam()
	{
		BattleScene.NextParam param = new BattleScene.NextParam();
		param.type = BattleScene.NextParam.BATTLE_STAGE_TYPE.Normal_Stage;
		stage_info_base_param stage = new stage_info_base_param();
		ScenarioInfoBaseParam_V3 info = ScenarioData_V3.selectedInfo;
		// With no selected scenario, the stage fields keep their defaults.
		if (info != null)
		{
			stage.id = info.id;
			stage.name = info.name;
			stage.location = info.location;
			stage.exp = info.exp;
			stage.capital = info.capital;
			stage.three_way_type = info.three_way_type;
			stage.max_attack_power = info.max_attack_power;
			stage.max_dexterity = info.max_dexterity;
			stage.normal_attack_power = info.normal_attack_power;
			stage.normal_dexterity = info.normal_dexterity;
		}
		// Set whether or not a scenario is selected.
		stage.continue_limit_num = BattleSceneV3Main.CONTINUE_LIMIT;
		param.m_stage = stage;

		BattleData_V3 data = BattleData_V3.Instance;
		List<battle_base_param> masters = new List<battle_base_param>();
		if (data != null && data.battle_base_params != null)
		{
			// Each base param is converted in order; with no data, the list stays empty.
			Array.ForEach(data.battle_base_params, v => masters.Add(BattleSceneV3Main.convertParam(v)));
		}
		param.m_battleInfo = QuestDetailsObject.createBattleInfo(masters.ToArray());
		if (data != null && data.item_id != null)
		{
			// Copies up to the shorter of the two arrays; a non-numeric id becomes 0, and slots
			// past the data stay as they were.
			for (int i = 0; i < data.item_id.Length && i < param.m_usedItemAppIDArray.Length; ++i)
			{
				int id;
				param.m_usedItemAppIDArray[i] = int.TryParse(data.item_id[i], out id) ? id : 0;
			}
		}
		return param;
	}
}
