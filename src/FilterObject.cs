/*
 * Narrows lists of MSObject, CharaObject and WSObject items by the integer bit masks held in a
 * filter content object. Each public Filter overload reads one mask per category through GetParam
 * and skips any category whose mask is zero. For the others it passes the running list to a
 * private helper that returns a new list of matching items. Categories chain, so an item must pass
 * every active one, while inside a category any set bit that matches is enough to keep it. Many
 * tests turn a 1-based value or decimal digit n into bit n - 1, and the effect categories look up
 * each item's ability data to test flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static CharaFilterMenu;
using static UnitFilterMenu;
using static ShipFilterMenu;

public class FilterObject 
{
	/* ====================================
	 * ユニットフィルター
	 */
	public static List<MSObject> Filter( List<MSObject> msListObj, UnitFilterContent filterContents )
	{
		/* レア度 */
		List<MSObject> work = msListObj;
		// A zero mask skips the stage, so if every mask is zero the caller gets back the same list
		// instance it passed in, not a copy.
		int filter = filterContents.GetParam( UnitFilterContent.FILTER_LIST.RARE );
		if ( filter != 0) work = FilterRare( work, filter );
		/* 適性 */
		filter = filterContents.GetParam( UnitFilterContent.FILTER_LIST.RIGHTNESS );
		// Each stage keeps items by its own test alone, so the stage order changes how many items
		// later stages examine but not the final set.
		if ( filter != 0) work = FilterRightness( work, filter );
		/* 自爆 */
		filter = filterContents.GetParam( UnitFilterContent.FILTER_LIST.SUICIDE );
		if ( filter != 0) work = FilterSuicide( work, filter );
		/* 武器種別 */
		filter = filterContents.GetParam( UnitFilterContent.FILTER_LIST.WEAPON );
		if ( filter != 0) work = FilterWeapon( work, filter );
		/* 射程 */
		filter = filterContents.GetParam( UnitFilterContent.FILTER_LIST.RANGE );
		if ( filter != 0) work = FilterRange( work, filter );
		/* 引き上げ */
		filter = filterContents.GetParam( UnitFilterContent.FILTER_LIST.WAKE );
		if ( filter != 0) work = FilterWake( work, filter );
		/* 追加効果 */
		filter = filterContents.GetParam( UnitFilterContent.FILTER_LIST.EFFECT );
		if ( filter != 0) work = FilterEffect( work, filter );

		return work;
	}

	/* ----------------------------------
	 * レア度
	 */
	private static List<MSObject> FilterRare( List<MSObject> msListObj, int filter )
	{
		// Rarity r maps to bit r - 1. With filter 20 (bits 2 and 4), an item of rarity 3 gives 1
		// << 2 = 4 and 20 & 4 = 4, so it is kept; rarity 0 or below fails the guard and is
		// dropped.
		IEnumerable<MSObject> ienObj = from x in msListObj where (x.getRarity() - 1 >= 0) && (((filter & (1 << (x.getRarity() - 1))) != 0) == true) select x;
		return ienObj.ToList<MSObject>();
	}
	/* ----------------------------------
	 * 適性
	 */
	private static List<MSObject> FilterRightness( List<MSObject> msListObj, int filter )
	{
		// The rightness value indexes BattleMath.Aptitude, and the entry found there, not the
		// rightness itself, is ANDed with the filter.
		IEnumerable<MSObject> ienObj = from x in msListObj where ((filter & BattleMath.Aptitude[x.getRightness()]) != 0 == true)select x;
		return ienObj.ToList<MSObject>();
	}
	/* ----------------------------------
	 * 自爆
	 */
	private static List<MSObject> FilterSuicide( List<MSObject> msListObj, int filter )
	{
		// Bit 1 keeps items with a positive suicide attack and bit 2 keeps items with positive
		// suicide points; with both bits set, either one suffices.
		IEnumerable<MSObject> ienObj = from x in msListObj where (((1 & filter) > 0 == true) && x.getSuicideAttack() > 0)
																|| (((2 & filter) > 0 == true) && x.getSuicidePoint() > 0) select x;
		return ienObj.ToList<MSObject>();
	}
	/* ----------------------------------
	 * 武器種別
	 */
	private static List<MSObject> FilterWeapon( List<MSObject> msListObj, int filter )
	{
		// The category is read as two decimal digits, each naming bit digit - 1, and a match on
		// either digit keeps the item. Category 23 tests bits 1 and 2 (values 2 and 4), so filter
		// 4 keeps it. Categories below 1 are dropped.
		IEnumerable<MSObject> ienObj = from x in msListObj
			where ( ( x.getWeaponCategory() - 1 >= 0 ) && (((filter & ( 1 << ( x.getWeaponCategory() / 10 - 1) ) ) != 0 ) == true) ) 
				|| ( ( x.getWeaponCategory() - 1 >= 0 ) && (((filter & ( 1 << ( x.getWeaponCategory() % 10 - 1) ) ) != 0 ) == true) ) select x;
		return ienObj.ToList<MSObject>();
	}
	/* ----------------------------------
	 * 射程
	 */
	private static List<MSObject> FilterRange( List<MSObject> msListObj, int filter )
	{
		// The weapon type holds up to three decimal digits, and each digit d adds bit d - 1 to a
		// mask that must overlap the filter; the branches pick how many digits to read. Type 132
		// gives 1 | 4 | 2 = 7, so any filter with one of the low three bits keeps it, while type 5
		// needs bit 4 (value 16).
		IEnumerable<MSObject> ienObj = from x in msListObj
			where x.getWeaponType() >= 100 ? ( ( filter & ( 1 << ( x.getWeaponType() / 100 - 1 ) | 1 << ( x.getWeaponType() % 100 / 10 - 1 ) | 1 <<( x.getWeaponType() % 100 % 10 - 1 ) ) ) != 0 == true )
				: x.getWeaponType() >= 10 ? ( ( filter & ( 1 << ( x.getWeaponType() / 10 - 1 ) | 1 << ( x.getWeaponType() % 10 - 1 ) ) ) != 0 == true ) 
				:  ( ( filter & ( 1 << ( x.getWeaponType() - 1 ) ) ) != 0 == true ) select x;
		return ienObj.ToList<MSObject>();
	}
	/* ----------------------------------
	 * 引き上げ
	 */
	private static List<MSObject> FilterWake( List<MSObject> msListObj, int filter )
	{
		// Bit 1 keeps items whose getNeedWake is positive and bit 2 keeps those at zero or below;
		// setting both keeps every item.
		IEnumerable<MSObject> ienObj = from x in msListObj where (((filter & 1) != 0 == true) && x.getNeedWake() > 0) || (((filter & 2) != 0 == true) && x.getNeedWake() <= 0) select x;
		return ienObj.ToList<MSObject>();
	}
	/* ----------------------------------
	 * 追加効果
	 */
	private static List<MSObject> FilterEffect( List<MSObject> msListObj, int filter )
	{
		// Ability slots 0 to 5 are tested in turn, and the item is kept as soon as one slot passes
		// effectCheck, so later slots are not looked up.
		IEnumerable<MSObject> ienObj = from x in msListObj
			where 
							 effectCheck( x.getAbility(0), filter )
							|| effectCheck( x.getAbility(1), filter )
							|| effectCheck( x.getAbility(2), filter )
							|| effectCheck( x.getAbility(3), filter )
							|| effectCheck( x.getAbility(4), filter )
							|| effectCheck( x.getAbility(5), filter ) select x;

		return ienObj.ToList<MSObject>();
	}
	/* ----------------------------------
	 * 追加効果のビット演算対策
	 */

	private static bool effectCheck( int x, int filter)
    {
        // Ability values of 10000000 or less are rejected before any lookup, so only larger values
        // ever reach OpObject creation.
        if ( x <= 10000000) {
			return false;
		}
		OpObject op = OpObject.createObjectNoSave(x, 0);
		// If no OpObject is built for the value, the slot counts as having no effect.
		if( op == null )
		{
			return false;
		}
		// Filter bits 1, 2, 4, 8, 16, 32, 64 and 128 select power, defense, response, speed, hit,
		// wake, protection and isSpacial; the result is true if any selected flag is set on the
		// effect.
		if( (filter&1) != 0 && op.isPower() ){
			return true;
		}
		if( ((filter&2) != 0 == true) && op.isDefense() ){
			return true;
		}
		if( ((filter&4) != 0 == true) && op.isResponse() ){
			return true;
		}
		if( ((filter&8) != 0 == true) && op.isSpeed() ){
			return true;
		}
		if( ((filter&16) != 0 == true) && op.isHit() ){
			return true;
		}
		if( ((filter&32) != 0 == true) && op.isWake() ){
			return true;
		}
		if( ((filter&64) != 0 == true) && op.isProtection() ){
			return true;
		}
		if( ((filter&128) != 0 == true) && op.isSpacial() ){
			return true;
		}
        return false;
    }
	/* ====================================
	 * キャラフィルター
	 */
	public static List<CharaObject> Filter(List<CharaObject> charaListObj, CharaFilterContent filterContents)
	{
		// Characters run the same skip-on-zero pipeline over rarity, suicide, voice, operator,
		// join effect and sub ability effect.
		List<CharaObject> work = charaListObj;
		/* レア度 */
		int filter = filterContents.GetParam(CharaFilterContent.FILTER_LIST.RARE);
		if (filter != 0) work = FilterRare(work, filter);
		/* 自爆 */
		filter = filterContents.GetParam(CharaFilterContent.FILTER_LIST.SUICIDE);
		if (filter != 0) work = FilterSuicide(work, filter);
		/* ボイス*/
		filter = filterContents.GetParam(CharaFilterContent.FILTER_LIST.VOICE);
		if (filter != 0) work = FilterVoice(work, filter);
		/* オペレーター*/
		filter = filterContents.GetParam(CharaFilterContent.FILTER_LIST.OPERATOR);
		if (filter != 0) work = FilterOperator(work, filter);
		/* 加入時特効果 */
		filter = filterContents.GetParam(CharaFilterContent.FILTER_LIST.EFFECT);
		if (filter != 0) work = FilterEffect(work, filter);
		/* 追加効果 */
		filter = filterContents.GetParam(CharaFilterContent.FILTER_LIST.A_EFFECT);
		if (filter != 0) work = FilterAbilityEffect(work, filter);

		return work;
	}

	/* ----------------------------------
	 * レア度
	 */
	private static List<CharaObject> FilterRare(List<CharaObject> charaListObj, int filter)
	{
		// Same rarity-to-bit rule as for units.
		IEnumerable<CharaObject> ienObj = from x in charaListObj where (x.getRarity() - 1 >= 0) && (((filter & (1 << (x.getRarity() - 1))) != 0) == true) select x;
		return ienObj.ToList<CharaObject>();
	}

	/* ----------------------------------
	 * 自爆
	 */
	private static List<CharaObject> FilterSuicide(List<CharaObject> charaListObj, int filter)
	{
		// Only bit 1 is read here, keeping characters with positive suicide points, so a nonzero
		// mask without bit 1 leaves the list empty.
		IEnumerable<CharaObject> ienObj = from x in charaListObj where (((1 & filter) > 0 == true) && x.getSuicidePoint() > 0) select x;
		return ienObj.ToList<CharaObject>();
	}
	/* ----------------------------------
	 * ボイス
	 */
	private static List<CharaObject> FilterVoice(List<CharaObject> charaListObj, int filter)
	{
		// Bit 1 keeps characters for which getVoice with START and index 0 returns above zero, and
		// bit 2 keeps those for which it does not; both bits together keep all.
		IEnumerable<CharaObject> ienObj = from x in charaListObj
			where (((filter & 1) != 0) == true && DataBaseVoice.getVoice( x.getID(), DataBaseVoice.Type.START, 0 ) > 0 )
				|| 	  (((filter & 2) != 0) == true && 	!(DataBaseVoice.getVoice( x.getID(), DataBaseVoice.Type.START, 0 ) > 0 ))
				select x;
		return ienObj.ToList<CharaObject>();
	}
	/* ----------------------------------
	 * オペレーター
	 */
	private static List<CharaObject> FilterOperator(List<CharaObject> charaListObj, int filter)
	{
		// Bit 1 keeps characters whose operator lookup returns an id above zero and bit 2 keeps
		// the rest; both bits keep all.
		IEnumerable<CharaObject> ienObj = from x in charaListObj
			where (((filter & 1) != 0) == true && DataBaseOperator.getOperatorid_IN_charaid( x.getID() ) > 0 )
				|| 	  (((filter & 2) != 0) == true && 	!(DataBaseOperator.getOperatorid_IN_charaid( x.getID() ) > 0 ))
				select x;
		return ienObj.ToList<CharaObject>();
	}
	/* ----------------------------------
	 * 加入時特効果
	 */
	private static List<CharaObject> FilterEffect(List<CharaObject> charaListObj, int filter)
	{
		// A character has a single join skill from getAbility, checked through skillEffectCheck.
		IEnumerable<CharaObject> ienObj = from x in charaListObj
			where 
				 skillEffectCheck( x.getAbility(), filter ) select x;

		return ienObj.ToList<CharaObject>();
	}
	/* ----------------------------------
	 * 加入時特効果のビット演算対策
	 */
	private static bool skillEffectCheck( short x, int filter)
    {
        // Skill ids of zero or below count as no skill and fail every bit.
        if ( x <= 0)
		{
			return false;
		}
		CharacterSkill skill = CharacterSkill.searchSkill(x);
		// Eleven bits are read: 1 power, 2 defense, 4 isDefDown, 8 response, 16 speed, 32 hit, 64
		// wake, 128 escape, 256 critical, 512 protection and 1024 isSpacial; any selected flag
		// present on the skill is a match.
		if( (filter&1) != 0 && skill.isPower() ){
			return true;
		}
		if( ((filter&2) != 0 == true) && skill.isDefense() ){
			return true;
		}
		if( ((filter&4) != 0 == true) && skill.isDefDown() ){
			return true;
		}
		if( ((filter&8) != 0 == true) && skill.isResponse() ){
			return true;
		}
		if( ((filter&16) != 0 == true) && skill.isSpeed() ){
			return true;
		}
		if( ((filter&32) != 0 == true) && skill.isHit() ){
			return true;
		}
		if( ((filter&64) != 0 == true) && skill.isWake() ){
			return true;
		}
		if( ((filter&128) != 0 == true) && skill.isEscape() ){
			return true;
		}
		if( ((filter&256) != 0 == true) && skill.isCritical() ){
			return true;
		}
		if( ((filter&512) != 0 == true) && skill.isProtection() ){
			return true;
		}
		if( ((filter&1024) != 0 == true) && skill.isSpacial() ){
			return true;
		}
        return false;
    }
	/* ----------------------------------
	 * 追加効果
	 */
	private static List<CharaObject> FilterAbilityEffect(List<CharaObject> charaListObj, int filter)
	{
		IEnumerable<CharaObject> ienObj = from x in charaListObj
			where 
				 effectCheck2( x.getSubAbility(), filter ) select x;

		return ienObj.ToList<CharaObject>();
	}
	/* ----------------------------------
	 * 追加効果のビット演算対策
	 */
	private static bool effectCheck2( int x, int filter)
    {
        if ( x <= 0)
		{
			return false;
		}
		// The sub ability id is cast to short for searchSkill, so only its low 16 bits take part
		// in the lookup.
		CharacterSubSkill skill = CharacterSubSkill.searchSkill((short)x);
		// Bits 1, 2, 4, 8, 32 and 64 select power, defense, response, speed, wake and isSpacial on
		// the sub skill.
		if( (filter&1) != 0 && skill.isPower() ){
			return true;
		}
		if( ((filter&2) != 0 == true) && skill.isDefense() ){
			return true;
		}
		if( ((filter&4) != 0 == true) && skill.isResponse() ){
			return true;
		}
		if( ((filter&8) != 0 == true) && skill.isSpeed() ){
			return true;
		}
		if( ((filter&32) != 0 == true) && skill.isWake() ){
			return true;
		}
		if( ((filter&64) != 0 == true) && skill.isSpacial() ){
			return true;
		}
        return false;
    }
	/* ====================================
	 * 巡洋艦フィルター
	 */
	public static List<WSObject> Filter( List<WSObject> wsListObj, ShipFilterContent filterContents )
	{
		/* レア度 */
		List<WSObject> work = wsListObj;
		// Ships use the same tests as units, written as WSObject overloads, but have no wake
		// stage.
		int filter = filterContents.GetParam( ShipFilterContent.FILTER_LIST.RARE );
		if ( filter != 0) work = FilterRare( work, filter );
		/* 適性 */
		filter = filterContents.GetParam( ShipFilterContent.FILTER_LIST.RIGHTNESS );
		if ( filter != 0) work = FilterRightness( work, filter );
		/* 自爆 */
		filter = filterContents.GetParam( ShipFilterContent.FILTER_LIST.SUICIDE );
		if ( filter != 0) work = FilterSuicide( work, filter );
		/* 武器種別 */
		filter = filterContents.GetParam( ShipFilterContent.FILTER_LIST.WEAPON );
		if ( filter != 0) work = FilterWeapon( work, filter );
		/* 射程 */
		filter = filterContents.GetParam( ShipFilterContent.FILTER_LIST.RANGE );
		if ( filter != 0) work = FilterRange( work, filter );
		/* 追加効果 */
		filter = filterContents.GetParam( ShipFilterContent.FILTER_LIST.EFFECT );
		if ( filter != 0) work = FilterEffect( work, filter );

		return work;
	}

	/* ----------------------------------
	 * レア度
	 */
	private static List<WSObject> FilterRare( List<WSObject> wsListObj, int filter )
	{
		IEnumerable<WSObject> ienObj = from x in wsListObj where (x.getRarity() - 1 >= 0) && (((filter & (1 << (x.getRarity() - 1))) != 0) == true) select x;
		return ienObj.ToList<WSObject>();
	}
	/* ----------------------------------
	 * 適性
	 */
	private static List<WSObject> FilterRightness( List<WSObject> wsListObj, int filter )
	{
		IEnumerable<WSObject> ienObj = from x in wsListObj where ((filter & BattleMath.Aptitude[x.getRightness()]) != 0 == true)select x;
		return ienObj.ToList<WSObject>();
	}
	/* ----------------------------------
	 * 自爆
	 */
	private static List<WSObject> FilterSuicide( List<WSObject> wsListObj, int filter )
	{
		IEnumerable<WSObject> ienObj = from x in wsListObj where (((1 & filter) > 0 == true) && x.getSuicideAttack() > 0)
																|| (((2 & filter) > 0 == true) && x.getSuicidePoint() > 0) select x;
		return ienObj.ToList<WSObject>();
	}
	/* ----------------------------------
	 * 武器種別
	 */
	private static List<WSObject> FilterWeapon( List<WSObject> wsListObj, int filter )
	{
		IEnumerable<WSObject> ienObj = from x in wsListObj
			where ( ( x.getWeaponCategory() - 1 >= 0 ) && (((filter & ( 1 << ( x.getWeaponCategory() / 10 - 1) ) ) != 0 ) == true) ) 
				|| ( ( x.getWeaponCategory() - 1 >= 0 ) && (((filter & ( 1 << ( x.getWeaponCategory() % 10 - 1) ) ) != 0 ) == true) ) select x;
		return ienObj.ToList<WSObject>();
	}
	/* ----------------------------------
	 * 射程
	 */
	private static List<WSObject> FilterRange( List<WSObject> wsListObj, int filter )
	{
		IEnumerable<WSObject> ienObj = from x in wsListObj
			where x.getWeaponType() >= 100 ? ( ( filter & ( 1 << ( x.getWeaponType() / 100 - 1 ) | 1 << ( x.getWeaponType() % 100 / 10 - 1 ) | 1 <<( x.getWeaponType() % 100 % 10 - 1 ) ) ) != 0 == true )
				: x.getWeaponType() >= 10 ? ( ( filter & ( 1 << ( x.getWeaponType() / 10 - 1 ) | 1 << ( x.getWeaponType() % 10 - 1 ) ) ) != 0 == true ) 
				:  ( ( filter & ( 1 << ( x.getWeaponType() - 1 ) ) ) != 0 == true ) select x;
		return ienObj.ToList<WSObject>();
	}
	/* ----------------------------------
	 * 追加効果
	 */
	private static List<WSObject> FilterEffect( List<WSObject> wsListObj, int filter )
	{
		// Uses the same six-slot effectCheck as units, so the 10000000 threshold and the flag bits
		// apply to ships too.
		IEnumerable<WSObject> ienObj = from x in wsListObj
			where effectCheck( x.getAbility(0), filter )
							|| effectCheck( x.getAbility(1), filter )
							|| effectCheck( x.getAbility(2), filter )
							|| effectCheck( x.getAbility(3), filter )
							|| effectCheck( x.getAbility(4), filter )
							|| effectCheck( x.getAbility(5), filter ) select x;

		return ienObj.ToList<WSObject>();
	}
}
