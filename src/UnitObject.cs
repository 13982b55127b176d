/// <summary>
/// Contract for an owned unit record, read through getters and changed through paired setters for
/// ID, level, next and current experience, lasting and level cap. The setters for ID, level, both
/// experience values and lasting return a value of their argument's type. setLevelcap,
/// setRaidbossState, setAddLevel, setOverwrite and noLink return nothing.
/// </summary>
public interface UnitObject
{
    long getID();
    long setID(long id);

    string getName();
    byte getRarity();
    byte getSize();
    short getLevel();
    short setLevel(short level);

    int getNextExp();
    int setNextExp(int exp);

    int getNowExp();
    int setNowExp(int exp );

    long getHp();

    byte getLasting();
    byte setLasting(byte last);

    string getWeaponName();
    short getWeaponType();
    short getWeaponHit();
    short getWeaponPower();
    short getWeaponCategory();
    int getWeaponEffect();

    byte getRideCategory();
    byte getRightness();

    short getAbs();
    short getDefence();

    byte getSpeedCategory();

    short getCost();

    int getDisposal();

    /// <summary>
    /// The interface sets no range for the ability index; each implementer decides which indexes
    /// are valid.
    /// </summary>
    int getAbility(int index);

    byte getNeedWake();

    bool isRaidBoss();
    
    bool isShip();
    short getCrashEffect();
    short getShipCost();
    byte getShipDeployment();

    byte getRarityIndex();

    short getIcon();

    /// <summary>
    /// キャラデータのリンク切る用
    /// </summary>
    void noLink();

    string getSeverItemID();

    void setLevelcap(byte cap);
    byte getLevelcap();

    /// <summary>
    /// 変身用
    /// </summary>
    int getGraphicID();


    /// <summary>
    /// newマーク表示用
    /// </summary>
    byte getNewFlag();
    byte getNewDevelopFlag();

    int getSuicideID();

    /// <summary>
    /// レイドボスステート変更用
    /// </summary>
    void setRaidbossState( bool flag );

    /// <summary>
    /// レベル加算
    /// レベル合成用
    /// </summary>
    void setAddLevel(short add);


    short getAddLevel();

    /// <summary>
    /// 換算値
    /// </summary>
    int getSubNum();

    /// <summary>
    /// リーダー適性
    /// </summary>
    int getLeaderNum();

    /// <summary>
    /// 部隊長スキル追加用
    /// </summary>
    int getLeaderSubSheet();

    string getItemID();

    void setOverwrite( OverwriteState state );


    /// <summary>
    /// The unit type comes back as a GameParameter.UNIT_TYPE enum, not as a raw number.
    /// </summary>
    GameParameter.UNIT_TYPE getUnitType();

    byte getSeries( );
}
