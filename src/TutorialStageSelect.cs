/*
 * Tutorial stage-select scene with one built-in stage, "01001", shown through a quest-select list
 * under a two-page guide overlay. The guide takes the touches while it runs; after that the list
 * gets them and a finger is drawn. When the list reports its end, the scene is replaced by the
 * stage-check scene for that stage. It reports tutorial step 10 when it starts and makes no
 * request on return.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes;
using IRes.Math;

class TutorialStageSelect : MenuScene.MenuSubScene
{
    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;
    private TutorialStageSelect.T_QuestSelect quest;

    /// <summary>
    /// Hold the single stage record and its save entry; index 0 of each is passed on to
    /// TutorialStageCheck, so both lists must keep that entry.
    /// </summary>
    private List<PrilaLio.GameConnectProt.stage_info_base_param> m_stageMasterList;
    private List<PrilaLio.GameConnectProt.stage_save_data> m_stageState;

    public TutorialStageSelect(MenuScene manager)
	{
        m_stageMasterList = new List<PrilaLio.GameConnectProt.stage_info_base_param>();
        PrilaLio.GameConnectProt.stage_info_base_param atmp = new PrilaLio.GameConnectProt.stage_info_base_param();
        atmp.id = "01001";
        atmp.name = "チュートリアルステージ";
        atmp.capital = 0;
        atmp.exp = 0;
        atmp.en = 1;
        atmp.free_stage_id1 = "0";
        atmp.free_stage_id2 = "0";
        atmp.location = 2;
        atmp.level = 1;
        m_stageMasterList.Add(atmp);

        m_stageState = new List<PrilaLio.GameConnectProt.stage_save_data>();
        PrilaLio.GameConnectProt.stage_save_data ctmp = new PrilaLio.GameConnectProt.stage_save_data();
        ctmp.stage_id = "01001"; 
        ctmp.stage_free_flag = 0; 
        m_stageState.Add(ctmp);

        this.m_finger = new FingerAnimObject(460f, 93f, -45f);
        // Two pages with left set; this constructor waits 60 frames before the guide shows.
        this.m_navi = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(
            TutorialTextTable.no26,
            TutorialTextTable.no27
            ),
            true
            );

		this.quest = TutorialStageSelect.T_QuestSelect.createObject(this.m_stageMasterList.ToArray(), this.m_stageState.ToArray(), string.Empty);
		this.quest.init();
		MenuScene.m_instance.on_menu = false;
	}

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty),
            TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance, 10, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}

	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}

	public override void main(IResInput input)
	{
        if (!m_navi.getEndCheck())
        {
            m_navi.main(input);

            // An empty input keeps the touches meant for the guide away from the list.
            input = new IResInput();
        }

        this.quest.main(input);
        if (this.quest.isEnd())
        {
            MenuScene.m_instance.clearAddScene(
                new TutorialStageCheck(m_stageMasterList[0], m_stageState[0], MenuScene.m_instance)
                );
        }

	    this.m_finger.main();
	}

	public override void draw()
	{
        IRes2DManager.drawSprite(GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png", 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
		this.quest.draw();

        // Unlike the stage-check scene, the finger draws with depth testing left on.
        if (m_navi.getEndCheck())
        {
            this.m_finger.draw();
        }
        else
        {
            IRes2DManager.sendBuffer();
            m_navi.draw();
        }
	}

	private class T_QuestSelect : QuestSelectObject
	{
		private bool skip;
		public T_QuestSelect()
		{ 
		}

		/// <summary>
		/// Fills the base fields directly and sets player_data for one quest, "01001", with a
		/// single player count of 0.
		/// </summary>
		public static TutorialStageSelect.T_QuestSelect createObject(PrilaLio.GameConnectProt.stage_info_base_param[] _param, PrilaLio.GameConnectProt.stage_save_data[] _save, string stage)
		{
			TutorialStageSelect.T_QuestSelect questSelectObject = new TutorialStageSelect.T_QuestSelect();
			questSelectObject.m_param = _param;
			questSelectObject.m_save = _save;
			questSelectObject.m_stage = stage;
            questSelectObject.player_data = new PrilaLio.GameConnectProt.get_quest_player_num_R();
            questSelectObject.player_data.player_num = new int[1];
            questSelectObject.player_data.num = 1;
            questSelectObject.player_data.quest = new string[1]{"01001"};
			return questSelectObject;
		}

		public override void main(IResInput input)
		{
			// input_ is what the list receives; each blocking step below replaces it with an empty
			// input rather than changing the caller's.
			IResInput input_ = input;
			if (this.waitAnime)
			{
				// While waitAnime is set, the four animations run and input is blocked until all
				// have ended. Then all four switch together to the mode opposite image_Anime's (1
				// becomes 0, anything else 1), with their end flags cleared, ready for the next
				// run.
				if (!this.logo_Anime.isEnd() || !this.list_Anime.isEnd() || !this.list_Anime2.isEnd() || !this.image_Anime.isEnd())
				{
					this.logo_Anime.update();
					this.list_Anime.update();
					this.list_Anime2.update();
					this.image_Anime.update();
					input_ = new IResInput();
				}
				else
				{
					this.waitAnime = false;
                    this.logo_Anime.mode = this.list_Anime.mode = this.list_Anime2.mode = this.image_Anime.mode = ((this.image_Anime.mode != 1) ? 1 : 0);
					this.logo_Anime.end = (this.list_Anime.end = (this.list_Anime2.end = (this.image_Anime.end = false)));
				}
			}
			// listAnimetion steps the highlight animation: each time list_AnimeHigh ends it flips
			// mode and the counter rises. At 2 the list is rebuilt for the new selection, and at 3
			// the counter goes back to 0.
			if (this.listAnimetion != 0)
			{
				if (this.list_AnimeHigh.isEnd())
				{
					this.list_AnimeHigh.mode = ((this.list_AnimeHigh.mode != 1) ? 1 : 0);
					this.list_AnimeHigh.end = false;
					this.listAnimetion++;
					if (this.listAnimetion == 2)
					{
						this.setupList(this.select_index);
					}
					else if (this.listAnimetion >= 3)
					{
						this.listAnimetion = 0;
					}
				}
				else
				{
					this.list_AnimeHigh.update();
				}
			}
			// The panels follow their animated nodes every frame.
			this.logo.pos.set(this.logo_Node.pos.x, this.logo_Node.pos.y, this.logo_Node.pos.z);
			this.list.pos.set(this.list_Node.pos.x, this.list_Node.pos.y, this.list_Node.pos.z);
			this.image.pos.set(this.image_Node.pos.x, this.image_Node.pos.y, this.image_Node.pos.z);
			// Once the list reports the next scene, the exit animation and end mode start and skip
			// is set, so this block never runs again.
			if (!this.skip)
			{
                if (this.image.isScroll() || this.listAnimetion != 0 || this.list.isWaitInput() || this.list.isNextScene())
                {
                    input_ = new IResInput();
                }
				if (this.list.isNextScene())
				{
					this.waitAnime = true;
					if (this.list.isNextScene())
					{
						this.setEndMode();
						this.skip = true;
					}
				}
				// A new selection in the logo panel updates the image and starts the list
				// highlight sequence at 1.
				if (this.select_index != this.logo.getSellectIndex())
				{
					this.image.setIndex(this.logo.getSellectIndex());
					this.select_index = this.logo.getSellectIndex();
					this.listAnimetion = 1;
				}
			}
			// Only the list gets input; the logo and image panels always get an empty one.
			this.logo.main(new IResInput());
			this.list.main(input_);
			this.image.main(new IResInput());
		}
	}
}
