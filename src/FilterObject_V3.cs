/*
 * Narrows lists of units (AceMSObject) and characters (AceCharaObject) using bit-mask filters held
 * in small parameter objects. Each content class keeps one int per entry of its FILTER_LIST enum.
 * A value of 0 turns that filter off; otherwise its set bits select categories. Filter runs the
 * enabled filters in sequence, and each pass keeps an item when any usable weapon, slot or skill
 * matches any selected bit. So bits within one filter combine as OR, and separate filters combine
 * as AND.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class FilterObject_V3
{
	public enum AbilityKind
	{
		Power = 0,
		Defense,
		Response,
		Speed,
		Hit,
		Wake,
		Protection,
		Other,
		
		//------------------------
		Max
	}

	public enum StatusKind
	{
		Reality = 0,
		Rightness,
		Weapon,
		Range,
		Wake,
		Voice,
		Operator,

		//------------------------
		Max
	}

	/// <summary>
	/// ユニットフィルター用
	/// </summary>
	public class AceUnitFilterContent : IFilterContent
	{
		public enum FILTER_LIST
		{
			WEAPON = 0,
			EFFECT,
			//======================
			MAX
		}
		
		//========================================================================
		// コンストラクタ
		//========================================================================
		public AceUnitFilterContent()
		{
			// GetNames counts MAX too, so the array holds three ints for two real filters.
			m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
		}
		
		public AceUnitFilterContent(AceUnitFilterContent param)
		{
			if( param == null )
			{
				m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
			}
			else
			{
				// Clone gives an independent int array, so editing this copy never changes the
				// source filter.
				m_filter_params = (int[])param.m_filter_params.Clone();
			}
		}
		
		//========================================================================
		// メソッド
		//========================================================================
		public int GetParam(FILTER_LIST filter)
		{
			// Casts the enum to the integer index taken by the shared base accessor.
			return base.GetParam((int)filter);
		}
		
		//------------------------------------------------------------
		public void SetParam(FILTER_LIST filter, int param)
		{
			base.SetParam((int)filter, param);
		}
		
		//------------------------------------------------------------
		public override void Reset()
		{
			// A fresh zeroed array turns every filter off.
			m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
		}
	}

	/// <summary>
	/// キャラクターフィルター用
	/// </summary>
	public class AceCharaFilterContent : IFilterContent
	{
		public enum FILTER_LIST
		{
			EFFECT = 0,
			A_EFFECT,
			//======================
			MAX
		}

		//========================================================================
		// コンストラクタ
		//========================================================================
		public AceCharaFilterContent()
		{
			m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
		}
		
		public AceCharaFilterContent(AceCharaFilterContent param)
		{
			if( param == null )
			{
				m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
			}
			else
			{
				// Same copy rule as the unit filter: null yields all filters off.
				m_filter_params = (int[])param.m_filter_params.Clone();
			}
		}
		
		//========================================================================
		// メソッド
		//========================================================================
		public int GetParam(FILTER_LIST filter)
		{
			return base.GetParam((int)filter);
		}
		
		//------------------------------------------------------------
		public void SetParam(FILTER_LIST filter, int param)
		{
			base.SetParam((int)filter, param);
		}
		
		//------------------------------------------------------------
		public override void Reset()
		{
			m_filter_params = new int[System.Enum.GetNames(typeof(FILTER_LIST)).Length];
		}
	}

	//========================================================================
	// 定数
	//========================================================================
	public const int U_EFFECT_POWER			= 1<<0;
	public const int U_EFFECT_DEFENSE		= 1<<1;
	public const int U_EFFECT_RESPONSE		= 1<<2;
	public const int U_EFFECT_PROTECTION	= 1<<3;
	public const int U_EFFECT_ESCAPE		= 1<<4;
	public const int U_EFFECT_HIT			= 1<<5;
	public const int U_EFFECT_WAKE			= 1<<6;
	public const int U_EFFECT_SPEED			= 1<<7;
	public const int U_EFFECT_CRITICAL		= 1<<8;
	public const int U_EFFECT_OTHER			= 1<<9;

	public const int C_EFFECT_POWER			= 1<<0;
	public const int C_EFFECT_DEFENSE		= 1<<1;
	public const int C_EFFECT_RESPONSE		= 1<<2;
	public const int C_EFFECT_HIT			= 1<<3;
	public const int C_EFFECT_CRITICAL		= 1<<4;
	public const int C_EFFECT_OTHER			= 1<<5;

	/// <summary>
	/// Element i of each array equals 1&lt;&lt;i, so a loop index maps directly to its mask.
	/// </summary>
	public static readonly int[] U_EFFECT_BIT = { U_EFFECT_POWER, U_EFFECT_DEFENSE, U_EFFECT_RESPONSE, U_EFFECT_PROTECTION, U_EFFECT_ESCAPE, U_EFFECT_HIT, U_EFFECT_WAKE, U_EFFECT_SPEED, U_EFFECT_CRITICAL, U_EFFECT_OTHER };
	public static readonly int[] C_EFFECT_BIT = { C_EFFECT_POWER, C_EFFECT_DEFENSE, C_EFFECT_RESPONSE, C_EFFECT_HIT, C_EFFECT_CRITICAL, C_EFFECT_OTHER };

	/// <summary>
	/// フィルタをかけた機体オブジェクトを返す
	/// </summary>
	public static List<AceMSObject> Filter( List<AceMSObject> msListObj, AceUnitFilterContent filterContents)
	{
		// If both params are 0 the same list instance comes back, not a copy.
		List<AceMSObject> tmpList = msListObj;

		int weaponFilterParam = filterContents.GetParam( AceUnitFilterContent.FILTER_LIST.WEAPON );
		if( weaponFilterParam != 0 )
		{
			tmpList = FilterWeapon( tmpList, weaponFilterParam );
		}
		
		int effectFilterParam = filterContents.GetParam( AceUnitFilterContent.FILTER_LIST.EFFECT );
		if( effectFilterParam != 0 )
		{
			tmpList = FilterEffect( tmpList, effectFilterParam);
		}
		
		return tmpList;
	}

	/// <summary>
	/// フィルタをかけた機体オブジェクトを返す
	/// </summary>
	static List<AceMSObject> FilterWeapon( List<AceMSObject> msListObj, int filter )
	{
		return msListObj.Where(x => {

			// weapon_category n maps to bit n-1; category 3 tests 1<<2 = 4, so filter 4 keeps the
			// unit.
			foreach( PrilaLio.GameConnectProt.v3_weapon_data_ace weapon in x.GetWeaponInfo() )
			{
				if( weapon.weapon_category - 1 < 0 )
				{
					// A category of 0 or less rejects the whole unit at once, even if a later
					// weapon would match.
					return false;
				}
				if( (filter & (1 << (weapon.weapon_category - 1)) ) != 0 )
				{
					return true;
				}
			}
			return false;
			
		}).ToList();
	}
	
	//------------------------------------------------------------
	static List<AceMSObject> FilterEffect( List<AceMSObject> msListObj, int filter )
	{
		return msListObj.Where(x => {
			
			// Checks the three ability slots, skipping any slot whose getAbilityCanUse flag is
			// false.
			for(int i = 0; i < 3; i++)
			{
				if( x.getAbilityCanUse()[i])
				{
					int a_id = x.getAbilityType(i);
					if( UnitSkillChack(a_id, filter))
					{
						return true;
					}
				}
			}
			return false;
			
		}).ToList();
	}

	//------------------------------------------------------------
	static bool UnitSkillChack(int id, int filter)
	{
		// Maps an ability type id to one or more unit effect bits and passes when any of them is
		// set in filter. Example: id 102 with filter U_EFFECT_RESPONSE (4) gives 4 & (1|4) = 4, so
		// it passes. Ids not listed never pass.
		switch(id)
		{
		case 1:
		case 2:
		case 3:
		case 100:
		case 101:
		case 105:
		case 107:
		case 501://power
			return (filter & U_EFFECT_POWER) != 0;
		case 4://response
			return (filter & U_EFFECT_RESPONSE) != 0;
		case 5://defense
			return (filter & U_EFFECT_DEFENSE) != 0;
		case 6://protection
			return (filter & U_EFFECT_PROTECTION) != 0;
		case 8://escape
			return (filter & U_EFFECT_ESCAPE) != 0;
		case 9://hit
			return (filter & U_EFFECT_HIT) != 0;
		case 11://critical
			return (filter & U_EFFECT_CRITICAL) != 0;
		case 12:
			return (filter & U_EFFECT_SPEED) != 0;
		case 13:
			return (filter & U_EFFECT_WAKE) != 0;
		case 7:
		case 10:
			return (filter & U_EFFECT_OTHER) != 0;
		case 102:
		case 106:
		case 108:
		case 500:
		case 503:
		case 508://power & response
			return (filter & (U_EFFECT_POWER | U_EFFECT_RESPONSE)) != 0;
		case 103:
		case 104:
		case 109:
		case 502:
		case 504://power & defense
			return (filter & (U_EFFECT_POWER | U_EFFECT_DEFENSE)) != 0;
		case 110://hit & critical
			return (filter & (U_EFFECT_HIT | U_EFFECT_CRITICAL)) != 0;
		case 111://defense & protection
			return (filter & (U_EFFECT_DEFENSE | U_EFFECT_PROTECTION)) != 0;
		case 505:
		case 507://power & defense & response
			return (filter & (U_EFFECT_POWER | U_EFFECT_DEFENSE | U_EFFECT_RESPONSE)) != 0;
		case 506://power & hit
			return (filter & (U_EFFECT_POWER | U_EFFECT_HIT)) != 0;
		default:
			return false;
		}
	}

	//========================================================================
	// Chara
	//========================================================================

	/// <summary>
	/// フィルタをかけたキャラクターオブジェクトを返す
	/// </summary>
	public static List<AceCharaObject> Filter( List<AceCharaObject> charaListObj, AceCharaFilterContent filterContents )
	{
		// Effect pass first, then ability-effect pass; each is skipped when its param is 0.
		List<AceCharaObject> tmpList = charaListObj;
								
		int effectFileterParam = filterContents.GetParam( AceCharaFilterContent.FILTER_LIST.EFFECT );
		if( effectFileterParam != 0)
		{
			tmpList = FilterEffect( tmpList, effectFileterParam);
		}

		int abilityFType = filterContents.GetParam( AceCharaFilterContent.FILTER_LIST.A_EFFECT );
		if( abilityFType != 0)
		{
			tmpList = FilterAbilityEffect( tmpList, abilityFType);
		}
		
		return tmpList;
	}
	
	//------------------------------------------------------------
	static List<AceCharaObject> FilterEffect( List<AceCharaObject> charaListObj, int filter )
	{
		return charaListObj.Where(x => {
			
			short abilityID = x.getAbility();
			// A character with ability id 0 or less is dropped whatever the mask.
			if( abilityID <= 0) return false;
			
			CharacterSkill skill = x.getSkill();

			if( (filter & C_EFFECT_POWER) != 0 && skill.isPower()) return true;
			if( (filter & C_EFFECT_DEFENSE) != 0 && skill.isDefense()) return true;
			// Bits here are tested by position up to 1<<10, one skill query per bit. Example:
			// filter 8 (1<<3) keeps characters whose skill reports isResponse.
			if( (filter & C_EFFECT_RESPONSE) != 0 && skill.isDefDown()) return true;
			if( (filter & 1<<3) != 0 && skill.isResponse()) return true;
			if( (filter & 1<<4) != 0 && skill.isSpeed()) return true;
			if( (filter & 1<<5) != 0 && skill.isHit()) return true;
			if( (filter & 1<<6) != 0 && skill.isWake()) return true;
			if( (filter & 1<<7) != 0 && skill.isEscape()) return true;
			if( (filter & 1<<8) != 0 && skill.isCritical()) return true;
			if( (filter & 1<<9) != 0 && skill.isProtection()) return true;
			if( (filter & 1<<10) != 0 && skill.isSpacial()) return true;// spacial
			

			return false;
			
		}).ToList();
	}

	//========================================================================
	// Chara
	//========================================================================
	static List<AceCharaObject> FilterAbilityEffect( List<AceCharaObject> charaListObj, int filter )
	{
		return charaListObj.Where(x => {
			for(int i = 0; i < 3; i++)
			{
				if( x.getAbilityCanUse()[i])
				{
					// Each usable slot's parameter string is tested; one matching slot is enough
					// to keep the character.
					string param = x.getAbilityParamString(i);
					if( AbilityCheck(param, filter) )
					{
						return true;
					}
				}
			}
			return false;
			
		}).ToList();
	}
	
	//------------------------------------------------------------
	static bool AbilityCheck(string param, int filter)
	{
		if (string.IsNullOrEmpty(param))
		{
			return false;
		}
		// Only entries at even positions are tested. Example: "s_power,10,defense,5" checks
		// "s_power" and "defense" and never checks the numbers.
		string [] param_spliter = param.Split(new char[] { ',' });
		
		for (int i = 0; i < param_spliter.Length; i += 2)
		{
			if ((filter & C_EFFECT_POWER) != 0)
			{
				// Matching is by substring, so an entry containing "special" satisfies the power,
				// defense and response bits.
				if (param_spliter[i].Contains("s_power")
				    || param_spliter[i].Contains("m_power")
				    || param_spliter[i].Contains("l_power")
				    || param_spliter[i].Contains("special")
				    || param_spliter[i].Contains("m_leader"))
				{
					return true;
				}
			}
			if ((filter & C_EFFECT_DEFENSE) != 0)
			{
				if (param_spliter[i].Contains("defense")
				    || param_spliter[i].Contains("special"))
				{
					return true;
				}
			}
			if ((filter & C_EFFECT_RESPONSE) != 0)
			{
				if (param_spliter[i].Contains("response")
				    || param_spliter[i].Contains("special"))
				{
					return true;
				}
			}

			if ((filter & C_EFFECT_HIT) != 0)
			{
				if (param_spliter[i].Contains("shot_hit_add"))
				{
					return true;
				}
			}
			// No bit here matches an entry by its own name alone; a null or empty string returns
			// false before splitting.
			if ((filter & C_EFFECT_CRITICAL) != 0)
			{
				if (param_spliter[i].Contains("close_assist_critical")
				    || param_spliter[i].Contains("c_critical"))
				{
					return true;
				}
			}
		}
		
		return false;
	}
}
