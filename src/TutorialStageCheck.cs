/*
 * Tutorial stage-confirmation scene: a quest-details panel for the given stage sits under a
 * three-page guide overlay, with a pointing finger drawn on top. While the guide runs it takes the
 * touches and the panel gets empty input. Afterwards the panel gets real input, and once its
 * animations report the end the scene is replaced by the tutorial battle. It reports tutorial step
 * 11 when it starts.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes;
using IRes.Math;

class TutorialStageCheck : MenuScene.MenuSubScene
{
    private TutorialStageCheck.T_QuestDetailsObject details;
    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;

    private bool oneflag = true;

    public TutorialStageCheck(PrilaLio.GameConnectProt.stage_info_base_param info, PrilaLio.GameConnectProt.stage_save_data save, MenuScene manager)
	{
        this.m_finger = new FingerAnimObject(360f, 350f, -45f);

        // Three pages with left set; the flags raise only the second page (index 1), which is also
        // the page during which the finger is drawn.
        this.m_navi = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(
            TutorialTextTable.no28,
            TutorialTextTable.no29,
            TutorialTextTable.no30
            ),
            new List<bool>() 
            { 
                false, 
                true, 
                false,
                false 
            },
            true
            );

        MenuScene.m_instance.on_menu = false;
        this.details = TutorialStageCheck.T_QuestDetailsObject.createObjectNormal(info, false, 0, true);
        // No darkening backdrop, so the details panel stays fully visible behind the guide.
        m_navi.m_noAlpha = true;
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty),
            TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance, 11, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}

	public override void draw()
	{
        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
		this.details.draw();
        if (m_navi.getEndCheck())
        {
            // Depth testing is turned off around the finger so it draws over the panel, then
            // turned back on.
            IRes2DManager.setDepthEnable(false);
            this.m_finger.draw();
            IRes2DManager.setDepthEnable(true);
        }
        else
        {
            IRes2DManager.sendBuffer();
            m_navi.draw();

            if (m_navi.getTextNoNow() == 1)
            {
                IRes2DManager.setDepthEnable(false);
                this.m_finger.draw();
                IRes2DManager.setDepthEnable(true);
            }
        }
	}

	public override void main(IResInput input)
	{
        if (!m_navi.getEndCheck())
        {
            m_navi.main(input);

            // An empty input keeps the guide's touches from reaching the details panel in the same
            // frame.
            input = new IResInput();
        }
        else
        {
            // On the first frame after the guide ends, the finger is recreated once at (360, 200);
            // oneflag stops it from being reset every frame.
            if (oneflag)
            {
                oneflag = false;
                m_finger = new FingerAnimObject(360f, 200f, -45f);
            }
        }

	    this.m_finger.main();

		this.details.main(input);
		if (this.details.isEnd())
		{
            MenuScene.m_instance.clearAddScene(new TutorialBattleScene(MenuScene.m_instance));
		}
	}

    public override bool isDrawGuide()
    {
        return false;
    }

	private class T_QuestDetailsObject : QuestDetailsObject
	{
		public T_QuestDetailsObject()
		{ 
		}

		/// <summary>
		/// Set-up order: quest data, status from the saved force offset, record turned off so _main
		/// skips qd_record, then init and the background.
		/// </summary>
		public static TutorialStageCheck.T_QuestDetailsObject createObjectNormal(PrilaLio.GameConnectProt.stage_info_base_param p, bool clear, int play, bool newf)
		{
			TutorialStageCheck.T_QuestDetailsObject detailsObject = new TutorialStageCheck.T_QuestDetailsObject();
			detailsObject.setupQuest(p, clear, play, newf, false);
			detailsObject.setupStatus(LocalSaveData.m_selectForceOffset);
			detailsObject.qd_record_flag = false;
			detailsObject.init();
			detailsObject.normalQuestBackGround();
			return detailsObject;
		}

		/// <summary>
		/// True only when all seven animations have ended and none is in mode 0; an ended animation
		/// still in mode 0 keeps this false.
		/// </summary>
		public override bool isEnd()
		{
			if (!this.qd_infoAnime.isEnd() || !this.qd_leftAnime.isEnd() || !this.qd_rightAnime.isEnd() || !this.qd_upperAnime.isEnd() || !this.qd_lowerAnime.isEnd() || !this.qd_startAnime.isEnd() || !this.qd_logoAnime.isEnd())
			{
				return false;
			}
			if (this.qd_infoAnime.mode == 0 || this.qd_leftAnime.mode == 0 || this.qd_rightAnime.mode == 0 || this.qd_upperAnime.mode == 0 || this.qd_lowerAnime.mode == 0 || this.qd_startAnime.mode == 0 || this.qd_logoAnime.mode == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Every child except the start button gets null or empty input, so touching start is the
		/// only way forward.
		/// </summary>
		public override void _main(IResInput input)
		{
			this.qd_UnitLeader.main(null);
			this.qd_questdata.main(null);
			this.qd_lower.main(null);
			this.bg_Anime.update();
			// When the background animation ends, its end flag is cleared and its mode flipped
			// between 0 and 1, so it plays again in the other mode.
			if (this.bg_Anime.isEnd())
			{
                this.bg_Anime.end = false;
                this.bg_Anime.mode = ((this.bg_Anime.mode != 1) ? 1 : 0);
			}
			this.stage.main(new IResInput());
			this.qd_status.main(null);
			this.qd_item.main(null);
			this.qd_start.main(null);
			this.qd_right_effect.main(null);
			this.qd_left_effect.main(null);
			this.qd_infomation.main(null);
			this.m_enDrawer.main(null);
			if (this.qd_record_flag)
			{
				this.qd_record.main(null);
			}
			this.qd_group.main(null);
			this.PlayerNumUpdate();
			if (this.qd_en_010_flag)
			{
				this.qd_en_010.main(null);
			}
			if (this.qd_en_001_flag)
			{
				this.qd_en_001.main(null);
			}
			this.m_field.main(null);
			if (this.qd_level_left_flag)
			{
				this.qd_level_left.main(null);
			}
			if (this.qd_level_right_flag)
			{
				this.qd_level_right.main(null);
			}
			if (this.qd_en_100_flag)
			{
				this.qd_en_100.main(null);
			}
			// Once the start effect finishes, it is reset and _returnAnimeStartFunc is called, and
			// the frame returns before the leader and unit parts update.
			if (this.qd_start_effect_flag)
			{
				this.qd_start_effect.main(null);
				if (this.qd_start_effect.isEnd())
				{
					this.qd_start_effect_flag = false;
					this.qd_start_effect.reset();
					this._returnAnimeStartFunc();
					return;
				}
			}
			this.qd_leader.main(null);
			this.qd_UnitInfo.main(null);
			this.qd_UnitOp.main(null);
			// A touch on start plays sound effect 4 and sets the flag, so the effect above runs
			// from the next frame.
			if (this.qd_start_touch.isTouchUp(input))
			{
				this.qd_start_effect_flag = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			}
		}

		public override void normalQuestBackGround()
		{
			// Hides the raid-boss ground by zeroing its alpha.
			this.qd_raidboss_gound.color.a = 0f;
		}
	}
}
