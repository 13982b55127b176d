/// <summary>
/// Plays a raid-boss appearance animation as a plain object rather than a sub-scene. init picks the
/// bonus animation with flag 0 for boss types 4 and 5, else the standard one. main only sets a flag
/// when the animation ends, which the owner polls through isEnd. init must run before main or draw,
/// since both do nothing while no animation exists.
/// </summary>
public class RaidBossAppearanceObject {
    bool m_isEnd;
    MenuScene m_manager;
    PrilaLio.GameConnectProt.raid_boss_check_R m_info;

    private RaidBossAnimObject m_anim;
    private BonusRaidBossAnimObject m_anim_bonus;

 	public RaidBossAppearanceObject(PrilaLio.GameConnectProt.raid_boss_check_R r) {
        m_info = r;
    }

    public bool isEnd() {
        return m_isEnd;
    }

    public void init() {
        string path = string.Empty;

        if (m_info != null) {
            if (m_info.info[0].type == 4 || m_info.info[0].type == 5) {
                path = GameResourcesRoot.EFFECT_PATH + "anim/raidboss_bonus.bytes";
                m_anim_bonus = new BonusRaidBossAnimObject (path, 0);
                return;
            }
        }
        m_anim = new RaidBossAnimObject(null);
    }

    public void main(IResInput input) {
        if (m_anim != null) {
            m_anim.main(input);
            if (m_anim != null && m_anim.isEnd()) {
                m_isEnd = true;
            }
        }
        else if (m_anim_bonus != null) {
            m_anim_bonus.main (input);
            if (m_anim_bonus != null && m_anim_bonus.isEnd()) {
                m_isEnd = true;
            }
        }
    }

    public void draw() {
        if (m_anim != null) {
            m_anim.draw();
        } else if (m_anim_bonus != null) {
            m_anim_bonus.draw();
        }
    }


}
