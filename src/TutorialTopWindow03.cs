/*
 * Tutorial home-screen scene: a main menu and a main window, both subclassed so the only touch
 * they accept is the window's quest button, appear under a four-page guide. After the guide ends a
 * finger is drawn. Touching the quest button plays the window's touch effect and then its end
 * mode, and once the window reports its end the scene is replaced by the tutorial stage select. It
 * reports tutorial step 9 when it starts.
 */
using UnityEngine;
using IRes;
using IRes.Math;

class TutorialTopWindow03 : MenuScene.MenuSubScene
{

    private GMenu_T menu;
    private GMenu_MainWindow_T window;

    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;

	/// <summary>
	/// Builds nothing here; the menu, window, finger and guide are created in init, so main and
	/// draw need init to have run first.
	/// </summary>
	public TutorialTopWindow03(MenuScene manager, int unit_id)
	{
		MenuScene.m_instance.on_menu = false;
	}

    public override void init()
    {
        menu = new GMenu_T();
        menu.init();

        window = new GMenu_MainWindow_T();
        window.init();

        // One update with empty input before the first frame, so the window's text fields are
        // filled from the user data.
        menu.main(new IResInput());
        window.main(new IResInput());

        MenuScene.m_instance.on_menu = false;

        this.m_finger = new FingerAnimObject(650f, 360f, -45f);
        // Default constructor: right side, with a 60-frame wait before the guide shows.
        this.m_navi = new TutorialNaviObject(
            TutorialTextDataBase.createTutorialText(
            TutorialTextTable.no22,
            TutorialTextTable.no23,
            TutorialTextTable.no24,
            TutorialTextTable.no25
            )
            );
    }

    public override void main(IResInput input)
    {
        if (!m_navi.getEndCheck())
        {
            m_navi.main(input);
        }

        // Checked again after the guide's update, so input reaches the menu in the same frame the
        // guide reports its end.
        if (!m_navi.getEndCheck())
        {
            input = new IResInput();
        }

        this.menu.main(input);
        this.window.main(input);
        this.m_finger.main();

        if (window.isEnd())
        {
            MenuScene.m_instance.clearAddScene(new TutorialStageSelect(MenuScene.m_instance));
        }
    }

    public override bool isDrawGuide()//インフォメーションは出したくないので
    {
        return false;
    }

    public override void draw()
    {
        IRes2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0f, 0f, 360f, 240f, 0f, Matrix44.createScale(2f, 2f, 1f) * Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);

        this.window.draw();
        this.menu.draw();

        if (m_navi.getEndCheck())
        {
            // The finger is hidden once the window has started its end mode.
            if(!window.isEndMode())
                this.m_finger.draw();
        }
        else
        {
            IRes2DManager.sendBuffer();
            m_navi.draw();
        }
    }

	public override NetworkThreadObject[] startConnect()
	{
		return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty),
            TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance, 9, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
	}
	
	public override NetworkThreadObject[] returnConnect()
	{
		return null;
	}

    private class GMenu_T : G_Menu
    {
        public GMenu_T()
        { 
        }

		/// <summary>
		/// Always passes an empty input, so the menu never reacts to touches.
		/// </summary>
		public override void main(IResInput input)
		{
			base.main(new IResInput());
		}
    }

    private class GMenu_MainWindow_T : GMenu_MainWindow
    {
        public GMenu_MainWindow_T() : base(false)
        {
        }

        /// <summary>
        /// Refreshes every counter text from the user data each frame; the EN text is the current
        /// points, truncated by the int cast, then "/" and the maximum.
        /// </summary>
        public override void main(IResInput input)
        {
			bool flag = true;
			this.mw_lvtext.text = GlobalDatas.m_userdata.m_colonyLevel.ToString();
			this.mw_gp.text = GlobalDatas.m_userdata.m_money.ToString();
			this.mw_capital.text = GlobalDatas.m_userdata.m_capital.ToString();
			this.mw_gcoloNum.text = GlobalDatas.m_userdata.m_coliseum.ToString();
            this.mw_FreeTiket.text = GlobalDatas.m_userdata.m_free_ticket.ToString();
            this.mw_GoldTiket.text = GlobalDatas.m_userdata.m_gold_ticket.ToString();
            this.mw_PraTiket.text = GlobalDatas.m_userdata.m_platinum_ticket.ToString();
            this.mw_questENText.text = ((int)GlobalDatas.m_userdata.LoaclPoint).ToString() + "/" + GlobalDatas.m_userdata.m_maxEN.ToString();
			this.mw_questENText_BG.text = this.mw_questENText.text;
			// While inoutWait is set, the three entry animations run and the quest button cannot
			// be touched until all have ended.
			if (this.inoutWait)
			{
				this.mw_gpAnime.update();
				this.mw_baseAnime.update();
				this.mw_lowerAnime.update();
				if (this.mw_gpAnime.isEnd() && this.mw_baseAnime.isEnd() && this.mw_lowerAnime.isEnd())
				{
					this.inoutWait = false;
				}
			}
			if (this.mw_MenuOpenFlag)
			{
				this.mw_MenuOpen.main(null);
			}
			if (this.mw_MenuCloseFlag)
			{
				this.mw_MenuClose.main(null);
			}
			this.mainWindow_Tiket.main(null);
			this.mw_Gasha.main(null);
			this.mw_Gcolo.main(null);
			this.mw_Force.main(null);
			this.mw_Develop.main(null);
			this.mw_CommentBer.main(null);
			this.mw_Quest.main(null);
			this.mw_BaseLv01.main(null);
			this.mw_GP_CAP.main(null);
			this.mainWindow_Gauge.main(null);
			this.mainWindow_BaseLv02.main(null);
			this.mw_EN.main(null);
			// The gauge width is the backup copy's points divided by its maximum, so equal values
			// give a full scale of 1.
			this.mw_EN.scale.x = GlobalDatas.m_backupdata.LoaclPoint / GlobalDatas.m_backupdata.m_maxEN;
			this.mw_CommentBase.main(null);
			this.mw_SpeedInfo.main(null);
			// When the quest touch effect finishes, it is reset, waitAnime is cleared and
			// setEndMode is called, which starts the window's end.
			if (this.mw_questTouchFlag)
			{
				this.mw_questTouchEffect.main(null);
				if (this.mw_questTouchEffect.isEnd())
				{
					this.mw_questTouchFlag = false;
					this.mw_questTouchEffect.reset();
					this.waitAnime = false;
					this.setEndMode();
				}
			}
			// The quest button is the only input this window reads, and only while no animation is
			// pending; a touch starts the effect above and plays sound effect 4.
			if (!this.waitAnime && !this.inoutWait && flag && this.mw_questTouch.isTouchUp(input))
			{
				this.mw_questTouchFlag = true;
				this.waitAnime = true;
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
			}
        }
    }
}
