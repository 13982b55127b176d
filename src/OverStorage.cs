/*
 * Holds the warning texts shown when a list is over its limit, and keeps three fixed-size tables
 * of locked item ids (MS, character, ship) that are saved to and loaded from one file. The
 * OverStorage checks all return false as written. In LockSaveData each table is a list in which 0
 * marks a free slot. The set methods fill the first free slot, the release methods zero slots, and
 * the check and full methods scan for non-zero or zero entries. load_file rebuilds all three
 * tables at their maximum size before reading, and save_file writes them in the same MS,
 * character, ship order that load_file reads. None of the lock helpers call save_file, so changes
 * reach the file only when save_file is called.
 */
using System;
using System.Collections.Generic;

using System.Net.Sockets;
using System.IO;

using UnityEngine;
using ZenleVo;
using System.Text;
using System.Security.Cryptography;






// オーバー機能
public class OverStorage
{
    // オーバー時の説明文（全体）
    public static IResFontSystem.IResStringData[] comment_all     = new IResFontSystem.IResStringData[]
    {
        GameParameter.T("リストの上限がオーバーしている為、実行できません。\n",1.0f,Color.black),
        GameParameter.T("MS/キャラクター/戦艦/OP/アイテムリストを確認し\n",1.0f,Color.black),
        GameParameter.T("上限値を超えている場合は整理してください。",1.0f,Color.black),
    };
    // オーバー時の説明文（MSのみ）
    public static IResFontSystem.IResStringData[] comment_ms     = new IResFontSystem.IResStringData[]
    {
        GameParameter.T("リストの上限がオーバーしている為、実行できません。\n",1.0f,Color.black),
        GameParameter.T("MSリストを確認し\n",1.0f,Color.black),
        GameParameter.T("上限値を超えている場合は整理してください。",1.0f,Color.black),
    };
    // オーバー時の説明文（キャラクターのみ）
    public static IResFontSystem.IResStringData[] comment_char     = new IResFontSystem.IResStringData[]
    {
        GameParameter.T("リストの上限がオーバーしている為、実行できません。\n",1.0f,Color.black),
        GameParameter.T("キャラクターリストを確認し\n",1.0f,Color.black),
        GameParameter.T("上限値を超えている場合は整理してください。",1.0f,Color.black),
    };
    // オーバー時の説明文（WSのみ）
    public static IResFontSystem.IResStringData[] comment_ws     = new IResFontSystem.IResStringData[]
    {
        GameParameter.T("リストの上限がオーバーしている為、実行できません。\n",1.0f,Color.black),
        GameParameter.T("戦艦リストを確認し\n",1.0f,Color.black),
        GameParameter.T("上限値を超えている場合は整理してください。",1.0f,Color.black),
    };
    // オーバー時の説明文
    public static IResFontSystem.IResStringData[] comment_op      = new IResFontSystem.IResStringData[]
    {
        GameParameter.T("リストの上限がオーバーしている為、実行できません。\n",1.0f,Color.black),
        GameParameter.T("OPリストを確認し\n",1.0f,Color.black),
        GameParameter.T("上限値を超えている場合は整理してください。",1.0f,Color.black),
    };
    // オーバー時の説明文
    public static IResFontSystem.IResStringData[] comment_item    = new IResFontSystem.IResStringData[]
    {
        GameParameter.T("リストの上限がオーバーしている為、実行できません。\n",1.0f,Color.black),
        GameParameter.T("アイテムリストを確認し\n",1.0f,Color.black),
        GameParameter.T("上限値を超えている場合は整理してください。",1.0f,Color.black),
    };

    // オーバー時の説明文（リスト全体）
    public static IResFontSystem.IResStringData[] comment_over_list     = new IResFontSystem.IResStringData[]
    {
        GameParameter.T("リストの上限がオーバーしています。\n",1.0f,Color.black),
        GameParameter.T("オーバーしたままですと、\n",1.0f,Color.black),
        GameParameter.T("クエスト/Gコロシアム/トレード/フリーマーケット機能が利用できません。",1.0f,Color.black),
    };


