/*
 * Runs a scripted strengthen-screen tutorial on top of StrengthenListMS by stepping the m_tutorial
 * stage number, enabling one menu button at a time, and switching between narration panels and a
 * pointing finger animation. The constructor grants a material unit and capital, and init sets the
 * card IDs and opens stage 3. Each main call checks the stage and may queue new narration, then
 * runs either that narration or the finger and the base menu. draw layers the narration and the
 * finger over the base menu.
 */
using UnityEngine;

public class TutorialStrengthenListMS : StrengthenListMS {

	private TutorialNaviObject m_navi;

	private FingerAnimObject m_finger;

	/// <summary>
	/// Sub-step counter for stage 3, moving from 0 to 3 in main.
	/// </summary>
	private int part_3_flag;

	private TutorialStrengthenListMS.ControlFlow m_controlFlow = TutorialStrengthenListMS.ControlFlow.Part_2;

	public TutorialStrengthenListMS( MenuScene manager ) : base(manager) {
		// Unit 30000301 granted here has the same ID that init stores as the material card, so the
		// tutorial's material unit exists before the list is built.
		GlobalDatas.m_userdata.m_units.Add (UnitData.createObject (30000301, 1, 0, "1", 0, 0, (byte)0));
		GlobalDatas.m_userdata.m_capital = 20000;
	}

	public static int[] Search_id = new int[3];
	public static int m_base_card_id = 0;
	public static int m_matetial_card_id = 0;

	public override bool isDrawGuide() {
		return false;
	}

	public override NetworkThreadObject[] startConnect() {
		// Returns two network threads: a ticket fetch and a tutorial-advance request with step 17,
		// both using the title dummy-connect flag.
		return new NetworkThreadObject[] { 
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_TITLE, null, false, string.Empty), 
			TutorialMenuScene.createNextTutorialThread(m_manager, 17, NetworkSetting.IS_DUMMY_CONNECT_TITLE) };
	}

	public override void init() {
		Search_id = new int[] { 30000125, 30009319, 30017006 };
	    // The base card is the saved unit behind the first slot of the first force, so
	    // m_force[0][0] must hold a unit here.
	    m_base_card_id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(GlobalDatas.m_userdata.m_force[0][0].UnitNumber).id;
		m_matetial_card_id = 30000301;
		base.init ();
		m_tutorial = ( byte )m_controlFlow;
		m_basecardbutton.m_active = true;
		m_materialcardbutton.m_active = false;
		m_runbutton.m_active = false;
		m_choicebutton.m_active = false;
		m_limitbreakbutton.m_active = false;
		m_returnbutton.m_active = false;
		// Narration is created only if none is pending, so a repeated init keeps any open panel.
		if(m_navi == null) {
			m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{67}),false, false);
			m_finger = null;
		}
		m_tutorial = 3;
		dni = 1;
	}

	public override void main( IResInput input ) {
		if( m_tutorial == 3 ) {
			// The else-if chain moves at most one sub-step per frame. First the finger is dropped
			// once m_main_finger_on is false, then a new finger appears once the force list mode
			// is at least 1, and finally it is dropped when the detail object exists.
			if( part_3_flag == 0 && m_finger != null && !m_main_finger_on ) {
				m_finger = null;
				part_3_flag = 1;
			} else if( part_3_flag == 1 && m_finger == null && m_forceList != null && m_forceList.m_mode >= 1 ) {
				m_finger = new FingerAnimObject(70,130,135);
				part_3_flag = 2;
			} else if( part_3_flag == 2 && m_forceList != null && m_forceList.m_mslistobj.m_detaileObj3 != null ) {
				m_finger = null;
				part_3_flag = 3;
			}
		}
		// Stages 4, 6 and 9 each enable only the button for the next action, queue narration and
		// add one to the stage, so each setup block runs once.
		if( m_tutorial == 4 ) {
			m_basecardbutton.m_active = false;
			m_materialcardbutton.m_active = false;
			m_runbutton.m_active = false;
			m_choicebutton.m_active = true;
			m_limitbreakbutton.m_active = false;
			m_returnbutton.m_active = false;
			if(m_navi == null) {
				m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{68}),false, false);
				m_finger = null;
			}
			m_tutorial = 5;
		}
		if( m_tutorial == 6 ) {
			m_basecardbutton.m_active = false;
			m_materialcardbutton.m_active = false;
			m_runbutton.m_active = true;
			m_choicebutton.m_active = false;
			m_limitbreakbutton.m_active = false;
			m_returnbutton.m_active = false;
			if(m_navi == null) {
				m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{69,70}),false, false);
				m_finger = null;
			}
			m_tutorial = 7;
		}
		if( m_tutorial == 9 ) {
			if(m_navi == null) {
				m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]{71,72,73,74}),false, false);
				m_finger = null;
			}
			m_tutorial = 10;
		}

		// While narration is open it takes all input and base.main is skipped. When it ends, a
		// finger is placed for the current stage; for example, stage 5 gets
		// FingerAnimObject(670,320,315).
		if( m_navi != null ) {
			m_navi.main(input);
			if( m_navi.getEndCheck() ) {
				m_navi = null;
				if( m_tutorial == 1 ) {
					m_finger = new FingerAnimObject(400,200,135);
				}
				if( m_tutorial == 3 ) {
					m_finger = new FingerAnimObject(80,222,135);
				}
				if( m_tutorial == 5 ) {
					m_finger = new FingerAnimObject(670,320,315);
				}
				if( m_tutorial == 7 ) {
					m_finger = new FingerAnimObject(362,415,135);
				}
				if( m_tutorial == 10 ) {
					m_finger = new FingerAnimObject(530,390,315);
				}
			}
		} else {
			if( m_finger != null ) {
				m_finger.main();
			}
			base.main( input );
		}
	}

	public override void draw() {
		base.draw();
		IRes2DManager.sendBuffer();
		if( m_navi != null ) {
			m_navi.draw();
		}
		// The finger is hidden on stages 2, 4, 6 and 8 and while m_caution is set. Depth testing
		// is switched off only around its draw.
		if( m_finger != null && m_caution == null ) {
			if( m_tutorial == 2 ) {
			} else if( m_tutorial == 4 ) {
			} else if( m_tutorial == 6 ) {
			} else if( m_tutorial == 8 ) {
			} else {
				IRes2DManager.setDepthEnable( false );
				m_finger.draw();
				IRes2DManager.setDepthEnable( true );
			}
		}
	}

	private enum ControlFlow {
		Part_0,
		Part_1,
		Part_2,
		Part_3,
		Part_4,
		Part_5,
		Part_6,
		Part_7,
		Part_8,
		Part_9,
		Part_10,
		Part_End
	}
}
