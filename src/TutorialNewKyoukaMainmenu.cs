/*
 * Tutorial version of the development top window. It reports tutorial step 16, shows a tutorial
 * strengthen list, and, once the static m_state is 1, lets only the popup's third button switch to
 * the development tab. _main forwards input to whichever of the four sub-objects exist. TagChange
 * drops all four, restyles the four tab buttons and creates only the tutorial development object.
 */
using IRes;
using UnityEngine;

public class TutorialNewKyoukaMainmenu : DevelopTopWindow
{
    /// <summary>
    /// Static, so it keeps its value across instances. This class never sets it to 1; it only reads
    /// 1 and writes 2.
    /// </summary>
    public static byte m_state = 0;

    public TutorialNewKyoukaMainmenu() : base(true)
    {
    }

    public override void _init()
    {
        MenuScene.m_instance.on_menu = false;
        this.popup = GGenePopObject.createObject(GGenePopObject.SLIDETYPE.RtoL, GGenePopObject.SLIDETYPE.LtoR, 1.5f, null, null, null, null, null);
        this.strengthen = NewTutorialStrengthenList.createObject(this, NewStrengthenList.TYPE.MS, GGenePopObject.SLIDETYPE.RtoL);
        base.SetCommomObject();
        DevelopTopWindow.Parameters = null;
    }

    public override NetworkThreadObject[] startConnect()
    {
        return new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty),
            TutorialMenuScene.createNextTutorialThread(MenuScene.m_instance, 16, NetworkSetting.IS_DUMMY_CONNECT_TITLE)
		};
    }

    public override void _main(IResInput input)
    {
        if (m_state == 1)
        {
            // Button index 2 is the only tab that reacts, and only in state 1; moving to state 2
            // stops it from reacting again.
            if (this.popup.buttons[2].button.isTouchUp(input))
            {
                m_state = 2;
                m_tag = TAGTYPE.DEVELOPMENT;
                TagChange();
            }
        }

        if (this.strengthen != null)
        {
            this.strengthen.main(input);
        }
        if (this.designobject != null)
        {
            this.designobject.main(input);
        }
        if (this.developmentobj != null)
        {
            this.developmentobj.main(input);
        }
        if (this.superlimitbreak != null)
        {
            this.superlimitbreak.main(input);
        }
    }

    public override void TagChange()
    {
        this.strengthen = null;
        this.designobject = null;
        this.developmentobj = null;
        this.superlimitbreak = null;
        short[] array = new short[]
        {
			24,
			13,
			15,
			26
        };
        for (int i = 0; i < 4; i++)
        {
            // The selected tab takes its base sequence and every other tab the next one; with
            // m_tag at index 2, button 2 shows 15 and button 0 shows 25.
            short num = (i == (int)this.m_tag) ? array[i] : (short)(array[i] + 1);
            this.popup.buttons[i].button.m_object.ChangeSeq(num);
            this.popup.buttons[i].button.onTouchIndex = num;
            this.popup.buttons[i].button.noTouchIndex = num;
            this.popup.buttons[i].button.m_object.Update();
        }
        // Any other tag leaves all four sub-objects null, so _main then updates none of them.
        if (this.m_tag == DevelopTopWindow.TAGTYPE.DEVELOPMENT)
        {
            this.developmentobj = NewTutorialDevelopmentObject.CreateObj();
        }
    }
}
