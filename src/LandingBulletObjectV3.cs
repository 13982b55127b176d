/*
 * Flies one bullet sprite from a muzzle point toward its target and resolves the landing over an
 * area. createObject places the bullet and builds one shared DamageObjectV3. Its callback, on
 * damage or attack events, asks the weapon's HitCallback for units and hits or misses each of
 * them. update moves the bullet each frame until it comes within 90% of the target's size. It then
 * spawns the hit effect or records a miss, and ends every linked bullet.
 */
using System;
using IRes.Math;

// 着弾弾の動作を管理するクラス
internal class LandingBulletObjectV3 : AttackObjectBase
{
    // 攻撃判定を行うオブジェクト
    protected DamageObjectV3 m_damageObj;

    // ミサイルのターゲット
    protected BattleUnit m_target;

    // ヒット判定をもらうコールバック関数
    protected HitCallback m_callback;

    // 表示オブジェクト
    protected SpriteAnimeObject m_object = new SpriteAnimeObject();

    // 設定
    public static LandingBulletObjectV3 createObject(ObjectManager manager, BattleUnit unit, BattleUnit target, BattleAnimetionData data, SpriteAnimetion.OSpriteInfo info, HitCallback callback, WeaponInterface.AddParam p)
    {
        // オブジェクトのインスタンスを生成して
        LandingBulletObjectV3 retval = new LandingBulletObjectV3();

        // 親オブジェクトに設定します
        retval.m_manager = manager;

        retval.m_object.copy(data.m_bulletAnim);
        retval.m_object.ChangeSeq(0);
        retval.m_object.m_scale.Set(1.0f, 1.0f, 1.0f);
        retval.m_object.Update();

        // 情報を設定します
        retval.m_unit = unit;
        retval.m_target = target;
        // The muzzle offset from the sprite info is added to the owner's drawn position, so m_posX
        // 12 with a draw x of 300 gives x 312; z is fixed at 0.
        retval.m_pos.copy((float)(info.m_posX + unit.draw_obj.m_pos.x), (float)(info.m_posY + unit.draw_obj.m_pos.y), 0.0f);
        // Bit 1 of m_flip sets m_first: m_flip 3 gives 3 & 2 == 2, so true; m_flip 1 gives false.
        retval.m_first = ((((short)info.m_flip)) & 2) == 2;
        retval.m_data = data;

        // 当たり判定をもらいます
        retval.m_damageObj = new DamageObjectV3(retval.m_unit, target, data.m_damagePar, p, true, false, false);

		// Splash resolution does nothing once the primary target is DEAD or at 0 HP, and only
		// event strings containing damage or attack trigger it.
		retval.m_damageObj.temp_hitcallBack = delegate(String str)
        {
            if (target.m_state == BattleUnit.STATE.DEAD) return;
            if (target.m_nowHP > 0) {
                if (str.Contains("damage") || str.Contains("attack")) {
                    // The unit list is fetched when the event fires, not when the bullet is made,
                    // so it reflects unit positions at that moment.
                    BattleUnit[] list = callback.Invoke();
                    for(int loop1=0;loop1 < list.Length;loop1++)
                {
                    // The one damage object is reused for every unit in the list, so its end flag
                    // is cleared before each hit or miss action.
                    retval.m_damageObj.m_end = false;
                    // The primary target is always hit; every other unit must pass
                    // BattleMathV3.isHit with the weapon's range type and element.
                    if (target == list[loop1])
                    {
                        //直撃
                        retval.m_damageObj.attackHitAction(list[loop1], 0);
                    }else if (BattleMathV3.isHit(unit, list[loop1], (short)p.lenType, p.element, retval.m_damageObj, 1.0f))
                    {
                        //拡散で当たり
                        retval.m_damageObj.attackHitAction(list[loop1], 0);
                    }
                    else
                    {
                         //拡散で外れ
                        retval.m_damageObj.attackMissAction(list[loop1]);
                    }
                }
            }
                }
        };

        // コールバック関数情報
        retval.m_callback = callback;

        // 生成したものを返します
        return retval;
    }

    // 描画処理
    override
    public void draw()
    {
        m_object.Draw();
    }

    // 更新処理
    override
    public void update() {
        if (this.m_end) return;
        // A target that died or was cleared ends the bullet without any hit or miss being
        // recorded.
        if ((m_target.m_state == BattleUnit.STATE.DEAD ||
                 m_target.m_state == BattleUnit.STATE.NULLDATA)){
            m_end = true;
            return;
        }
        // 次に表示するフレーム
        IRes.Math.Vector3 vec = this.targetVector(m_target);
        {
            // Moves by targetVector scaled by the data's speed, then syncs the sprite's position
            // and facing.
            this.m_pos.x += (vec.x * m_data.param.speed);
            this.m_pos.y += (vec.y * m_data.param.speed);
            m_object.m_pos = Common.IResToUnityVal(this.m_pos);
            m_object.m_dir.z = this.getTargetDir(m_target);
            m_object.Update();
        }

        // デスフラグを見つける
        float x = Vector2.lenght(new Vector2(this.m_pos.x, this.m_pos.y) - m_target.m_pos);
        // Arrival is a distance of at most 90% of the target size: size 40 gives 36, so at 30 away
        // the hit roll runs.
        if (x <= ((BattleUnitV3)m_target).getSize() * 0.9f)
        {
            if (this.isHit(m_target, m_damageObj))
            {
                m_manager.add(EffectObjectV3.createObject(m_data, new IRes.Math.Vector2(this.m_pos.x, this.m_pos.y), m_target, m_damageObj));
				m_end = true;
                // Ending the linked bullets leaves only the first arrival of a volley to resolve
                // it.
                for (int curl = 0; curl < m_linkObject.Count; curl++)
                {
                    LandingBulletObjectV3 attack_obj = (LandingBulletObjectV3)this.m_linkObject[curl];
                    attack_obj.m_end = true;
                }
            }
            else
            {
                // はずれ
                m_end = true;
                m_damageObj.attackMissAction(m_target);
                for (int curl = 0; curl < m_linkObject.Count; curl++)
                {
                    LandingBulletObjectV3 attack_obj = (LandingBulletObjectV3)this.m_linkObject[curl];
                    attack_obj.m_end = true;
                }
            }
        }
    }
    
	public bool isHit(BattleUnit target, DamageObject obj, float par = 1.0f) {
		WeaponInterface.AddParam param = obj.m_addParam;
		return BattleMathV3.isHit(m_unit, target, (short)param.lenType, param.element, obj, par);
	}

    // ヒット対象のリストを返すコールバック
    public delegate BattleUnit[] HitCallback();
}
