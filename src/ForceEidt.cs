using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

/// <summary>
/// Force editor: the six units and the ship of one force, each slot edited through its own
/// ForceUnitObject. "Auto" fills the force through AutoForceWindow; "decide" (or back) saves a
/// changed force to the server and closes; the callback runs when the editor has closed.
/// </summary>
public class ForceEidt : GGeneObjectInterface
{
	private const int SLOT_NUM = 7;
	private const int SAVE_SLOT_NUM = 16;

	private int m_offset;
	private bool m_suicide;
	private bool m_save;
	private byte m_location;
	private MenuScene.addCallback m_callback;

	private ForceUnitObject[] m_units = new ForceUnitObject[SLOT_NUM];
	private ForceInfo[] m_before = new ForceInfo[SAVE_SLOT_NUM];

	public IRes_Object ForceEdit = new IRes_Object(new IRes.Math.Vector3(720f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
	public IRes_TransAnimeObject m_inOutAnime;

	private IResTouchButton m_decide = new IResTouchButton();
	private IResTouchButton m_auto = new IResTouchButton();
	private bool m_connect;
	private bool m_setup;

	/// <summary>
	/// offset: force to edit. suicide: slots show the point icons as well. save: a changed force is
	/// saved to the server on decide. location: terrain of the battle, for the unfit mark.
	/// </summary>
	public ForceEidt(int offset, bool suicide, bool save = true, bool drawOnly = false, byte location = 0, MenuScene.addCallback call = null, bool friend = false, int friendChara = 0)
	{
		m_offset = offset;
		m_suicide = suicide;
		m_save = save && !drawOnly;
		m_location = location;
		m_callback = call;
	}

	public override void _init()
	{
		for (int i = 0; i < SAVE_SLOT_NUM; i++)
		{
			m_before[i] = new ForceInfo();
			ForceInfo.copy(ref m_before[i], ref GlobalDatas.m_userdata.m_force[m_offset][i]);
		}

		// Units sit in two columns of three; the ship is under them.
		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_units[i] = new ForceUnitObject();
			m_units[i].m_suicie_flag = m_suicide;
			m_units[i].init();
			m_units[i].setRoot(ForceEdit);
			m_units[i].ForceUnit.pos.set(i < 6 ? 40f + (i % 2) * 330f : 40f, i < 6 ? 70f + (i / 2) * 100f : 370f, 0f);
		}
		setupUnits(true);

		m_decide.Width = 165;
		m_decide.Height = 60;
		m_decide.Pos = new Vector3(600f, 410f, 0f);
		m_decide.Text = "決定";
		m_decide.m_touchSe = 4;
		m_auto.Width = 165;
		m_auto.Height = 60;
		m_auto.Pos = new Vector3(420f, 410f, 0f);
		m_auto.Text = "オート編成";
		m_auto.m_touchSe = 4;

		m_inOutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, ForceEdit, 0, new float[] { 0f, 20f }, new Vector3[] { new Vector3(720f, 0f, 0f), new Vector3(0f, 0f, 0f) });
	}

