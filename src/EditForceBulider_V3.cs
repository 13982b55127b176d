using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fills the slots of one stored force (chosen by offset) from ForceList_V3's pools of machines and
/// characters. It spends a cost budget and writes server item IDs into
/// GlobalDatas_V3.m_userdata.m_force.
/// </summary>
class EditForceBulider_V3
{
    /// <summary>
    /// Set by createForce from its caller's argument.
    /// </summary>
    protected callback m_callback;

    /// <summary>
    /// Holds the candidate pools (m_msList, m_charaList, m_wsList). Either init overload builds
    /// them with createLists, and exit clears them.
    /// </summary>
    ForceList_V3 m_list = new ForceList_V3();
    
    //------------------------------
    public void init()
    {
        m_list.createLists();
    }
    //------------------------------
    public void init( int offset )
    {
        // The offset goes into a static field, so it is shared by every ForceList_V3, not only
        // this builder's list. It is set before createLists runs.
        ForceList_V3.m_forceOffset = offset;
        m_list.createLists();
    }
    //------------------------------
    public void exit()
    {
        m_list.clearLists();
    }
    //------------------------------
    int bulidOneUnit(int index, int cost, int type, int offset )
    {
        foreach (var ms in m_list.m_msList)
        {
            if (ms.data.getID() <= 0) continue;
            if (ms.data.getNeedWake() > m_list.max_wake) continue;

            if (ms.data.getCost() <= cost)
            {
                // UnitNumber is written before a partner is found so the check after the character
                // loop can undo it. That check relies on CharNumber still being "0" from
                // createForce's reset.
                GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber = ms.data.getSeverItemID();
                // Characters are reordered for this machine's weapon type, so which character is
                // paired depends on the machine picked.
                m_list.sort_chara(type, m_list.m_location, ms.data.getWeaponType(), m_list.m_raidboss);
                foreach (var chara in m_list.m_charaList)
                {
                    if (ms.data.getCost() + chara.data.getCost() > cost) continue;
                    if (ms.data.getNeedWake() > chara.data.getArousal()) continue;

                    // Both entries are removed only right before the return, so neither loop
                    // advances after its list changes.
                    m_list.m_charaList.Remove(chara);
                    m_list.m_msList.Remove(ms);
                    GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber = chara.data.getSeverItemID();
                    //selectMSかtable参照でリストを再更新しないと、「初めて覚醒の必要なキャラを数値入りで出す」弾けてしまう
                    m_list.removeCharacter(chara);
                    m_list.updateWake();

                    //指揮官が使われた
                    return cost - (ms.data.getCost() + chara.data.getCost());
                }
                //覚醒待ちMSには指揮官が必要　覚醒待ち以外はMSコスト分引く
                if (GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber == "0" && ms.data.getNeedWake() > 0)
                {
                    // A machine that needs wake but got no pilot is rolled back to "0". The search
                    // then moves to the next machine with the same budget.
                    GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber = "0";
                    continue;
                }

                // A wake-free machine is deployed without a character, and only its own cost is
                // charged.
                m_list.m_msList.Remove(ms);
                return cost - ms.data.getCost();
            }
        }
        return cost;
    }
    //------------------------------
    //先にＭＳを入れて次にキャラを入れる用
    int bulidMS(int index, int cost, int type, int offset )
    {
        // Works only on an empty machine slot; an occupied slot returns the budget unchanged.
        if (GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber != "0") return cost;

        foreach (var ms in m_list.m_msList)
        {
            
            Debug.Log("bulidMS:先にＭＳを入れる");
            if (ms.data.getID() <= 0) continue;
            // A machine that needs wake is considered only when the slot already holds a character
            // whose arousal reaches that need. The character is rebuilt from its stored ID to read
            // the arousal.
            if (ms.data.getNeedWake() > 0)
            {
                if (GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber == "0") continue;
                CharaObject chara = CharaObject.createObject(GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber);

                if (chara.getArousal() < ms.data.getNeedWake()) continue;
            }
            if (ms.data.getCost() <= cost)
            {
                m_list.m_msList.Remove(ms);
                GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber = ms.data.getSeverItemID();
            }
            // The loop ends at the first machine that passes the ID and wake checks, and the
            // returned value subtracts that machine's cost.
            return cost - ms.data.getCost();
        }
        return cost;
    }
    //-----------------------------
    int bulidChara(int index, int cost, int type, int offset)
    {
        // Works only on an empty character slot. The machine already in the slot decides the
        // weapon-type sort and the minimum arousal.
        if (GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber != "0") return cost;

        MSObject ms = MSObject.createObject(GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber);
        m_list.sort_chara(type, m_list.m_location, ms.getWeaponType(), m_list.m_raidboss);

        foreach (var chara in m_list.m_charaList)
        {
            Debug.Log("bulidChara:コスト内で探す");
            if (chara.data.getCost() > cost) continue;
            if (ms.getNeedWake() > chara.data.getArousal()) continue;

            m_list.m_charaList.Remove(chara);
            GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber = chara.data.getSeverItemID();
            //selectMSかtable参照でリストを再更新しないと、「初めて覚醒の必要なキャラを数値入りで出す」弾けてしまう
            m_list.removeCharacter(chara);
            m_list.updateWake();

            return cost - chara.data.getCost();
        }
        return cost;
    }
    /// <summary>
    /// Puts the first character in the current list order whose cost fits onto the ship slot. No
    /// wake or weapon check is made here.
    /// </summary>
    int bulidOneShip(int index, int cost, MachineParameter_V3 ship, int offset)
    {
        foreach (var chara in m_list.m_charaList)
        {
            if (chara.data.getCost() <= cost)
            {
                m_list.m_charaList.Remove(chara);
                GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber = chara.data.getSeverItemID();

                return cost - chara.data.getCost();
            }
        }
        return cost;
    }
    //戻り値はcost
    int returnListMS( int index, int offset)
    {
        // Puts the slot's machine back in the pool and clears the slot's unit and OP numbers. The
        // returned machine cost lets a caller refund the budget; an empty slot returns 0.
        if (GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber == "0") return 0;

        MSObject ms = MSObject.createObject(GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber);
        m_list.m_msList.Add(new ForceList_V3.MSPack(ms));
        GlobalDatas_V3.m_userdata.m_force[offset][index].UnitNumber = "0";
        GlobalDatas_V3.m_userdata.m_force[offset][index].OpNumber = "0";

        return ms.getCost();
    }
    int returnListChara( int index, int offset )
    {
        // Same as returnListMS but for the character slot; the OP number is left as it is.
        if (GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber == "0") return 0;
        CharaObject chara = CharaObject.createObject(GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber);
        m_list.m_charaList.Add(new ForceList_V3.CharaPack(chara));
        GlobalDatas_V3.m_userdata.m_force[offset][index].CharNumber = "0";
        return chara.getCost();
    }
    //--------------------------
    //ストーリー用
    public bool createForce(int type, byte location, int[] boss, int offset, callback call)
    {
        m_callback = call;

        // Sorting comes before the snapshot and reset, so the pool order is fixed before any slot
        // is filled.
        m_list.sort(type, location, boss);
        //覚醒ゼロ固定の出撃のため、とりあえず必ず覚醒ゼロを使っている（他の覚醒ゼロに）と仮定
        //演出上、その時に使うMSが変わるとまずいので、変化前のユニットの機体番号とそれに対応した武器番号を保存
        //覚醒ゼロを使っていない場合はダメージなし。
        string[] uni = new string[] { GlobalDatas_V3.m_userdata.m_force[offset][0].UnitNumber,
                                      GlobalDatas_V3.m_userdata.m_force[offset][1].UnitNumber,
                                      GlobalDatas_V3.m_userdata.m_force[offset][2].UnitNumber,
                                      GlobalDatas_V3.m_userdata.m_force[offset][3].UnitNumber,
                                      GlobalDatas_V3.m_userdata.m_force[offset][4].UnitNumber,
                                      GlobalDatas_V3.m_userdata.m_force[offset][5].UnitNumber,
                                      GlobalDatas_V3.m_userdata.m_force[offset][6].UnitNumber };

        string[] op = new string[]{  GlobalDatas_V3.m_userdata.m_force[offset][0].OpNumber,
                                     GlobalDatas_V3.m_userdata.m_force[offset][1].OpNumber,
                                     GlobalDatas_V3.m_userdata.m_force[offset][2].OpNumber,
                                     GlobalDatas_V3.m_userdata.m_force[offset][3].OpNumber,
                                     GlobalDatas_V3.m_userdata.m_force[offset][4].OpNumber,
                                     GlobalDatas_V3.m_userdata.m_force[offset][5].OpNumber,
                                     GlobalDatas_V3.m_userdata.m_force[offset][6].OpNumber };

        // Slots 0 through 6 are fully cleared; index 7 is untouched by both clearing loops.
        for (int i = 0; i < 7; i++)
        {
            GlobalDatas_V3.m_userdata.m_force[offset][i].UnitNumber = "0";
            GlobalDatas_V3.m_userdata.m_force[offset][i].CharNumber = "0";
            GlobalDatas_V3.m_userdata.m_force[offset][i].OpNumber = "0";
        }
        //ゼロを７に決めうち
        for (int i = 8; i < UserDef_V3.ForceCharacterMainSub; i++)
        {
            // Only character numbers are cleared from index 8 up to ForceCharacterMainSub.
            GlobalDatas_V3.m_userdata.m_force[offset][i].CharNumber = "0";
        }

        //7番目は覚醒ゼロ固定でOK
        if (m_list.m_wsList.Count != 0)
        {
            GlobalDatas_V3.m_userdata.m_force[offset][6].UnitNumber = m_list.m_wsList[0].data.getSeverItemID();
        }

        // Without a wake-zero machine the force stays cleared and nothing is rebuilt.
        if (GlobalDatas_V3.m_userdata.m_force[offset][6].UnitNumber == "0") return false;

        //ゼロが機体番号なら変身前ＯＰを入れて変化後ＯＰ番号を入れる
        if (GlobalDatas_V3.m_userdata.m_force[offset][6].UnitNumber == uni[6])
        {
            GlobalDatas_V3.m_userdata.m_force[offset][6].OpNumber = op[6];
        }

        // The ship parameters are created for slot 6 of this offset after its unit is set. The
        // budget and deployment count come from it.
        MachineParameter_V3 ship = MachineParameter_V3.createObject(6, offset);

        //コストの処理
        int cost = 0;
        cost = ship.getShipCost();

        // Every deployed slot draws from the same running budget, so earlier slots choose first.
        // Example: budget 20 with slots spending 8 and 7 leaves 5 for the next one.
        for (int i = 0; i < ship.getDeployment(); ++i)
        {
                cost = bulidOneUnit( i, cost, type, offset );
        }

        // The ship slot gets its character last, from whatever budget is left.
        cost = bulidOneShip(6, cost,ship, offset);

        //直った機体に変化前ＯＰ番号が入っていたら変化後に直す。
        {
            //機体ごとにＯＰ番号が入ってる機体と同じ順番で対応したＯＰ番号を入れる
            for (int j = 0; j < 7; j++)
            {
                for (int i = 0; i < 7; i++)
                {
                    // For each slot j, the first snapshot slot i holding the same unit number
                    // supplies the OP number, and setting i to 7 ends the inner loop. A slot whose
                    // unit matches no snapshot keeps "0". An empty slot can match a snapshot slot
                    // that was also "0".
                    if (GlobalDatas_V3.m_userdata.m_force[offset][j].UnitNumber == uni[i])
                    {
                        GlobalDatas_V3.m_userdata.m_force[offset][j].OpNumber = op[i];
                        i = 7;
                    }

                }
            }
        }
        return true;
    }

    /// <summary>
    /// Signature of the callback stored by createForce.
    /// </summary>
    public delegate void callback();
}
