/*
 * Wraps one option part for stats and filtering. Most getters forward to the OpObject_V3 built
 * from the part id, while the character bonuses, the loss rule, isAttachALL and the filter checks
 * read the matching OptionPartEffect row directly. setID rebuilds both together, so they refer to
 * the same id. The save data only supplies the server item id and the new flag, with "0" and 0
 * when there is none.
 */
using UnityEngine;

/// <summary>
/// An option part: the master entry (DataBaseOptionParts), its effect row (OptionPartEffect) and
/// the user's save data (OpData) when it has one. The effect rules are those of OpObject_V3,
/// which it holds for the same part.
/// </summary>
public class OpObject
{
    private OpObject_V3 m_part = new OpObject_V3();
    /// <summary>
    /// Row 0 is the no-effect row, used until setID runs and whenever an id has no effect row.
    /// </summary>
    private OptionPartEffect m_effect = OptionPartEffect.m_partEffect[0];
    /// <summary>
    /// Null for parts built without save data.
    /// </summary>
    private OpData m_save;

    public OpObject()
    {
        // Starts as part id 0 with no save data.
        setID(0);
    }

    public OpObject(OpData saveData)
    {
        // A null save gives part id 0, with m_save left null.
        setID(saveData != null ? saveData.id : 0);
        m_save = saveData;
    }

    /// <summary>The user's part with the server item id; "0" or an unknown id gives no part (id 0).</summary>
    public static OpObject createObject(string item_id)
    {
        return new OpObject(GlobalDatas.m_userdata.searchItemIDOpSaveData(item_id));
    }

    /// <summary>
    /// Builds a part from master data alone with the given lasting, 9 unless passed; it has no save
    /// data.
    /// </summary>
    public static OpObject createObjectNoSave(int id, byte lasting = 9)
    {
        OpObject op = new OpObject();
        op.setID(id);
        op.setLasting(lasting);
        return op;
    }

    public int setID(int id)
    {
        m_part = OpObject_V3.createObjectNoSave(id);
        // Find falls back to row 0 when the id has no effect row.
        m_effect = OptionPartEffect.m_partEffect.Find(e => e.id == id) ?? OptionPartEffect.m_partEffect[0];
        return id;
    }

    public int getID() { return m_part.getID(); }
    public OpData getSaveData() { return m_save; }
    /// <summary>
    /// Without save data the server item id is "0", the same value createObject treats as no part.
    /// </summary>
    public string getSeverItemID() { return m_save != null ? m_save.item_id : "0"; }
    public byte getNewFlag() { return m_save != null ? m_save.new_flag : (byte)0; }
    public byte setLasting(byte last) { return m_part.setLasting(last); }
    public string getName() { return m_part.getName(); }
    public string getDescription() { return m_part.getDescription(); }
    public int getTrade() { return m_part.getTrade(); }
    public int getDisposal() { return m_part.getDisposal(); }
    public byte getDestruction() { return m_part.getDestruction(); }
    public byte getLimitbreak() { return m_part.getLimitbreak(); }
    public int getExp() { return m_part.getExp(); }
    /// <summary>
    /// Looked up in DataBaseOptionParts on every call, not through m_part.
    /// </summary>
    public string getVerList() { return DataBaseOptionParts.searchIDInfo(getID()).VerList; }
    public int getAbilityNo() { return m_part.getAbilityNo(); }
    public byte getAttach() { return m_part.getAttach(); }
    public bool isAttachUnit() { return m_part.isAttachUnit(); }
    public bool isAttachShip() { return m_part.isAttachShip(); }
    /// <summary>
    /// Reads attach from the effect row, where 3 marks both kinds; isAttachUnit and isAttachShip go
    /// through m_part instead.
    /// </summary>
    public bool isAttachALL() { return m_effect.attach == 3; }

    public short getPower(UnitObject u, BattleUnit unit = null, byte elem = 0) { return m_part.getPower(u, unit, elem); }
    public short getDefense(BattleUnit unit = null) { return m_part.getDefense(unit); }
    public short getHit(BattleUnit unit = null) { return m_part.getHit(unit); }
    public short getResponse(BattleUnit unit = null) { return m_part.getResponse(unit); }
    public short getSpeed(BattleUnit unit = null) { return m_part.getSpeed(unit); }
    public bool isActHp(BattleUnit unit = null) { return m_part.isActHp(unit); }
    public float getHp() { return m_part.getHp(); }
    public byte getDeployment() { return m_part.getDeployment(); }
    public float getUnitExp() { return m_part.getUnitExp(); }
    public float getCharaExp() { return m_part.getCharaExp(); }
    public int getUseNum() { return m_part.getUseNum(); }
    public float getBreakRepair() { return m_part.getBreakRepair(); }

