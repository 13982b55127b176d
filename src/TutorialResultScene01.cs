/// <summary>
/// Tutorial version of the battle result screen. The constructor builds a fixed winning result and
/// stores it as m_param. Until the base reaches effect mode 2, main hands every frame to
/// ResultScene2. From mode 2 on, the navigator text plays first, then the pointing finger animates
/// and only m_botton_3 responds. Pressing it replaces the scene stack with TutorialTopWindow04 and
/// switches the BGM. draw layers the navigator or the finger over the base drawing, in mode 2 only.
/// </summary>
class TutorialResultScene01 : ResultScene2
{
    private FingerAnimObject m_finger;
    private TutorialNaviObject m_navi;

    public TutorialResultScene01(MenuScene manager)
        : base(manager,null)
    {
        // The base constructor receives null for the param, so this one is assembled here and
        // assigned to m_param only after every field is filled.
        NextParam rParam = new NextParam();

        m_finger = new FingerAnimObject(650, 420, 315.0f);
        m_navi = new TutorialNaviObject(5,TutorialTextDataBase.createTutorialText(new int[] { 55, 56, 57 }), false, false);

        rParam.m_presentsList = TutorialMenuScene.getTutorialResultItem();
        rParam.m_win = 1;
        rParam.m_info = TutorialMenuScene.getTutorialStageInfo();

        // Slot 6 of force 0 is added first, ahead of slots 0, 1 and 2, so the list order here is
        // the order the result entries are stored.
        rParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][6].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][6].CharNumber, 1));
        rParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][0].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][0].CharNumber, 1));
        rParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][1].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][1].CharNumber, 1));
        rParam.m_force.Add(new ResultObject2.ResultObjectForce(GlobalDatas.m_userdata.m_force[0][2].UnitNumber, 1, GlobalDatas.m_userdata.m_force[0][2].CharNumber, 1));
        // A filler entry with "0" ids and zero values, making five entries in all.
        rParam.m_force.Add(new ResultObject2.ResultObjectForce("0", 0, "0", 0));

        m_param = rParam;
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[] {
			LocalSaveData.createGetTicketThread(m_manager,NetworkSetting.IS_DUMMY_CONNECT_TITLE),
			TutorialMenuScene.createNextTutorialThread(m_manager,13,NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        base.init();

        // Runs after base.init so both buttons exist and are then switched off, which leaves
        // m_botton_3 as the only way forward in main.
        m_botton_1.m_active = false;
        m_botton_2.m_active = false;
    }

    public override void main(IResInput input)
    {
        if (m_effect_mode == 2)
        {
            // While the navigator text is running it receives the input and the frame ends; the
            // finger and the button stay idle until it reports the end.
            if (m_navi.getEndCheck() == false)
            {
                m_navi.main(input);

                return;
            }

            m_finger.main();

            if (m_botton_3.isTouchUp(input))
            {
                MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] { new TutorialTopWindow04(MenuScene.m_instance, 0) });

                IResSceneManager.m_soundManager.playBGM(GameParameter.createBGMPath(2));

                return;
            }
        }
        else
        {
            base.main(input);
        }
    }

    public override void draw()
    {
        base.draw();

        if (m_effect_mode == 2)
        {
            if (m_navi.getEndCheck() == true)
            {
                m_finger.draw();
            }
            else
            {
                // Sends what has been buffered so far before the navigator draws over the result
                // screen.
                IRes2DManager.sendBuffer();
                m_navi.draw();
            }
        }
    }
}
