/// <summary>
/// Menu sub-scene that plays a raid-boss appearance animation and then replaces itself with the
/// next scene. Which constructor ran decides the animation in init: an ex-boss animation, the bonus
/// animation for the building rare quest or for boss types 4 and 5, or the standard one. Once the
/// animation ends, main switches to the main window when the given reply was null, to the building
/// manager for the rare-quest case, and otherwise to the details scene for the first boss entry.
/// </summary>
class RaidBossAppearance : MenuScene.MenuSubScene {
    bool returnTOP;
    MenuScene m_manager;
    PrilaLio.GameConnectProt.raid_boss_check_R m_info;
    PrilaLio.GameConnectProt.ex_raid_boss_check_R m_exInfo;

    private RaidBossAnimObject m_anim;
    private BonusRaidBossAnimObject m_anim_bonus;

    private bool m_isAppearanceBuildingRareQuest;

    public RaidBossAppearance(MenuScene manager, PrilaLio.GameConnectProt.ex_raid_boss_check_R r) {
        m_manager = manager;
        m_exInfo = r;
        // A null reply still gets the standard animation, because init falls through to it, but
        // ends on the main window.
        if (m_exInfo == null) {
            returnTOP = true;
        }
    }

    public RaidBossAppearance(MenuScene manager, PrilaLio.GameConnectProt.raid_boss_check_R r) {
        m_manager = manager;
        m_info = r;
        if (m_info == null) {
            returnTOP = true;
        }
    }

    public RaidBossAppearance (MenuScene manager) {
        m_manager = manager;
        m_info = null;
        returnTOP = false;
        m_isAppearanceBuildingRareQuest = true;
    }

    public override bool isDrawGuide() {
        return false;
    }

    public override void init() {
        string path = string.Empty;

        if (m_exInfo != null) {
            // The ex animation file is named by the first entry's id; if the archive lacks it, the
            // standard animation with a null path is used.
            path = GameResourcesRoot.EFFECT_PATH + "anim/ex/raid_" + m_exInfo.info[0].id.ToString() + ".bytes";
            if (FileLoader.isFileInArchive(path)) {
                m_anim = new RaidBossAnimObject(path);
            }
            else {
                m_anim = new RaidBossAnimObject(null);
            }
        }
        else if (m_isAppearanceBuildingRareQuest) {
            m_anim_bonus = new BonusRaidBossAnimObject (GameResourcesRoot.EFFECT_PATH + "anim/raidboss_bonus.bytes", 0);
        }
        else {
            if (m_info != null) {
                // Types 4 and 5 pass the reply's ggene_flag and return early, so only the bonus
                // animation exists. main and draw test m_anim first.
                if (m_info.info[0].type == 4 || m_info.info[0].type == 5) {
                    path = GameResourcesRoot.EFFECT_PATH + "anim/raidboss_bonus.bytes";
                    m_anim_bonus = new BonusRaidBossAnimObject (path, m_info.ggene_flag);
                    return;
                }
            }

            m_anim = new RaidBossAnimObject(null);
        }
    }

    public override void main(IResInput input) {
        if (m_anim != null) {
            m_anim.main(input);
            if (m_anim != null && m_anim.isEnd()) {
                if (returnTOP) {
                    m_manager.clearAddScene(new MainWindow(m_manager, false, true));
                }
                else {
                    // Data comes from m_info when set, else from m_exInfo. Whichever constructor
                    // got a non-null reply set one of them.
                    m_manager.clearAddScene(new RaidBossDetailsScene(m_manager, m_info != null ? m_info.info[0] : m_exInfo.info[0], new PrilaLio.GameConnectProt.stage_save_data(), m_info != null ? m_info.id : m_exInfo.id, false, false));
                }
            }
        }
        else if (m_anim_bonus != null) {
            m_anim_bonus.main (input);
            if (m_anim_bonus != null && m_anim_bonus.isEnd()) {
                if (returnTOP) {
                    m_manager.clearAddScene (new MainWindow (m_manager, false, true));
                } else if (!m_isAppearanceBuildingRareQuest) {
                    m_manager.clearAddScene (new RaidBossDetailsScene (m_manager,
                                                                      (m_info != null) ? (m_info.info [0]) : (m_exInfo.info [0]),
                                                                      new PrilaLio.GameConnectProt.stage_save_data (),
                                                                      (m_info != null) ? (m_info.id) : (m_exInfo.id),
                                                                      false,
                                                                      false));
                }
                else {
                    m_manager.clearAddScene (new ALVEDEX.Scene.Building.BuildingManagerScene (null));
                }
            }
        }
    }

    public override void draw() {
        if (m_anim != null) {
            m_anim.draw();
        } else if (m_anim_bonus != null) {
            m_anim_bonus.draw();
        }
    }
}
