/*
 * Keeps, in a scene-wide singleton, the state the exchange and confirm screens share. This covers
 * the base and material cards for units or characters, the full save arrays, the per-slot result
 * IDs and changed flags, the slot count and the cost. Every member is a plain field or
 * pass-through property with no checks or links between them. Callers must therefore fill whatever
 * a reader needs first, such as allUnitSaveData before SearchAceUnitData or baseUniqueID before
 * any popup row loads a card.
 */
using UnityEngine;

//ユニット・キャラを問わず、強化の決定に必要なデータを格納する
public class DataHolder : SingletonMonoBehaviour<DataHolder>
{

    //決定に必要な消費資源の数値を格納しておく
    public int needCapital;

    //交換の起点になるユーザーが所持するカードの情報が格納される
    private PrilaLio.GameConnectProt.v3_unit_save_data_ace m_baseUnitSaveData;
    //武装交換の決定直前で、選ばれているベースユニットのIDを格納する
    private string m_baseUniqueID;
    //交換の起点になるアイコンの情報を持つ
    private ListIconData_V3 m_baseIconData;


    //交換対象になるカードを格納しておく
    private ListIconData_V3 m_materialIconData;

    /// <summary>
    /// Supplies the material user_item_id that ConfirmCharaContent and ExchangeContent read for an
    /// exchanged unit slot.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_unit_save_data_ace m_materialUnitSaveData;

    //キャラ用はこちらに
    private PrilaLio.GameConnectProt.v3_character_save_data_ace m_baseCharaSaveData;
    /// <summary>
    /// The character pair mirrors the unit pair. ExchangeCharaContent.SetInfo reads user_item_id
    /// from both, so both must be set before it runs.
    /// </summary>
    private PrilaLio.GameConnectProt.v3_character_save_data_ace m_materialCharaSaveData;


    //サーバーとの通信で貰ったデータをすべて格納しておく

    private PrilaLio.GameConnectProt.v3_unit_save_data_ace[] m_allUnitSaveData;
    private PrilaLio.GameConnectProt.v3_character_save_data_ace[] m_allCharaSaveData;

    //最大交換数
    public int MSMAXCHANGEABLENUM = 4;
    /// <summary>
    /// These maxima are public fields, not constants, so the gray-row counts in ConfirmPopup follow
    /// any value assigned at runtime.
    /// </summary>
    public int CHARAMAXCHANGEABLENUM = 5;

    //ユニットかどうかを判定する
    private bool m_isUnit = true;


    //決定後の各スロットのIDと、交換されたかどうか
    private System.Collections.Generic.List<string> m_lastIds = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Both lists start empty and are indexed by slot number. ConfirmPopup reads entries 0 to
    /// changeableNum − 1, and for units it also reads isWeaponChanged[3] and [4] directly.
    /// </summary>
    private System.Collections.Generic.List<bool> m_isWeaponChanged = new System.Collections.Generic.List<bool>();

    //交換できる枠の数
    private int m_changeableNum = 1;

    //uniqueID検索でユニットのカード情報を返す
    public PrilaLio.GameConnectProt.v3_unit_save_data_ace SearchAceUnitData(string in_uniqueId)
    {
        // allUnitSaveData must be set before this is called.
        for (int i = 0; i < allUnitSaveData.Length; i++)
        {
            // The scan is linear, so if an ID appears twice the first record wins.
            if (in_uniqueId == allUnitSaveData[i].user_item_id)
            {
                return allUnitSaveData[i];
            }
        }
        // If no id matches, null is returned.
        return null;
    }
    //同上でキャラ情報を返す

    public PrilaLio.GameConnectProt.v3_character_save_data_ace SearchAceCharaData(string in_uniqueId)
    {
        for (int i = 0; i < allCharaSaveData.Length; i++)
        {
            if (in_uniqueId == allCharaSaveData[i].user_item_id)
            {
                return allCharaSaveData[i];
            }
        }
        // If no id matches, null is returned, the same as for units.
        return null;
    }

    /// <summary>
    /// Selects unit or character handling in ConfirmPopup and defaults to true.
    /// </summary>
    public bool isUnit
    {
        get
        {
            return m_isUnit;
        }
        set
        {
            m_isUnit = value;
        }
    }



    public PrilaLio.GameConnectProt.v3_unit_save_data_ace baseUnitSaveData
    {
        get
        {
            return m_baseUnitSaveData;
        }
        set
        {
            m_baseUnitSaveData = value;
        }
    }


    public string baseUniqueID
    {
        get
        {
            return m_baseUniqueID;
        }
        set
        {
            m_baseUniqueID = value;
        }
    }

    public ListIconData_V3 baseIconData
    {
        get
        {
            return m_baseIconData;
        }
        set
        {
            m_baseIconData = value;
        }
    }

    public ListIconData_V3 materialIconData
    {
        get
        {
            return m_materialIconData;
        }
        set
        {
            m_materialIconData = value;
        }
    }

    public PrilaLio.GameConnectProt.v3_unit_save_data_ace materialUnitSaveData
    {
        get
        {
            return m_materialUnitSaveData;
        }
        set
        {
            m_materialUnitSaveData = value;
        }
    }

    public PrilaLio.GameConnectProt.v3_character_save_data_ace baseCharaSaveData
    {
        get
        {
            return m_baseCharaSaveData;
        }
        set
        {
            m_baseCharaSaveData = value;
        }
    }

    public PrilaLio.GameConnectProt.v3_character_save_data_ace materialCharaSaveData
    {
        get
        {
            return m_materialCharaSaveData;
        }
        set
        {
            m_materialCharaSaveData = value;
        }
    }

    public PrilaLio.GameConnectProt.v3_unit_save_data_ace[] allUnitSaveData
    {
        get
        {
            return m_allUnitSaveData;
        }
        set
        {
            m_allUnitSaveData = value;
        }
    }

    public PrilaLio.GameConnectProt.v3_character_save_data_ace[] allCharaSaveData
    {
        get
        {
            return m_allCharaSaveData;
        }
        set
        {
            m_allCharaSaveData = value;
        }
    }

    /// <summary>
    /// The getter hands out the live list, so edits made through it reach every reader. The setter
    /// swaps in a new list object, and references to the old list stay pointing at it.
    /// </summary>
    public System.Collections.Generic.List<string> lastIds
    {
        get
        {
            return m_lastIds;
        }
        set
        {
            m_lastIds = value;
        }
    }

    public System.Collections.Generic.List<bool> isWeaponChanged
    {
        get
        {
            return m_isWeaponChanged;
        }
        set
        {
            m_isWeaponChanged = value;
        }
    }

    /// <summary>
    /// Starts at 1 and sets the number of colored rows built by ConfirmPopup.CreatePopup.
    /// </summary>
    public int changeableNum
    {
        get
        {
            return m_changeableNum;
        }
        set
        {
            m_changeableNum = value;
        }
    }
}
