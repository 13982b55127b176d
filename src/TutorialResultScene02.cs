/// <summary>
/// Tutorial version of the compensation result screen, fed a fixed winning param built from the
/// tutorial items and stage info. main replaces the base flow. A running m_resultAnimObj takes each
/// frame until it ends. Before the effects finish, the next button jumps straight to the finished
/// state, and the skip button moves the effect index to 1 and releases the lock. Index 0 waits for
/// m_result_anim; index 1 runs the scroll, special and item steps in order. After the effects end,
/// the navigator text plays, and then the next button opens TutorialTopWindow04.
/// </summary>
class TutorialResultScene02 : CompensationScene
{
    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;

    public TutorialResultScene02(MenuScene manager)
        : base(manager,null)
    {
        ResultScene2.NextParam rParam = new ResultScene2.NextParam();

        m_finger = new FingerAnimObject(670, 420, 315.0f);
        m_navi = new TutorialNaviObject(5,TutorialTextDataBase.createTutorialText(new int[] { 58, 59 }), false, false);

        rParam.m_presentsList = TutorialMenuScene.getTutorialResultItem();
        rParam.m_win = 1;
        rParam.m_info = TutorialMenuScene.getTutorialStageInfo();

        m_param = rParam;
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(m_manager,14,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void main(IResInput input)
    {
        // While the result animation object exists it consumes every frame, and nothing else
        // updates, not even m_frame; it is dropped once it reports the end.
        if (m_resultAnimObj != null)
        {
            m_resultAnimObj.main(input);
            if (m_resultAnimObj.isEnd())
            {
                m_resultAnimObj = null;
            }

            return;
        }

        if (m_effect_end == false)
        {
            if (m_nextButton.isTouchUp(input))
            {
                // Ends every effect at once and gives the button sequence 2 of halo2 with touch
                // indices 2 and 3. The natural finish at index 1 repeats this setup, so both paths
                // leave the button in the same state.
                effect_all_end();

                m_effect_end = true;

                SpriteAnimeObject pAnime = new SpriteAnimeObject();

                pAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
                pAnime.ChangeSeq(2);
                m_nextButton.setSpriteAnime(pAnime, 0, 0, false);
                m_nextButton.noTouchIndex = 2;
                m_nextButton.onTouchIndex = 3;

                return;
            }
            else if (m_skip_push.isTouchUp(input))
            {
                // The index is clamped at 1: from 0 it becomes 1, and from 1 it stays 1 with the
                // lock cleared, so the step animations run on the next frame.
                m_effect_index++;
                if (m_effect_index >= 1)
                {
                    m_effect_index = 1;

                    if (m_effect_lock == true)
                    {
                        m_effect_lock = false;
                    }
                }

                return;
            }
        }

        if (m_effect_end == false)
        {
            if (m_effect_index == 0)
            {
                if (m_result_anim.isEnd() == true)
                {
                    if (m_param.m_win == 1)
                    {
                        m_result_anim.m_speed = 1;

                        // Chooses sequence 52 when m_gbreak is set, otherwise 44; a result that
                        // isn't a win keeps its sequence and still advances to index 1.
                        m_result_anim.ChangeSeq(m_param.m_gbreak == true ? (short)52 : (short)44);
                    }

                    m_effect_index = 1;
                }

                return;
            }
            else if (m_effect_index == 1)
            {
                if (m_effect_lock == true)
                {
                    return;
                }
                // Each test returns until its step is done. frame_scroll_move signals "keep
                // waiting" with true, while specialCord_move and itemCord_move signal it with
                // false, which is why the tests differ.
                if (frame_scroll_move() == true)
                {
                    return;
                }
                if (specialCord_move() == false)
                {
                    return;
                }
                if (itemCord_move() == false)
                {
                    return;
                }

                m_effect_index = 2;

                m_effect_end = true;

                effect_all_end();

                SpriteAnimeObject pAnime = new SpriteAnimeObject();

                pAnime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
                pAnime.ChangeSeq(2);
                m_nextButton.setSpriteAnime(pAnime, 0, 0, false);
                m_nextButton.noTouchIndex = 2;
                m_nextButton.onTouchIndex = 3;
            }
        }
        else
        {
            // Once the effects have ended, the navigator text must finish before the finger moves
            // or the next button responds.
            if (m_navi.getEndCheck() == false)
            {
                m_navi.main(input);

                return;
            }

            m_finger.main();

            if (m_nextButton.isTouchUp(input))
            {
                m_manager.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialTopWindow04(m_manager, 0) });

                IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));

                return;
            }
        }

        // Reached only on the frame index 1 completes, and after the effects end on frames where
        // the navigator is done and next isn't pressed; every other path returns first.
        m_frame.main(input);
    }

    public override void draw()
    {
        base.draw();

        // The navigator or the finger is drawn in every state, not only after the effects end as
        // in TutorialResultScene01.
        if (m_navi.getEndCheck() == true)
        {
            m_finger.draw();
        }
        else
        {
            IRes2DManager.sendBuffer();
            m_navi.draw();
        }
    }
}
