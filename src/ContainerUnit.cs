using UnityEngine;
using System.Collections.Generic;

public class ContainerUnit : BattleUnit
{
    bool m_guideFlag;
    /// <summary>
    /// Starts true, so the container is not drawn until moveUpdate sees a live player unit within
    /// 90 units and clears it.
    /// </summary>
    public bool m_hide = true;

    ContainerContentsBase m_content;

    /// <summary>
    /// The unit that receives the container's contents when it is destroyed. It stays null if no
    /// unit reaches checkTarget after HP hits zero.
    /// </summary>
    BattleUnit m_breaker;

    /// <summary>
    /// p picks the contents: 0 to 4 map to the five cases below. Any other value leaves m_content
    /// null, so breaking the container gives nothing.
    /// </summary>
    public ContainerUnit(UnitManager manager, MachineParameter param, bool hit, int p)
        : base(manager, param, hit)
    {
        switch (p)
        {
            case 0: m_content = new Contents_UnitHP(); break;
            case 1: m_content = new Contents_AllUnitHP(); break;
            case 2: m_content = new Contents_Capital(); break;
            case 3: m_content = new Contents_SkillGauge(); break;
            case 4: m_content = new Contents_Ticket(); break;
            default: break;
        }
    }
    //コンテナは武器を持たない
    protected override bool attackFunc(BattleUnit target, ObjectManager manager)
    {
        return false;
    }
    public override void drawFireLine() { }
    public override void hummerDraw(float offsetz) { }
    public override void weaponReset() { }
    public override List<WeaponInterface> enumWeapons()
    {
        return new List<WeaponInterface>();
    }
    public override void checkTarget(BattleUnit unit)
    {
        // Records only a unit that arrives after HP is already zero, and keeps the first such
        // unit.
        if (m_breaker == null && m_nowHP == 0)
        {
            m_breaker = unit;
        }
    }
    public override bool isContainer()
    {
        return true;
    }
    public override void dedCheck()
    {
        // m_guideFlag makes the contents run only once, even though dedCheck is called again on
        // later updates.
        if (m_nowHP == 0 && !m_guideFlag)
        {
            if (m_content != null)
            {
                // m_breaker may still be null here. Contents_UnitHP then does nothing, while
                // Contents_AllUnitHP ignores it.
                m_content.exec(m_manager, m_breaker);
            }
            m_content = null;
            m_guideFlag = true;
        }
        base.dedCheck();
    }
    public override void draw()
    {
        if (m_hide) return;
        base.draw();
    }
    public override void drawCircle()
    {
        if (m_hide) return;
        base.drawCircle();
    }
    public override void drawCircleDepth()
    {
        if (m_hide) return;
        base.drawCircleDepth();
    }
    public override void drawLife()
    {
        if (m_hide) return;
        base.drawLife();
    }
    public override void drawIcon()
    {
        if (m_hide) return;
        base.drawIcon();
    }

    public override void moveUpdate()
    {
        // The damage flash fades every update, whether the container is hidden or shown.
        m_damageColor = IRes.Math.Common.MAX(0f, m_damageColor - 4f);

        m_damageIndex = IRes.Math.Common.MAX(0, m_damageIndex - 1);

        // Once revealed, the proximity scan below is skipped for good.
        if (!m_hide) return;

        List<BattleUnit> list = m_manager.m_playerUnits;

        // The first player unit that is alive, not in state 4 or 6, and within 90 distance reveals
        // the container.
        foreach (BattleUnit unit in list)
        {
            if (unit.m_state == 4)
            {
                continue;
            }
            if (unit.m_nowHP <= 0)
            {
                continue;
            }
            if (unit.m_state == 6)
            {
                continue;
            }
            if (IRes.Math.Vector2.lenght(unit.m_pos - m_pos) > 90)
            {
                continue;
            }

            // 出現した瞬間
            if (FileLoader.isFileInArchive(GameParameter.createSePath(8)))
            {
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(8), 0);
            }
            BattleScene.addBattleObject(EffectObject.createObject(GameResourcesRoot.EFFECT_PATH + "001/mfx_001_a.bytes", m_pos));
            m_hide = false;
            return;
        }
    }
}

class Contents_UnitHP : ContainerContentsBase
{
    public override void exec(UnitManager manager, BattleUnit unit)
    {
        if (unit == null) return;

        // Adds the full machine HP to current HP, then passes the sum to CLAMP with 0 and getHP().
        // For example, 300 + 1000 gives 1300 before clamping.
        unit.m_nowHP = IRes.Math.Common.CLAMP(unit.m_machine.getHP(), 0, unit.m_nowHP + (int)(unit.m_machine.getHP() * 1f));

        BattleScene.addGuideMessage("コンテナ破壊：リペアキット（個別）を入手！ＨＰを100％回復します。");
        BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(unit));
    }
}
class Contents_AllUnitHP : ContainerContentsBase
{
    public override void exec(UnitManager manager, BattleUnit unit)
    {
        List<BattleUnit> list = manager.getArrys(0);

        for (int i = 0; i < list.Count; i++)
        {
            // 以下を満たさないとき加算される
            if (list[i].m_state == 4 || list[i].m_nowHP == 0)
            {
                continue;
            }
            // Half of max HP is truncated by the int cast: a max of 999 adds 499.
            list[i].m_nowHP = IRes.Math.Common.CLAMP(list[i].m_machine.getHP(), 0, list[i].m_nowHP + (int)(list[i].m_machine.getHP() * 0.50f));
            BattleScene.getEffectObjManager().add(RepairEffectObject.createObject(list[i]));
        }
        BattleScene.addGuideMessage("コンテナ破壊：リペアキット（全体）を入手！味方全機のＨＰを50％回復します。");
    }
}