    /// <summary>
    /// MSリストオーバー判定
    /// </summary>
    public static bool isMS()
    {
       // Returns false whatever the list contents; isChar, isWS, isOP, isItem and isAll below do
       // the same, so a caller gating on them proceeds as if no list were over its limit.
       return false;
    }

    /// <summary>
    /// キャラクターリストオーバー判定
    /// </summary>
    public static bool isChar()
    {
        return false;
    }

    /// <summary>
    /// WSオーバー判定
    /// </summary>
    public static bool isWS()
    {
        return false;
    }

    /// <summary>
    /// OPオーバー判定
    /// </summary>
    public static bool isOP()
    {
        return false;
    }

    /// <summary>
    /// アイテムリストオーバー判定
    /// </summary>
    public static bool isItem()
    {
        return false;
    }

    /// <summary>
    /// どれか1つでもオーバーしているか判定
    /// </summary>
    public static bool isAll()
    {
        return false;
    }
}

// ローカルセーブ > ロックデータ
internal class LockSaveData
{
    /// <summary>
    /// These slot counts fix each table's size in load_file and the exact file length it accepts. A
    /// file written with other counts fails the length check and loads as all zeros.
    /// </summary>
    public static int ms_max=300;
    public static int chara_max=300;
    public static int ship_max=200;
    /// <summary>
    /// Shared slot tables in which a value of 0 means an empty slot; every lock helper below relies
    /// on that marker to find free slots and to test fullness.
    /// </summary>
    public static List<long> lock_ms_item_id = PsUtility.MakeList<long>(ms_max);
    public static List<long> lock_chara_item_id = PsUtility.MakeList<long>(chara_max);
    public static List<long> lock_ship_item_id = PsUtility.MakeList<long>(ship_max);

    //=================================================================================
    // セーブ
    public static void save_file()
    {
        // Each table takes a 2-byte count plus 8 bytes per id. With 300, 300 and 200 slots that is
        // 2+2400+2+2400+2+1600 = 6406 bytes, which is exactly the length load_file requires.
        byte[] index = new byte[2 + (lock_ms_item_id.Count * 8) + 2 + (lock_chara_item_id.Count * 8) + 2 + (lock_ship_item_id.Count * 8)];
        int s = 0;

        // Counts are written as 16-bit shorts and ids as 64-bit values through BitConverter, so
        // both use the platform byte order. s advances by each written length so the three
        // sections sit back to back with no gaps.
        byte[] ms_count = BitConverter.GetBytes((short)lock_ms_item_id.Count);
        Array.Copy(ms_count,0,index,s,ms_count.Length); s+=ms_count.Length;
        for (int i = 0; i < lock_ms_item_id.Count; i++)
        {
            byte[] ms = BitConverter.GetBytes(lock_ms_item_id[i]);
            Array.Copy(ms,0,index,s,ms.Length); s+=ms.Length;
        }
        byte[] chara_count = BitConverter.GetBytes((short)lock_chara_item_id.Count);
        Array.Copy(chara_count,0,index,s,chara_count.Length); s+=chara_count.Length;
        for (int i = 0; i < lock_chara_item_id.Count; i++)
        {
            byte[] chara = BitConverter.GetBytes(lock_chara_item_id[i]);
            Array.Copy(chara,0,index,s,chara.Length); s+=chara.Length;
        }
        byte[] ship_count = BitConverter.GetBytes((short)lock_ship_item_id.Count);
        Array.Copy(ship_count,0,index,s,ship_count.Length); s+=ship_count.Length;
        for (int i = 0; i < lock_ship_item_id.Count; i++)
        {
            byte[] ship = BitConverter.GetBytes(lock_ship_item_id[i]);
            Array.Copy(ship,0,index,s,ship.Length); s+=ship.Length;
        }
        // The whole buffer goes to FileWriter.fileWriter3Des in one call; load_file reads the same
        // path back with FileLoader.loadFile3Des.
        FileWriter.fileWriter3Des(index, GameResourcesRoot.LOCK_SAVE_FILE_PATH);

    }

