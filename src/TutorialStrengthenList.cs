/// <summary>
/// Shows a tutorial version of the strengthen list. When tutorial is 3, a navigation object with
/// one empty white line plays first, and main sends input only to it. Once it reports the end, it
/// is dropped and a finger animation is created at a position chosen by the tutorial value. After
/// that the list takes input normally and the finger keeps animating.
/// </summary>
public class TutorialStrengthenList : StrengthenList
{
    TutorialNaviObject m_naviObj;
    FingerAnimObject m_finger;
    public TutorialStrengthenList(MenuScene manager, bool selectable, byte cardType, TAG tag , System.Collections.Generic.List<string> selectCardList,byte tutorial = 0) 
        : base(manager, selectable, cardType, tag, selectCardList,tutorial)
    {
        // Only tutorial 3 gets a navigation object; otherwise both stay null and main goes
        // straight to the base list.
        if (tutorial == 3)
        {
            m_naviObj = new TutorialNaviObject(0, new System.Collections.Generic.List<System.Collections.Generic.List<IResFontSystem.IResStringData>>()
            {
                new System.Collections.Generic.List<IResFontSystem.IResStringData>()
                {
                     IResFontSystem.IResStringData.createObject(string.Empty,1f,UnityEngine.Color.white)
                }
            }, false, false);
        }
    }

    public override bool isDrawGuide()
    {
        return false;
    }

    public override void init()
    {
        base.init();
        // These settings come after base.init so they override what the base sets.
        dni = 1;
        m_sortbutton1.m_active = false;
        m_sortbutton2.m_active = false;
    }

    public override void main(IResInput input)
    {
        if (m_naviObj != null)
        {
            m_naviObj.main(input);

            if (m_naviObj.getEndCheck())
            {
                m_naviObj = null;

                if (m_tutorial == 1)
                {
                    m_finger = new FingerAnimObject(670f, 420f, 315f);
                }
                else if (m_tutorial == 3)
                {
                    m_finger = new FingerAnimObject(90, 200, 135);
                }
            }

            // Returning here keeps input from the list while navigation shows, and the finger
            // starts animating the next frame.
            return;
        }

        if (m_finger != null)
        {
            m_finger.main();
        }

        base.main(input);

    }

    public override void draw()
    {
        base.draw();
        if (m_finger != null) 
        {
            m_finger.draw();
        }
        // Drawn last so the navigation appears above the list and the finger.
        if (m_naviObj != null)
        {
            m_naviObj.draw();
        }
    }
}
