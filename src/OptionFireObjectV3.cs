/*
 * Plays the firing animation attached to one option sprite of an OptionWeaponV3 and spawns the
 * real projectile from it. createObject copies the weapon's fire animation, places it at the
 * parent option's current frame offset and picks one of three attack delegates from the weapon
 * type. update keeps it following the parent every frame. The animation's "attack" user-data word
 * fires the shot, and when the animation ends the object marks itself ended and reports to the
 * weapon through dispose.
 */
using UnityEngine;
using System;

public class OptionFireObjectV3 : AttackObjectBase, IDisposableObject
{
	WeaponInterfaceV3 m_weapon;
    SpriteAnimeObject m_parent;
    SpriteAnimeObject m_anim = new SpriteAnimeObject();
	
    BattleUnit m_target;
	Action m_attack;
    /// <summary>
    /// Set only by the "attack" animation callback; if the animation ends while this is still
    /// false, update fires the shot once at the end, so a fire animation without that marker still
    /// attacks.
    /// </summary>
    bool m_attacked;

    public OptionFireObjectV3() { }

    public static OptionFireObjectV3 createObject(WeaponInterfaceV3 weapon, ObjectManager objMgr, BattleUnit target, SpriteAnimeObject parent, int type)
    {
        OptionFireObjectV3 ret = new OptionFireObjectV3();
		ret.m_weapon = weapon;
        ret.m_manager = objMgr;
		ret.m_target = target;
		ret.m_parent = parent;

		ret.m_unit = weapon.m_unit;
		
        SpriteAnimetion.OSpriteInfo offset = parent.m_player.getSeqInfoNow(0);
        SpriteAnimeObject efect = ret.m_anim;
        efect.copy(weapon.m_data.m_fireAnim);
        efect.m_pos = parent.m_pos + new Vector3(offset.m_posX, offset.m_posY, 0f);
        efect.m_dir = parent.m_dir;
        efect.ChangeSeq(0);
        efect.Update();
        efect.setUserDataCallback(new SpriteAnimePlayer.userFuncCallback(ret.callback));

		// Penetrate gets a piercing beam, PowerBeam and Meteor share the large beam, and every
		// other type falls back to a normal shot.
		switch(type)
		{
			case (int)WeaponInterface.eType.Penetrate:
				ret.m_attack = ret.attackPenetrateShot;
				break;
			case (int)WeaponInterface.eType.PowerBeam: 
			case (int)WeaponInterface.eType.Meteor:
				ret.m_attack = ret.attackLargeBeam;
				break;
			default:
				ret.m_attack = ret.attackNormalShot;
				break;
		}

        return ret;
    }
	
	public override void update()
	{
		if(m_end) return;
		SpriteAnimetion.OSpriteInfo parOffset = m_parent.m_player.getSeqInfoNow(0);
        m_anim.m_pos = m_parent.m_pos + new Vector3(parOffset.m_posX, parOffset.m_posY, 0f);
        m_anim.m_dir = m_parent.m_dir;
        m_anim.Update();
        if (!m_attacked && m_anim.isEnd())
        {
            m_attack();
        }
        if (m_anim.isEnd())
        {
            m_end = true;
            dispose();
        }
	}

	public override void draw()
	{
		m_anim.Draw();
	}
	
	void callback(string word)
    {
        // Each callback word containing "attack" fires another shot, so an animation carrying
        // several such words attacks several times.
        if (word.Contains("attack"))
        {
            m_attacked = true;
            m_attack();
        }
    }

    void attackNormalShot()
    {
        BeamFunnelBeamObjectV3 obj = BeamFunnelBeamObjectV3.createObject(m_weapon, m_target, m_anim.m_pos, m_manager, new SpriteAnimetion.OSpriteInfo(), 0, false, false);
        m_manager.add(obj);
    }

    void attackPenetrateShot()
    {
        BeamFunnelBeamObjectV3 obj = BeamFunnelBeamObjectV3.createObject(m_weapon, m_target, m_anim.m_pos, m_manager, new SpriteAnimetion.OSpriteInfo(), 0, true, false);
        m_manager.add(obj);
    }

    void attackLargeBeam()
    {
        BeamFunnelLargeBeamObjectV3 obj = BeamFunnelLargeBeamObjectV3.createObject(m_weapon, m_target, m_manager, m_anim.m_pos);
        m_manager.add(obj);
    }

    /// <summary>
    /// The cast requires the weapon given to createObject to be an OptionWeaponV3; finish drops
    /// this object from that weapon's live set.
    /// </summary>
    public void dispose()
    {
        ((OptionWeaponV3)m_weapon).finish(this);
    }
}