	/// <summary>
	/// Rebuilds every slot from the saved force; slot 0 is the leader.
	/// </summary>
	private void setupUnits(bool reset)
	{
		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_units[i].setup(false, m_offset, i, reset, m_location);
			m_units[i].setLeader(i == 0);
		}
	}

	public override void _inOutAnimetion()
	{
		m_inOutAnime.update();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return m_inOutAnime.isEnd();
	}

	public override void _main(IResInput input)
	{
		if (m_connect)
		{
			return;
		}
		// A slot edit reports here; the slots are rebuilt on the next frame, outside the list's
		// callback.
		if (m_setup)
		{
			m_setup = false;
			setupUnits(false);
		}

		if (m_decide.isTouchUp(input) || input.isBackKey())
		{
			decide();
			return;
		}
		if (m_auto.isTouchUp(input))
		{
			MenuScene.m_instance.addSubScene(new AutoForceWindow(MenuScene.m_instance, (string str, byte type) =>
			{
				ForceBulider bulider = new ForceBulider();
				bulider.init();
				bulider.createForce(type, m_location, null, m_offset, null);
				m_setup = true;
			}));
			return;
		}

		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_units[i].main(input, (bool flag) => { m_setup = true; }, null, null, () => { }, null);
		}
	}

	/// <summary>
	/// True when any of the force's slots differ from when the editor opened, or the force has no
	/// server id yet.
	/// </summary>
	private bool isChanged()
	{
		for (int i = 0; i < SAVE_SLOT_NUM; i++)
		{
			if (ForceInfo.check(ref m_before[i], ref GlobalDatas.m_userdata.m_force[m_offset][i]) != 0)
			{
				return true;
			}
		}
		return GlobalDatas.m_userdata.m_force_item_id[m_offset] == string.Empty;
	}

	private void decide()
	{
		if (!m_save || !isChanged())
		{
			_returnAnimeStartFunc();
			return;
		}
		// A force that breaks a rule is not saved: the checker's message shows and the editor stays.
		if (ForceBrigade.ErrorChecker.isError(m_offset))
		{
			string text = ForceBrigade.ErrorChecker.getErrorString(m_offset);
			if (ForceBrigade.ErrorChecker.isNoMSError(m_offset))
			{
				text += ForceBrigade.ErrorChecker.getNoMSErrorString();
			}
			CautionObjectOk.createAddObject(delegate() { }, GameParameter.T(text.TrimEnd('\n'), 1f, Color.white));
			return;
		}
		m_connect = true;
		MenuScene.m_instance.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(MenuScene.m_instance, NetworkSetting.IS_DUMMY_CONNECT_COLISENUM, null, false, string.Empty),
			createSaveForceThread(NetworkSetting.IS_DUMMY_CONNECT_COLISENUM),
			createEndCall(),
		});
	}

	public override void _draw()
	{
		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_units[i].draw();
		}
		int power = 0;
		int cost = 0;
		for (int i = 0; i < SLOT_NUM; i++)
		{
			power += m_units[i].getPower();
			cost += m_units[i].getCost();
		}
		string text = "総戦力 " + power + "  総コスト " + cost;
		IRes2DManager.drawText(text, ForceEdit.pos.x + 41f, 31f, 0f, Color.black, 12f, 12f, TextAnchor.UpperLeft);
		IRes2DManager.drawText(text, ForceEdit.pos.x + 40f, 30f, 0f, Color.white, 12f, 12f, TextAnchor.UpperLeft);
		m_auto.draw();
		m_decide.draw();
	}

	public override void _addSceneAnimeStartFunc()
	{
		m_inOutAnime.end = false;
		m_inOutAnime.mode = 1;
		base._addSceneAnimeStartFunc();
	}

	public override void _restoreAnimeStartFunc()
	{
		base._restoreAnimeStartFunc();
		m_inOutAnime.end = false;
		m_inOutAnime.mode = 0;
		setupUnits(false);
	}

	public override void _returnAnimeStartFunc()
	{
		m_inOutAnime.end = false;
		m_inOutAnime.mode = 1;
		base._returnAnimeStartFunc();
	}

	public override void endFunc()
	{
		if (m_callback != null)
		{
			m_callback();
		}
	}

	public override string getGuidanceText()
	{
		return "部隊の編成を行います。枠をタッチすると、リストから選択できます。";
	}

	/// <summary>
	/// Saves all three forces, as the server expects; sub pilots go in the rotated order that
	/// loading undoes (local 13 to 15 first, then 7 to 12).
	/// </summary>
	private NetworkThreadObject createSaveForceThread(bool dummy = true)
	{
		return new NetworkThreadObject(delegate()
		{
			save_force_Q q = new save_force_Q();
			q.user_id = LocalSaveData.getUserID();
			q.ticket_id = LocalSaveData.getTicketID();
			q.make_force(3);
			q.num = 3;
			int[] subSlots = { 13, 14, 15, 7, 8, 9, 10, 11, 12 };
			for (int i = 0; i < 3; i++)
			{
				ForceInfo[] force = GlobalDatas.m_userdata.m_force[i];
				q.force[i].force_index = (byte)(i + 1);
				q.force[i].force_id = GlobalDatas.m_userdata.m_force_item_id[i];
				for (int j = 0; j < 6; j++)
				{
					q.force[i].unit_user_item_ids[j] = force[j].UnitNumber;
					q.force[i].character_user_item_ids[j] = force[j].CharNumber;
					q.force[i].option_part_user_item_ids[j] = force[j].OpNumber;
				}
				q.force[i].ship_user_item_id = force[ForceInfo.SHIP_INDEX].UnitNumber;
				q.force[i].ship_character_user_item_id = force[ForceInfo.SHIP_INDEX].CharNumber;
				q.force[i].ship_option_part_user_item_id = force[ForceInfo.SHIP_INDEX].OpNumber;
				MachineParameter leader = MachineParameter.createObject(0, i);
				q.force[i].leader_id = leader.m_unit.getSeverItemID();
				q.force[i].leader_character_id = leader.m_chara.getSeverItemID();
				q.force[i].leader_option_part = leader.m_part.getSeverItemID();
				for (int k = 0; k < subSlots.Length; k++)
				{
					q.force[i].character_user_item_ids[6 + k] = force[subSlots[k]].CharNumber;
				}
			}
			return q;
		}, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			m_connect = false;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Runs after the save succeeded: the new force becomes the one compared against, and the
	/// editor closes.
	/// </summary>
	private NetworkThreadObject createEndCall()
	{
		return new NetworkThreadObject(() => null, MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r)
		{
			LocalSaveData.deleteTicketID();
			for (int i = 0; i < SAVE_SLOT_NUM; i++)
			{
				ForceInfo.copy(ref m_before[i], ref GlobalDatas.m_userdata.m_force[m_offset][i]);
			}
			m_connect = false;
			_returnAnimeStartFunc();
		}), MenuScene.m_instance.createErrorCall(delegate
		{
			m_connect = false;
		}), true, 0, 0, false, string.Empty);
	}
}