    //=================================================================================
    //=================================================================================
    public delegate bool StartCallback( );
    public delegate void Callback( );


    /// <summary>
    /// Returns false and leaves every table as ms_max, chara_max and ship_max zero entries when the
    /// file is missing or its decoded length is wrong; otherwise fills the tables from the file and
    /// returns true.
    /// </summary>
    public static bool load_file()
    {
        if(!FileLoader.isFile(GameResourcesRoot.LOCK_SAVE_FILE_PATH)){
            lock_ms_item_id.Clear();
            lock_chara_item_id.Clear();
            lock_ship_item_id.Clear();
            for (int i = 0; i < ms_max; i++) {
                lock_ms_item_id.Add(0);
            }
            for (int i = 0; i < chara_max; i++) {
                lock_chara_item_id.Add(0);
            }
            for (int i = 0; i < ship_max; i++) {
                lock_ship_item_id.Add(0);
            }
            return false;
        }

        // Only its length is used: the same 6406-byte layout that save_file produces at full table
        // sizes.
        byte[] read_buffer = new byte[2 + (ms_max * 8) + 2 + (chara_max * 8) + 2 + (ship_max * 8)];
        byte[] buffer = FileLoader.loadFile3Des(GameResourcesRoot.LOCK_SAVE_FILE_PATH);
        if( buffer.Length != read_buffer.Length ){
            lock_ms_item_id.Clear();
            lock_chara_item_id.Clear();
            lock_ship_item_id.Clear();
            for (int i = 0; i < ms_max; i++) {
                lock_ms_item_id.Add(0);
            }
            for (int i = 0; i < chara_max; i++) {
                lock_chara_item_id.Add(0);
            }
            for (int i = 0; i < ship_max; i++) {
                lock_ship_item_id.Add(0);
            }
            return false;
        }
        int n = 0;
        
        // The tables are reset to full-size zero lists before parsing, so slots beyond a stored
        // count stay empty and the index checks below stay within the list.
        lock_ms_item_id.Clear();
        lock_chara_item_id.Clear();
        lock_ship_item_id.Clear();
        for (int i = 0; i < ms_max; i++) {
            lock_ms_item_id.Add(0);
        }
        for (int i = 0; i < chara_max; i++) {
            lock_chara_item_id.Add(0);
        }
        for (int i = 0; i < ship_max; i++) {
            lock_ship_item_id.Add(0);
        }

        // Each count is read back as a short. Entries past the table size are skipped, but n still
        // advances 8 bytes for each one, so the next section's count is read at the right offset.
        int msSize = BitConverter.ToInt16(buffer,n); n+=2;
        for(int i=0;i<msSize;i++) {
            if (i<lock_ms_item_id.Count) {
                lock_ms_item_id[i] = BitConverter.ToInt64(buffer,n);
                // A stored -1 is turned into 0, so it is treated as an empty slot.
                if (lock_ms_item_id[i] == -1) lock_ms_item_id[i] = 0;
            }
            n += 8;
        }
        int charaSize = BitConverter.ToInt16(buffer,n); n+=2;
        for(int i=0;i<charaSize;i++) {
            if (i<lock_chara_item_id.Count) {
                lock_chara_item_id[i] = BitConverter.ToInt64(buffer,n);
                if (lock_chara_item_id[i] == -1) lock_chara_item_id[i] = 0;
            }
            n += 8;
        }
        int shipSize = BitConverter.ToInt16(buffer,n); n+=2;
        for(int i=0;i<shipSize;i++) {
            if (i<lock_ship_item_id.Count) {
                lock_ship_item_id[i] = BitConverter.ToInt64(buffer,n);
                if (lock_ship_item_id[i] == -1) lock_ship_item_id[i] = 0;
            }
            n += 8;
        }
        // Runs only after a successful read, since the early returns above skip it. An id from
        // LocalSaveData's ichioshi array moves into the same index of the lock table only when
        // that slot is empty, and the source entry is then zeroed. If the slot already holds an
        // id, the ichioshi entry stays where it is. Indexing by i requires each ichioshi array to
        // be no longer than its lock table.
        for (int i = 0; i < LocalSaveData.ichioshi_ms_item_id.Length; i++)
        {
            if (LocalSaveData.ichioshi_ms_item_id[i] != 0 && lock_ms_item_id[i] == 0)
            {
                lock_ms_item_id[i] = LocalSaveData.ichioshi_ms_item_id[i];
                LocalSaveData.ichioshi_ms_item_id[i] = 0;
            }
        }
        for (int i = 0; i < LocalSaveData.ichioshi_chara_item_id.Length; i++)
        {
            if (LocalSaveData.ichioshi_chara_item_id[i] != 0 && lock_chara_item_id[i] == 0)
            {
                lock_chara_item_id[i] = LocalSaveData.ichioshi_chara_item_id[i];
                LocalSaveData.ichioshi_chara_item_id[i] = 0;
            }
        }
        for (int i = 0; i < LocalSaveData.ichioshi_ship_item_id.Length; i++)
        {
            if (LocalSaveData.ichioshi_ship_item_id[i] != 0 && lock_ship_item_id[i] == 0)
            {
                lock_ship_item_id[i] = LocalSaveData.ichioshi_ship_item_id[i];
                LocalSaveData.ichioshi_ship_item_id[i] = 0;
            }
        }

        return true;
    }
    /// <summary>
    /// Removes only the file. The in-memory tables keep their values, so a later save_file
    /// recreates the file from them.
    /// </summary>
    public static void delete_file()
    {
        // ファイル削除
        if( File.Exists(GameResourcesRoot.LOCK_SAVE_FILE_PATH) == true ) {
            File.Delete(GameResourcesRoot.LOCK_SAVE_FILE_PATH);
        }
    }

