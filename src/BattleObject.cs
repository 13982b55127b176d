/*
 * Contract for battle objects: update, draw, end check, unit access, linking.
 */
using UnityEngine;

public interface BattleObject
{
    void draw();
    void update();

    bool isEnd();

    BattleUnit getUnit();

    void setLink( BattleObject obj );


    bool isFirst( );

    bool update_wait( );
}
