/*
 * Holds a unit's override stats, filled by createFrom, which copies the four values from a
 * level_magnification_data protocol record into a new instance.
 */
using UnityEngine;
using static PrilaLio.GameConnectProt;

/// <summary>
/// ユニットの上書きステータス
/// 「倍率」項目に設定された値がここに格納される
/// </summary>
public class OverwriteState{
	public int   m_hp;
	/// <summary>
	/// Filled from the record's weapon_power value.
	/// </summary>
	public short m_power;
	public short m_defense;
	public short m_response;

	/// <summary>
	/// プロトコルインスタンスから新しいインスタンスを生成して返す
	/// </summary>
	/// <returns>The from.</returns>
	/// <param name="src">Source.</param>
	public static OverwriteState createFrom( level_magnification_data src ){
		return new OverwriteState(){
			m_hp = src.hp,
			m_power = src.weapon_power,
			m_defense = src.defense,
			m_response = src.response,
		};
	}
	
}