    /// <summary>
    /// 一押し登録(MS)
    /// </summary>
    public static bool setIchioshi_ms(long item_id)
    {
        // Takes the first zero slot without checking whether item_id is already stored, so calling
        // twice with one id fills two slots. Returns false when no slot is free.
        for (int i = 0; i < lock_ms_item_id.Count; i++) {
            if (lock_ms_item_id[i] == 0) {
                lock_ms_item_id[i] = item_id;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True as soon as any slot holds a non-zero id; false for a table of all zeros.
    /// </summary>
    public static bool getIchioshi_ms_check()
    {
        for (int i = 0; i < lock_ms_item_id.Count; i++) {
            if (lock_ms_item_id[i] != 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True only when no slot is zero; in that state setIchioshi_ms returns false.
    /// </summary>
    public static bool getIchioshi_ms_full()
    {
        for (int i = 0; i < lock_ms_item_id.Count; i++) {
            if (lock_ms_item_id[i] == 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 一押し登録取得(MS)
    /// </summary>
    public static long[] getIchioshi_ms()
    {
        // ToArray returns a copy that includes the zero slots, so changes to the result do not
        // touch the table.
        return lock_ms_item_id.ToArray();
    }

    /// <summary>
    /// 一押し登録チェック
    /// </summary>
    public static bool checkIchioshi_ms(long item_id)
    {
        // Linear search over every slot. Passing 0 matches a free slot, so it returns true
        // whenever the table is not full.
        for (int i = 0; i < lock_ms_item_id.Count; i++) {
            if (lock_ms_item_id[i] == item_id) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 一押し解除(MS)
    /// </summary>
    public static void releaseIchioshi_ms(long item_id)
    {
        // Clears only the first matching slot; a duplicate of the same id in a later slot stays
        // locked.
        for (int i = 0; i < lock_ms_item_id.Count; i++) {
            if (lock_ms_item_id[i] == item_id) {
                lock_ms_item_id[i] = 0;
                break;
            }
        }
    }

    /// <summary>
    /// 一押し解除(MS)
    /// </summary>
    public static void releaseAllIchioshi_ms()
    {
        // Zeroes every slot but keeps the list length, so slot indices and the saved layout stay
        // the same.
        for (int i = 0; i < lock_ms_item_id.Count; i++) {
            lock_ms_item_id[i] = 0;
        }
    }


    /// <summary>
    /// 一押し登録(キャラクター)
    /// </summary>
    public static bool setIchioshi_chara(long item_id)
    {
        // Same first-free-slot rule as setIchioshi_ms, applied to the chara_max character slots;
        // duplicates are not checked here either.
        for (int i = 0; i < lock_chara_item_id.Count; i++) {
            if (lock_chara_item_id[i] == 0) {
                lock_chara_item_id[i] = item_id;
                return true;
            }
        }
        return false;
    }

    public static bool getIchioshi_chara_check()
    {
        for (int i = 0; i < lock_chara_item_id.Count; i++) {
            if (lock_chara_item_id[i] != 0) {
                return true;
            }
        }
        return false;
    }

    public static bool getIchioshi_chara_full()
    {
        // Returns true only when all chara_max slots are non-zero.
        for (int i = 0; i < lock_chara_item_id.Count; i++) {
            if (lock_chara_item_id[i] == 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 一押し登録取得(キャラクター)
    /// </summary>
    public static long[] getIchioshi_chara()
    {
        return lock_chara_item_id.ToArray();
    }

    /// <summary>
    /// 一押し登録チェック(キャラクター)
    /// </summary>
    public static bool checkIchioshi_chara(long item_id)
    {
        // As with the MS table, passing 0 matches any free slot.
        for (int i = 0; i < lock_chara_item_id.Count; i++) {
            if (lock_chara_item_id[i] == item_id) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 一押し解除(キャラクター)
    /// </summary>
    public static void releaseIchioshi_chara(long item_id)
    {
        // Only the first slot holding item_id is cleared.
        for (int i = 0; i < lock_chara_item_id.Count; i++) {
            if (lock_chara_item_id[i] == item_id) {
                lock_chara_item_id[i] = 0;
                break;
            }
        }
    }

    /// <summary>
    /// 一押し解除(キャラクター)
    /// </summary>
    public static void releaseAllIchioshi_chara()
    {
        for (int i = 0; i < lock_chara_item_id.Count; i++) {
            lock_chara_item_id[i] = 0;
        }
    }


    /// <summary>
    /// 一押し登録(戦艦)
    /// </summary>
    public static bool setIchioshi_ship(long item_id)
    {
        // Same first-free-slot rule for the ship_max ship slots; returns false when all are taken.
        for (int i = 0; i < lock_ship_item_id.Count; i++) {
            if (lock_ship_item_id[i] == 0) {
                lock_ship_item_id[i] = item_id;
                return true;
            }
        }
        return false;
    }

    public static bool getIchioshi_ship_check()
    {
        for (int i = 0; i < lock_ship_item_id.Count; i++) {
            if (lock_ship_item_id[i] != 0) {
                return true;
            }
        }
        return false;
    }

    public static bool getIchioshi_ship_full()
    {
        for (int i = 0; i < lock_ship_item_id.Count; i++) {
            if (lock_ship_item_id[i] == 0) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 一押し登録取得(戦艦)
    /// </summary>
    public static long[] getIchioshi_ship()
    {
        return lock_ship_item_id.ToArray();
    }

    /// <summary>
    /// 一押し登録チェック(戦艦)
    /// </summary>
    public static bool checkIchioshi_ship(long item_id)
    {
        // As with the other tables, passing 0 matches any free slot.
        for (int i = 0; i < lock_ship_item_id.Count; i++) {
            if (lock_ship_item_id[i] == item_id) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 一押し解除(戦艦)
    /// </summary>
    public static void releaseIchioshi_ship(long item_id)
    {
        // Only the first slot holding item_id is cleared.
        for (int i = 0; i < lock_ship_item_id.Count; i++) {
            if (lock_ship_item_id[i] == item_id) {
                lock_ship_item_id[i] = 0;
                break;
            }
        }
    }

    /// <summary>
    /// 一押し解除(戦艦)
    /// </summary>
    public static void releaseAllIchioshi_ship()
    {
        // Zeroes every ship slot; the file keeps its old contents until save_file is called.
        for (int i = 0; i < lock_ship_item_id.Count; i++) {
            lock_ship_item_id[i] = 0;
        }
    }
}