    /// <summary>The character bonuses count once the machine's awakening reaches the part's act_wake.</summary>
    public short getCharaClosePower(MachineParameter param) { return m_effect.act_wake <= param.getWake() ? m_effect.chara_c_power : (short)0; }
    /// <summary>
    /// Example: with act_wake 2, a machine at wake 1 gets 0, and one at wake 2 or more gets
    /// chara_m_power.
    /// </summary>
    public short getCharaMiddlePower(MachineParameter param) { return m_effect.act_wake <= param.getWake() ? m_effect.chara_m_power : (short)0; }
    public short getCharaLongPower(MachineParameter param) { return m_effect.act_wake <= param.getWake() ? m_effect.chara_l_power : (short)0; }
    public short getCharaResponse(MachineParameter param) { return m_effect.act_wake <= param.getWake() ? m_effect.chara_response : (short)0; }

    public short getWake() { return m_part.getWake(); }
    public byte getDefenseType() { return m_part.getDefenseType(); }
    public float getHitRepair() { return m_part.getHitRepair(); }
    public float getSkillUp() { return m_part.getSkillUp(); }
    public long mitigation(long power, byte type, short wake) { return m_part.mitigation(power, type, wake); }
    public long mitigationRange(long power, WeaponInterface.AddParam.RangeType range, short wake) { return m_part.mitigationRange(power, range, wake); }
    public long mitigationFrontierBurst(long power) { return m_part.mitigationFrontierBurst(power); }
    public byte getInvalidWakeWeapon() { return m_part.getInvalidWakeWeapon(); }
    public bool isRunaway() { return m_part.isRunaway(); }
    public byte getRightness() { return m_part.getRightness(); }
    public byte getCost() { return m_part.getCost(); }
    public short getShipCost() { return m_part.getShipCost(); }
    public byte getShockDef() { return m_part.getShockDef(); }
    public bool isRanawayMode2() { return m_part.isRanawayMode2(); }
    public byte getStun() { return m_part.getStun(); }
    public byte getStunTime() { return m_part.getStunTime(); }
    public byte getAntiStun() { return m_part.getAntiStun(); }
    public byte getSubSheet() { return m_part.getSubSheet(); }
    public bool isCombiShortAdd() { return m_part.isCombiShortAdd(); }
    public bool isCombiShortMulti() { return m_part.isCombiShortMulti(); }
    public bool isCombiMiddleAdd() { return m_part.isCombiMiddleAdd(); }
    public bool isCombiMiddleMulti() { return m_part.isCombiMiddleMulti(); }
    public bool isCombiLongAdd() { return m_part.isCombiLongAdd(); }
    public bool isCombiLongMulti() { return m_part.isCombiLongMulti(); }
    public byte getExplosionPar() { return m_part.getExplosionPar(); }
    public byte getExplosionRange() { return m_part.getExplosionRange(); }
    public short getExplosionHit() { return m_part.getExplosionHit(); }
    public byte getExplosionCount() { return m_part.getExplosionCount(); }
    public int getExplosionDamage() { return m_part.getExplosionDamage(); }
    public short getFindContPlus() { return m_part.getFindContPlus(); }
    public short getFindContMult() { return m_part.getFindContMult(); }
    public bool isAlwaysBullishess() { return m_part.isAlwaysBullishess(); }
    public int getTransformUnit() { return m_part.getTransformUnit(); }
    public float getBuffRepair() { return m_part.getBuffRepair(); }

    /// <summary>A part with a use count is lost once it has been used that many times in a battle.</summary>
    public bool IsOptionPartsLost(int used)
    {
        // A use_num of 0 means the part is never lost. With use_num 3, used values 0 to 2 keep it,
        // and 3 or more lose it.
        return m_effect.use_num > 0 && used >= m_effect.use_num;
    }

    // 絞り込み (the effect kinds the filter asks about)
    public bool isPower() { return m_effect.power != 0 || m_effect.b_plus != 0 || m_effect.w_plus != 0 || m_effect.m_plus != 0; }
    public bool isDefense() { return m_effect.defense != 0; }
    public bool isHit() { return m_effect.hit != 0 || m_effect.c_hit != 0 || m_effect.m_hit != 0 || m_effect.l_hit != 0; }
    /// <summary>
    /// Counts both the unit's response and the character's response.
    /// </summary>
    public bool isResponse() { return m_effect.response != 0 || m_effect.chara_response != 0; }
    public bool isSpeed() { return m_effect.speed != 0; }
    public bool isWake() { return m_effect.chara_wake != 0; }
    public bool isProtection() { return m_effect.m_defense_type != 0 || m_effect.s_protection != 0 || m_effect.m_protection != 0 || m_effect.l_protection != 0; }
    /// <summary>
    /// True only when all seven checks above are false, for example for a part whose only effects
    /// are explosion values.
    /// </summary>
    public bool isSpacial() { return !isPower() && !isDefense() && !isHit() && !isResponse() && !isSpeed() && !isWake() && !isProtection(); }
}
