/*
 * Runs one battle unit's AI: update steers the unit toward its current target, and updateTarget
 * decides which unit that target is. In update, a target change resets a cooldown, the unit turns
 * to face the target, and a close, middle or far pattern stores an action code in m_action.
 * updateMove then turns that code into a destination in m_unit.m_move. updateTarget checks death,
 * wait, runaway, support and AI-number rules, then hands off to one of the think methods. Those
 * methods write m_unit.m_target and m_unit.m_support and use m_unit.m_appreciation as a range
 * gate, where -1 means open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ユーザーAIシステム
/// </summary>
public class UnitAISystem
{
	/// <summary>
	/// 装甲移動タイプ enum
	/// </summary>
    public const byte NONE           = 255;           // 行動未設定
    /// <summary>
    /// The eight movement codes run from 0 to 7 with no gaps, so middleUpdate's (byte)getRandom(8)
    /// always lands on one of them.
    /// </summary>
    public const byte MOVE_CLOSE     = 0;     // 最短接近
    public const byte MOVE_OUT       = 1;     // 離脱
    public const byte MOVE_LEFT      = 2;    // 弧移動左
    public const byte MOVE_RIGHT     = 3;   // 弧移動右
    public const byte MOVE_CHASE_LEFT = 4; // 斜方移動左(追跡)
    public const byte MOVE_CHASE_RIGHT = 5; // 斜方移動右(追跡)
    public const byte MOVE_AVERT_LEFT = 6; // 斜方移動左(回避)
    public const byte MOVE_AVERT_RIGHT = 7; // 斜方移動右(回避)
    /// <summary>
    /// These share the values 6 and 7 with MOVE_AVERT_LEFT and MOVE_AVERT_RIGHT, so either name
    /// selects the same switch case in updateMove.
    /// </summary>
    public const byte ACTION_MOVE_AVERT_LEFT = 6; // 斜方移動左(回避)
    public const byte ACTION_MOVE_AVERT_RIGHT = 7; // 斜方移動右(回避)


    /// <summary>
    /// This is the number of update calls left before a pattern method may pick a new action.
    /// middleUpdate and farUpdate set it to 30, update lowers it by 1 per call down to 0, and a
    /// target change resets it to 0.
    /// </summary>
    protected float m_movePoint;      // AI停止時間
    /// <summary>
    /// It starts as NONE, so the unit holds still until a pattern method picks an action.
    /// </summary>
    protected byte m_action = NONE;      // AI行動
    protected BattleUnit m_unit;
    /// <summary>
    /// This is the id of the target seen on the previous update. It starts at -1, so the first
    /// target always counts as a change.
    /// </summary>
    protected short m_beforTargetID = -1;

    public bool runawayMode = false;
    /// <summary>
    /// A value of -1 turns the runaway roll off. The constructor sets it to 3 when any of the
    /// unit's op objects reports isRunaway, and updateTarget counts it down.
    /// </summary>
    protected int runawayCount = -1;

    /// <summary>
    /// updateTarget sets this to true when an ability or part reports isRanawayMode2. Nothing in
    /// this class sets it back to false.
    /// </summary>
    public bool runawayMode2 = false;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public UnitAISystem()
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="unit">対象ユニット</param>
    public UnitAISystem( BattleUnit unit )
    {
        // The unit is stored before the next line uses it, so a null unit throws here.
        m_unit = unit;

        if (Array.Exists(m_unit.getOpObjects(false),v=>v.isRunaway()))
        {
            // This turns on the countdown, so the runaway roll happens on every third qualifying
            // updateTarget call.
            runawayCount = 3;
        }
    }

	/// <summary>
	/// AI処理
	/// </summary>
	protected virtual void updateMove( BattleUnit temp )
	{
		// 移動不可
		if(m_unit.isNoMove()){
			// Returning here leaves m_move at whatever the last call wrote.
			return;
		}

        IRes.Math.Vector2 normal_vector = new IRes.Math.Vector2(0, 0);
		IRes.Math.Vector2 temp_vec = new IRes.Math.Vector2(0, 0);
		// v2 points from this unit to the target. distance is its length and normal is its
		// unit-length direction, so every case below works from these three values.
		IRes.Math.Vector2 v2	   = temp.m_pos - m_unit.m_pos;
        float         distance   = IRes.Math.Vector2.lenght(v2);
        IRes.Math.Vector2 normal     = IRes.Math.Vector2.normal(v2);

		switch (m_action){
		case NONE:
			// With no action chosen, the destination is the current position, so the unit stays
			// put.
			m_unit.m_move.copy(m_unit.m_pos);
			return;

		case MOVE_CLOSE:
			// The step is capped at the remaining distance so the unit does not overshoot the
			// target centre. For example, speed 5 and distance 3 give a step of 3.
			distance = IRes.Math.Common.MIN(m_unit.getMoveSpeed(),distance); 
			
			m_unit.m_move.copy(m_unit.m_pos.x + normal.x * distance,m_unit.m_pos.y + normal.y * distance  );
            return;
        case MOVE_OUT:
            // This is the direction straight away from the target.
            normal_vector.copy( -normal.x, -normal.y );
			break;

		case MOVE_LEFT:
            // This rotates the direction by 90°: (x, y) becomes (y, -x), so a normal of (1, 0)
            // becomes (0, -1). The unit moves sideways around the target.
            normal_vector.copy( normal.y , -normal.x );
			break;

		case MOVE_RIGHT:
			// This is the opposite perpendicular, (-y, x), so it circles the other way from
			// MOVE_LEFT.
			normal_vector.copy( -normal.y , normal.x );
			break;
			
		case MOVE_CHASE_LEFT:
			// The MOVE_LEFT perpendicular plus the toward direction, normalized, points halfway
			// between them. A normal of (1, 0) gives (1, -1), which normalizes to about (0.707,
			// -0.707).
			temp_vec.copy(normal.y+normal.x, (-normal.x)+normal.y);
			normal_vector = IRes.Math.Vector2.normal(temp_vec);
			break;
		case MOVE_CHASE_RIGHT:
			// This is the same blend, but using the MOVE_RIGHT perpendicular (-y, x) plus the
			// toward direction.
			temp_vec.copy((-normal.y)+normal.x, normal.x+normal.y);
			normal_vector = IRes.Math.Vector2.normal(temp_vec);
			break;
		case MOVE_AVERT_LEFT:
			// The perpendicular minus the toward direction points halfway between sideways and
			// away. A normal of (1, 0) gives (-1, -1), which normalizes to about (-0.707, -0.707).
			temp_vec.copy(normal.y-normal.x, (-normal.x)-normal.y);
			normal_vector = IRes.Math.Vector2.normal(temp_vec);
			break;
			
				
		case MOVE_AVERT_RIGHT:
			// This is the mirror of MOVE_AVERT_LEFT: the (-y, x) perpendicular minus the toward
			// direction.
			temp_vec.copy((-normal.y)-normal.x, normal.x-normal.y);
			normal_vector = IRes.Math.Vector2.normal(temp_vec);
			break;				
		}

        // Every case that breaks out of the switch moves 70% of the move speed along
        // normal_vector. For example, speed 10 gives a step of 7. A code that matches no case
        // leaves normal_vector at (0, 0), so the unit stays in place.
        float distance_temp = m_unit.getMoveSpeed()*0.7f;
		// 装甲移動
		m_unit.m_move.copy(m_unit.m_pos.x+normal_vector.x*distance_temp, m_unit.m_pos.y+normal_vector.y*distance_temp);
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	public virtual void update()
	{


		// 目標取得
		BattleUnit target = m_unit.getTarget();
		// With no target, the unit holds position, and m_action and m_movePoint stay as they were.
		if ( target == null ){
			// 目標なし
			m_unit.m_move.copy(m_unit.m_pos);
			return;
		}


		// 目標ユニットが変わっている?
		if ( target.m_id != m_beforTargetID )
		{
			m_beforTargetID = target.m_id;

			// With the cooldown at 0, the decrement below keeps it at 0, so the pattern method
			// picks a new action in this same call.
			m_movePoint = 0;
		}

		// AI停止時間短縮
        m_movePoint = IRes.Math.Common.MAX(0, m_movePoint - 1);

		// ユニットの向き更新
		updateWay( target );

		// 武器での分岐
        short baseAttribute = GameParameter.WeaponRangeSetting.getBaseAttribute(m_unit.getType());

        // 玉転がし系を最優先する
        if (m_unit.enumWeapons().Exists(v => v.getParam().param.type == 22))
        {
            // Any weapon whose param type is 22 forces attribute 3, which sends the unit to
            // farUpdate whatever its base attribute.
            baseAttribute = 3;
        }

		// Attributes 2 and 5 call middleUpdate.
		// An attribute not listed keeps its previous m_action.
		switch(baseAttribute){
		case 1:	// 近接
		case 4:	// ハイブリッド(近接)
			closeUpdate(target);
            break;
		case 2:	// 中距離
		case 5:	// ハイブリッド(中距離)
			middleUpdate(target);
            break;
        // Attributes 0, 3 and 6 share the far pattern.
        case 0:	// 長射程
		case 3:	// ハイブリッド(遠距離)
        case 6:	// ハイブリッド(格闘)
			farUpdate(target);
            break;
		}

		// 移動
		updateMove( target );
	
	
	}
	
	/// <summary>
	/// ユニットの向き更新
	/// </summary>
	/// <param name="temp">対象ユニット</param>
	private void updateWay( BattleUnit temp )
	{
		// 方向変更不可?
		if(m_unit.isNoWay()){
			// The facing stays unchanged while the unit cannot turn.
			return;
		}

		// 対象との相対位置を求める
		IRes.Math.Vector2 v2     = temp.m_pos - m_unit.m_pos;
		IRes.Math.Vector2 normal = IRes.Math.Vector2.normal(v2);

		// way is 0 or 1 from the sign of y when the weapon param type is 90 or the sprite has at
		// most two sequences. Otherwise it is one of four values chosen by the larger axis.
		byte way = 0;
		if ( m_unit.m_weapon != null && m_unit.m_weapon.getParam().param.type == 90 )
		{
			// 反転武器専用
			way = (byte)( normal.y >= 0 ? 0 : 1 );

		}else if(m_unit.draw_obj.GetNumSeq()<=2){
			// A y of exactly 0 counts as non-negative and gives 0.
			way = (byte)( normal.y >= 0 ? 0 : 1 );
		}else{
			// A normal of (0.8, -0.6) has the larger x, which is non-negative, so way is 1. A
			// normal of (-0.3, -0.95) has the larger y, which is negative, so way is 3.
			if ( IRes.Math.Common.ABS(normal.x) > IRes.Math.Common.ABS(normal.y))
			{
				way = (byte)( normal.x >= 0 ? 1 : 2 );
			}
			else
			{
				way = (byte)( normal.y >= 0 ? 0 : 3 );
			}
		}


		// 方向変更
		if ( way != m_unit.m_way )
		{
			// The chenge flag is raised only when the facing actually changes.
			m_unit.m_way    = way;
			m_unit.chenge = true;
		}
	
	}
	
	/// <summary>
	/// 近接武装に対しての接近パターン
	/// </summary>
	/// <param name="temp">目標ユニット</param>
	protected void closeUpdate( BattleUnit temp )
	{
		// 行動決定時間?
		if ( m_movePoint != 0 )
		{
			// This method never sets m_movePoint itself, so once the cooldown reaches 0 it
			// re-checks distance on every update.
			return;
		}

		IRes.Math.Vector2       v    = temp.m_pos - m_unit.m_pos;
        float      size = IRes.Math.Vector2.lenght(v);
		float      area = temp.getSize()+m_unit.getSize();


		// This compares the gap between the two units' edges. Centres 20 apart with sizes 8 and 9
		// leave a gap of 3, which is over 2, so the unit keeps closing.
		if ( (size - area) <= 2 )
		{
			// 停止
			m_action = NONE;

		}
		else
		{
			// 移動
			m_action = MOVE_CLOSE;
		}

	}

	/// <summary>
	/// 中距離武装に対しての接近パターン
	/// </summary>
	/// <param name="temp">目標ユニット</param>
	protected void middleUpdate( BattleUnit temp )
	{
		// 行動決定時間?
		if ( m_movePoint != 0 )
		{
			return;
		}

		IRes.Math.Vector2       v    = temp.m_pos - m_unit.m_pos;
        float      size = IRes.Math.Vector2.lenght(v);
		// The base distance is a quarter of the attack area plus both sizes. For example, 100, 10
		// and 10 give 30. At or above 75 the unit chases, at or below 45 it averts, and in between
		// it picks a random code from 0 to 7.
		float      area = (m_unit.getAttackArea()+temp.getSize()+m_unit.getSize())*0.25f;

		// The branches are checked in order and the first match wins. With a non-negative area,
		// any distance at or above 2.5 × area chases, and any distance at or below 1.5 × area
		// averts.
		if ( size >= area*2.5f )
		{
			// 離れすぎなので近づく
            m_action = GameParameter.getRandom(2) == 0 ? MOVE_CHASE_LEFT : MOVE_CHASE_RIGHT;

		}
		else if ( size >= area*4.0f )
		{
			// 離れすぎなので近づく
			m_action = MOVE_CLOSE;
		}
		else if ( size <= area*1.5f )
		{
			// 近いので離れる
            m_action = GameParameter.getRandom(2) == 0 ? MOVE_AVERT_LEFT : MOVE_AVERT_RIGHT;

		}
		else if ( size <= area*0.5f )
		{
			// 近いので離れる
            m_action = GameParameter.getRandom(2) == 0 ? MOVE_AVERT_LEFT : MOVE_AVERT_RIGHT;

		}
		else
		{
			// 適正距離移動
			m_action = (byte)GameParameter.getRandom(8);

		}

		// The chosen action holds for 30 update calls, unless the target changes first.
		m_movePoint = 30f;
    }

	/// <summary>
	/// 長距離距離武装に対しての接近パターン
	/// </summary>
	/// <param name="temp">目標ユニット</param>
	protected void farUpdate( BattleUnit temp )
	{
		// 行動決定時間?
		if ( m_movePoint != 0 )
		{
			return;
		}

		IRes.Math.Vector2       v    = temp.m_pos - m_unit.m_pos;
        float      size = IRes.Math.Vector2.lenght(v);
		float      area = (m_unit.getAttackArea()+temp.getSize()+m_unit.getSize())*0.25f;

		// With area 30, a distance of 105 or more chases and under 90 averts. From 90 up to 105
		// neither branch runs, so m_action keeps its previous value, which may still be NONE.
		if ( size >= area*3.5f )
        {
			// 離れすぎなので近づく
            m_action = GameParameter.getRandom(2) == 0 ? MOVE_CHASE_LEFT : MOVE_CHASE_RIGHT;
        }
		else if ( size < area*3.0f )
		{
			// 近いので離れる
            m_action = GameParameter.getRandom(2) == 0 ? MOVE_AVERT_LEFT : MOVE_AVERT_RIGHT;
        }

		// The cooldown is set even when neither branch ran, so the old action holds for another 30
		// calls.
		m_movePoint = 30f;
    }

    /// <summary>
    /// 目標更新処理
    /// </summary>
    public void updateTarget()
    {
        // 死亡中、出現待ち状態?
        if (m_unit.m_nowHP <= 0 || m_unit.m_state == 6)
        {
            // Target selection is skipped entirely while HP is 0 or less or state is 6.
            return;
        }

        // Any one of the five ability or part slots is enough. Once set, runawayMode2 takes over
        // target choice below.
        if(m_unit.m_machine.m_ability1.isRanawayMode2()
            || m_unit.m_machine.m_ability2.isRanawayMode2()
            || m_unit.m_machine.m_ability3.isRanawayMode2()
            || m_unit.m_machine.m_ability4.isRanawayMode2()
            || m_unit.m_machine.m_part.isRanawayMode2()
            )
        {
            runawayMode2 = true;
        }

        // The countdown runs only when no runaway mode is active, counting was enabled in the
        // constructor, and the wait time has run out.
        if(!runawayMode && !runawayMode2 && runawayCount != -1 && m_unit.m_waitTime <= 0)
        {
            runawayCount--;

            // On every third qualifying call, the counter resets to 3 and a roll of getRandom(100)
            // below 10 starts a runaway.
            if(runawayCount == 0)
            {
                runawayCount = 3;

                if(GameParameter.getRandom(100) < 10)
                {
                    List<BattleUnit> unitList = m_unit.m_manager.getTargets(m_unit.m_army);

                    BattleUnit unit = null;

                    // The pick is the other unit with the highest getWake, which must be strictly
                    // above 0. On a tie, the earlier unit in the list is kept. Units with HP
                    // exactly 0 or state 4 or 6 are excluded.
                    short level = 0;
                    for (int i = 0; i < unitList.Count; i++)
                    {
                        if (unitList[i] == m_unit)
                        {
                            continue;
                        }

                        if (unitList[i].m_nowHP == 0 || unitList[i].m_state == 4 || unitList[i].m_state == 6)
                        {
                            continue;
                        }

                        if (unitList[i].m_machine.getWake(unitList[i]) > level)
                        {
                            unit = unitList[i];

                            level = unitList[i].m_machine.getWake(unitList[i]);
                        }
                    }

                    if (unit != null)
                    {
                        m_unit.m_target = unit;

                        runawayMode = true;

                        // The IDs are checked in the order ability1, ability2, ability3, part,
                        // ability4. A later match overwrites an earlier one, so the last matching
                        // slot decides the effect.
                        int[] ids = new int[]
                        {
                            m_unit.m_machine.m_ability1.getID(),
                            m_unit.m_machine.m_ability2.getID(),
                            m_unit.m_machine.m_ability3.getID(),
                            m_unit.m_machine.m_part.getID(),
                            m_unit.m_machine.m_ability4.getID()
                        }; 

                        string effect = null;
                        for(int i = 0;i < ids.Length;i++)
                        {
                            if (ids[i] == 10000065)
                            {
                                effect = "3027";
                            }
                            if (ids[i] == 10000066)
                            {
                                effect = "3032";
                            }
                            if (ids[i] == 10000140)
                            {
                                effect = "3032";
                            }
                            if (ids[i] == 10000141)
                            {
                                effect = "3043";
                            }
                        }

                        // When no ID matches, there is no start animation, but the runaway still
                        // goes ahead.
                        if(effect != null)
                        {
                            // 暴走開始エフェクト
                            SpriteAnimeObject draw = new SpriteAnimeObject();
                            draw.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "attack/" + effect +"_a.bytes");
                            draw.ChangeSeq(0);
                            m_unit.m_runStartAnime = draw;
                        }

                        BattleScene.addGuideMessage(m_unit.m_machine.m_unit.getName() + "が暴走しました");   // 暴走メッセージ
                        // Returning here keeps the new runaway target for this call, skipping the
                        // rest of the selection.
                        return;
                    }
                }
            }

        }

        if (m_unit.m_waitTime <= 0)
        {
            // Once the wait is over, the range gate is opened by setting it to -1. The think
            // methods read -1 as no range limit.
            m_unit.m_appreciation = -1;
        }

        // 支援対象?
        if (m_unit.m_support != null)
        {
            // A support unit in state 6 or with no HP is dropped. A live one ends selection, so
            // the current target stays.
            if (m_unit.m_support.m_state == 6 || m_unit.m_support.m_nowHP <= 0)
            {

                m_unit.m_support = null;
            }
            else
            {
                return;
            }
        }

        // AIが通常以外か?
        if (m_unit.m_aiNumber != 0)
        {
            // For non-default AI numbers, a valid current target is kept. It is dropped if it is
            // in state 4, 6 or 7 or has no HP, or if it is beyond the attack area and not a
            // priority target.
            BattleUnit target = m_unit.getTarget();
            if (target != null)
            {
                if (target.m_state == 7 || target.m_state == 4 || target.m_nowHP <= 0 || target.m_state == 6)
                {
                    m_unit.m_priorty = false;
                    m_unit.m_target = null;
                }
                else if (IRes.Math.Vector2.lenght(target.m_pos - m_unit.m_pos) > m_unit.getAttackArea(true) && m_unit.m_priorty == false)
                {
                    m_unit.m_target = null;
                }
                else
                {
                    return;
                }
            }
        }

        // Runaway modes come before m_aiNumber, with runawayMode2 checked first.
        if(runawayMode2)
        {
            runawayThink2();
            return;
        }

        if (runawayMode)
        {
            runawayThink();
            return;
        }

        switch (m_unit.m_aiNumber)
        {
            case 0:
                normalThink();
                break;
            case 1:
                shipTargetThink();
                break;
            case 2:
                friendtargetThink();
                break;
            case 3:
                hpHighTargteThink();
                break;
            case 4:
                hpLowTargteThink();
                break;
            case 5:
                closeTargetThink();
                break;
            case 6:
                middleTargetThink();
                break;
            case 7:
                longTargetThink();
                break;
            case 8:
                unitIDTargetThink();
                break;
            // 設置攻撃
            case 9:
            case 90:
            case 91:
            case 92:
            case 93:
            case 94:
                // Placement-attack AI numbers keep no target, support or priority.
                m_unit.m_target = null;
                m_unit.m_support = null;
                m_unit.m_priorty = false;
                break;
            default:
                normalThink();
                break;
        }
    }

    /// <summary>
    /// 目標思考処理
    /// </summary>
    protected void normalThink()
    {
        // target is read once. It stays non-null below even after m_unit.m_target is cleared, so
        // the command-mode check can still return.
        BattleUnit target = m_unit.getTarget();

        // 目標は対象ユニットかつ優先探索者状態ではない場合チェックする
        if (target != null)
        {
            // 戦場離脱中、死亡中ならデフォルト目標に切り替え
            if (target.m_state == 4 || target.m_nowHP <= 0 || target.m_state == 6)
            {
                m_unit.m_priorty = false;
                m_unit.m_target = null;
            }
            // 優先探索者状態なら抜ける
            else if (m_unit.m_priorty == true)
            {
                return;
            }

            // 命令ユニット?
            if (BattleScene.getCommandMode() == 3 && m_unit.m_army == 0)
            {

                // In command mode 3, army 0 units do no automatic search while they have a target.
                return;
            }
        }

        // 目標設定中状態なら抜ける
        if (m_unit.m_state == 1)
        {
            // In state 1, no search happens. The return ship's position, if there is one, is
            // copied into m_temp.
            if (m_unit.m_returnShip != null)
            {
                m_unit.m_temp.copy(m_unit.m_returnShip.m_pos);
            }
            return;
        }

        // For army 1 the starting limit aw is m_appreciation, and for other armies it is the
        // attack area. ds starts at the current target's centre distance, or 0 when there is none.
        float aw = m_unit.m_army == 1 ? m_unit.m_appreciation : m_unit.getAttackArea(true);
        float ds = target != null ? IRes.Math.Vector2.lenght(m_unit.m_pos - target.m_pos) : 0;
        short index = -1;

        // 目標探索ループ開始
        List<BattleUnit> unitList = m_unit.m_manager.getTargets(m_unit.m_army);
        for (int i = 0; i < unitList.Count; i++)
        {
            // 不目標状態ならスキップ
            if (unitList[i].m_state == 7 || unitList[i].m_state == 4 || unitList[i].m_nowHP <= 0 || unitList[i].m_state == 6)
            {
                continue;
            }

            IRes.Math.Vector2 vect = m_unit.m_pos - unitList[i].m_pos;
            // dist is the gap between edges: the centre distance minus both sizes.
            float dist = IRes.Math.Vector2.lenght(vect) - (unitList[i].getSize() + m_unit.getSize());

            // 武装に対しての評価値が目標候補値以下か目標候補値が０未満の場合目標候補の見直しを行う
            if (aw > dist || aw < 0)
            {
                if (ds == 0 || dist < ds)
                {
                    aw = ds = dist;     // 目標候補値の更新

                    index = (short)i;   // 目標設定対象の確保
                    m_unit.m_appreciation = -1;
                }
            }
        }

        // 目標テーブルの設定
        if (index != -1)
        {
            m_unit.m_target = unitList[index];

            // State 2 is set only when a new target was chosen.
            m_unit.m_state = 2;
        }
    }

    protected void shipTargetThink()
    {
        BattleUnit target = m_unit.getTarget();

        // 目標は対象ユニット
        if (target != null)
        {
            // 戦場離脱中、死亡中なら目標クリア
            if (target.m_state == 4 || target.m_nowHP <= 0 || target.m_state == 6)
            {

                m_unit.m_target = null;
            }
            else
            {
                // A live current target is kept, with no search.
                return;
            }
        }


        // 目標クリア
        if (m_unit.m_waitTime <= 0)
        {
            m_unit.m_appreciation = -1;
        }

        short index = -1;

        List<BattleUnit> unitList = m_unit.m_manager.getTargets(m_unit.m_army);

        // 目標探索ループ開始
        for (int i = 0; i < unitList.Count; i++)
        {
            // 不目標状態ならスキップ
            if (unitList[i].m_state == 7 || unitList[i].m_state == 4 ||
                unitList[i].m_nowHP <= 0 || unitList[i].m_state == 6)
            { 
                continue;
            }
                
            // 位置が許容範囲か無限か
            if (IRes.Math.Vector2.lenght(m_unit.m_pos - unitList[i].m_pos) <= m_unit.m_appreciation)
            {
                m_unit.m_appreciation = -1;
            }

            // The loop stops at the first ship in the list. It is taken only if the gate is open
            // by then, and units after it are never range-tested.
            if (unitList[i].isShip())
            {
                if (m_unit.m_appreciation == -1)
                {
                    index = (short)i;

                    m_unit.m_appreciation = -1;
                }

                break;
            }
        }

        // 目標テーブルの設定
        if (index != -1)
        {
            m_unit.m_target = unitList[index];
            m_unit.m_state = 2;
        }
        else
        {
            // With no ship chosen, the default search runs.
            normalThink();
        }
    }

    protected void friendtargetThink()
    {
        // 目標IDを取得
        BattleUnit target = m_unit.m_manager.getUnitToID((byte)(m_unit.m_army == 1 ? 0 : 1), 10);

        // 目標なし、デフォルト処理へのノーマル処理
        if (target == null)
        {
            normalThink();
            return;
        }

        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);

        // 目標チェック
        if (m_unit.m_appreciation != -1)
        {
            // 目標探索ループ開始
            for (int i = 0; i < units.Count; i++)
            {
                // 不目標状態ならスキップ
                if (units[i].m_state == 7 || units[i].m_state == 4 ||
                    units[i].m_nowHP <= 0 || units[i].m_state == 6)
                { 
                    continue;
                }

                IRes.Math.Vector2 v = m_unit.m_pos - units[i].m_pos;
                if (IRes.Math.Vector2.lenght(v) <= m_unit.m_appreciation)
                {
                    m_unit.m_appreciation = -1;

                    break;
                }
            }
        }

        // 戦場離脱中、死亡中ならデフォルト処理へ
        if (target.m_state == 7 || target.m_state == 4 || target.m_state == 6)
        {
            normalThink();
            return;
        }

        // 位置が許容範囲か無限なら目標設定
        if (m_unit.m_appreciation == -1)
        {
            m_unit.m_target = target;

        }
        else
        {
            IRes.Math.Vector2 v = m_unit.m_pos - target.m_pos;

            if (IRes.Math.Vector2.lenght(v) <= m_unit.m_appreciation)
            {
                m_unit.m_target = target;
            }
        }
    }

    /// <summary>
    /// This picks the highest-HP non-ship unit, and on a tie the earlier one in the list. The last
    /// ship seen becomes the fallback.
    /// </summary>
    protected void hpHighTargteThink()
    {
        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);

        BattleUnit target = null;
        BattleUnit shipTarget = null;

        // 目標探索ループ開始
        for (int i = 0; i < units.Count; i++)
        {
            // 不目標状態ならスキップ
            if (units[i].m_state == 7 || units[i].m_state == 4 ||

                units[i].m_nowHP <= 0 || units[i].m_state == 6)
            { 
                continue;
            }

            // 位置が許容範囲か無限か
            if (IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos) <= m_unit.m_appreciation)
            {
                m_unit.m_appreciation = -1;
            }

            if (units[i].isShip())
            {
                shipTarget = units[i];
            }
            else if (target == null)
            {
                target = units[i];
            }
            else if (target.m_nowHP < units[i].m_nowHP)
            {
                target = units[i];
            }

        }


        // 目標テーブルの設定
        if (m_unit.m_appreciation != -1)
        {
            m_unit.m_target = null;
            return;
        }

        m_unit.m_target = target;
        if (m_unit.m_target == null)
        {
            m_unit.m_target = shipTarget;
        }

    }

    /// <summary>
    /// This mirrors hpHighTargteThink but keeps the lowest-HP non-ship unit instead.
    /// </summary>
    protected void hpLowTargteThink()
    {
        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);
        BattleUnit target = null;
        BattleUnit shipTarget = null;

        // 目標探索ループ開始
        for (int i = 0; i < units.Count; i++)
        {
            // 中心地状態ならスキップ
            if (units[i].m_state == 7 || units[i].m_state == 4 ||
                units[i].m_nowHP <= 0 || units[i].m_state == 6)
            { 
                continue;
            }


            // 位置が許容範囲か無限か
            if (IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos) <= m_unit.m_appreciation)
            {
                m_unit.m_appreciation = -1;
            }

            if (units[i].isShip())
            {
                shipTarget = units[i];
            }
            else if (target == null)
            {
                target = units[i];
            }
            else if (target.m_nowHP > units[i].m_nowHP)
            {

                target = units[i];
            }

        }


        // 目標テーブルの設定
        if (m_unit.m_appreciation != -1)
        {
            m_unit.m_target = null;
            return;
        }

        m_unit.m_target = target;
        if (m_unit.m_target == null)
        {
            m_unit.m_target = shipTarget;
        }
    }

    /// <summary>
    /// Among units whose weapon type is 1, this replaces the candidate whenever the current one is
    /// nearer. The result is the farthest match.
    /// </summary>
    protected void closeTargetThink()
    {
        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);

        BattleUnit target = null;

        // 目標探索ループ開始
        for (int i = 0; i < units.Count; i++)
        {
            // 中心地状態ならスキップ
            if (units[i].m_state == 7 || units[i].m_state == 4 || units[i].m_nowHP <= 0 || units[i].m_state == 6)
            { 
                continue;
            }


            // 位置が許容範囲か無限か
            if (IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos) <= m_unit.m_appreciation)
            {
                m_unit.m_appreciation = -1;
            }

            // The range test above runs before this filter, so units of any weapon type can open
            // the gate.
            if (units[i].m_machine.m_unit.getWeaponType() != 1)
            {
                continue;
            }

            if (target == null)
            {
                target = units[i];
            }
            else if (IRes.Math.Vector2.lenght(target.m_pos - m_unit.m_pos) < IRes.Math.Vector2.lenght(units[i].m_pos - m_unit.m_pos))
            {
                target = units[i];
            }

        }

        // 目標テーブルの設定
        if (m_unit.m_appreciation != -1)
        {
            m_unit.m_target = null;
            return;
        }

        m_unit.m_target = target;
        if (m_unit.m_target == null)
        {
            // With the gate open but no weapon-type-1 unit, the default search runs.
            normalThink();
        }
    }

    /// <summary>
    /// This works the same as closeTargetThink, but for weapon type 2. The result is the farthest
    /// type-2 unit.
    /// </summary>
    protected void middleTargetThink()
    {
        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);
        BattleUnit target = null;

        // 目標探索ループ開始
        for (int i = 0; i < units.Count; i++)
        {
            // 中心地状態ならスキップ
            if (units[i].m_state == 7 || units[i].m_state == 4 ||
                units[i].m_nowHP <= 0 || units[i].m_state == 6)
            { 
                continue;
            }

            // 位置が許容範囲か無限か
            if (IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos) <= m_unit.m_appreciation)
            {
                m_unit.m_appreciation = -1;
            }
            
            if (units[i].m_machine.m_unit.getWeaponType() != 2)
            {
                continue;
            }

            if (target == null)
            {
                target = units[i];
            }
            else if (IRes.Math.Vector2.lenght(target.m_pos - m_unit.m_pos) < IRes.Math.Vector2.lenght(units[i].m_pos - m_unit.m_pos))
            {
                target = units[i];
            }
        }


        // 目標テーブルの設定
        if (m_unit.m_appreciation != -1)
        {
            m_unit.m_target = null;
            return;
        }

        m_unit.m_target = target;
        if (m_unit.m_target == null)
        {
            normalThink();
        }
    }

    /// <summary>
    /// This works the same as closeTargetThink, but for weapon type 3.
    /// </summary>
    protected void longTargetThink()
    {
        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);

        BattleUnit target = null;

        // 目標探索ループ開始
        for (int i = 0; i < units.Count; i++)
        {
            // 中心地状態ならスキップ
            if (units[i].m_state == 7 || units[i].m_state == 4 ||
                units[i].m_nowHP <= 0 || units[i].m_state == 6)
            { 
                continue;
            }

            // 位置が許容範囲か無限か
            if (IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos) <= m_unit.m_appreciation)
            {
                m_unit.m_appreciation = -1;
            }
            
            if (units[i].m_machine.m_unit.getWeaponType() != 3)
            {
                continue;
            }

            if (target == null)
            {
                target = units[i];
            }
            else if (IRes.Math.Vector2.lenght(target.m_pos - m_unit.m_pos) < IRes.Math.Vector2.lenght(units[i].m_pos - m_unit.m_pos))
            {
                target = units[i];
            }
        }

        // 目標テーブルの設定
        if (m_unit.m_appreciation != -1)
        {
            m_unit.m_target = null;
            return;
        }

        m_unit.m_target = target;
        // 見つからなかったらデフォルト設定
        if (m_unit.m_target == null)
        {
            normalThink();
        }
    }

    /// <summary>
    /// This does not set a target. It stores a unit from its own army, looked up by m_supportIndex,
    /// as m_support. updateTarget then returns early on later calls while that unit lives.
    /// </summary>
    protected void unitIDTargetThink()
    {
        // 目標で中心地状態の場合位置をキャンセルする
        if (m_unit.m_appreciation != -1)
        {
            List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);

            // 目標探索ループ開始
            for (int i = 0; i < units.Count; i++)
            {
                // 中心地状態ならスキップ
                if (units[i].m_state == 7 || units[i].m_state == 4 ||
                    units[i].m_nowHP <= 0 || units[i].m_state == 6)
                { 
                    continue;
                }

                // 位置が許容範囲か無限か
                if (IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos) <= m_unit.m_appreciation)
                {
                    m_unit.m_appreciation = -1;
                }
            }
        }

        // ユニットを取得
        BattleUnit unit = m_unit.m_manager.getUnitToID(m_unit.m_army, m_unit.m_supportIndex);

        // 目標だった場合デフォルト
        if (m_unit == unit)
        {
            // The unit never supports itself. An index that resolves to itself falls back to the
            // default search.
            normalThink();
            return;
        }

        // みつからなかったらデフォルト設定
        if (unit == null)
        {
            normalThink();
            return;
        }

        // 死亡中か離脱中
        if (unit.m_nowHP <= 0 || unit.m_state == 6)
        {
            normalThink();
            return;
        }

        // Any existing m_target is left in place here.
        m_unit.m_support = unit;

    }

    /// <summary>
    /// This picks the unit with the highest getWake, and on equal wake the nearer one. For example,
    /// wakes 0, 2 and 2 at distances 10, 50 and 30 select the unit at 30.
    /// </summary>
    protected void runawayThink()
    {
        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);

        BattleUnit target = null;

        short level = 0;
        // The 999999 start lets the first unit with wake 0 be taken by distance alone.
        float dist = 999999;

        // 目標探索ループ開始
        for (int i = 0; i < units.Count; i++)
        {
            // 中心地状態ならスキップ
            if (units[i].m_nowHP == 0 || units[i].m_state == 4 ||
                units[i].m_state == 6)
            {
                continue;
            }

            float tempDist = IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos);
            if (units[i].m_machine.getWake(units[i]) == level && tempDist < dist)
            {

                target = units[i];

                level = units[i].m_machine.getWake(units[i]);

                dist = tempDist;
            }

            if (units[i].m_machine.getWake(units[i]) > level)
            {
                target = units[i];

                level = units[i].m_machine.getWake(units[i]);

                dist = tempDist;
            }
        }

        // 目標テーブルの設定
        if (target != null)
        {
            m_unit.m_target = target;

            runawayMode = true;

            return;
        }

        m_unit.m_target = null;
        // Finding nothing ends runaway mode, so the normal AI selection resumes on the next call.
        runawayMode = false;
    }

    /// <summary>
    /// This simply picks the nearest unit that has HP and is not in state 4 or 6, ignoring wake.
    /// Units at 999999 or farther are never chosen.
    /// </summary>
    protected void runawayThink2()
    {
        List<BattleUnit> units = m_unit.m_manager.getTargets(m_unit.m_army);

        BattleUnit target = null;

        float dist = 999999;

        // 目標探索ループ開始
        for (int i = 0; i < units.Count; i++)
        {
            // 中心地状態ならスキップ
            if (units[i].m_nowHP == 0 || units[i].m_state == 4 ||
                units[i].m_state == 6)
            {
                continue;
            }

            float tempDist = IRes.Math.Vector2.lenght(m_unit.m_pos - units[i].m_pos);

            if(tempDist < dist)
            {
                target = units[i];

                dist = tempDist;
            }

        }

        // 目標テーブルの設定
        if (target != null)
        {
            m_unit.m_target = target;
            return;
        }

        // With no valid unit, the target is cleared, but runawayMode2 stays on.
        m_unit.m_target = null;
    }
}
