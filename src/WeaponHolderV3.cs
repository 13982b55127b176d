/*
 * Builds the weapon holders a V3 unit uses and steps through the weapons inside a holder.
 * createObjectDummey reads the WeaponHolderDataBase row for an id, splits its colon-separated
 * columns into parallel arrays, and turns each non-zero effect id into a weapon with an AddParam.
 * When the database or row is missing, it falls back to an ace unit's own weapon slots or to one
 * weapon built from the id itself. getNextWeapon and CurrentWeapon share the m_index position in
 * m_weapons.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using IRes;

public class WeaponHolderV3 : WeaponHolder
{
    public WeaponInterfaceV3 CurrentWeapon
    {
        // Null whenever m_index is outside the list, which includes an empty list.
        get { return ((m_index < 0 || m_index >= m_weapons.Count) ? null : (WeaponInterfaceV3)m_weapons[m_index]); }
    }

	private static int[] sprit_int(string data)
	{
        // Splits on ':' and parses each piece, so 1:0:3 gives [1, 0, 3]. A non-numeric piece
        // throws.
        return System.Array.ConvertAll(data.Split(':'), v => int.Parse(v));
	}

	private static float[] sprit_float(string data)
	{
        // Float pieces are parsed with the invariant culture, so a '.' decimal point reads the
        // same on any locale.
        return System.Array.ConvertAll(data.Split(':'), v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture));
	}

	private static byte[] sprit_byte(string data)
	{
        // A piece outside 0..255 throws on parse.
        return System.Array.ConvertAll(data.Split(':'), v => byte.Parse(v));
	}

    public static List<WeaponHolder> createObjectDummey(BattleUnitV3 unit, UnitManager manager, int id)
    {
        List<WeaponHolder> objs = new List<WeaponHolder>();

        

        WeaponHolderDataBase db = WeaponHolderDataBase.getInstance();

        bool errCheck = false;

        // 武器データベース構築されている
        if (db != null)
        {
            int dataIndex = db.getIndex(id);
            // 通常データ作成
            if (dataIndex == -1)
            {
                errCheck = true;
            }
            else
            {
                // Six holders per row, each using 8 consecutive columns after column 0; for
                // example, holder i = 2 reads columns 17 to 24.
                for (int i = 0; i < 6; ++i)
                {
                    int oft = i * 8 + 1;

                    int[] data_ids = sprit_int(db.getData(dataIndex, oft + 0)); // エフェクトid
                        byte[] data_elements = sprit_byte(db.getData(dataIndex, oft + 1)); //属性
                        byte[] data_lenTypes = sprit_byte(db.getData(dataIndex, oft + 2)); // 攻撃距離タイプ
                        float[] data_minLens = sprit_float(db.getData(dataIndex, oft + 3)); // 最小値
                        float[] data__damagePars = sprit_float(db.getData(dataIndex, oft + 4)); // 補正パラメータ

                    int[] data_effects_1 = sprit_int(db.getData(dataIndex, oft + 5)); // 遷移発動スキル
                    int[] data_effects_2 = sprit_int(db.getData(dataIndex, oft + 6)); // 遷移発動スキル
                    int[] data_effects_3 = sprit_int(db.getData(dataIndex, oft + 7)); // 遷移発動スキル
                    

                    WeaponHolderV3 data = new WeaponHolderV3();

                    // Entries at the same index across the arrays describe one weapon. A shorter
                    // array leaves that field at AddParam's default.
                    for (int j = 0; j < data_ids.Length; ++j)
                    {
                        // 再生しないというコード
                        if (data_ids[j] == 0)
                        {
                            continue;
                        }


                        WeaponInterface.AddParam p = new WeaponInterface.AddParam();
                        if (data_elements.Length > j)
                        {
                            p.element = data_elements[j];
                        }
                        if (data_lenTypes.Length > j)
                        {
                            p.lenType = data_lenTypes[j];
                        }
                        if (data_minLens.Length > j)
                        {
                            p.minLen = data_minLens[j];
                        }
                        if (data__damagePars.Length > j)
                        {
                            p.damagePar = data__damagePars[j];
                        }

                        if (data_effects_1.Length > j)
                        {
                            p.effect1 = data_effects_1[j];
                        }

                        if (data_effects_2.Length > j)
                        {
                            p.effect2 = data_effects_2[j];
                        }
                        if (data_effects_3.Length > j)
                        {
                            p.character = data_effects_3[j];
                        }

                        data.m_weapons.Add(unit.createWeapon(data_ids[j], manager, p));
                    }
                    // A holder is added even when every id is 0, so this path always yields six
                    // holders.
                    objs.Add(data);
                }
            }

        }
        //データベースに保存されていない！！
        else
        {
            errCheck = true;
        }

        // Fallback when the database is absent or has no row for id.
        if (errCheck) { 
        // ユニット入力
            WeaponHolderV3 data = new WeaponHolderV3();

            //ACE
            if (unit.m_IsAceUnit)
            {
                AceMSObject ace = ((MachineParameter_V3)unit.m_machine).m_unitAce;

                // Up to three ace weapon slots, skipping any that cannot be used; each usable slot
                // gets its own holder.
                for (int i = 0; i < 3; i++)
                {
                    if (!ace.getWeaponCanUse()[i])
                    {
                        continue;
                    }

                    // Replaces the holder made above, so on the ace path each holder holds exactly
                    // one weapon.
                    data = new WeaponHolderV3();
                    WeaponInterface.AddParam p = new WeaponInterface.AddParam();
                    int effect = ace.getWeaponEffect(i);
                    int dataIndex = db != null ? db.getIndex(effect) : -1;
                    // 通常データ作成
                    if (dataIndex != -1)
                    {

                        // Reads column group i of the effect's row, with the same layout as above.
                        int oft = i * 8 + 1;

                        int[] data_ids = sprit_int(db.getData(dataIndex, oft + 0)); // エフェクトid
                        byte[] data_elements = sprit_byte(db.getData(dataIndex, oft + 1)); //属性
                        byte[] data_lenTypes = sprit_byte(db.getData(dataIndex, oft + 2)); // 攻撃距離タイプ
                        float[] data_minLens = sprit_float(db.getData(dataIndex, oft + 3)); // 最小値
                        float[] data__damagePars = sprit_float(db.getData(dataIndex, oft + 4)); // 補正パラメータ

                        int[] data_effects_1 = sprit_int(db.getData(dataIndex, oft + 5)); // 遷移発動スキル
                        int[] data_effects_2 = sprit_int(db.getData(dataIndex, oft + 6)); // 遷移発動スキル
                        int[] data_effects_3 = sprit_int(db.getData(dataIndex, oft + 7)); // 遷移発動スキル

                        for (int j = 0; j < data_ids.Length; ++j)
                        {
                            // 再生しないというコード
                            if (data_ids[j] == 0)
                            {
                                continue;
                            }
                            if (data_elements.Length > j)
                            {
                                p.element = data_elements[j];
                            }
                            if (data_lenTypes.Length > j)
                            {
                                p.lenType = data_lenTypes[j];
                            }
                            if (data_minLens.Length > j)
                            {
                                p.minLen = data_minLens[j];
                            }
                            if (data__damagePars.Length > j)
                            {
                                p.damagePar = data__damagePars[j];
                            }

                            if (data_effects_1.Length > j)
                            {
                                p.effect1 = data_effects_1[j];
                            }

                            if (data_effects_2.Length > j)
                            {
                                p.effect2 = data_effects_2[j];
                            }
                            if (data_effects_3.Length > j)
                            {
                                p.character = data_effects_3[j];
                            }
                            // Only the first non-zero entry fills p.
                            break;
                        }
                    }
                    // Ace data overrides the element and range type from the row and sets hit and
                    // power. From the database, only minLen, damagePar, effect1, effect2 and
                    // character survive.
                    p.element = (byte)ace.getWeaponCategory(i);
                    p.lenType = (byte)ace.getWeaponType(i);
                    p.hit = ace.getWeaponHit(i);
                    p.power = ace.getWeaponPower(i);
                    // The weapon is built from the slot's effect id, not from the ids in the row.
                    data.m_weapons.Add(unit.createWeapon(effect, manager, p));
                    objs.Add(data);
                }
                
            }
            //WD
            else
            {
                // A non-ace unit gets one holder with one weapon built straight from id, with no
                // AddParam.
                data.m_weapons.Add(unit.createWeapon(id, manager, null));
                objs.Add(data);
            }
        }

        return objs;
    }

    public WeaponInterfaceV3 getNextWeapon()
    {
        // An empty holder returns null and leaves m_index unchanged.
        if(m_weapons.Count == 0)
        {
            return null; //武器クラスが0ならば戻す
        }
        // Advances and wraps: with three weapons, index 2 goes to 0, and -1 also goes to 0.
        m_index = (m_index+1) % m_weapons.Count;

        WeaponInterface temp = m_weapons[m_index];
        return (WeaponInterfaceV3)temp;
    }
}
