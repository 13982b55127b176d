/*
 * Reorders lists of MSObject, CharaObject, WSObject, OpObject, ItemData and present entries in
 * place. Comparison sorts call List.Sort, where UD equal to SortSetting.SORT_UP gives ascending
 * order on the main key and any other value gives descending; most break ties by ID, then by the
 * server item ID parsed as a long. Move-to-front passes (SortLeader, SortIchioshi, SortForce) pull
 * locked, leader or force-matched entries to the head and keep the rest in relative order, reading
 * global user data through GlobalDatas and GlobalDatas_V3. A later List.Sort rebuilds the whole
 * order, so callers must run those passes after the comparison sort.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Static helpers only, with no fields. Every method changes the list it is given and reads user
/// data only through GlobalDatas.m_userdata or GlobalDatas_V3.m_userdata.
/// </summary>
public class SortObject
{
	/// <summary>
	/// リーダーをリストの先頭にもってくるソート
	/// </summary>
	/// <param name="msListObj"></param>
	/// <param name="UD"></param>
	public static void SortLeader(List<MSObject> msListObj, byte UD = 0)
	{
		// Finds the first entry for which forceLeaderCheck(serverItemID, CHECK_MS, -1) is true and
		// moves it to index 0. Every other entry keeps its relative order. An empty list, or one
		// with no match, is left unchanged.
		MSObject tmp = null;

		for(int i=0; i<msListObj.Count; i++)
		{
			// The check takes the server item ID string, so the result depends on the current
			// state of GlobalDatas.m_userdata, not on anything stored in the MSObject itself.
			if(GlobalDatas.m_userdata.forceLeaderCheck(msListObj[i].getSeverItemID(),MSObject.CHECK_MS,-1) == true){
				tmp = msListObj[i];
				// RemoveAt(i) followed by Insert(0) shifts entries 0..i-1 one slot to the right.
				// For example, [a, b, L, c] becomes [L, a, b, c].
				msListObj.RemoveAt(i);
				msListObj.Insert(0, tmp);
				// Stops at the first match. A second entry that also passes the check stays where
				// it is instead of being pulled in front of the first one.
				break;
			}
		}
	}

	/// <summary>
	/// 一押しをリストの頭にもってくるソート
	/// </summary>
	/// <param name="msListObj"></param>
	/// <param name="UD"></param>
	public static void SortIchioshi(List<MSObject> msListObj, byte UD = 0)
	{
		// Moves every entry whose isLock() is true to the front, in the order they were found, and
		// keeps unlocked entries in their order behind them, which makes it a stable partition.
		// Trace with A and C locked: [A, b, C, d] → i=0 keeps A, cnt=1 → i=2 moves C to index 1 →
		// [A, C, b, d].
		MSObject tmp = null;
		// cnt is the next free slot in the locked block at the head. It only grows, and it never
		// exceeds i, because each locked entry found so far already sits at an index below i.
		int cnt = 0;
		for(int i=0; i<msListObj.Count; i++)
		{
            // Entries between cnt and i-1 are all unlocked at this point. That is why moving entry
            // i down to cnt only pushes unlocked entries one slot right.
            if (msListObj[i].isLock() == true) {
				tmp = msListObj[i];
				msListObj.RemoveAt(i);
				// After the insert, index i holds the unlocked entry that used to be at i-1 and
				// has already been checked, so advancing i skips nothing. When cnt equals i, the
				// remove and insert leave the list as it was.
				msListObj.Insert(cnt, tmp);
				cnt++;
			}
		}
	}

    //陣営を取得
    public static void SortForce(List<MSObject> msListObj, byte UD = 0, bool v3flag = true)
    {
        // Groups entries by force index, from the highest index down to 0. Each pass makes the
        // entries passing forceCheck for that index a block at the head, then puts that index's
        // first leader at index 0. Because index 0 is processed last, its block ends up first.
        // Example with indices 0 and 1 and [x0, y1, z]: the pass for 1 gives [y1, x0, z], and the
        // pass for 0 gives [x0, y1, z].
        int cnt = 0;
        MSObject tmp = null;

        //3陣営あるもの
        if (v3flag == true)
        {
            // The V3 block uses GlobalDatas_V3.m_userdata for both the force check and the leader
            // check, and runs only when v3flag is true.
            for (int f = FORCE.MAX - 1; f >= 0; f--)
            {
                // cnt restarts at 0 on every force pass. Each block is therefore built at the very
                // head, in front of the blocks left by earlier passes.
                cnt = 0;
                for (int i = 0; i < msListObj.Count; i++)
                {
                    // This is the same stable partition as SortIchioshi. Matching entries keep
                    // their current relative order inside the new head block, and all other
                    // entries keep theirs behind it.
                    if (GlobalDatas_V3.m_userdata.forceCheck(msListObj[i].getSeverItemID(), f) == true)
                    {
                        tmp = msListObj[i];
                        msListObj.RemoveAt(i);
                        msListObj.Insert(cnt, tmp);
                        cnt++;
                    }
                }
                // Runs after the partition on purpose. A leader that passed forceCheck for f is
                // now inside the head block, so moving it to 0 puts it at the head of its own
                // block and keeps the block contiguous.
                for (int j = 0; j < msListObj.Count; j++)
                {
                    // Asks for a leader of kind CHECK_MS under force index f. Only the first match
                    // is moved, because of the break below.
                    if (GlobalDatas_V3.m_userdata.forceLeaderCheck(msListObj[j].getSeverItemID(), MSObject.CHECK_MS, f) == true)
                    {
                        tmp = msListObj[j];
                        msListObj.RemoveAt(j);
                        msListObj.Insert(0, tmp);
                        break;
                    }
                }
            }
        }

        // This pass runs whatever v3flag says and reads GlobalDatas.m_userdata. With v3flag true
        // the list is grouped twice. Every partition is stable, so the order left by the V3 pass
        // still decides the order inside each block built here.
        for (int f = FORCE.MAX - 1; f >= 0; f--)
        {
            cnt = 0;
            for (int i = 0; i < msListObj.Count; i++)
            {
                // Entries that fail this check for every index end up after all blocks, in the
                // order the earlier steps left them.
                if (GlobalDatas.m_userdata.forceCheck(msListObj[i].getSeverItemID(), f) == true)
                {
                    tmp = msListObj[i];
                    msListObj.RemoveAt(i);
                    msListObj.Insert(cnt, tmp);
                    cnt++;
                }
            }
            for (int i = 0; i < msListObj.Count; i++)
            {
                // The leader for index f is searched in the whole list, not only in the block just
                // built, and the first hit goes to index 0.
                if (GlobalDatas.m_userdata.forceLeaderCheck(msListObj[i].getSeverItemID(), MSObject.CHECK_MS, f) == true)
                {
                    tmp = msListObj[i];
                    msListObj.RemoveAt(i);
                    msListObj.Insert(0, tmp);
                    break;
                }
            }
        }
    }

	/// <summary>
	/// Orders by getID(): ascending when UD equals SortSetting.SORT_UP, descending for any other UD
	/// value. Equal IDs compare as 0, and List.Sort is not stable, so entries that share an ID may
	/// come out in any order.
	/// </summary>
	public static void SortId(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(
            delegate (MSObject x, MSObject y){
                MSObject nX = x;
                MSObject nY = y;

                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                }
                else
                {
                    return 0;
                }
            });
    }

	/// <summary>
	/// Orders by getLevel() in the UD direction. Equal levels fall back to getID() ascending, and
	/// equal IDs fall back to the numeric server item ID ascending, whatever UD is. For example,
	/// levels 5 and 5 with IDs 12 and 7 put ID 7 first even when UD asks for descending.
	/// </summary>
	public static void SortLv(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getLevel() < nY.getLevel()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getLevel() > nY.getLevel()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getLevel() == nY.getLevel()){
                // The ID tie-break does not look at UD. The same pattern is used in every MSObject
                // comparison sort in this class.
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    // The server item ID must parse as a long, or long.Parse throws and the sort
                    // fails. Comparing numerically orders "9" before "10", which a plain string
                    // comparison would not.
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            // Reached only when level, ID and server item ID are all equal, so the two entries
            // count as the same position.
            return 0;
        });
    }

	/// <summary>
	/// Same three-level rule as SortLv, with getHp() as the main key in the UD direction and ID
	/// then server item ID ascending as tie-breaks.
	/// </summary>
	public static void SortHp(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            // getHp() is read again in every branch. The three branches cover less-than,
            // greater-than and equal, and only the equal case moves on to the tie-breaks.
            if (nX.getHp() < nY.getHp()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getHp() > nY.getHp()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getHp() == nY.getHp()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Same three-level rule as SortLv, with getNeedWake() as the main key in the UD direction and
	/// ID then server item ID ascending as tie-breaks.
	/// </summary>
	public static void SortWake(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getNeedWake() < nY.getNeedWake()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getNeedWake() > nY.getNeedWake()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getNeedWake() == nY.getNeedWake()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

    /// <summary>
    /// Entries with a nonzero getSuicidePoint() always come before entries with zero, in both
    /// directions. Among nonzero values the mapping is inverted: SORT_UP puts larger values first.
    /// Example: values [0, 3, 5] become [5, 3, 0] for SORT_UP and [3, 5, 0] otherwise.
    /// </summary>
    public static void SortSuicidePoint(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            // The zero check comes before the direction check. If it were removed, zeros would
            // move to the head in ascending order instead of always staying last.
            if(nX.getSuicidePoint() != 0 && nY.getSuicidePoint() == 0){
                return -1;
            }else if(nX.getSuicidePoint() == 0 && nY.getSuicidePoint() != 0){
                return 1;
            }else if (nX.getSuicidePoint() < nY.getSuicidePoint()){
                // Under SORT_UP a smaller x returns 1 and goes after y, which is the reverse of
                // the level, HP and other sorts in this class.
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if (nX.getSuicidePoint() > nY.getSuicidePoint()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if(nX.getSuicidePoint() == nY.getSuicidePoint()){
                // Reached when both values are equal, including when both are zero. Those entries
                // fall back to ID ascending, then server item ID ascending.
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

    /// <summary>
    /// Same rule as SortSuicidePoint, using getSuicideAttack(): nonzero before zero always, larger
    /// first under SORT_UP, smaller first otherwise, then ID and server item ID ascending.
    /// </summary>
    public static void SortSuicideAttack(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            // With values [0, 2] and any UD, the nonzero entry returns -1 here and always sorts
            // first.
            if(nX.getSuicideAttack() != 0 && nY.getSuicideAttack() == 0){
                return -1;
            }else if(nX.getSuicideAttack() == 0 && nY.getSuicideAttack() != 0){
                return 1;
            }else if (nX.getSuicideAttack() < nY.getSuicideAttack()){
                // Inverted mapping, as in SortSuicidePoint: under SORT_UP, 4 sorts before 2.
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if (nX.getSuicideAttack() > nY.getSuicideAttack()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if(nX.getSuicideAttack() == nY.getSuicideAttack()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getWeaponPower() in the UD direction, then ID ascending, then server item ID
	/// ascending.
	/// </summary>
	public static void SortAttack(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
            {

                MSObject nX = x;
                MSObject nY = y;

                // Weapon power is read from each MSObject on every comparison, so it reflects
                // whatever the object returns at sort time.
                if (nX.getWeaponPower() < nY.getWeaponPower()){
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);

                }else if (nX.getWeaponPower() > nY.getWeaponPower()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getWeaponPower() == nY.getWeaponPower()){
                    if (nX.getID() < nY.getID())
                    {
                        return -1;
                    }
                    else if (nX.getID() > nY.getID())
                    {
                        return 1;
                    }
                    else if (nX.getID() == nY.getID())
                    {
                        if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }
                return 0;
            });
    }

	/// <summary>
	/// Orders by getDefence() in the UD direction. Ties go to ID ascending, then to the server item
	/// ID parsed as a long.
	/// </summary>
	public static void SortDefense(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getDefence() < nY.getDefence()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getDefence() > nY.getDefence()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getDefence() == nY.getDefence()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getAbs() in the UD direction. Ties go to ID ascending, then to the server item ID
	/// parsed as a long.
	/// </summary>
	public static void SortAbs(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getAbs() < nY.getAbs()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getAbs() > nY.getAbs()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getAbs() == nY.getAbs()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getRarity() in the UD direction. Ties go to ID ascending, then to the server item
	/// ID parsed as a long.
	/// </summary>
	public static void SortRarity(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getRarity() < nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getRarity() > nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getRarity() == nY.getRarity()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getCost() in the UD direction. Ties go to ID ascending, then to the server item ID
	/// parsed as a long.
	/// </summary>
	public static void SortCost(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getCost() < nY.getCost()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getCost() > nY.getCost()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getCost() == nY.getCost()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

   	/// <summary>
   	/// Orders by getLasting() in the UD direction. Ties go to ID ascending, then to the server item
   	/// ID parsed as a long.
   	/// </summary>
   	public static void SortLasting(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getLasting() < nY.getLasting()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getLasting() > nY.getLasting()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getLasting() == nY.getLasting()){
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

    /// <summary>
    /// Chains six keys, all in the UD direction: rarity, Abs, defence, weapon power, cost, level. A
    /// key is consulted only when every earlier key is equal. There is no ID or server item ID
    /// fallback, so this comparison never calls long.Parse.
    /// </summary>
    public static void SortOregin(List<MSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (MSObject x, MSObject y)
        {
            MSObject nX = x;
            MSObject nY = y;

            if (nX.getRarity() < nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getRarity() > nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if(nX.getRarity() == nY.getRarity()){
                // Consulted only on equal rarity. For example, two rarity-3 entries with Abs 10
                // and 20 are ordered 10 then 20 for SORT_UP.
                if (nX.getAbs() < nY.getAbs()){
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getAbs() > nY.getAbs()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                }
                else if(nX.getAbs() == nY.getAbs()){
                    if (nX.getDefence() < nY.getDefence()){
                        return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                    }else if (nX.getDefence() > nY.getDefence()){
                        return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                    }
                    else if(nX.getDefence() == nY.getDefence()){
                        // Weapon power is the fourth key, so it only decides order between entries
                        // that match on rarity, Abs and defence.
                        if (nX.getWeaponPower() < nY.getWeaponPower()){
                            return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                        }else if (nX.getWeaponPower() > nY.getWeaponPower()){
                            return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                        }else if(nX.getWeaponPower() == nY.getWeaponPower()){
                            if (nX.getCost() < nY.getCost()){
                                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                            }else if (nX.getCost() > nY.getCost()){
                                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                            }else if(nX.getCost() == nY.getCost()){
                                // Level is the last key. If it is also equal, nothing below
                                // separates the two entries.
                                if (nX.getLevel() < nY.getLevel()){
                                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                                }else if (nX.getLevel() > nY.getLevel()){
                                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                                }
                            }
                        }
                    }
                }
            }

            // Reached when all six keys are equal. Because List.Sort is unstable, such entries may
            // come out in any relative order.
            return 0;
        });
    }

	/// <summary>
	/// リーダーをリストの先頭にもってくるソート
	/// </summary>
	/// <param name="charaListObj"></param>
	/// <param name="UD"></param>
	public static void SortLeader(List<CharaObject> charaListObj, byte UD = 0)
	{
		// Same as the MSObject SortLeader, but asks forceLeaderCheck with CharaObject.CHECK_CHARA
		// and -1. The first match goes to index 0 and the scan stops.
		CharaObject tmp = null;

		for(int i=0; i<charaListObj.Count; i++)
		{
			if(GlobalDatas.m_userdata.forceLeaderCheck(charaListObj[i].getSeverItemID(),CharaObject.CHECK_CHARA,-1) == true){
				tmp = charaListObj[i];
				// Removing and inserting at 0 shifts the entries before i one slot right; for
				// example, [a, L, b] becomes [L, a, b].
				charaListObj.RemoveAt(i);
				charaListObj.Insert(0, tmp);
				break;
			}
		}
	}

	/// <summary>
	/// 一押しをリストの頭にもってくるソート
	/// </summary>
	/// <param name="charaListObj"></param>
	/// <param name="UD"></param>
	public static void SortIchioshi(List<CharaObject> charaListObj, byte UD = 0)
	{
		// Stable partition on isLock(), as in the MSObject version. Locked characters come first
		// in their existing order, then the rest in theirs. For example, [a, B, c, D] with B and D
		// locked becomes [B, D, a, c].
		int cnt = 0;
		CharaObject tmp = null;
		for(int i=0; i<charaListObj.Count; i++)
		{
            if(charaListObj[i].isLock() == true){
				tmp = charaListObj[i];
				charaListObj.RemoveAt(i);
				charaListObj.Insert(cnt, tmp);
				cnt++;
			}
		}
	}

    /// <summary>
    /// 陣営を取得
    /// </summary>
    /// <param name="charaListObj"></param>
    /// <param name="UD"></param>
    public static void SortForce(List<CharaObject> charaListObj, byte UD = 0, bool v3flag = true)
    {
		// Same two-stage force grouping as the MSObject SortForce. A V3 pass runs when v3flag is
		// true, then a GlobalDatas pass always runs. Each stage works from the highest force index
		// down to 0, and the leader lookup uses CharaObject.CHECK_CHARA.
		int cnt = 0;
        CharaObject tmp = null;

        //3陣営あるもの
        if (v3flag == true) {
			for(int f = FORCE.MAX-1; f >= 0; f--)
			{
				cnt = 0;
				for(int i=0; i<charaListObj.Count; i++)
				{
					// Entries passing the V3 forceCheck for f are pulled into a block at the head,
					// keeping their relative order, in the same cnt-based way as SortIchioshi.
					if(GlobalDatas_V3.m_userdata.forceCheck(charaListObj[i].getSeverItemID(),f) == true){

						tmp = charaListObj[i];
						charaListObj.RemoveAt(i);
						charaListObj.Insert(cnt, tmp);
						cnt++;
					}
				}
				for(int i=0; i<charaListObj.Count; i++)
				{
					// After the block is formed, the first character passing the V3 leader check
					// for f is moved to index 0, in front of its block.
					if(GlobalDatas_V3.m_userdata.forceLeaderCheck(charaListObj[i].getSeverItemID(),CharaObject.CHECK_CHARA,f) == true){
						tmp = charaListObj[i];
						charaListObj.RemoveAt(i);
						charaListObj.Insert(0, tmp);
						break;
					}
				}
			}
		}

		// This GlobalDatas pass runs whatever v3flag says. Its blocks are built on top of the
		// order the V3 pass left.
		for(int f = FORCE.MAX-1; f >= 0; f--)
		{
			cnt = 0;
			for(int i=0; i<charaListObj.Count; i++)
			{
				if(GlobalDatas.m_userdata.forceCheck(charaListObj[i].getSeverItemID(),f) == true){

					tmp = charaListObj[i];
					charaListObj.RemoveAt(i);
					charaListObj.Insert(cnt, tmp);
					cnt++;
				}
			}
			for(int i=0; i<charaListObj.Count; i++)
			{
				// Only the first leader match per force index is moved, so a later match keeps the
				// position the partition gave it.
				if(GlobalDatas.m_userdata.forceLeaderCheck(charaListObj[i].getSeverItemID(),CharaObject.CHECK_CHARA,f) == true){
					tmp = charaListObj[i];
					charaListObj.RemoveAt(i);
					charaListObj.Insert(0, tmp);
					break;
				}
			}
		}
    }

	/// <summary>
	/// Orders by getID(): ascending for SORT_UP, descending for any other UD. Equal IDs compare as
	/// 0 and may be reordered by the unstable List.Sort.
	/// </summary>
	public static void SortId(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getID() < nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.getID() > nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else
            {
                return 0;
            }
        });
    }

    /// <summary>
    /// Same zero-last rule as the MSObject SortSuicidePoint: nonzero before zero always, larger
    /// first under SORT_UP, then ID ascending and server item ID ascending regardless of UD.
    /// </summary>
    public static void SortSuicidePoint(List<CharaObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getSuicidePoint() != 0 && nY.getSuicidePoint() == 0)
            {
                return -1;
            }
            else if (nX.getSuicidePoint() == 0 && nY.getSuicidePoint() != 0)
            {
                return 1;
            }
            else if (nX.getSuicidePoint() < nY.getSuicidePoint())
            {
                // For SORT_UP with values 2 and 7, x=2 returns 1, so 7 is placed first.
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getSuicidePoint() > nY.getSuicidePoint())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getSuicidePoint() == nY.getSuicidePoint())
            {
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by level in the UD direction. Unlike the MSObject version, the ID tie-break here also
	/// follows UD. Only the final server item ID tie-break is always ascending. For example, with
	/// equal levels and descending UD, ID 12 comes before ID 7.
	/// </summary>
	public static void SortLv(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getLevel() < nY.getLevel())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getLevel() > nY.getLevel())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getLevel() == nY.getLevel())
            {
                // The ID tie-break uses the same UD mapping as the main key.
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                }
                else if (nX.getID() == nY.getID())
                {
                    // The server item ID must parse as a long, or the sort throws. The numeric
                    // comparison orders "100" after "99".
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getArousal() in the UD direction, then ID in the UD direction, then the numeric
	/// server item ID ascending.
	/// </summary>
	public static void SortArousal(List<CharaObject> chraListObj, byte UD)
	{
		chraListObj.Sort(delegate (CharaObject x, CharaObject y)
            {
                CharaObject nX = x as CharaObject;
                CharaObject nY = y as CharaObject;

                if (nX.getArousal() < nY.getArousal())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getArousal() > nY.getArousal()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getArousal() == nY.getArousal()){
                    if (nX.getID() < nY.getID())
                    {
                        return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                    }else if (nX.getID() > nY.getID()){
                        return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                    }else if(nX.getID() == nY.getID()){
                        // Last tie-break. It runs only for entries with equal arousal and equal
                        // ID, and it ignores UD.
                        if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                        {
                            return -1;
                        }
                        else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                        {
                            return 1;
                        }
                    }
                }

                return 0;
            });
	}

	/// <summary>
	/// The main key is the sum of close, middle and far power. For example, 10+20+30=60 sorts above
	/// 15+15+15=45 under SORT_UP. Ties go to ID in the UD direction, then to the server item ID
	/// ascending.
	/// </summary>
	public static void SortAttack(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            // The three getters are summed again in each branch, so each pair comparison calls
            // every getter up to six times per object.
            if ((nX.getPower_Close() + nX.getPower_Middle() + nX.getPower_Far()) < (nY.getPower_Close() + nY.getPower_Middle() + nY.getPower_Far()))
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if ((nX.getPower_Close() + nX.getPower_Middle() + nX.getPower_Far()) > (nY.getPower_Close() + nY.getPower_Middle() + nY.getPower_Far()))
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if ((nX.getPower_Close() + nX.getPower_Middle() + nX.getPower_Far()) == (nY.getPower_Close() + nY.getPower_Middle() + nY.getPower_Far()))
            {
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }
                else if (nX.getID() == nY.getID())
                {
                    // Entries with equal power totals and equal IDs are ordered by the server item
                    // ID parsed as a long, lowest first.
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getDefence() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending.
	/// </summary>
	public static void SortDefense(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getDefence() < nY.getDefence())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getDefence() > nY.getDefence())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getDefence() == nY.getDefence())
            {
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getAbs() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending.
	/// </summary>
	public static void SortAbs(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getAbs() < nY.getAbs())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getAbs() > nY.getAbs())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getAbs() == nY.getAbs())
            {
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getRarity() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending. SortOregin for characters relies on this order.
	/// </summary>
	public static void SortRarity(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getRarity() < nY.getRarity())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getRarity() > nY.getRarity())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getRarity() == nY.getRarity())
            {
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getCost() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending.
	/// </summary>
	public static void SortCost(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getCost() < nY.getCost())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getCost() > nY.getCost())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getCost() == nY.getCost())
            {
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

   	/// <summary>
   	/// Orders by getLasting() in the UD direction. Ties go to ID in the UD direction, then to the
   	/// server item ID ascending.
   	/// </summary>
   	public static void SortLasting(List<CharaObject> chraListObj, byte UD)
    {
        chraListObj.Sort(delegate (CharaObject x, CharaObject y)
        {
            CharaObject nX = x as CharaObject;
            CharaObject nY = y as CharaObject;

            if (nX.getLasting() < nY.getLasting())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getLasting() > nY.getLasting())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getLasting() == nY.getLasting())
            {
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.getID() > nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

    /// <summary>
    /// Unlike the MSObject and WSObject SortOregin, this one does not chain stat keys. It sorts by
    /// rarity, then moves every character whose ID passes GameParameter.haloCheck to the end of the
    /// list, keeping their rarity order.
    /// </summary>
    public static void SortOregin(List<CharaObject> charaListObj, byte UD)
    {
        // Runs first, so the non-halo entries that stay behind already have the rarity, ID and
        // server item ID order.
        SortRarity(charaListObj, UD);
        List<CharaObject> halo = new List<CharaObject>();
        for (int i = 0; i < charaListObj.Count; ++i)
        {
            if (GameParameter.haloCheck(charaListObj[i].getID()))
            {
                // Copies the reference into halo before removing it. The entry is therefore moved,
                // not lost.
                halo.Add(charaListObj[i]);
                charaListObj.RemoveAt(i);
                // Setting i to -1 makes the loop's ++i restart the scan at 0. Any entry shifted
                // into slot i by RemoveAt is therefore still checked. Trace: [a, H1, H2, b] → H1
                // removed, restart → H2 removed, restart → [a, b], and halo is [H1, H2].
                i = -1;
            }
        }

        if (halo.Count > 0)
        {
            // Each restart finds the first remaining match, so halo holds those entries in their
            // sorted order. They are appended behind all others, for example [a, b, H1, H2].
            charaListObj.AddRange(halo);
        }
    }
    /// <summary>
    /// 陣営を取得
    /// </summary>
    /// <param name="wsListObj"></param>
    /// <param name="UD"></param>
    public static void SortForce(List<WSObject> wsListObj, byte UD = 0, bool v3flag = true)
    {
        // Same two-stage grouping as the other SortForce overloads, from the highest force index
        // down to 0. The leader check here passes 0 as its second argument instead of a CHECK
        // constant.
        int cnt = 0;
        WSObject tmp = null;

        //3陣営あるもの
        if (v3flag == true)
        {
            for (int f = FORCE.MAX - 1; f >= 0; f--)
            {
                cnt = 0;
                for (int i = 0; i < wsListObj.Count; i++)
                {
                    // The V3 partition builds a head block of matching entries, keeping relative
                    // order, with cnt marking the end of the block.
                    if (GlobalDatas_V3.m_userdata.forceCheck(wsListObj[i].getSeverItemID(), f) == true)
                    {
                        tmp = wsListObj[i];
                        wsListObj.RemoveAt(i);
                        wsListObj.Insert(cnt, tmp);
                        cnt++;
                    }
                }
                for (int i = 0; i < wsListObj.Count; i++)
                {
                    // The first entry passing the V3 leader check with arguments 0 and f moves to
                    // index 0, and the scan stops.
                    if (GlobalDatas_V3.m_userdata.forceLeaderCheck(wsListObj[i].getSeverItemID(), 0, f) == true)
                    {
                        tmp = wsListObj[i];
                        wsListObj.RemoveAt(i);
                        wsListObj.Insert(0, tmp);
                        break;
                    }
                }
            }
        }

        // This GlobalDatas pass runs whatever v3flag says, so its blocks decide the final grouping
        // on top of the V3 result.
        for (int f = FORCE.MAX - 1; f >= 0; f--)
        {
            cnt = 0;
            for (int i = 0; i < wsListObj.Count; i++)
            {
                if (GlobalDatas.m_userdata.forceCheck(wsListObj[i].getSeverItemID(), f) == true)
                {
                    tmp = wsListObj[i];
                    wsListObj.RemoveAt(i);
                    wsListObj.Insert(cnt, tmp);
                    cnt++;
                }
            }
            for (int i = 0; i < wsListObj.Count; i++)
            {
                // As above, but against GlobalDatas.m_userdata. Only the first matching entry for
                // each force index is moved.
                if (GlobalDatas.m_userdata.forceLeaderCheck(wsListObj[i].getSeverItemID(), 0, f) == true)
                {
                    tmp = wsListObj[i];
                    wsListObj.RemoveAt(i);
                    wsListObj.Insert(0, tmp);
                    break;
                }
            }
        }
    }

    /// <summary>
	/// 一押しをリストの頭にもってくるソート
	/// </summary>
	/// <param name="shipListObj"></param>
	/// <param name="UD"></param>
	public static void SortIchioshi(List<WSObject> shipListObj, byte UD = 0)
    {
        // Stable partition on isLock() for this list type. Locked entries move to the head in
        // found order, and cnt marks the next slot in that head block.
        int cnt = 0;
        WSObject tmp = null;
        for (int i = 0; i < shipListObj.Count; i++)
        {
            if (shipListObj[i].isLock() == true)
            {
                tmp = shipListObj[i];
                shipListObj.RemoveAt(i);
                shipListObj.Insert(cnt, tmp);
                cnt++;
            }
        }
    }

    /// <summary>
    /// Orders by getID(): ascending for SORT_UP, descending otherwise. Equal IDs return 0 and may
    /// swap, because List.Sort is unstable.
    /// </summary>
    public static void SortId(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getID() < nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.getID() > nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else
            {
                return 0;
            }
        });
    }

	/// <summary>
	/// Orders by level in the UD direction. Ties go to ID, also in the UD direction, and equal IDs
	/// go to the numeric server item ID ascending.
	/// </summary>
	public static void SortLv(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getLevel() < nY.getLevel()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getLevel() > nY.getLevel()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getLevel() == nY.getLevel()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    // The server item ID must parse as a long, or long.Parse throws while the list
                    // is being sorted.
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getHp() in the UD direction. Ties go to ID in the UD direction, then to the server
	/// item ID ascending.
	/// </summary>
	public static void SortHp(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getHp() < nY.getHp()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getHp() > nY.getHp()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getHp() == nY.getHp()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

    /// <summary>
    /// Nonzero suicide points always sort before zeros, with larger values first under SORT_UP.
    /// Unlike the other sorts for this list type, the ID tie-break here is always ascending.
    /// </summary>
    public static void SortSuicidePoint(List<WSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            // Example: with values 0 and 4, the 4 entry returns -1 here and comes first for both
            // UD values.
            if (nX.getSuicidePoint() != 0 && nY.getSuicidePoint() == 0)
            {
                return -1;
            }
            else if (nX.getSuicidePoint() == 0 && nY.getSuicidePoint() != 0)
            {
                return 1;
            }
            else if (nX.getSuicidePoint() < nY.getSuicidePoint())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getSuicidePoint() > nY.getSuicidePoint())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getSuicidePoint() == nY.getSuicidePoint())
            {
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

    /// <summary>
    /// Same zero-last, inverted-direction rule as SortSuicidePoint, using getSuicideAttack(). Ties
    /// go to ID ascending, then to the server item ID ascending.
    /// </summary>
    public static void SortSuicideAttack(List<WSObject> msListObj, byte UD)
    {
        msListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getSuicideAttack() != 0 && nY.getSuicideAttack() == 0)
            {
                return -1;
            }
            else if (nX.getSuicideAttack() == 0 && nY.getSuicideAttack() != 0)
            {
                return 1;
            }
            else if (nX.getSuicideAttack() < nY.getSuicideAttack())
            {
                // Under SORT_UP a smaller nonzero x goes after y; for example, 6 sorts before 3.
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if (nX.getSuicideAttack() > nY.getSuicideAttack())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }
            else if (nX.getSuicideAttack() == nY.getSuicideAttack())
            {
                if (nX.getID() < nY.getID())
                {
                    return -1;
                }
                else if (nX.getID() > nY.getID())
                {
                    return 1;
                }
                else if (nX.getID() == nY.getID())
                {
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getWeaponPower() in the UD direction. Ties go to ID in the UD direction, then to
	/// the server item ID ascending.
	/// </summary>
	public static void SortAttack(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getWeaponPower() < nY.getWeaponPower()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getWeaponPower() > nY.getWeaponPower()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getWeaponPower() == nY.getWeaponPower()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getDefence() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending.
	/// </summary>
	public static void SortDefense(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getDefence() < nY.getDefence()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getDefence() > nY.getDefence()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getDefence() == nY.getDefence()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getAbs() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending.
	/// </summary>
	public static void SortAbs(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getAbs() < nY.getAbs()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getAbs() > nY.getAbs()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getAbs() == nY.getAbs()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getRarity() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending.
	/// </summary>
	public static void SortRarity(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getRarity() < nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getRarity() > nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getRarity() == nY.getRarity()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

	/// <summary>
	/// Orders by getCost() in the UD direction. Ties go to ID in the UD direction, then to the
	/// server item ID ascending.
	/// </summary>
	public static void SortCost(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getCost() < nY.getCost()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getCost() > nY.getCost()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getCost() == nY.getCost()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

   	/// <summary>
   	/// Orders by getLasting() in the UD direction. Ties go to ID in the UD direction, then to the
   	/// server item ID ascending.
   	/// </summary>
   	public static void SortLasting(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getLasting() < nY.getLasting()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getLasting() > nY.getLasting()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }else if(nX.getLasting() == nY.getLasting()){
                if (nX.getID() < nY.getID())
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getID() > nY.getID()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                }else if(nX.getID() == nY.getID()){
                    if (long.Parse(nX.getSeverItemID()) < long.Parse(nY.getSeverItemID()))
                    {
                        return -1;
                    }
                    else if (long.Parse(nX.getSeverItemID()) > long.Parse(nY.getSeverItemID()))
                    {
                        return 1;
                    }
                }
            }
            return 0;
        });
    }

    /// <summary>
    /// Same six-key chain as the MSObject SortOregin, all in the UD direction: rarity, Abs,
    /// defence, weapon power, cost, level. There is no ID fallback, so entries equal on all six may
    /// come out in any order.
    /// </summary>
    public static void SortOregin(List<WSObject> wsListObj, byte UD)
    {
        wsListObj.Sort(delegate (WSObject x, WSObject y)
        {
            WSObject nX = x as WSObject;
            WSObject nY = y as WSObject;

            if (nX.getRarity() < nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);

            }else if (nX.getRarity() > nY.getRarity()){
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);

            }
            else if(nX.getRarity() == nY.getRarity()){
                // Abs is compared only between entries of equal rarity. Rarity 2 against rarity 3
                // is settled above, whatever their Abs.
                if (nX.getAbs() < nY.getAbs()){
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }else if (nX.getAbs() > nY.getAbs()){
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                }
                else if(nX.getAbs() == nY.getAbs()){
                    if (nX.getDefence() < nY.getDefence()){
                        return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                    }else if (nX.getDefence() > nY.getDefence()){
                        return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                    }
                    else if(nX.getDefence() == nY.getDefence()){
                        if (nX.getWeaponPower() < nY.getWeaponPower()){
                            return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                        }else if (nX.getWeaponPower() > nY.getWeaponPower()){
                            return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                        }else if(nX.getWeaponPower() == nY.getWeaponPower()){
                            if (nX.getCost() < nY.getCost()){
                                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                            }else if (nX.getCost() > nY.getCost()){
                                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                            }else if(nX.getCost() == nY.getCost()){
                                if (nX.getLevel() < nY.getLevel()){
                                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                                }else if (nX.getLevel() > nY.getLevel()){
                                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                                }
                            }
                        }
                    }
                }
            }

            // Reached only when rarity, Abs, defence, weapon power, cost and level all match.
            return 0;
        });
    }

    /// <summary>
    /// A single GlobalDatas grouping pass with no v3flag variant. For each force index, from
    /// highest to 0, the matching entries form a head block, and the first entry passing the leader
    /// check with arguments 0 and f moves to index 0.
    /// </summary>
    public static void SortForce(List<OpObject> opListObj, byte UD = 0)
    {
        int cnt = 0;
        OpObject tmp = null;

        for (int f = FORCE.MAX - 1; f >= 0; f--)
        {
            cnt = 0;
            // Stable partition: matching entries keep their relative order and gather in front of
            // everything else, with cnt as the next slot.
            for (int i = 0; i < opListObj.Count; i++)
            {
                if (GlobalDatas.m_userdata.forceCheck(opListObj[i].getSeverItemID(), f) == true)
                {
                    tmp = opListObj[i];
                    opListObj.RemoveAt(i);
                    opListObj.Insert(cnt, tmp);
                    cnt++;
                }
            }
            for (int i = 0; i < opListObj.Count; i++)
            {
                // Only the first entry passing the leader check for index f is moved, because the
                // loop breaks right after.
                if (GlobalDatas.m_userdata.forceLeaderCheck(opListObj[i].getSeverItemID(), 0, f) == true)
                {
                    tmp = opListObj[i];
                    opListObj.RemoveAt(i);
                    opListObj.Insert(0, tmp);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Orders by getID(): ascending for SORT_UP, descending for other UD values. Equal IDs return
    /// 0.
    /// </summary>
    public static void SortId(List<OpObject> opListObj, byte UD)
    {
        opListObj.Sort(delegate (OpObject x, OpObject y)
        {
            OpObject nX = x;
            OpObject nY = y;

            if (nX.getID() < nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.getID() > nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else
            {
                return 0;
            }
        });
    }


    /// <summary>
    /// Orders by getExp() in the UD direction only. With no tie-break, entries with equal
    /// experience may be reordered by the unstable List.Sort.
    /// </summary>
    public static void SortExp(List<OpObject> opListObj, byte UD)
    {
        opListObj.Sort(delegate (OpObject x, OpObject y)
        {
            OpObject nX = x;
            OpObject nY = y;

            if (nX.getExp() < nY.getExp())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.getExp() > nY.getExp())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else
            {
                return 0;
            }
        });
    }

    /// <summary>
    /// Orders by getLimitbreak() in the UD direction with no tie-break. Entries with equal values
    /// return 0, and their order is not kept.
    /// </summary>
    public static void SortLimitBreak(List<OpObject> opListObj, byte UD)
    {
        opListObj.Sort(delegate (OpObject x, OpObject y)
        {
            OpObject nX = x;
            OpObject nY = y;

            if (nX.getLimitbreak() < nY.getLimitbreak())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.getLimitbreak() > nY.getLimitbreak())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else
            {
                return 0;
            }
        });
    }

    /// <summary>
    /// Orders by ID in the UD direction. Among equal IDs, an entry for which
    /// forceCheck(serverItemID, -1) is true goes before one for which it is false. If both give the
    /// same result, the comparison returns 0.
    /// </summary>
    public static void SortStandard(List<OpObject> opListObj, byte UD)
    {
        opListObj.Sort(delegate (OpObject x, OpObject y)
        {
            OpObject nX = x as OpObject;
            OpObject nY = y as OpObject;

            if (nX.getID() < nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.getID() > nY.getID())
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else if (nX.getID() == nY.getID())
            {
                // Calls forceCheck up to four times per comparison, on the global user data. The
                // result therefore depends on that data at sort time, not on fields of the
                // OpObject.
                if (GlobalDatas.m_userdata.forceCheck(nX.getSeverItemID(), -1) == true && GlobalDatas.m_userdata.forceCheck(nY.getSeverItemID(), -1) == false)
                {
                    return -1;
                }
                else if (GlobalDatas.m_userdata.forceCheck(nX.getSeverItemID(), -1) == false && GlobalDatas.m_userdata.forceCheck(nY.getSeverItemID(), -1) == true)
                {
                    return 1;
                }
            }
            return 0;
        });

    }

    /// <summary>
    /// Orders ItemData by its id field: ascending for SORT_UP, descending otherwise. Equal ids
    /// return 0.
    /// </summary>
    public static void SortId(List<ItemData> itemListObj, byte UD)
    {
        itemListObj.Sort(delegate (ItemData x, ItemData y)
        {
            ItemData nX = x;
            ItemData nY = y;

            if (nX.id < nY.id)
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.id > nY.id)
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else
            {
                return 0;
            }
        });
    }

    /// <summary>
    /// Orders by m_num in the UD direction, then by id in the UD direction. For example, counts 3
    /// and 3 with ids 5 and 2 give 2 then 5 under SORT_UP.
    /// </summary>
    public static void SortNum(List<ItemData> itemListObj, byte UD)
    {
        itemListObj.Sort(delegate (ItemData x, ItemData y)
        {
            ItemData nX = x as ItemData;
            ItemData nY = y as ItemData;

            if (nX.m_num < nY.m_num)
            {
                return ((UD == SortSetting.SORT_UP) ? -1 : 1);
            }
            else if (nX.m_num > nY.m_num)
            {
                return ((UD == SortSetting.SORT_UP) ? 1 : -1);
            }
            else if (nX.m_num == nY.m_num)
            {
                if (nX.id < nY.id)
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.id > nY.id)
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                }
            }
            return 0;

        });
    }

    /// <summary>
    /// Sorts each inner list separately, so entries never move between inner lists and the outer
    /// list's order stays as it was. An empty outer list does nothing.
    /// </summary>
    public static void SortPresentName(List<List<PresentsList.PresentsObject>> ListPresentObj, byte UD)
    {
        for (int i = 0; i < ListPresentObj.Count; ++i)
        {
            ListPresentObj[i].Sort(delegate (PresentsList.PresentsObject x, PresentsList.PresentsObject y)
            {
                PresentsList.PresentsObject nX = x as PresentsList.PresentsObject;
                PresentsList.PresentsObject nY = y as PresentsList.PresentsObject;
                // The card name is compared with the current culture, so the order can change with
                // the thread's culture. This main key is always ascending, whatever UD is.
                // string.Compare puts a null name before any non-null name.
                int ret = string.Compare(nX.m_cardName, nY.m_cardName, StringComparison.CurrentCulture);
                if (ret == 0)
                {
                    // Rarity and then level break ties on equal names, both in the UD direction.
                    if (nX.m_rarity < nY.m_rarity)
                    {
                        return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                    }
                    else if (nX.m_rarity > nY.m_rarity)
                    {
                        return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                    }
                    else if (nX.m_rarity == nY.m_rarity)
                    {
                        if (nX.m_level < nY.m_level)
                        {
                            return ((UD == SortSetting.SORT_UP) ? -1 : 1);

                        }
                        else if (nX.m_level > nY.m_level)
                        {
                            return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                        }
                        else if (nX.m_level == nY.m_level)
                        {
                            // The last tie-break is m_time_extra. SORT_UP puts the earlier time
                            // first, and any other UD reverses the arguments so the later time
                            // comes first.
                            int ret2 = 0;
                            if (UD == SortSetting.SORT_UP)
                            {
                                // x and y are the same objects as nX and nY, so the time
                                // comparison reads the same entries as the name and rarity checks.
                                ret2
                                    = DateTime.Compare(x.m_presentData.m_time_extra, y.m_presentData.m_time_extra);
                            }
                            else
                            {
                                ret2
                                    = DateTime.Compare(y.m_presentData.m_time_extra, x.m_presentData.m_time_extra);
                            }
                            return ret2;
                        }
                    }
                    return 0;
                }
                else
                {
                    return ret;
                }
            });
        }
    }

    /// <summary>
    /// Sorts each inner list separately by m_rarity in the UD direction. Equal rarities go to the
    /// culture-sensitive name comparison, and equal names go to level and then m_time_extra, both
    /// in the UD direction.
    /// </summary>
    public static void SortPresentRarity(List<List<PresentsList.PresentsObject>> ListPresentObj, byte UD)
    {
        for (int i = 0; i < ListPresentObj.Count; ++i)
        {
            ListPresentObj[i].Sort(delegate (PresentsList.PresentsObject x, PresentsList.PresentsObject y)
            {
                PresentsList.PresentsObject nX = x as PresentsList.PresentsObject;
                PresentsList.PresentsObject nY = y as PresentsList.PresentsObject;
                if (nX.m_rarity < nY.m_rarity)
                {
                    return ((UD == SortSetting.SORT_UP) ? -1 : 1);
                }
                else if (nX.m_rarity > nY.m_rarity)
                {
                    return ((UD == SortSetting.SORT_UP) ? 1 : -1);
                }
                else if (nX.m_rarity == nY.m_rarity)
                {
                    // The name comparison runs only when rarities are equal, and it is always
                    // ascending. The UD setting does not affect it.
                    int ret = string.Compare(nX.m_cardName, nY.m_cardName, StringComparison.CurrentCulture);
                    if (ret == 0)
                    {
                        if (nX.m_level < nY.m_level)
                        {
                            return ((UD == SortSetting.SORT_UP) ? -1 : 1);

                        }
                        else if (nX.m_level > nY.m_level)
                        {
                            return ((UD == SortSetting.SORT_UP) ? 1 : -1);

                        }
                        else if (nX.m_level == nY.m_level)
                        {
                            // When rarity, name and level are all equal, SORT_UP orders by earlier
                            // m_time_extra and other UD values by later m_time_extra.
                            int ret2 = 0;
                            if (UD == SortSetting.SORT_UP)
                            {
                                ret2
                                    = DateTime.Compare(x.m_presentData.m_time_extra, y.m_presentData.m_time_extra);
                            }
                            else
                            {
                                ret2
                                    = DateTime.Compare(y.m_presentData.m_time_extra, x.m_presentData.m_time_extra);
                            }
                            return ret2;
                        }
                    }
                    // Returns the name comparison result when names differ, so same-rarity entries
                    // are ordered alphabetically in the current culture.
                    return ret;
                }
                return 0;
            });
        }
    }
}
