/// <summary>
/// ユニット共通インターフェイス
/// </summary>
public interface UnitInterface
{
    /// <summary>
    /// Every member is a getter or query, so nothing in a unit is changed through this interface.
    /// </summary>
    string getName();

    int getID();

    short getLevel();

    short getHP();

    short getNowHP();

    short getDefence();

    short getAbs();

    float getMoveSpeed();

    float getSize();

    bool isShip();

    float getServiceAria();
    short getServiceTime();

    short getPower();

    float getHit();
    float getAttackArea();

    /// <summary>
    /// Type and army come back as bytes, so their values lie between 0 and 255.
    /// </summary>
    byte getType();

    float getAddObjSpeed();
    short getAddAttackSpeed();

    short getAddAttackWait();

    bool isSupport();

    byte getArmy();
    short getCost();
}
