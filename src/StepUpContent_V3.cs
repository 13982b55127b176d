/*
 * Helper for the step-up confirm flow: it takes a StepUpConfirmData_V3 (item id, Type 0 for a unit
 * and any other value for a character, target wake rank, and StepUpCoreData mapping a core-kind
 * key to a count) and turns it into a projected save-data state, a server material list and
 * several checks and preview values. Keys 0 to 7 mean the same stat kind everywhere: stat fields,
 * master item ids, base-status arrays and animation strings. Saved state is read from
 * GlobalDatas_V3.m_userdata and capital from GlobalDatas.m_userdata. The level projection depends
 * on the per-rank core tables and the level table below agreeing with each other.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

/// <summary>
/// StepUpContentの補助的な機能を持ったclass

/// </summary>
#pragma warning disable 612
public class StepUpContent_V3
{
	/// <summary>
	/// Per-rank core caps for every growth id except 2; GetCoreLimitOfWakeRankTotal adds them up,
	/// so ranks 1 and 2 together allow 600 + 520 = 1120 cores.
	/// </summary>
	private const int l1CoreLimit = 600;	// ランク1の際コア上限
	private const int l2CoreLimit = 520;	// ランク2の際コア上限
	private const int l3CoreLimit = 210;	// ランク3の際コア上限
	private const int l4CoreLimit = 170;	// ランク4の際コア上限

	/// <summary>
	/// Every member is static, so an instance carries no state.
	/// </summary>
	public StepUpContent_V3()
	{
	
	}

	/// <summary>
	/// 強化確認用データを反映させたセーブデータを
	/// 返す
	/// </summary>
	/// <param name="confirmData"></param>
	/// <returns></returns>
	public static StepUpConfirmData_V3 UpdateSaveData( StepUpConfirmData_V3 confirmData )
	{
		// Only 0 selects the unit path; any other Type value, 2 included, takes the character
		// path.
		if( confirmData.Type == 0 )
		{
			return getAfterStepUpUnitConfirmData( confirmData );
		}
		else
		{
			return getAfterStepUpCharacterConfirmData( confirmData );
		}
	}


	/// <summary>
	/// 現状セーブデータ＋確認データから強化後のセーブデータ内容を得る関数(ユニット)
	/// </summary>
	/// <param name="confirmData">Confirm data.</param>
	public static StepUpConfirmData_V3 getAfterStepUpUnitConfirmData( StepUpConfirmData_V3 confirmData )
	{
		// Stat additions are indexed by StepUpCoreData keys 0 through 7 below, so the map is
		// expected to hold all eight keys, with zero for unused kinds.
		AceUnitData beforeUnitData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData( confirmData.ConfirmItemId ) ;
		AceUnitData afterUnitData = new AceUnitData();
		
		AceUnitData.copy( ref afterUnitData, ref beforeUnitData );

		// HPパラメータへの反映(200/300を使用)
		afterUnitData.hp += (short)confirmData.StepUpCoreData[0];

		// 命中(100)
		afterUnitData.hit_score += (short)confirmData.StepUpCoreData[1];

		// 攻撃(近)(200)
		afterUnitData.short_power += (short)confirmData.StepUpCoreData[2];

		// 攻撃(中)(200)
		afterUnitData.middle_power += (short)confirmData.StepUpCoreData[3];

		// 攻撃(遠)(200)
		afterUnitData.long_power += (short)confirmData.StepUpCoreData[4];

		// 防御(200)
		afterUnitData.defense += (short)confirmData.StepUpCoreData[5];

		// 反応(200)
		afterUnitData.response += (short)confirmData.StepUpCoreData[6];

		// 速度(100)
		afterUnitData.speed += (short)confirmData.StepUpCoreData[7];

		// 合計コア数を増やす(HP分、コア10として反映してあるため正常な値)
		afterUnitData.use_core += GetCoreCount( confirmData );

		// レベルの増加処理
		//　CSVよりコア数による限界値を取得し、それを引く。
		//　次に覚醒ランクから次の覚醒ランクにかかるレベルを求める。(Lv55-Lv66)
		// 前項で求めた値に基づいて計算して、適正値を求める
		DataBaseAceUnit.AceUnitInfo aceUnitInfo = DataBaseAceUnit.searchIDInfo( beforeUnitData.id );
		// The new level is placed linearly inside the target rank's band: the cores used past the
		// previous ranks' cumulative cap, as a share of this rank's cap, scale the level gap
		// between the two ranks' maximum levels.
		int beforeCoreLimit = GetCoreLimitOfWakeRankTotal( confirmData.ConfirmWakeRank - 1, ( int )aceUnitInfo.Growth );
		
		int restCore       = afterUnitData.use_core - beforeCoreLimit;
		int maxLevelAfter  = GetMaxLevelOfWakeRank( confirmData.ConfirmWakeRank );
		int maxLevelBefore = GetMaxLevelOfWakeRank( confirmData.ConfirmWakeRank - 1 );
		int coreLimit      = GetCoreLimitOfWakeRank( confirmData.ConfirmWakeRank, aceUnitInfo.Growth );
		
		// Integer division truncates. Example for a growth id other than 2 at ConfirmWakeRank 2
		// with use_core 860: restCore = 860 - 600 = 260, and 260 * (65 - 55) / 520 = 5, so the
		// level is 60. GetCoreLimitOfWakeRank is nonzero only for ranks 1 to 4, so the divisor
		// relies on ConfirmWakeRank staying in that range.
		int addLevel = ( restCore * ( maxLevelAfter - maxLevelBefore ) ) / coreLimit;
		int levelNum = addLevel + maxLevelBefore;

		// Only the upper bound is clamped; if use_core is below the previous cumulative cap,
		// restCore is negative and the level can fall under maxLevelBefore.
		if( levelNum > maxLevelAfter )
		{
			levelNum = maxLevelAfter;
		}

		afterUnitData.level = ( short )levelNum;

		// このセーブデータを用いて、確認データを上書きして、終了
		confirmData.UnitSaveData = afterUnitData.getServerData();

		// The caller gets back the same instance it passed in, with UnitSaveData now set.
		return confirmData;
	}

	/// <summary>
	/// 現状セーブデータ＋確認データから強化後のセーブデータ内容を得る関数(キャラ)
	/// </summary>
	/// <param name="confirmData">Confirm data.</param>
	public static StepUpConfirmData_V3 getAfterStepUpCharacterConfirmData( StepUpConfirmData_V3 confirmData )
	{
		// Characters follow the unit scheme but read only keys 2 to 6, so any counts under keys 0,
		// 1 or 7 still raise use_core through GetCoreCount without changing a stat.
		AceCharData beforeCharData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData( confirmData.ConfirmItemId ) ;
		AceCharaObject character   = AceCharaObject.createObject( confirmData.ConfirmItemId );
		
		AceCharData afterCharData = new AceCharData();
		
		AceCharData.copy( ref afterCharData, ref beforeCharData );

		// 攻撃(近)(200)
		afterCharData.short_power += (short)confirmData.StepUpCoreData[2];

		// 攻撃(中)(200)
		afterCharData.middle_power += (short)confirmData.StepUpCoreData[3];

		// 攻撃(遠)(200)
		afterCharData.long_power += (short)confirmData.StepUpCoreData[4];

		// 防御(200)
		afterCharData.defense += (short)confirmData.StepUpCoreData[5];

		// 反応(200)
		afterCharData.response += (short)confirmData.StepUpCoreData[6];

		// 合計コア数を増やす
		afterCharData.use_core += GetCoreCount( confirmData );
		
		// レベルの増加処理
		//　CSVよりコア数による限界値を取得し、それを引く。
		//　次に覚醒ランクから次の覚醒ランクにかかるレベルを求める。(Lv55-Lv66)
		// 前項で求めた値に基づいて計算して、適正値を求める
		DataBaseAceChara.AceCharaInfo aceCharaInfo = DataBaseAceChara.searchIDInfo( beforeCharData.id );
		// Same band calculation as the unit path, with the growth id taken from the character
		// master info. Example at ConfirmWakeRank 1: the previous cap is 0, the levels run from 1
		// to 55, and 300 cores give 300 * 54 / 600 = 27, so the level is 28.
		int beforeCoreLimit = GetCoreLimitOfWakeRankTotal( confirmData.ConfirmWakeRank - 1, ( int )aceCharaInfo.Growth );
		
		int restCore       = afterCharData.use_core - beforeCoreLimit;
		int maxLevelAfter  = GetMaxLevelOfWakeRank( confirmData.ConfirmWakeRank );
		int maxLevelBefore = GetMaxLevelOfWakeRank( confirmData.ConfirmWakeRank - 1 );
		int coreLimit      = GetCoreLimitOfWakeRank( confirmData.ConfirmWakeRank, aceCharaInfo.Growth );
		
		int addLevel     = ( restCore * ( maxLevelAfter - maxLevelBefore ) ) / coreLimit;
		int levelNum     = addLevel + maxLevelBefore;

		if( levelNum > maxLevelAfter )
		{
			levelNum = maxLevelAfter;
		}

		afterCharData.level = ( short )levelNum;

		// The result is stored in CharacterSaveData; UnitSaveData is left as it was.
		confirmData.CharacterSaveData = afterCharData.getServerData();

		return confirmData;
	}


	/// <summary>
	/// 現在のステップアップコア数を返す
	/// </summary>
	public static int GetCoreCount( StepUpConfirmData_V3 confirmData )
	{
		int count = 0;

		// Adds every value, zero entries and the HP key included, so this is the total number of
		// cores, not the number of kinds.
		foreach( KeyValuePair<int, int> data in confirmData.StepUpCoreData )
		{
			count += data.Value;
		}

		return count;
	}

	/// <summary>
	/// 用いたコアの種類の数を返す
	/// </summary>
	public static int GetCoreTypeCount( StepUpConfirmData_V3 confirmData )
	{
		int count = 0;
		
		foreach( KeyValuePair<int, int> data in confirmData.StepUpCoreData )
		{
			// Only kinds with a nonzero count are counted, so an empty map or an all-zero map
			// returns 0.
			if( data.Value != 0 )
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// 現在の上昇グループより、ステップアップの際にかかる
	/// コア価格を返す。
	///
	/// </summary>
	public static int GetCorePriceOfWakeRank( int rank )
	{
		// For ranks 1 to 4 the price is 500 times the rank, for example rank 3 costs 1500; every
		// other value, 0 and negatives included, falls through to 2500.
		if( rank == 1 )
		{
			return 500;
		}
		else if( rank == 2 )
		{
			return 1000;
		}
		else if( rank == 3 )
		{
			return 1500;
		}
		else if( rank == 4 )
		{
			return 2000;
		}
		else // ランク５のステップアップはそもそもおきえない
		{
			return 2500;
		}
	}

	/// <summary>
	/// サーバー送信用のマテリアルデータリストを返す
	/// </summary>
	public static List<v3_ace_material_data> GetMaterialDataList( StepUpConfirmData_V3 confirmData )
	{
		// One entry per kind with a nonzero count, in the map's enumeration order; kinds with zero
		// cores are never sent.
		List<v3_ace_material_data> pReturn = new List<v3_ace_material_data>();

		foreach( KeyValuePair<int, int> data in confirmData.StepUpCoreData )
		{
			if( data.Value != 0 )
			{
				v3_ace_material_data materialData = new v3_ace_material_data();

				// The id depends on the target wake rank, the kind key and Type, and the player's
				// user item id is then looked up from it.
				string appliItemId   = GetCoreIdFromMasterData( confirmData.ConfirmWakeRank, data.Key, confirmData.Type );
				materialData.user_item_id = GlobalDatas_V3.m_userdata.searchAppliIDV3UserItemID( appliItemId );
				materialData.appli_item_id = appliItemId;
                materialData.num = data.Value;

				pReturn.Add( materialData );
			}
		}

		return pReturn;
	}

	/// <summary>
	/// ランク・コア種類ナンバーからApli Item Idを取得する
	/// </summary>
	public static string GetCoreIdFromMasterData( int rank, int coreType, int stepUpType )
	{
		// Unlike UpdateSaveData, this treats only 1 as a character; any other Type yields an empty
		// id.
		if( stepUpType == 0 )
		{
			return GetUnitCoreIdFromMasterData( rank, coreType );
		}
		else if( stepUpType == 1 )
		{
			return GetCharacterCoreIdFromMasterData( rank, coreType );
		}

		// An empty string here flows into appli_item_id and the user item lookup in
		// GetMaterialDataList.
		return string.Empty;
	}

	/// <summary>
	/// ランク・コア種類ナンバーからApli Item Idを取得する
	/// </summary>
	public static string GetUnitCoreIdFromMasterData( int rank, int coreType )
	{
		// Keys 1 to 7 map to the id bases ending in 100 to 700 in order, but key 0 (HP) maps to
		// the base ending in 800; keys outside 0 to 7 give an empty string.
		if( coreType == 0 )
		{
			return getUnitHpCoreIDFormMasterData( rank );
		}
		else if( coreType == 1 )
		{
			return getUnitHitCoreIDFormMasterData( rank );
		}
		else if( coreType == 2 )
		{
			return getUnitAttackCloseCoreIDFormMasterData( rank );
		}
		else if( coreType == 3 )
		{
			return getUnitAttackMiddleCoreIDFormMasterData( rank );
		}
		else if( coreType == 4 )
		{
			return getUnitAttackFarCoreIDFormMasterData( rank );
		}
		else if( coreType == 5 )
		{
			return getUnitDefenseCoreIDFormMasterData( rank );
		}
		else if( coreType == 6 )
		{
			return getUnitAbsCoreIDFormMasterData( rank );
		}
		else if( coreType == 7 )
		{
			return getUnitSpeedCoreIDFormMasterData( rank );
		}
		
		return string.Empty;
	}
		
	/// <summary>
	/// ランク・コア種類ナンバーからApli Item Idを取得する
	/// </summary>
	public static string GetCharacterCoreIdFromMasterData( int rank, int coreType )
	{
		// Only keys 1 to 6 have character ids; keys 0, 7 and any others return an empty string.
		if( coreType == 1 )
		{
			return getCharacterHitCoreIDFormMasterData( rank );
		}
		else if( coreType == 2 )
		{
			return getCharacterAttackCloseCoreIDFormMasterData( rank );
		}
		else if( coreType == 3 )
		{
			return getCharacterAttackMiddleCoreIDFormMasterData( rank );
		}
		else if( coreType == 4 )
		{
			return getCharacterAttackFarCoreIDFormMasterData( rank );
		}
		else if( coreType == 5 )
		{
			return getCharacterDefenseCoreIDFormMasterData( rank );
		}
		else if( coreType == 6 )
		{
			return getCharacterAbsCoreIDFormMasterData( rank );
		}

		return string.Empty;
	}

	/// <summary>
	/// 指定ランクまでのステップアップの上限コア数の合計を
	/// 返す
	/// </summary>
	public static int GetCoreLimitOfWakeRankTotal( int rank, int growthId )
	{
		// Returns the cumulative cap through the given rank. For growth id 2 the totals for ranks
		// 1 to 4 are 480, 710, 830 and 950; for every other growth id they are 600, 1120, 1330 and
		// 1500. Rank 0 and ranks outside 0 to 4 return 0.
		if( rank == 0 )
		{
			return 0;
		}
		else if( rank == 1 )
		{
			// Growth id 2 uses its own numbers here, which must stay in step with the matching
			// branch in GetCoreLimitOfWakeRank.
			if( growthId == 2 ) // スナイパー用
			{
				return 480;
			}
			else
			{
				return l1CoreLimit;
			}
		}
		else if( rank == 2 )
		{
			if( growthId == 2 ) // スナイパー用
			{
				return 230 + 480;
			}
			else
			{
				return l2CoreLimit + l1CoreLimit;
			}
		}
		else if( rank == 3 )
		{
			if( growthId == 2 ) // スナイパー用
			{
				return 120 + 230 + 480;
			}
			else
			{
				return l3CoreLimit + l2CoreLimit + l1CoreLimit;
			}
		}
		else if( rank == 4 )
		{
			if( growthId == 2 ) // スナイパー用
			{
				return 120 + 120 + 230 + 480;
			}
			else
			{
				return l4CoreLimit + l3CoreLimit + l2CoreLimit + l1CoreLimit;
			}
		}
		
		return 0;
	}

	/// <summary>
	/// Resolves the item's save data, then its master info, and returns the cumulative cap through
	/// the Wake_rank stored in that master info rather than through ConfirmWakeRank.
	/// </summary>
	public static int GetCoreLimitOfWakeRankTotal( int type, string itemId )
	{
		int limit = 0;

		if( type == 0 )
		{
			AceUnitData beforeUnitData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData( itemId ) ;
			AceUnitData afterUnitData = new AceUnitData();
			
			AceUnitData.copy( ref afterUnitData, ref beforeUnitData );
			
			DataBaseAceUnit.AceUnitInfo aceUnitInfo = DataBaseAceUnit.searchIDInfo( beforeUnitData.id );
			
		
			// The rank and growth id are both read from the master info found by the saved id;
			// only that id comes from the save data.
			limit = GetCoreLimitOfWakeRankTotal( ( int )aceUnitInfo.Wake_rank, ( int )aceUnitInfo.Growth );
		}
		else
		{
			AceCharData beforeCharData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData( itemId ) ;
			AceCharData afterCharData = new AceCharData();
			
			AceCharData.copy( ref afterCharData, ref beforeCharData );
			
			DataBaseAceChara.AceCharaInfo aceCharaInfo = DataBaseAceChara.searchIDInfo( beforeCharData.id );
			
			
			limit = GetCoreLimitOfWakeRankTotal( ( int )aceCharaInfo.Wake_rank, ( int )aceCharaInfo.Growth );
		}

		return limit;
	}

	/// <summary>
	/// ステップアップコアの上限を計算し、返す。(Lv55-65など)
	///
	/// 
	/// </summary>
	/// <returns>The core limit of wake rank.</returns>
	/// <param name="rank">Rank.</param>
	public static int GetCoreLimitOfWakeRank( int rank, int growthId )
	{

		// Returns one rank's share of cores, not a running total; for growth id 2 that is 480,
		// 230, 120 and 120, otherwise the four constants. Any rank outside 1 to 4 returns 0.
		if( rank == 0 )
		{
			return 0;
		}
		else if( rank == 1 )
		{
			if( growthId == 2 ) // スナイパー用
			{
				return 480;
			}
			else
			{
				return l1CoreLimit;
			}
		}
		else if( rank == 2 )
		{
			if( growthId == 2 ) // スナイパー用
			{
				return 230;
			}
			else
			{
				return l2CoreLimit;
			}
		}
		else if( rank == 3 )
		{
			if( growthId == 2 ) // スナイパー用
			{
				return 120;
			}
			else
			{
				return l3CoreLimit;
			}
		}
		else if( rank == 4 )
		{
			if( growthId == 2 ) // スナイパー用
			{
				return 120;
			}
			else
			{
				return l4CoreLimit;
			}
		}
		
		return 0;
	}

	/// <summary>
	/// ステップアップグループにおける最大レベルを返す
	/// </summary>
	/// <returns>The max level of wake rank.</returns>
	/// <param name="rank">Rank.</param>
	public static int GetMaxLevelOfWakeRank( int rank )
	{
		// Rank 0 maps to level 1, and ranks 1 to 4 cap at 55, 65, 75 and 85; any other rank
		// returns 0.
		if( rank == 0 )
		{
			return 1;
		}
		else if( rank == 1 )
		{
			return 55;
		}
		else if( rank == 2 )
		{
			return 65;
		}
		else if( rank == 3 )
		{
			return 75;
		}
		else if( rank == 4 )
		{
			return 85;
		}
		
		return 0;
	}

	/// <summary>
	/// 大元のレベルがステップアップグループが持つ上限レベルに
	/// 達していないかどうか(ランク0は常にtrue)
	/// </summary>
	/// <returns><c>true</c>, if the level is below the max level, <c>false</c> otherwise.</returns>
	/// <param name="rank">Rank.</param>
	/// <param name="level">Level.</param>
	public static bool IsMaxLevel( int rank, int level )
	{
		// Returns true while the level is still below the rank's cap, for example rank 2 with
		// level 64 gives true and level 65 gives false. A rank outside 0 to 4 gives false.
		if( rank == 0 )
		{
			return true;
		}
		else if( rank == 1 )
		{
			// These caps repeat GetMaxLevelOfWakeRank as separate literals, so a change to one
			// table must be made to the other as well.
			if( level >= 55 )
			{
				return false;
			}
		}
		else if( rank == 2 )
		{
			if( level >= 65 )
			{
				return false;
			}
		}
		else if( rank == 3 )
		{
			if( level >= 75 )
			{
				return false;
			}
		}
		else if( rank == 4 )
		{
			if( level >= 85 )
			{
				return false;
			}
		}
		else
		{
			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Ids are built by adding the rank to a long base and formatting the sum in decimal, for
	/// example rank 2 gives 6000000802. Ranks 0 to 99 stay in the last two digits; rank 100 or more
	/// would carry into the kind digits.
	/// </summary>
	public static string getUnitHpCoreIDFormMasterData( long rank )
	{
		return ( 6000000800 + rank ).ToString();
	}
	
	public static string getUnitHitCoreIDFormMasterData( long rank )
	{
		return ( 6000000100 + rank ).ToString();
	}
	
	public static string getUnitAttackCloseCoreIDFormMasterData( long rank )
	{
		return ( 6000000200 + rank ).ToString();
	}
	
	public static string getUnitAttackMiddleCoreIDFormMasterData( long rank )
	{
		return ( 6000000300 + rank ).ToString();
	}
	
	public static string getUnitAttackFarCoreIDFormMasterData( long rank )
	{
		return ( 6000000400 + rank ).ToString();
	}
	
	public static string getUnitDefenseCoreIDFormMasterData( long rank )
	{
		return ( 6000000500 + rank ).ToString();
	}
	
	public static string getUnitAbsCoreIDFormMasterData( long rank )
	{
		return ( 6000000600 + rank ).ToString();
	}
	
	public static string getUnitSpeedCoreIDFormMasterData( long rank )
	{
		return ( 6000000700 + rank ).ToString();
	}
	
	public static string getCharacterHitCoreIDFormMasterData( long rank )
	{
		return ( 7000000100 + rank ).ToString();
	}
	
	public static string getCharacterAttackCloseCoreIDFormMasterData( long rank )
	{
		return ( 7000000200 + rank ).ToString();
	}
	
	public static string getCharacterAttackMiddleCoreIDFormMasterData( long rank )
	{
		return ( 7000000300 + rank ).ToString();
	}
	
	public static string getCharacterAttackFarCoreIDFormMasterData( long rank )
	{
		return ( 7000000400 + rank ).ToString();
	}
	
	public static string getCharacterDefenseCoreIDFormMasterData( long rank )
	{
		return ( 7000000500 + rank ).ToString();
	}
	
	public static string getCharacterAbsCoreIDFormMasterData( long rank )
	{
		return ( 7000000600 + rank ).ToString();
	}


	/// <summary>
	/// ListIconDataより、2捜索ユニット、3捜索キャラのどちらかに
	///　入っているかどうかを取得する
	/// </summary>
	public static bool isUsing( ListIconData_V3 data )
	{
		// Looks for the item id in the lists returned by forceSearchUnit or forceSearchChar; any
		// other kind returns false.
		if( data.kind == ListIconData_V3.Kind.Unit )
		{
			List<string> unitList = GlobalDatas_V3.m_userdata.forceSearchUnit();
			
			if( unitList.Contains( data.ItemID ) )
			{
				return true;
			}
		}
		else if( data.kind == ListIconData_V3.Kind.Character )
		{
			List<string> charList = GlobalDatas_V3.m_userdata.forceSearchChar();
			
			if( charList.Contains( data.ItemID ) )
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 現在の使用されているコア数をセーブデータから取得して返す
	/// </summary>
	public static int GetCurrentUsedCore( int type, string itemId ) // Type:0( Unit ) or 1( Chara )
	{
		// Reads use_core from the stored save data; Type 0 looks up a unit, and every other value
		// looks up a character.
		if( type == 0 )
		{
			AceUnitData beforeUnitData = GlobalDatas_V3.m_userdata.searchItemIDAceUnitSaveData( itemId ) ;
			AceUnitData afterUnitData = new AceUnitData();
			
			AceUnitData.copy( ref afterUnitData, ref beforeUnitData );
			
			return afterUnitData.use_core;
		}
		else
		{
			AceCharData beforeCharData = GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData( itemId ) ;
			AceCharData afterCharData = new AceCharData();
			
			AceCharData.copy( ref afterCharData, ref beforeCharData );
			
			return afterCharData.use_core;
		}
	}

	/// <summary>
	/// 更にコアをつけることができるかどうか
	///　（現時点で使用しているsaveDataのuse_coreと
	///　（上昇段階(普通かスナイパーかくらいしか違いはないかも)(Lv55-65)における限界値を足して、
	///   そこにステップアップコアの所持数を実数(int)で足して、足しきると、その上昇段階における
	///    限界値-1を超えることになるため、出来なくすることを行う
	/// </summary>
	public static bool CanUseCore( StepUpConfirmData_V3 confirmData )
	{
		// Compares the stored cores plus the cores now being added with the cumulative cap through
		// the item's master Wake_rank.
		int currentUsedCoreCount = GetCurrentUsedCore( confirmData.Type, confirmData.ConfirmItemId );
		int currentLimitCount    = GetCoreLimitOfWakeRankTotal( confirmData.Type, confirmData.ConfirmItemId );

		int addCoreCount         = GetCoreCount( confirmData );

		// The check uses greater-or-equal, so reaching the cap exactly is refused. Example with a
		// cap of 1120 and 1000 cores already used: adding 120 gives false, and adding 119 gives
		// true.
		if( currentUsedCoreCount + addCoreCount >= currentLimitCount )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// どれだけのコアであれば追加できるか
	/// </summary>
	public static int CanUserCoreCount( StepUpConfirmData_V3 confirmData )
	{
		int currentUsedCoreCount = GetCurrentUsedCore( confirmData.Type, confirmData.ConfirmItemId );
		int currentLimitCount    = GetCoreLimitOfWakeRankTotal( confirmData.Type, confirmData.ConfirmItemId );
		
		int addCoreCount         = GetCoreCount( confirmData );

		// Uses the same three values as CanUseCore, so CanUseCore is true exactly when this result
		// is above 0. The result can be negative; for example a cap of 1120, 1000 used and 100
		// added gives 20.
		return ( currentLimitCount ) - ( currentUsedCoreCount + addCoreCount );
	}

	/// <summary>
	/// お金が足りているかどうか
	/// </summary>
	/// <returns><c>true</c>, if capital enough was ised, <c>false</c> otherwise.</returns>
	/// <param name="confirmData">Confirm data.</param>
	public static bool IsCapitalEnough( StepUpConfirmData_V3 confirmData )
	{
		// Needing exactly the available capital still counts as enough; only a larger need returns
		// false.
		if( confirmData.ConfirmNeedCpital > GlobalDatas.m_userdata.m_capital )
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// 使用したコアが偶数かどうか
	/// </summary>
	/// <returns><c>true</c>, if even was used, <c>false</c> otherwise.</returns>
	/// <param name="confirmData">Confirm data.</param>
	public static bool IsEven( StepUpConfirmData_V3 confirmData )
	{
		int coreTypeNum = GetCoreTypeCount( confirmData );

		// Parity is taken over the number of kinds with a nonzero count, not the total core count;
		// no kinds at all counts as even, and kinds 2 and 5 together also give true.
		if( coreTypeNum % 2 == 0 )
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Icon表示用のユニットの生体反応表示を行う。
	/// </summary>
	/// <returns>The unit bio reaction string list.</returns>
	/// <param name="itemId">Item identifier.</param>
	public static int[] GetUnitBaseCoreStatusList( string itemId )
	{
		// Array positions match the core-kind keys, so position 0 is HP and position 7 is speed;
		// HP is cast to int.
		int[] pReturn  = new int[8];

		AceMSObject ace = AceMSObject.createObject( itemId );

		pReturn[0] = ( int )ace.getHp();
		pReturn[1] = ace.getHit();
		pReturn[2] = ace.getShortPower();
		pReturn[3] = ace.getMiddlePower();
		pReturn[4] = ace.getLongPower();
		pReturn[5] = ace.getDefence();
		pReturn[6] = ace.getAbs();
		pReturn[7] = ace.getSpeed();
	
		return pReturn;
	}

	/// <summary>
	/// Icon表示用のキャラの生体反応表示を行う。
	/// </summary>
	/// <returns>The unit bio reaction string list.</returns>
	/// <param name="itemId">Item identifier.</param>
	public static int[] GetCharacterBaseCoreStatusList( string itemId )
	{
		// Only positions 2 to 6 are filled, matching the kinds a character can take; positions 0,
		// 1 and 7 stay 0.
		int[] pReturn  = new int[8];
		
		AceCharaObject ace = AceCharaObject.createObject( itemId );

		pReturn[2] = ace.getShortPower();
		pReturn[3] = ace.getMiddlePower();
		pReturn[4] = ace.getLongPower();
		pReturn[5] = ace.getDefence();
		pReturn[6] = ace.getAbs();
		
		return pReturn;
	}

	/// <summary>
	/// Produces "label,before,after" with the stat before and after the given number of cores, and
	/// an empty string for a kind outside 0 to 7.
	/// </summary>
	public static string GetUnitAnimationStatusString( int coreType, int coreNum, string itemId )
	{
		string pReturn = string.Empty;

		AceMSObject ace = AceMSObject.createObject( itemId );

		if( coreType == 0 )
		{
			// HP previews 300 per core while every other stat adds one per core, for example base
			// HP 5000 with 2 cores gives "HP,5000,5600".
			pReturn = string.Format( "HP,{0},{1}", ( int )ace.getHp(),  ( int )ace.getHp() + coreNum * 300 );
		}
		else if( coreType == 1 )
		{
			pReturn = string.Format( "命中,{0},{1}", ( int )ace.getHit(),  ace.getHit() + coreNum );
		}
		else if( coreType == 2 )
		{
			pReturn = string.Format( "攻撃[近],{0},{1}", ( int )ace.getShortPower(),  ace.getShortPower() + coreNum );
		}
		else if( coreType == 3 )
		{
			pReturn = string.Format( "攻撃[中],{0},{1}", ( int )ace.getMiddlePower(),  ace.getMiddlePower() + coreNum );
		}
		else if( coreType == 4 )
		{
			pReturn =  string.Format( "攻撃[遠],{0},{1}", ( int )ace.getLongPower(),  ace.getLongPower() + coreNum );
		}
		else if( coreType == 5 )
		{
			pReturn = string.Format( "防御,{0},{1}", ( int )ace.getDefence(),  ace.getDefence() + coreNum );
		}
		else if( coreType == 6 )
		{
			pReturn = string.Format( "反応,{0},{1}", ( int )ace.getAbs(), ace.getAbs() + coreNum ) ;
		}
		else if( coreType == 7 )
		{
			pReturn = string.Format( "速度,{0},{1}", ( int )ace.getSpeed(),  ace.getSpeed() + coreNum );
		}

		return pReturn;
	}

	/// <summary>
	/// Only kinds 2 to 6 produce text; any other kind returns an empty string, in the same format
	/// as the unit preview.
	/// </summary>
	public static string GetCharacterAnimationStatusString( int coreType, int coreNum, string itemId )
	{
		string pReturn = string.Empty;
		
		AceCharaObject ace = AceCharaObject.createObject( itemId );

		if( coreType == 2 )
		{
			pReturn = string.Format( "攻撃[近],{0},{1}", ( int )ace.getShortPower(),  ace.getShortPower() + coreNum );
		}
		else if( coreType == 3 )
		{
			pReturn = string.Format( "攻撃[中],{0},{1}", ( int )ace.getMiddlePower(),  ace.getMiddlePower() + coreNum );
		}
		else if( coreType == 4 )
		{
			pReturn =  string.Format( "攻撃[遠],{0},{1}", ( int )ace.getLongPower(),  ace.getLongPower() + coreNum );
		}
		else if( coreType == 5 )
		{
			pReturn = string.Format( "防御,{0},{1}", ( int )ace.getDefence(),  ace.getDefence() + coreNum );
		}
		else if( coreType == 6 )
		{
			pReturn = string.Format( "反応,{0},{1}", ( int )ace.getAbs(), ace.getAbs() + coreNum ) ;
		}
	
		return pReturn;
	}
}
