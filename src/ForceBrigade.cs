/*
 * Runs a menu sub-scene for editing the user's forces. It also carries the helpers that show
 * forces, check them and save them. On its first frame it adds a ForceEidt object to the menu
 * scene, and it pops itself once the scene no longer reports an object for its hash code, drawing
 * the home-base backdrop meanwhile. ForceDrawObject turns one force into a panel: six unit slots
 * plus a ship in slot 6, each wrapped in a ForceUnitObject or ForceShipObject, with cost, attack
 * and defense summed once when the panel is built. ErrorChecker and the save and load threads all
 * read or rewrite GlobalDatas.m_userdata.m_force. In that list each force has sixteen slots: 0-5
 * units, 6 the ship and 7-15 extra characters. endSave compares the live forces with befoerForce
 * and queues ticket, save, optional reload and end threads on the manager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using IRes;
using IRes.Math;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

class ForceBrigade : MenuScene.MenuSubScene
{
	protected MenuScene m_manager;
	protected IResWindowFrame m_frame = new IResWindowFrame();
	protected IResInput m_input;

	protected IResTouchButton m_return = new IResTouchButton();
	protected IResTouchButton m_auto = new IResTouchButton();
	protected SpriteAnimeObject m_ber = new SpriteAnimeObject();
	protected SpriteAnimeObject m_berText = new SpriteAnimeObject();
	protected IResTouchButton m_exchenge = new IResTouchButton();
	protected IResTouchButton[] m_buttons = new IResTouchButton[6];
	protected ForceBrigade.SkillStatusDrawer m_skillDrawer = new ForceBrigade.SkillStatusDrawer(null);

	private bool m_connectError;
	private CautionObject m_caution;
	protected DetaileObject2 m_detaile;
	protected GuideObject m_guide;
	protected bool drawOnly;
	protected ForceBrigade.CallMain m_main;
	protected ForceBrigade.CallMain m_draw;

	protected ForceBrigade.ForceDrawObject m_forceObject;
	/// <summary>
	/// Three per-force buffers of seven slots, matching the six units plus ship used by the panels.
	/// </summary>
	protected List<global::ForceInfo[]> m_tempForce = new List<global::ForceInfo[]>() { new global::ForceInfo[7], new global::ForceInfo[7], new global::ForceInfo[7] };
	/// <summary>
	/// Per-force baseline of all sixteen slots for each of the three forces; endSave flags a force
	/// as changed when any slot differs from the live data in GlobalDatas.
	/// </summary>
	private List<global::ForceInfo[]> befoerForce = new List<global::ForceInfo[]> { new [] { new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo() }, new[] { new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo() }, new[] { new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo(), new global::ForceInfo() } };
	/// <summary>
	/// Guards the one-time creation of the edit object in main; cleared on the first frame.
	/// </summary>
	private bool one_create = true;
	private bool[] isForceError = new bool[3];
	protected ForceBrigade.ForceDrawObject m_forceObject2;
	protected ForceBrigade.ForceDrawObject m_forceObject3;
	private float drawer_offset;
	private int drawer_mode;
	protected ForceBrigade.SkillStatusDrawer m_skillDrawer2 = new ForceBrigade.SkillStatusDrawer(null);
	protected ForceBrigade.SkillStatusDrawer m_skillDrawer3 = new ForceBrigade.SkillStatusDrawer(null);
	protected byte m_location;
	protected bool m_beforCostError;
	protected int m_forceOffset;
	private IResTouchButton m_leftScroll;
	private IResTouchButton m_rightScroll;
	protected int m_friend_chara = -1;
	private bool m_drawBK = true;
	private bool m_settingMode;

	protected delegate void CallMain();

	public delegate void CallBack();

	public delegate void CallBack2(CautionObject caution);

	public delegate void CallBack3(int id, int temp);

	/// <summary>
	/// Here draw sets drawOnly, which makes endSave pop at once without saving, and normal sets
	/// m_settingMode. The optional offset picks which saved force autoSetup writes, and drawbk
	/// decides whether draw paints the backdrop.
	/// </summary>
	public ForceBrigade(MenuScene scene, bool draw, byte location, bool normal = false, int offset = 0, bool drawbk = true)
	{
		this.m_manager = scene;
		this.drawOnly = draw;
		this.m_location = location;
		this.m_friend_chara = -1;
		this.m_forceOffset = offset;
		this.m_leftScroll = new IResTouchButton();
		this.m_rightScroll = new IResTouchButton();
		this.m_settingMode = normal;
		this.m_drawBK = drawbk;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	public override bool isDrawEN()
	{
		return false;
	}

	public override void init()
	{
		MenuScene.m_instance.on_menu = true;
	}

	public override void restart()
	{
		MenuScene.m_instance.on_menu = true;
	}

	public override void exit()
	{
	}

	private void setup()
	{
	}

	public override void main(IResInput input)
	{
		// The first frame adds the ForceEidt object, built from the force offset kept in
		// LocalSaveData, exactly once.
		if (this.one_create)
		{
			this.one_create = false;
			MenuScene.m_instance.addGGeneObject(new ForceEidt(LocalSaveData.m_selectForceOffset, false, true, false, 0, null, false, 0));
		}
		// Every frame afterwards, asks the menu scene whether an object tied to this scene's hash
		// code is still present; when none is, this sub-scene pops itself.
		if (!MenuScene.m_instance.isGGeneCodeObject(base.GetHashCode()))
		{
			MenuScene.m_instance.popScene(1);
		}
	}

	public override void draw()
	{
		if (this.m_drawBK)
		{
			// Draws the home-base image for the current base as a 360x240 sprite, doubled in scale
			// and tinted to half brightness.
			IRes2DManager.drawSprite(GameParameter.createHomeBasePath(LocalSaveData.getHomebase()), 0f, 0f, 360f, 240f, 0f, IRes.Math.Matrix44.createScale(2f, 2f, 1f) * IRes.Math.Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
		}
	}

	/// <summary>
	/// Decides whether anything must reach the server before leaving. With no change, or when
	/// drawOnly is set, it simply pops; otherwise it hands a chain of network threads to the
	/// manager.
	/// </summary>
	private void endSave()
	{
		if (this.drawOnly)
		{
			this.m_manager.popScene(1);
			return;
		}

		bool flag = false;
		bool[] array = new bool[3];
		// Checks each force against its baseline. A force also counts as changed when it has no
		// item ID or a zero force ID, even if every slot matches; the break only ends the slot
		// loop for that force.
		for (int i = 0; i < this.befoerForce.Count; i++)
		{
			for (int j = 0; j < this.befoerForce[i].Length; j++)
			{
				if (ForceInfo.check(ref this.befoerForce[i][j], ref GlobalDatas.m_userdata.m_force[i][j]) != 0 || GlobalDatas.m_userdata.m_force_item_id[i] == string.Empty || GlobalDatas.m_userdata.m_force_id[i] == 0)
				{
					flag = true;
					array[i] = true;
					break;
				}
			}
		}
		if (!flag)
		{
			this.m_manager.popScene(1);
			return;
		}

		List<NetworkThreadObject> list = new List<NetworkThreadObject>();
		// The flag is set only together with one of the array entries, so reaching here means at
		// least one force changed. The ticket thread is queued ahead of the save, whose request
		// reads the ticket ID when it is built.
		if (array[0].Equals(true) || array[1].Equals(true) || array[2].Equals(true))
		{
			list.Add(LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, null, false, string.Empty));
			list.Add(this.createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, 0));
		}

		bool flag2 = false;
		// When any force still lacks an item ID or force ID, a load is queued after the save so
		// that the server's values replace them.
		for (int k = 0; k < GlobalDatas.m_userdata.m_force_item_id.Count; k++)
		{
			if (GlobalDatas.m_userdata.m_force_item_id[k] == string.Empty || GlobalDatas.m_userdata.m_force_id[k] == 0)
			{
				flag2 = true;
				break;
			}
		}
		if (flag2)
		{
			list.Add(this.createLoadForce(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM));
		}
		// The end thread goes last, so its success handler, which drops the ticket and schedules
		// the pop, follows the other queued threads.
		list.Add(this.createEndCall());
		this.m_manager.connectStart(list.ToArray());
	}

	/// <summary>
	/// Lets ForceBulider build a force of the given type for the location and boss list into the
	/// force at m_forceOffset. Then runs setup and forces a garbage collection.
	/// </summary>
	private void autoSetup(byte type, byte location, int[] boss)
	{
		ForceBulider forceBulider = new ForceBulider();
		forceBulider.init();
		forceBulider.createForce(type, location, boss, this.m_forceOffset, null);
		this.setup();
		GC.Collect();
	}

	/// <summary>
	/// Builds the save request for all three forces from GlobalDatas. The request is built inside
	/// the thread delegate, so it reads the force data as it stands when the thread runs, not when
	/// it is queued.
	/// </summary>
	private NetworkThreadObject createSaveForceThread(bool dummy = true, int offset = 0)
	{
		return new NetworkThreadObject(delegate()
		{
			save_force_Q save_force_Q = new save_force_Q();
			save_force_Q.user_id = LocalSaveData.getUserID();
			save_force_Q.ticket_id = LocalSaveData.getTicketID();
			save_force_Q.make_force(3);
			save_force_Q.num = 3;
			for (int i = 0; i < 3; i++)
			{
				// Force indexes sent to the server are one-based: force 0 goes as index 1.
				save_force_Q.force[i].force_index = (byte)(i + 1);
				save_force_Q.force[i].force_id = GlobalDatas.m_userdata.m_force_item_id[i];
				// Slots 0-5 fill the first six entries of the unit, character and option-part
				// arrays, and slot 6 fills the separate ship fields.
				for (int j = 0; j < 6; j++)
				{
					save_force_Q.force[i].unit_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].UnitNumber;
					save_force_Q.force[i].character_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].CharNumber;
					save_force_Q.force[i].option_part_user_item_ids[j] = GlobalDatas.m_userdata.m_force[i][j].OpNumber;
				}
				save_force_Q.force[i].ship_user_item_id = GlobalDatas.m_userdata.m_force[i][6].UnitNumber;
				save_force_Q.force[i].ship_character_user_item_id = GlobalDatas.m_userdata.m_force[i][6].CharNumber;
				save_force_Q.force[i].ship_option_part_user_item_id = GlobalDatas.m_userdata.m_force[i][6].OpNumber;


				// The leader fields come from slot 0 of force i, since createObject takes the slot
				// first and the force second.
				global::MachineParameter machineParameter = MachineParameter.createObject(0, i);
				save_force_Q.force[i].leader_id = machineParameter.m_unit.getSeverItemID();
				save_force_Q.force[i].leader_character_id = machineParameter.m_chara.getSeverItemID();
				save_force_Q.force[i].leader_option_part = machineParameter.m_part.getSeverItemID();
				// Extra character slots go to entries 6-14 out of order: slots 13, 14 and 15 fill
				// entries 6-8, and slots 7-12 fill entries 9-14. createLoadForce reverses this
				// mapping.
				save_force_Q.force[i].character_user_item_ids[6] = GlobalDatas.m_userdata.m_force[i][13].CharNumber;
				save_force_Q.force[i].character_user_item_ids[7] = GlobalDatas.m_userdata.m_force[i][14].CharNumber;
				save_force_Q.force[i].character_user_item_ids[8] = GlobalDatas.m_userdata.m_force[i][15].CharNumber;
				save_force_Q.force[i].character_user_item_ids[9] = GlobalDatas.m_userdata.m_force[i][7].CharNumber;
				save_force_Q.force[i].character_user_item_ids[10] = GlobalDatas.m_userdata.m_force[i][8].CharNumber;
				save_force_Q.force[i].character_user_item_ids[11] = GlobalDatas.m_userdata.m_force[i][9].CharNumber;
				save_force_Q.force[i].character_user_item_ids[12] = GlobalDatas.m_userdata.m_force[i][10].CharNumber;
				save_force_Q.force[i].character_user_item_ids[13] = GlobalDatas.m_userdata.m_force[i][11].CharNumber;
				save_force_Q.force[i].character_user_item_ids[14] = GlobalDatas.m_userdata.m_force[i][12].CharNumber;
			}
			return save_force_Q;
		}, this.m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
		}), this.m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Fetches the user's forces and rewrites the local force lists from the response. Any item the
	/// user's save data can't find is stored as "0".
	/// </summary>
	private NetworkThreadObject createLoadForce(bool dummy = true)
	{
		return new NetworkThreadObject(delegate()
		{
			load_force_Q load_force_Q = new load_force_Q();
			load_force_Q.user_id = LocalSaveData.getUserID();
			return load_force_Q;
		}, this.m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
			load_force_R load_force_R = (load_force_R)r;
			int num = load_force_R.force.Length;

			// The ID lists are cleared and refilled in response order, so their count follows the
			// response. m_force itself is indexed by position and must already hold at least as
			// many forces as the response.
			GlobalDatas.m_userdata.m_force_id.Clear();
			GlobalDatas.m_userdata.m_force_item_id.Clear();
			for (int i = 0; i < num; i++)
			{
				GlobalDatas.m_userdata.m_force_id.Add(load_force_R.force[i].force_index);
				GlobalDatas.m_userdata.m_force_item_id.Add(load_force_R.force[i].force_id);
				for (int j = 0; j < 6; j++)
				{
					global::UnitData unitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(load_force_R.force[i].unit_user_item_ids[j]);
					global::CharData charData = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_R.force[i].character_user_item_ids[j]);
					global::OpData opData = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_R.force[i].option_part_user_item_ids[j]);
					GlobalDatas.m_userdata.m_force[i][j].UnitNumber = ((unitData == null) ? "0" : unitData.item_id);
					GlobalDatas.m_userdata.m_force[i][j].CharNumber = ((charData == null) ? "0" : charData.item_id);
					GlobalDatas.m_userdata.m_force[i][j].OpNumber = ((opData == null) ? "0" : opData.item_id);
				}
				// Maps local extra slot 7+k to server entry 7+array[k]. For example, k=0 reads
				// entry 9 into slot 7, and k=6 reads entry 6 into slot 13; this is the inverse of
				// the save mapping.
				int[] array = new int[]
				{
					2,
					3,
					4,
					5,
					6,
					7,
					-1,
					0,
					1
				};
				for (int k = 0; k < 9; k++)
				{
					global::CharData charData2 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_R.force[i].character_user_item_ids[7 + array[k]]);
					GlobalDatas.m_userdata.m_force[i][7 + k].CharNumber = ((charData2 == null) ? "0" : charData2.item_id);
				}
			}
			// Ship slots are filled in a second pass, with the ship ID looked up in the ship save
			// data instead of the unit save data.
			for (int l = 0; l < num; l++)
			{
				global::ShipData shipData = GlobalDatas.m_userdata.searchItemIDShipSaveData(load_force_R.force[l].ship_user_item_id);
				global::CharData charData3 = GlobalDatas.m_userdata.searchItemIDCharaSaveData(load_force_R.force[l].ship_character_user_item_id);
				global::OpData opData2 = GlobalDatas.m_userdata.searchItemIDOpSaveData(load_force_R.force[l].ship_option_part_user_item_id);
				GlobalDatas.m_userdata.m_force[l][6].UnitNumber = ((shipData == null) ? "0" : shipData.item_id);
				GlobalDatas.m_userdata.m_force[l][6].CharNumber = ((charData3 == null) ? "0" : charData3.item_id);
				GlobalDatas.m_userdata.m_force[l][6].OpNumber = ((opData2 == null) ? "0" : opData2.item_id);
			}
		}), this.m_manager.createErrorCall(delegate
		{
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Builds a closing thread whose request builder returns null. On success it deletes the stored
	/// ticket and installs a one-shot m_main that pops this scene and then clears itself.
	/// </summary>
	private NetworkThreadObject createEndCall()
	{
		return new NetworkThreadObject(() => null, this.m_manager.createSuccessCall(delegate(GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			this.m_main = delegate
			{
				this.m_manager.popScene(1);
				this.m_main = null;
			};
		}), this.m_manager.createErrorCall(delegate
		{
		}), true, 0, 0, false, string.Empty);
	}

	/// <summary>
	/// Thumbnail row for one unit slot: unit image, pilot image, an optional sub-character image,
	/// cost text and a leader marker.
	/// </summary>
	private class ForceUnitObject
	{
		public MachineParameter m_param;
		private ThumbnailObject m_unit;
		private ThumbnailObject m_chara;
		private ThumbnailObject m_chara_sub;
		public bool leader;
		public IRes.Math.Vector3 m_pos = default(IRes.Math.Vector3);
		private SpriteAnimeObject m_anim = new SpriteAnimeObject();
		private SpriteAnimeObject m_leader = new SpriteAnimeObject();
		/// <summary>
		/// Label table indexed by type; entry 0 is empty.
		/// </summary>
		private string[] typeStr = new string[]
		{
			string.Empty,
			"近",
			"中",
			"遠"
		};
		/// <summary>
		/// When true, the next update advances the leader animation once; main re-arms it only on
		/// frames with no touch.
		/// </summary>
		private bool update_anim = true;
		/// <summary>
		/// Forces the sub-character thumbnail to show even when the machine itself reports no sub
		/// sheets; set from the ship's leader settings.
		/// </summary>
		private bool m_sub_sheet;

		public ForceUnitObject()
		{
		}

		/// <summary>
		/// A character with no unit still gets a unit thumbnail, using fixed image ID 1. A unit
		/// with no character gets a fallback pilot image whose ID depends on whether the unit needs
		/// wake. The sub image uses sub-character 1's ID, or 0 when unset.
		/// </summary>
		public void init(MachineParameter param, bool sheet)
		{
			this.m_param = param;
			ThumbnailObject thumbnailObject;
			if (this.m_param.m_unit.getID() == 0L && this.m_param.m_chara.getID() > 0L)
			{
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(1L, false), false, 0);
			}
			else
			{
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(this.m_param.m_unit.getID(), false), false, 0);
			}
			this.m_unit = thumbnailObject;
			long imgID = 0L;
			long imgID2 = 0L;
			if (this.m_param.m_chara.getID() != 0L)
			{
				imgID = this.m_param.m_chara.getID();
			}
			else if (this.m_param.m_unit.getID() != 0L)
			{
				if (this.m_param.m_unit.getNeedWake() > 0)
				{
					imgID = 1L;
				}
				else
				{
					imgID = 40000001L;
				}
			}
			if (this.m_param.m_chara_sub1.getID() != 0L)
			{
				imgID2 = this.m_param.m_chara_sub1.getID();
			}
			this.m_chara = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(imgID, false, false), false, 0);
			this.m_chara_sub = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(imgID2, false, false), false, 0);
			// Sub-character images are shrunk to 48x48 to fit beside the main pilot thumbnail.
			this.m_chara_sub.setImageSize(48f, 48f);
			this.m_chara.m_button.m_touchSe = 4;
			this.m_chara_sub.m_button.m_touchSe = 4;
			this.m_unit.m_button.m_touchSe = 4;
			// Level badges are added only for slots that actually hold a unit or character (ID
			// above zero).
			if (this.m_param.isOp())
			{
				this.m_unit.addOpIcon();
			}
			if (this.m_param.m_unit.getID() > 0L)
			{
				this.m_unit.addLvIcon(this.m_param.m_unit.getLevel());
			}
			if (this.m_param.m_chara.getID() > 0L)
			{
				this.m_chara.addLvIcon(this.m_param.m_chara.getLevel());
			}
			this.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			this.m_anim.ChangeSeq(3);
			this.m_leader.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			this.m_leader.ChangeSeq(5);
			this.m_sub_sheet = sheet;
		}

		/// <summary>
		/// Lays the parts out relative to m_pos: unit at +10, pilot at +105 and sub-character at
		/// +205 across, all 44 up. The sub-character is only moved when it is shown.
		/// </summary>
		public void update()
		{
			this.m_unit.m_pos.Set(this.m_pos.x + 10f, this.m_pos.y - 44f);
			this.m_chara.m_pos.Set(this.m_pos.x + 105f, this.m_pos.y - 44f);
			this.m_anim.m_pos.Set(this.m_pos.x, this.m_pos.y - 50f, 0f);
			if (this.m_param.getSubSheetNum() > 0 || this.m_sub_sheet)
			{
				this.m_chara_sub.m_pos.Set(this.m_pos.x + 205f, this.m_pos.y - 44f);
			}
			this.m_anim.Update();
			if (this.update_anim)
			{
				this.update_anim = false;
				this.m_leader.Update();
			}
		}

		/// <summary>
		/// Returns which thumbnail was tapped: 1 for the unit, 2 for the pilot, 3 for the
		/// sub-character and 0 for none. The first match wins, and an early return leaves the
		/// leader animation un-armed for that frame.
		/// </summary>
		public int main(IResInput input)
		{
			this.update();
			if (this.m_unit.isTouchUp(input))
			{
				return 1;
			}
			if (this.m_chara.isTouchUp(input))
			{
				return 2;
			}
			if ((this.m_param.getSubSheetNum() > 0 || this.m_sub_sheet) && this.m_chara_sub.isTouchUp(input))
			{
				return 3;
			}
			this.update_anim = true;
			return 0;
		}

		public void draw()
		{
			this.m_anim.Draw();
			if (this.leader)
			{
				this.m_leader.Draw(IRes.Math.Matrix44.createTranslate(this.m_pos.x, this.m_pos.y - 58f, 0f));
			}
			this.m_unit.draw();
			this.m_unit.drawIcon();
			this.m_chara.draw();
			this.m_chara.drawIcon();
			if (this.m_param.getSubSheetNum() > 0 || this.m_sub_sheet)
			{
				this.m_chara_sub.draw();
				this.m_chara_sub.drawIcon();
			}
			// Cost text is drawn twice, black offset by one pixel and then white, to give a drop
			// shadow; the same pattern is used for every text in these panels.
			IRes2DManager.drawText(string.Empty + this.m_param.getCost(), this.m_pos.x + 204f + 28f, this.m_pos.y + 31f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText(string.Empty + this.m_param.getCost(), this.m_pos.x + 204f + 27f, this.m_pos.y + 30f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleCenter);
		}

		/// <summary>
		/// Adds the terrain icon only when BattleMath.isRightness returns 0 for this machine at the
		/// location.
		/// </summary>
		public void updateLocation(byte loaction)
		{
			if (BattleMath.isRightness(this.m_param, loaction) == 0)
			{
				this.m_unit.addTerrainIcon();
			}
		}
	}

	/// <summary>
	/// Thumbnail block for the ship slot: ship, captain, up to three sub-characters, name, cost and
	/// a count against deployment.
	/// </summary>
	private class ForceShipObject
	{
		/// <summary>
		/// Number of unit slots holding a unit; ForceDrawObject counts it and it is drawn next to
		/// the deployment value.
		/// </summary>
		public int m_num;
		public global::MachineParameter m_param;
		private ThumbnailObject m_unit;
		private ThumbnailObject m_chara;
		private List<ThumbnailObject> m_sub_chara = new List<ThumbnailObject>();
		public IRes.Math.Vector3 m_pos = default(IRes.Math.Vector3);
		private SpriteAnimeObject m_anim = new SpriteAnimeObject();
		private string[] typeStr = new string[]
		{
			string.Empty,
			"近",
			"中",
			"遠"
		};

		public ForceShipObject()
		{
		}

		public void init(global::MachineParameter param)
		{
			this.m_param = param;
			this.m_unit = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(this.m_param.m_unit.getID(), false), true, 0);
			// A ship with no captain set uses a fixed fallback pilot image; an empty slot uses the
			// captain's ID as is.
			this.m_chara = ((this.m_param.m_chara.getID() == 0L && this.m_param.m_unit.getID() != 0L) ? ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(40000001L, false, false), false, 0) : ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(this.m_param.m_chara.getID(), false, false), false, 0));
			this.m_chara.m_button.m_touchSe = 4;
			this.m_unit.m_button.m_touchSe = 4;
			// One sub-character thumbnail is added per sub sheet, up to three, from sub-characters
			// 1, 2 and 3 in order.
			if (param.getSubSheetNum() > 0)
			{
				this.m_sub_chara.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(this.m_param.m_chara_sub1.getID(), false, false), false, 0));
			}
			if (param.getSubSheetNum() > 1)
			{
				this.m_sub_chara.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(this.m_param.m_chara_sub2.getID(), false, false), false, 0));
			}
			if (param.getSubSheetNum() > 2)
			{
				this.m_sub_chara.Add(ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(this.m_param.m_chara_sub3.getID(), false, false), false, 0));
			}
			if (this.m_param.isOp())
			{
				this.m_unit.addOpIcon();
			}
			if (this.m_param.m_unit.getID() > 0L)
			{
				this.m_unit.addLvIcon(this.m_param.m_unit.getLevel());
			}
			if (this.m_param.m_chara.getID() > 0L)
			{
				this.m_chara.addLvIcon(this.m_param.m_chara.getLevel());
			}
			for (int i = 0; i < this.m_sub_chara.Count; i++)
			{
				this.m_sub_chara[i].setImageSize(46f, 46f);
			}
			this.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			this.m_anim.ChangeSeq(0);
		}

		public void update()
		{
			this.m_unit.m_pos.Set(this.m_pos.x + 20f, this.m_pos.y + 40f);
			this.m_chara.m_pos.Set(this.m_pos.x + 200f, this.m_pos.y + 40f);
			this.m_anim.m_pos.Set(this.m_pos.x, this.m_pos.y, 0f);
			this.m_anim.Update();
			// Sub-characters are centred on x+342, 48 pixels apart. With two they sit at 318 and
			// 366; with three they sit at 294, 342 and 390.
			if (this.m_sub_chara.Count == 1)
			{
				this.m_sub_chara[0].m_pos.Set(this.m_pos.x + 342f, this.m_pos.y + 40f);
			}
			if (this.m_sub_chara.Count == 2)
			{
				this.m_sub_chara[0].m_pos.Set(this.m_pos.x + 342f - 24f, this.m_pos.y + 40f);
				this.m_sub_chara[1].m_pos.Set(this.m_pos.x + 342f + 24f, this.m_pos.y + 40f);
			}
			if (this.m_sub_chara.Count == 3)
			{
				this.m_sub_chara[0].m_pos.Set(this.m_pos.x + 342f - 48f, this.m_pos.y + 40f);
				this.m_sub_chara[1].m_pos.Set(this.m_pos.x + 342f, this.m_pos.y + 40f);
				this.m_sub_chara[2].m_pos.Set(this.m_pos.x + 342f + 48f, this.m_pos.y + 40f);
			}
		}

		/// <summary>
		/// Returns 1 for the ship, 2 for the captain and 3+i for sub-character i, so the third
		/// sub-character gives 5; it returns 0 when nothing was tapped.
		/// </summary>
		public int main(IResInput input)
		{
			this.update();
			if (this.m_unit.isTouchUp(input))
			{
				return 1;
			}
			if (this.m_chara.isTouchUp(input))
			{
				return 2;
			}
			for (int i = 0; i < this.m_sub_chara.Count; i++)
			{
				if (this.m_sub_chara[i].isTouchUp(input))
				{
					return 3 + i;
				}
			}
			return 0;
		}

		public void draw()
		{
			this.m_anim.Draw();
			this.m_unit.draw();
			this.m_unit.drawIcon();
			this.m_chara.draw();
			this.m_chara.drawIcon();
			for (int i = 0; i < this.m_sub_chara.Count; i++)
			{
				this.m_sub_chara[i].draw();
				this.m_sub_chara[i].drawIcon();
			}
			// The name is drawn only for a real ship; the cost, unit count and deployment are
			// always drawn.
			if (this.m_param.m_unit.getID() > 0L)
			{
				IRes2DManager.drawText(this.m_param.m_unit.getName(), this.m_pos.x + 301f, this.m_pos.y + 11f, 0f, Color.black, 12f, 12f, TextAnchor.UpperCenter);
				IRes2DManager.drawText(this.m_param.m_unit.getName(), this.m_pos.x + 300f, this.m_pos.y + 10f, 0f, Color.white, 12f, 12f, TextAnchor.UpperCenter);
			}
			IRes2DManager.drawText(string.Empty + this.m_param.getCost(), this.m_pos.x + 366f, this.m_pos.y + 116f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText(string.Empty + this.m_param.getCost(), this.m_pos.x + 365f, this.m_pos.y + 115f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText(this.m_num.ToString(), this.m_pos.x + 477f, this.m_pos.y + 97f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleRight);
			IRes2DManager.drawText(this.m_num.ToString(), this.m_pos.x + 476f, this.m_pos.y + 96f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleRight);
			IRes2DManager.drawText(string.Empty + this.m_param.getDeployment(), this.m_pos.x + 494f, this.m_pos.y + 97f, 0f, Color.black, 12f, 12f, TextAnchor.MiddleLeft);
			IRes2DManager.drawText(string.Empty + this.m_param.getDeployment(), this.m_pos.x + 493f, this.m_pos.y + 96f, 0f, Color.white, 12f, 12f, TextAnchor.MiddleLeft);
		}

		public void updateLocation(byte loaction)
		{
			if (BattleMath.isRightness(this.m_param, loaction) == 0)
			{
				this.m_unit.addTerrainIcon();
			}
		}
	}

	/// <summary>
	/// Caption box of two 290-wide strips centred on pos. The top strip is black with text1 above
	/// the centre line, and the bottom strip is grey with text2 below it.
	/// </summary>
	private class DrawObject
	{
		public string text1 = string.Empty;
		public string text2 = string.Empty;

		public void draw(IRes.Math.Vector3 pos)
		{
			IRes2DManager.drawSprite("no", -145f, -30f, 145f, 0f, 1f, IRes.Math.Matrix44.createTranslate(pos), 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f);
			IRes2DManager.drawSprite("no", -145f, 0f, 145f, 30f, 1f, IRes.Math.Matrix44.createTranslate(pos), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 0f, 0f);
			IRes2DManager.drawText(this.text1, pos.x, pos.y - 1f, pos.z, Color.white, 9f, 9f, TextAnchor.LowerCenter);
			IRes2DManager.drawText(this.text2, pos.x, pos.y + 1f, pos.z, Color.white, 9f, 9f, TextAnchor.UpperCenter);
		}
	}

	/// <summary>
	/// Complete panel for one force, built through createObject. Costs and totals are computed once
	/// at creation, so a changed force needs a new object.
	/// </summary>
	public class ForceDrawObject
	{
		/// <summary>
		/// Sum of every unit's cost plus the ship's own cost; drawn red and flagged with m_anim2
		/// when it exceeds m_shipCost.
		/// </summary>
		public int m_allCost;
		/// <summary>
		/// Capacity taken from the ship's getShipCost, against which m_allCost is compared.
		/// </summary>
		public int m_shipCost;
		private int m_attack;
		private int m_defense;
		private ForceBrigade.ForceUnitObject[] m_units = new ForceBrigade.ForceUnitObject[6];
		private ForceBrigade.ForceShipObject m_ship = new ForceBrigade.ForceShipObject();
		public global::MachineParameter[] m_machine = new global::MachineParameter[7];
		public IRes.Math.Vector2 m_pos = new IRes.Math.Vector2(0f, 0f);
		private SpriteAnimeObject m_anim = new SpriteAnimeObject();
		private SpriteAnimeObject m_anim2 = new SpriteAnimeObject();
		/// <summary>
		/// When false, defense is shown as "???"; the user-info constructor uses this.
		/// </summary>
		public bool m_drawDefense = true;
		public int m_forceOffset;

		private ForceDrawObject()
		{
		}

		/// <summary>
		/// Builds the panel from the saved force at offset. A unit slot shows its sub-character
		/// when its index is below the ship's leader count and the ship has a leader sub sheet.
		/// Attack and defense add up only slots with a unit, while cost adds up every slot.
		/// </summary>
		public static ForceBrigade.ForceDrawObject createObject(byte location, int offset)
		{
			ForceBrigade.ForceDrawObject forceDrawObject = new ForceBrigade.ForceDrawObject();
			forceDrawObject.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			forceDrawObject.m_anim.ChangeSeq(0);
			// m_anim2 copies the loaded animation and switches to sequence 13; it is the over-cost
			// marker that draw shows.
			forceDrawObject.m_anim2.copy(forceDrawObject.m_anim);
			forceDrawObject.m_anim2.ChangeSeq(13);
			for (int i = 0; i < 7; i++)
			{
				forceDrawObject.m_machine[i] = global::MachineParameter.createObject(i, offset);
			}
			forceDrawObject.m_attack = 0;
			forceDrawObject.m_defense = 0;
			for (int j = 0; j < 6; j++)
			{
				forceDrawObject.m_units[j] = new ForceBrigade.ForceUnitObject();
				forceDrawObject.m_units[j].init(forceDrawObject.m_machine[j], forceDrawObject.m_machine[6].m_unit.getLeaderNum() > j && forceDrawObject.m_machine[6].m_unit.getLeaderSubSheet() > 0);
				forceDrawObject.m_allCost += forceDrawObject.m_units[j].m_param.getCost();
				if (forceDrawObject.m_units[j].m_param.m_unit.getID() > 0L)
				{

					forceDrawObject.m_attack += forceDrawObject.m_units[j].m_param.getPower((BattleUnit)null);
					forceDrawObject.m_defense += forceDrawObject.m_units[j].m_param.getDefence(null);
				}
				forceDrawObject.m_units[j].updateLocation(location);
			}
			forceDrawObject.m_ship = new ForceBrigade.ForceShipObject();
			forceDrawObject.m_ship.init(forceDrawObject.m_machine[6]);
			forceDrawObject.m_ship.updateLocation(location);
			// Positions are set before the costs are finished, and m_pos is still zero at this
			// point, so callers that move the panel must call update again.
			forceDrawObject.update();
			forceDrawObject.m_shipCost = forceDrawObject.m_ship.m_param.getShipCost();
			forceDrawObject.m_allCost += forceDrawObject.m_ship.m_param.getCost();
			if (forceDrawObject.m_ship.m_param.m_unit.getID() > 0L)
			{
				forceDrawObject.m_attack += forceDrawObject.m_ship.m_param.getPower((BattleUnit)null);
				forceDrawObject.m_defense += forceDrawObject.m_ship.m_param.getDefence(null);
			}
			for (int k = 0; k < 6; k++)
			{
				if (forceDrawObject.m_units[k].m_param.m_unit.getID() > 0L)
				{
					forceDrawObject.m_ship.m_num++;
				}
			}
			forceDrawObject.m_forceOffset = offset;
			return forceDrawObject;
		}

		/// <summary>
		/// Builds the panel from another user's force info. Defense is hidden, and no terrain icons
		/// are added because no location is given.
		/// </summary>
		public static ForceBrigade.ForceDrawObject createObject(ColiseumObject.UserInfo info)
		{
			ForceBrigade.ForceDrawObject forceDrawObject = new ForceBrigade.ForceDrawObject();
			forceDrawObject.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			forceDrawObject.m_anim.fullBuild();
			forceDrawObject.m_anim.ChangeSeq(0);
			forceDrawObject.m_drawDefense = false;
			for (int i = 0; i < 7; i++)
			{
				forceDrawObject.m_machine[i] = info.m_force.m_machine[i];
			}
			forceDrawObject.m_attack = 0;
			forceDrawObject.m_defense = 0;
			for (int j = 0; j < 6; j++)
			{
				forceDrawObject.m_units[j] = new ForceBrigade.ForceUnitObject();
				forceDrawObject.m_units[j].init(forceDrawObject.m_machine[j], forceDrawObject.m_machine[6].m_unit.getLeaderNum() > j && forceDrawObject.m_machine[6].m_unit.getLeaderSubSheet() > 0);
				forceDrawObject.m_allCost += forceDrawObject.m_units[j].m_param.getCost();
				if (forceDrawObject.m_units[j].m_param.m_unit.getID() > 0L)
				{

					forceDrawObject.m_attack += forceDrawObject.m_units[j].m_param.getPower((BattleUnit)null);
					forceDrawObject.m_defense += forceDrawObject.m_units[j].m_param.getDefence(null);
				}
			}
			forceDrawObject.m_ship = new ForceBrigade.ForceShipObject();
			forceDrawObject.m_ship.init(forceDrawObject.m_machine[6]);
			forceDrawObject.update();
			forceDrawObject.m_shipCost = forceDrawObject.m_ship.m_param.getShipCost();
			forceDrawObject.m_allCost += forceDrawObject.m_ship.m_param.getCost();
			if (forceDrawObject.m_ship.m_param.m_unit.getID() > 0L)
			{
				forceDrawObject.m_attack += forceDrawObject.m_ship.m_param.getPower((BattleUnit)null);
				forceDrawObject.m_defense += forceDrawObject.m_ship.m_param.getDefence(null);
			}
			for (int k = 0; k < 6; k++)
			{
				if (forceDrawObject.m_units[k].m_param.m_unit.getID() > 0L)
				{
					forceDrawObject.m_ship.m_num++;
				}
			}
			return forceDrawObject;
		}

		/// <summary>
		/// Marks the first getLeaderNum units as leaders, and unit 0 always. It expects the leader
		/// count to be at most six.
		/// </summary>
		public void update()
		{
			for (int i = 0; i < this.m_ship.m_param.m_unit.getLeaderNum(); i++)
			{
				this.m_units[i].leader = true;
			}
			this.m_units[0].leader = true;
			// Units sit in two columns, at x and x+285, on rows 295, 400 and 505 below the ship
			// block at the top.
			this.m_units[0].m_pos.set(this.m_pos.x, this.m_pos.y + 295f, 0f);
			this.m_units[1].m_pos.set(this.m_pos.x + 285f, this.m_pos.y + 295f, 0f);
			this.m_units[2].m_pos.set(this.m_pos.x, this.m_pos.y + 400f, 0f);
			this.m_units[3].m_pos.set(this.m_pos.x + 285f, this.m_pos.y + 400f, 0f);
			this.m_units[4].m_pos.set(this.m_pos.x, this.m_pos.y + 505f, 0f);
			this.m_units[5].m_pos.set(this.m_pos.x + 285f, this.m_pos.y + 505f, 0f);
			this.m_ship.m_pos.set(this.m_pos.x + 5f, this.m_pos.y, 0f);
			this.m_anim2.m_pos.Set(this.m_pos.x + 488f, this.m_pos.y + 168f, 1f);
			this.m_anim2.Update();
			foreach (ForceBrigade.ForceUnitObject forceUnitObject in this.m_units)
			{
				forceUnitObject.update();
			}
			this.m_ship.update();
		}

		/// <summary>
		/// Draws only as many unit rows as the ship's deployment allows; a deployment of 4 draws
		/// units 0-3 and hides 4 and 5.
		/// </summary>
		public void draw()
		{
			for (int i = 0; i < this.m_machine[6].getDeployment(); i++)
			{
				this.m_units[i].draw();
			}
			this.m_ship.draw();
			this.m_anim.drawSetSequenceAndTime(2, 0f, IRes.Math.Matrix44.createTranslate(this.m_pos.x + 4f, this.m_pos.y + 147f, 0f));
			IRes2DManager.drawText(string.Empty + this.m_allCost, this.m_pos.x + 474f, this.m_pos.y + 158f, 0f, Color.black, 14f, 14f, TextAnchor.UpperRight);
			IRes2DManager.drawText(string.Empty + this.m_allCost, this.m_pos.x + 473f, this.m_pos.y + 157f, 0f, (this.m_allCost <= this.m_shipCost) ? Color.white : Color.red, 14f, 14f, TextAnchor.UpperRight);
			IRes2DManager.drawText(string.Empty + this.m_shipCost, this.m_pos.x + 491f, this.m_pos.y + 158f, 0f, Color.black, 14f, 14f, TextAnchor.UpperLeft);
			IRes2DManager.drawText(string.Empty + this.m_shipCost, this.m_pos.x + 490f, this.m_pos.y + 157f, 0f, Color.white, 14f, 14f, TextAnchor.UpperLeft);
			IRes2DManager.drawText(string.Empty + this.m_attack, this.m_pos.x + 201f, this.m_pos.y + 197f, 0f, Color.black, 14f, 14f, TextAnchor.UpperCenter);
			IRes2DManager.drawText(string.Empty + this.m_attack, this.m_pos.x + 200f, this.m_pos.y + 196f, 0f, Color.white, 14f, 14f, TextAnchor.UpperCenter);
			IRes2DManager.drawText((!this.m_drawDefense) ? "???" : (string.Empty + this.m_defense), this.m_pos.x + 471f, this.m_pos.y + 197f, 0f, Color.black, 14f, 14f, TextAnchor.UpperCenter);
			IRes2DManager.drawText((!this.m_drawDefense) ? "???" : (string.Empty + this.m_defense), this.m_pos.x + 470f, this.m_pos.y + 196f, 0f, Color.white, 14f, 14f, TextAnchor.UpperCenter);
			IRes2DManager.sendBuffer();
			if (this.m_allCost > this.m_shipCost)
			{
				this.m_anim2.Draw();
			}
		}

		public int getDeployment()
		{
			return this.m_machine[6].getDeployment();
		}
	}

	/// <summary>
	/// Static checks against the saved forces in GlobalDatas, each taking a force index.
	/// </summary>
	public class ErrorChecker
	{
		/// <summary>
		/// Returns true when slot 6 has no ship. Otherwise it sums the six units' costs, each
		/// reduced by the ship's sub-character table, plus the ship's own cost, and compares that
		/// with the ship's capacity. The slot-6 UnitNumber must parse as a number.
		/// </summary>
		public static bool isCostError(int offset, short after_cost = 0, short before_cost = 0, short after_cost_adjust = 0, short befor_cost_adjust = 0)
		{
			if (long.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) <= 0L)
			{
				return true;
			}
			global::MachineParameter[] array = new global::MachineParameter[7];
			for (int i = 0; i < 7; i++)
			{
				array[i] = global::MachineParameter.createObject(i, offset);
			}
			global::MachineParameter machineParameter = array[6];
			short num = 0;
			short[] downCostSubChara = machineParameter.getDownCostSubChara();
			for (int j = 0; j < array.Length - 1; j++)
			{
				global::MachineParameter machineParameter2 = array[j];
				num += machineParameter2.getCost(downCostSubChara);
			}
			num += machineParameter.getCost();
			// With the default arguments this branch runs but changes nothing. When previewing a
			// swap, the old cost is replaced by the new one. For example, a sum of 35 with before
			// 8 and after 14 becomes 41, which is over a capacity of 40.
			if (after_cost >= 0)
			{
				// Sums are held in short, and the cast keeps the result in short range.
				num = (short)(num - before_cost + after_cost);
			}
			return num > machineParameter.getShipCost() + after_cost_adjust - befor_cost_adjust;
		}

		/// <summary>
		/// Same sum as isCostError, but only over the first deployment unit slots, compared with a
		/// capacity passed in. With deployment 3 only slots 0-2 plus the ship count.
		/// </summary>
		public static bool isShipCostError(int offset, short after_cost, short deployment)
		{
			if (long.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) <= 0L)
			{
				return true;
			}
			global::MachineParameter[] array = new global::MachineParameter[7];
			for (int i = 0; i < 7; i++)
			{
				array[i] = global::MachineParameter.createObject(i, offset);
			}
			global::MachineParameter machineParameter = array[6];
			short num = 0;
			short[] downCostSubChara = machineParameter.getDownCostSubChara();
			for (int j = 0; j < array.Length - 1; j++)
			{
				if (deployment <= j)
				{
					break;
				}
				global::MachineParameter machineParameter2 = array[j];
				num += machineParameter2.getCost(downCostSubChara);
			}
			num += machineParameter.getCost();
			return num > after_cost;
		}

		/// <summary>
		/// Returns the first message when slot 6 has no ship, and the second one otherwise; it is
		/// meant to go with isCostError.
		/// </summary>
		public static string getCostString(int offset = 0)
		{
			if (long.Parse(GlobalDatas.m_userdata.m_force[offset][6].UnitNumber) <= 0L)
			{
				return "戦艦がセットされていません。";
			}
			return "搭載コストがオーバーしています。";
		}

		/// <summary>
		/// Recomputes sub-skills for each slot against all seven machines, then flags the force
		/// when a unit's needed wake is above the value its pilot reaches. It stops at the first
		/// shortfall.
		/// </summary>
		public static bool isNewtypeError(int offset)
		{
			global::MachineParameter[] array = new global::MachineParameter[7];
			for (int i = 0; i < 7; i++)
			{
				array[i] = global::MachineParameter.createObject(i, offset);
			}
			for (int j = 0; j < 7; j++)
			{
				array[j].updateSubSkill(array);
				global::MachineParameter machineParameter = array[j];
				if (machineParameter.m_unit.getNeedWake() > machineParameter.getWake(null))
				{
					return true;
				}
			}
			return false;
		}

		public static string getNewtypeString()
		{
			return "キャラクターの覚醒値が足りない組み合わせがあります。";
		}

		/// <summary>
		/// Flags a slot that has a character but no unit. Offset -1 scans every force, any other
		/// value scans one; only slots 0-6 are checked, not the extra character slots.
		/// </summary>
		public static bool isNoMSError(int offset = 0)
		{
			if (offset == -1)
			{
				for (int i = 0; i < GlobalDatas.m_userdata.m_force.Count; i++)
				{
					for (int j = 0; j < 7; j++)
					{
						if (GlobalDatas.m_userdata.m_force[i][j].UnitNumber == "0" && GlobalDatas.m_userdata.m_force[i][j].CharNumber != "0")
						{
							return true;
						}
					}
				}
			}
			else
			{
				for (int k = 0; k < 7; k++)
				{
					if (GlobalDatas.m_userdata.m_force[offset][k].UnitNumber == "0" && GlobalDatas.m_userdata.m_force[offset][k].CharNumber != "0")
					{
						return true;
					}
				}
			}
			return false;
		}

		public static string getNoMSErrorString()
		{
			return "ＭＳがセットされていない為、出撃できないキャラクターがいます。";
		}

		/// <summary>
		/// Fails on cost, wake or unit-less characters, on an empty ship slot, and finally on an
		/// empty first unit slot. With offset -1 that last check covers every force.
		/// </summary>
		public static bool isError(int offset)
		{
			if (ForceBrigade.ErrorChecker.isCostError(offset, 0, 0, 0, 0) || ForceBrigade.ErrorChecker.isNewtypeError(offset) || ForceBrigade.ErrorChecker.isNoMSError(offset) || (offset >= 0 && GlobalDatas.m_userdata.m_force[offset][6].UnitNumber == "0"))
			{
				return true;
			}
			if (offset == -1)
			{
				for (int i = 0; i < GlobalDatas.m_userdata.m_force.Count; i++)
				{
					if (GlobalDatas.m_userdata.m_force[i][0].UnitNumber == "0")
					{
						return true;
					}
				}
				return false;
			}
			return GlobalDatas.m_userdata.m_force[offset][0].UnitNumber == "0";
		}

		/// <summary>
		/// Joins only the cost and wake messages, each ending with a newline; the result is empty
		/// when neither check fails.
		/// </summary>
		public static string getErrorString(int offset)
		{
			string text = string.Empty;
			if (ForceBrigade.ErrorChecker.isCostError(offset, 0, 0, 0, 0))
			{
				text = text + ForceBrigade.ErrorChecker.getCostString(offset) + "\n";
			}
			if (ForceBrigade.ErrorChecker.isNewtypeError(offset))
			{
				text = text + ForceBrigade.ErrorChecker.getNewtypeString() + "\n";
			}
			return text;
		}
	}

	/// <summary>
	/// Panel listing the combined skill effects of a set of machines.
	/// </summary>
	public class SkillStatusDrawer
	{
		private SpriteAnimeObject m_anim = new SpriteAnimeObject();
		private string m_skillText = string.Empty;

		/// <summary>
		/// A null argument, used by the field initializers, leaves the text empty but still loads
		/// the panel animation.
		/// </summary>
		public SkillStatusDrawer(params MachineParameter[] chara)
		{
			this.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/hensei.bytes");
			this.m_anim.ChangeSeq(7);
			this.m_anim.Update();
			if (chara == null)
			{
				return;
			}
			// The leader count comes from the last ship found in the array, and is 0 when there is
			// none.
			int leader_num = 0;
			for (int i = 0; i < chara.Length; i++)
			{
				global::MachineParameter machineParameter = chara[i];
				if (machineParameter.isShip())
				{
					leader_num = machineParameter.m_unit.getLeaderNum();
				}
			}
			CharacterSkill characterSkill = new CharacterSkill();
			CharacterSkill.ForceInfo force = CharacterSkill.ForceInfo.getInfo(chara);
			for (int j = 0; j < chara.Length; j++)
			{
				// Slot 0 is always treated as a leader, as is any slot below the ship's leader
				// count.
				bool isLeader = j == 0 || j < leader_num;
				characterSkill.combineWith(CharacterSkill.getEnableSkill(chara[j], isLeader, force));
			}
			StringBuilder stringBuilder = new StringBuilder();
			// Each effect string becomes its own line, including a trailing newline after the last
			// one.
			List<string> effectList = characterSkill.getEffectList();
			for (int k = 0; k < effectList.Count; k++)
			{
				stringBuilder.Append(effectList[k]);
				stringBuilder.Append('\n');
			}
			this.m_skillText = stringBuilder.ToString();
		}

		/// <summary>
		/// Draws the panel at x,y with the skill text inset 20 across and 40 down.
		/// </summary>
		public void draw(float x, float y)
		{
			this.m_anim.Draw(IRes.Math.Matrix44.createTranslate(x, y, 0f));
			IRes2DManager.drawText(this.m_skillText, x + 20f, y + 40f, 1f, Color.white, 10f, 10f, TextAnchor.UpperLeft);
		}
	}
}
