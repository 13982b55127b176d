/*
 * Keeps one battle data object alive across the quest, lobby, battle and result scenes. It holds
 * communication data for a battle plus local lookups such as weapon animations. Start discards
 * duplicate instances and marks the survivor DontDestroyOnLoad. OnLevelWasLoaded calls
 * DestroyInstance for any scene outside its list, and ResetBattleData zeroes the per-battle result
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;
using PrilaLio;

public class BattleData_V3 : SingletonMonoBehaviour<BattleData_V3>
{

	/**************************************************/
	// 通信データとなるもの
	/**************************************************/
	//ダメージ算出用のユニットデータ
	[System.NonSerialized]
	public GameConnectProt.v3_battle_base_param[] battle_base_params;

	//戦闘BPデータ
	[System.NonSerialized]
	public GameConnectProt.v3_bp_data[] bp_datas;
	
	//① 選択したステージID
	[System.NonSerialized]
	public short 			master_num;

	//② クリアしたかのフラグ
	[System.NonSerialized]
	public byte			clear;
	
	//③ シナリオが動いたかどうかをみるフラグ
	[System.NonSerialized]
	public string 			scenario_id;

	//失ったアイテムの数
	[System.NonSerialized]
	public byte				lost_item_num;

	//失ったアイテムのID（サーバ分のアイテムを保存しているマスタから引いて使う）
	[System.NonSerialized]
	public string[] 			lost_item_id;

	//通常ドロップアイテム
	[System.NonSerialized]
	public string[] 			item_id;
	
	//④ 強制セーブするか
	[System.NonSerialized]
	public GameConnectProt.v3_force_save_data_ace[] force;

	//戦闘時間
	[System.NonSerialized]
	public int			time;
	
	//ブレイク回数
	[System.NonSerialized]
	public short		break_num;
	
	//ブレイク時間
	[System.NonSerialized]
	public int 			break_time;
	
	//与ダメージ
	[System.NonSerialized]
	public int			damage;
	
	//与ダメージの回数
	[System.NonSerialized]
	public int			damage_num;
	
	//指揮コマンド発動回数
	[System.NonSerialized]
	public byte 			command_id_array_num;
	
	//指揮コマンドのIDの配列
	[System.NonSerialized]
	public int[] 			command_id_array;
	
	//入手した機銃使った際のポジションIDの数
	[System.NonSerialized]
	public byte				drop_trophy_pos_id_num;

	//入手した機銃使った際のポジションIDの配列
	[System.NonSerialized]
	public string[] 		drop_trophy_pos_id;

	//フローチャートの数
	[System.NonSerialized]
	public byte				scenario_command_num;
	
	//フローチャートを動かした回数
	[System.NonSerialized]
	public GameConnectProt.v3_scenario_command_data[] scenario_command_data;
	/**************************************************/
	
	
	////////////////////////ローカルで使うためのもの///////////////////////
	//武器攻撃時のアニメーション
	[System.NonSerialized]
	public GameConnectProt.v3_weapon_animation_data[] weapon_animation;
	//パーティシステムで使うリスト
	[System.NonSerialized]
	public Dictionary<string,string> appliIdToposId =  new Dictionary<string, string> ();//v2ではList
	///////////////////////////////////////////////////////////////////////
	
	void Start ()
	{
		// A copy that is not the registered singleton instance, such as one placed in a later
		// scene, removes itself so that only one survives.
		if( this != SingletonMonoBehaviour<BattleData_V3>.Instance ||
		   Application.loadedLevel.ToString() == "GGENE_BREAK" )
		{
			Destroy( gameObject );
			return;
		}
		// Survives scene loads; OnLevelWasLoaded decides when it goes away.
		DontDestroyOnLoad( gameObject );
	}

	/// <summary>
	/// Builds an AceMSObject from the item ID, then matches its unit ID and the ID of weapon
	/// weponNumber against each weapon_animation entry. The first entry matching both gives the
	/// animation ID; with no match, the unit ID itself is returned. weapon_animation must be set
	/// before calling, since its Length is read.
	/// </summary>
	public string GetWeponAnimation(string itemID, byte weponNumber)
	{

		AceMSObject aceObj = AceMSObject.createObject(itemID);
		
		string aceUnitAppliItemID = aceObj.getID().ToString();
		string weaponAppliItemID = aceObj.getWeaponID(weponNumber);
		
		for(int i = 0; i < weapon_animation.Length;i++){
			if(weapon_animation[i].ace_unit_appli_item_id == aceUnitAppliItemID && weapon_animation[i].weapon_appli_item_id == weaponAppliItemID)
			{

				return weapon_animation[i].animation_id;
			}
		}
		
		return aceUnitAppliItemID;
	}
	
	/// <summary>
	/// Same lookup as the string overload, for callers that already hold the AceMSObject.
	/// </summary>
	public string GetWeponAnimation(AceMSObject aceObj, byte weponNumber)
	{		
		string aceUnitAppliItemID = aceObj.getID().ToString();
		string weaponAppliItemID = aceObj.getWeaponID(weponNumber);
		for(int i = 0; i < weapon_animation.Length;i++){		
			if(weapon_animation[i].ace_unit_appli_item_id == aceUnitAppliItemID && weapon_animation[i].weapon_appli_item_id == weaponAppliItemID)
			{
				return weapon_animation[i].animation_id;
			}
		}	
		return aceUnitAppliItemID;
	}


	/// <summary>
	/// Resets the per-battle counters and arrays. Each count field and its array are set to 0 and
	/// an empty array together, so each count matches its array length afterwards. master_num,
	/// item_id, force, scenario_command_data, weapon_animation and appliIdToposId are left as they
	/// are.
	/// </summary>
	public void ResetBattleData()
	{
		//② クリアしたかのフラグ
		clear = 0;
		//③ シナリオが動いたかどうかをみるフラグ
		scenario_id = string.Empty;
		//失ったアイテムの数
		lost_item_num = 0;
		//失ったアイテムのID（サーバ分のアイテムを保存しているマスタから引いて使う）
		lost_item_id = new string[0];
		//戦闘時間
		time = 0;
		//ブレイク回数
		break_num = 0;
		//ブレイク時間
		break_time = 0;
		//与ダメージ
		damage = 0;
		//与ダメージの回数
		damage_num = 0;
		//指揮コマンド発動回数
		command_id_array_num = 0;
		//指揮コマンドのIDの配列
		command_id_array = new int[0];
		//入手した機銃使った際のポジションIDの数
		drop_trophy_pos_id_num = 0;
		//入手した機銃使った際のポジションIDの配列
		drop_trophy_pos_id = new string[0];
	}

	/// <summary>
	/// Runs after each scene load: the six listed quest, result, mode select, information, lobby
	/// and battle scenes keep this object, and any other scene calls DestroyInstance on it.
	/// </summary>
	void OnLevelWasLoaded()
	{
        //productionでは次シーンに行かないので直接ホームに戻るとロストするのを解決するためlobbyシーンから抜ける際にDestroyするよう変更
		if(Application.loadedLevelName == "QuestStartScene_V3" ||Application.loadedLevelName == "ResultScene_V3" || Application.loadedLevelName == "ModeSelectScene_V3" || Application.loadedLevelName == "QuestInformationScene_V3" || Application.loadedLevelName == "LobbyScene_V3" || Application.loadedLevelName == "BattleScene_V3" ){
			Debug.Log("BattleData_V3 : Active");
		}else{
			Debug.Log("BattleData_V3 : Destroy");
			DestroyInstance();
		}
    }
}
