/*
 * Builds the tutorial version of the coliseum opponent list, filled with three fixed opponents
 * instead of data from a connection. _init builds each opponent's user info and force info, then
 * lays the rows out 120 units apart. _main shows guide text 125, then places a finger hint and a
 * full-width touch area. Tapping that area opens ColiseumConformTutorial for the first opponent.
 * _draw draws chosen parts of the base screen itself, fixing which number sprites and positions
 * they show. startConnect returns null, because the list never comes from a connection.
 */
using System;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;

public class ColiseumOpponentTutorial : ColiseumOpponent
{
	public ColiseumOpponentTutorial() : base(MenuScene.m_instance)
	{
	}

	public override void _init()
	{
		base._init();
		// The base screen's list is cleared right after base._init(), so only the three opponents
		// built here are shown.
		MenuScene.m_instance.on_menu = false;
		this.m_list.Clear();
		// Each pass i builds one opponent and adds it at y = i * 120, so the rows sit at 0, 120
		// and 240.
		for (int i = 0; i < 3; i++)
		{
			PrilaLio.GameConnectProt.matchup_user_info matchup_user_info = new PrilaLio.GameConnectProt.matchup_user_info();
			if (i != 0)
			{
				if (i != 1)
				{
					if (i == 2)
					{
						matchup_user_info = new PrilaLio.GameConnectProt.matchup_user_info();
						matchup_user_info.name = "対戦ユーザー３";
						matchup_user_info.user_id = 2;
						matchup_user_info.leader_id = 30009303;
						matchup_user_info.unit_num = 4;
						matchup_user_info.level = 5;
						// Adding a row before its force info is set is safe, because the row is
						// reached again through m_list[i] and the list is filled in index order.
						this.m_list.Add(ColiseumOpponent.OpponetObject.CreateObj(this.m_manager, new UnityEngine.Vector3(0f, (float)(i * 120), 0f), matchup_user_info));
						PrilaLio.GameConnectProt.matchup_force_info matchup_force_info = new PrilaLio.GameConnectProt.matchup_force_info();
						// Every force has 7 unit slots and 16 character slots. Slot 6 holds the
						// ship id 20002101, and slots left unset keep the values the make_ methods
						// create.
						matchup_force_info.make_unit_id_array(7);
						matchup_force_info.make_unit_level_array(7);
						matchup_force_info.make_unit_option_part_id_array(7);
						matchup_force_info.make_character_id_array(16);
						matchup_force_info.make_character_exp_array(16);
						matchup_force_info.unit_id_array[0] = 30009303L;
						matchup_force_info.unit_id_array[1] = 30010302L;
						matchup_force_info.unit_id_array[2] = 30010302L;
						matchup_force_info.unit_id_array[2] = 30010304L;
						matchup_force_info.unit_id_array[6] = 20002101L;
						matchup_force_info.unit_level_array[0] = 1;
						matchup_force_info.unit_level_array[1] = 2;
						matchup_force_info.unit_level_array[2] = 2;
						matchup_force_info.unit_level_array[3] = 1;
						matchup_force_info.unit_level_array[6] = 1;
						matchup_force_info.ship_id = 20002101;
						matchup_force_info.ship_level = 1;
						// SetLeaderInfo loads the force into the row's user info, and Set_userinf
						// is then called on the same row.
						this.m_list[i].m_userinfo.SetLeaderInfo(matchup_force_info);
						this.m_list[i].Set_userinf();
					}
				}
				else
				{
					matchup_user_info = new PrilaLio.GameConnectProt.matchup_user_info();
					matchup_user_info.name = "対戦ユーザー２";
					matchup_user_info.user_id = 1;
					matchup_user_info.leader_id = 30009303;
					matchup_user_info.unit_num = 4;
					// The second opponent has level 3, while its four units are all level 1.
					matchup_user_info.level = 3;
					this.m_list.Add(ColiseumOpponent.OpponetObject.CreateObj(this.m_manager, new UnityEngine.Vector3(0f, (float)(i * 120), 0f), matchup_user_info));
					PrilaLio.GameConnectProt.matchup_force_info matchup_force_info2 = new PrilaLio.GameConnectProt.matchup_force_info();
					matchup_force_info2.make_unit_id_array(7);
					matchup_force_info2.make_unit_level_array(7);
					matchup_force_info2.make_unit_option_part_id_array(7);
					matchup_force_info2.make_character_id_array(16);
					matchup_force_info2.make_character_exp_array(16);
					matchup_force_info2.unit_id_array[0] = 30009303L;
					matchup_force_info2.unit_id_array[1] = 30010302L;
					matchup_force_info2.unit_id_array[2] = 30010302L;
					matchup_force_info2.unit_id_array[2] = 30010304L;
					matchup_force_info2.unit_id_array[6] = 20002101L;
					matchup_force_info2.unit_level_array[0] = 1;
					matchup_force_info2.unit_level_array[1] = 1;
					matchup_force_info2.unit_level_array[2] = 1;
					matchup_force_info2.unit_level_array[3] = 1;
					matchup_force_info2.unit_level_array[6] = 1;
					matchup_force_info2.ship_id = 20002101;
					matchup_force_info2.ship_level = 1;
					this.m_list[i].m_userinfo.SetLeaderInfo(matchup_force_info2);
					this.m_list[i].Set_userinf();
				}
			}
			else
			{
				matchup_user_info = new PrilaLio.GameConnectProt.matchup_user_info();
				// The first opponent is the weakest: level 1 with three units, and it is the one
				// later shown in the force viewer and the confirmation screen.
				matchup_user_info.name = "対戦ユーザー";
				matchup_user_info.user_id = 0;
				matchup_user_info.leader_id = 30004202;
				matchup_user_info.level = 1;
				// Its force fills slots 0 to 2 and the ship slot 6, with every level at 1.
				matchup_user_info.unit_num = 3;
				this.m_list.Add(ColiseumOpponent.OpponetObject.CreateObj(this.m_manager, new UnityEngine.Vector3(0f, (float)(i * 120), 0f), matchup_user_info));
				PrilaLio.GameConnectProt.matchup_force_info matchup_force_info3 = new PrilaLio.GameConnectProt.matchup_force_info();
				matchup_force_info3.make_unit_id_array(7);
				matchup_force_info3.make_unit_level_array(7);
				matchup_force_info3.make_unit_option_part_id_array(7);
				matchup_force_info3.make_character_id_array(16);
				matchup_force_info3.make_character_exp_array(16);
				matchup_force_info3.unit_id_array[0] = 30004202L;
				matchup_force_info3.unit_id_array[1] = 30010302L;
				matchup_force_info3.unit_id_array[2] = 30010302L;
				matchup_force_info3.unit_id_array[6] = 20002101L;
				matchup_force_info3.unit_level_array[0] = 1;
				matchup_force_info3.unit_level_array[1] = 1;
				matchup_force_info3.unit_level_array[2] = 1;
				matchup_force_info3.unit_level_array[6] = 1;
				matchup_force_info3.ship_id = 20002101;
				matchup_force_info3.ship_level = 1;
				// Here i is 0, so m_list[0] is the row that was just added.
				this.m_list[0].m_userinfo.SetLeaderInfo(matchup_force_info3);
				this.m_list[0].Set_userinf();
			}
		}
		this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
		{
			125
		}), null, false, true);
		this.m_navi.m_noAlpha = true;
		this.m_navi.setMainPostion(new Vector2(0f, -250f));
		// With three rows the search button sits at y = 3 * 120 - 10 = 350.
		this.m_reserch_button.Pos = new UnityEngine.Vector3(280f, (float)(this.m_list.Count * 120 - 10), 0f);
		// The frame height is the larger of the row height plus 70 and 350: for three rows, 3 *
		// 120 + 70 = 430.
		this.m_frame.HeightMax = ((this.m_list.Count * 120 + 70 >= 350) ? (this.m_list.Count * 120 + 70) : 350);
		this.m_connect = false;
		// These three labels assume exactly three rows, which the loop above always adds.
		this.m_list[0].gc_userinfo_userid_t.text = "00000000";
		this.m_list[1].gc_userinfo_userid_t.text = "00000001";
		this.m_list[2].gc_userinfo_userid_t.text = "00000002";
	}

	/// <summary>
	/// base._main is never called, so the base list logic and its input handling do not run during
	/// the tutorial.
	/// </summary>
	public override void _main(IResInput input)
	{
		// Nothing happens until the screen's in/out animation has finished.
		if (!this._isInOutAnimetionEnd())
		{
			return;
		}
		switch (this.m_mode)
		{
		case 0:
			if (!this.m_navi.getEndCheck())
			{
				// The guide takes the real input and keeps the screen in mode 0 until all of its
				// text has been read.
				this.m_navi.main(input);
				return;
			}
			this.m_finger = new FingerAnimObject(210f, 155f, 40f);
			// The new button is a transparent 720x110 touch strip at y 110, and it replaces the
			// small button from the field initializer.
			this.gc_button = new IRes_Button(new IRes.Math.Vector3(0f, 110f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(720f, 110f), new Vector2(0f, 0f), 4, string.Empty, 0, 0, false, Color.white, string.Empty);
			this.m_mode = 4;
			break;
		case 1:
			this.m_finger.main();
			if (this.gc_button.isTouchUp(input))
			{
				this.m_mode = 2;
				return;
			}
			break;
		case 2:
			this.gc_effect.main(null);
			if (this.gc_effect.isEnd())
			{
				this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText(new int[]
				{
					177
				}), null, false, true);
				this.m_navi.m_noAlpha = true;
				this.m_navi.setMainPostion(new Vector2(0f, -250f));
				this.m_finger = null;
				this.m_mode = 3;
				ForceViewerTutorial o = ForceViewerTutorial.createObject(this.m_list[0].m_userinfo.unit_appli_item_ids, this.m_list[0].m_userinfo.unit_levels, this.m_list[0].m_userinfo.character_appli_item_ids, this.m_list[0].m_userinfo.character_levels, this.m_list[0].m_userinfo.ship_appli_item_id, this.m_list[0].m_userinfo.ship_level, this.m_list[0].m_userinfo.ship_option_part_appli_item_id, this.m_list[0].m_userinfo.ship_character_appli_item_id, this.m_list[0].m_userinfo.ship_character_level, this.m_list[0].m_userinfo.option_part_appli_item_ids, ForceViewer.FROMTYPE.FROMCOLISEUM, this.m_list[0].m_userinfo.m_name, this.m_list[0].m_userinfo.m_id.ToString(), "地上");
				MenuScene.m_instance.addGGeneObject(o);
			}
			break;
		case 3:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
				return;
			}
			this.m_finger = new FingerAnimObject(210f, 155f, 40f);
			this.gc_button = new IRes_Button(new IRes.Math.Vector3(0f, 110f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(720f, 110f), new Vector2(0f, 0f), 4, string.Empty, 0, 0, false, Color.white, string.Empty);
			this.m_mode = 4;
			break;
		case 4:
			// Mode 4 keeps animating the finger, and each tap released on the strip adds a
			// confirmation screen for the first opponent.
			this.m_finger.main();
			if (this.gc_button.isTouchUp(input))
			{
				MenuScene.m_instance.addGGeneObject(new ColiseumConformTutorial(this.m_list[0].m_userinfo));
				return;
			}
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Instead of calling base._draw, this draws chosen parts in a fixed order, ending with the
	/// list frame and then the tutorial overlays.
	/// </summary>
	public override void _draw()
	{
		this.gc_o_backgroud.draw();
		this.gc_o_title.draw();
		this.gc_o_chanligtitle.draw();
		this.gc_o_subtitle.draw();
		// gc_o_num1 is switched to sequence 16 and updated only when it shows another sequence, so
		// it does not restart every frame.
		if (this.gc_o_num1.anim.GetSeqIndex() != 16)
		{
			this.gc_o_num1.anim.ChangeSeq(16);
			this.gc_o_num1.anim.Update();
		}
		if (this.gc_o_num2.anim.GetSeqIndex() != 17)
		{
			this.gc_o_num2.anim.ChangeSeq(17);
			this.gc_o_num2.anim.Update();
		}
		// gc_o_num2 gets its sequence and its position only when they differ; the position check
		// looks at x alone.
		if (this.gc_o_num2.pos.x != 602f)
		{
			this.gc_o_num2.pos = new IRes.Math.Vector3(602f, 67f, 0f);
		}
		this.gc_o_num2.draw();
		this.m_frame.draw();
		// The buffer is flushed first, so the guide draws above everything drawn before it.
		if (!this.m_navi.getEndCheck())
		{
			IRes2DManager.sendBuffer();
			this.m_navi.draw();
		}
		if (this.m_mode == 2)
		{
			this.gc_effect.draw();
		}
		// Like the guide logic, the finger waits for the in/out animation to finish before it is
		// drawn.
		if (this.m_finger != null && this._isInOutAnimetionEnd())
		{
			this.m_finger.draw();
		}
	}

	/// <summary>
	/// Returning null means no network thread objects are made, because the opponents come from
	/// _init.
	/// </summary>
	public override NetworkThreadObject[] startConnect()
	{
		return null;
	}

	private TutorialNaviObject m_navi;

	private FingerAnimObject m_finger;

	private int m_mode;

	/// <summary>
	/// The field initializers give a small button at the same place as the effect; case 0 replaces
	/// it with the wide strip.
	/// </summary>
	public IRes_AnimeObject gc_effect = new IRes_AnimeObject(new IRes.Math.Vector3(610f, 155f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/gcolo2.bytes", Color.white, 13, GameParameter.button_effect_speed, true);

	public IRes_Button gc_button = new IRes_Button(new IRes.Math.Vector3(610f, 155f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new Vector2(100f, 38f), new Vector2(0f, 0f), 4, string.Empty, 0, 0, false, Color.white, string.Empty);
}
