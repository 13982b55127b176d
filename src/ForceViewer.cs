/*
 * Read-only sub-scene showing another player's force: createObject builds the seven
 * MachineParameter entries and the text, and _init lays out seven ForceUnitObjectView slots and
 * the buttons. The in/out animation slides the panel between x 720 and 0. _main passes input to
 * the slots; return or back closes, and from the coliseum with a callback set, the battle button
 * closes as well. endFunc reports the choice once.
 */
using UnityEngine;

/// <summary>
/// Read-only view of another player's force: six units and the ship with the player's name, id
/// and terrain. From the coliseum it also offers the battle; the choice is reported through the
/// gc callback when the viewer has closed.
/// </summary>
public class ForceViewer : GGeneObjectInterface
{
	/// <summary>
	/// Screen the viewer was opened from.
	/// </summary>
	public enum FROMTYPE
	{
		NONE,
		FROMCOLISEUM,
		FROMFRIEND,
		FROMSOLO,
		FROMSPRANKING,
	}

	public delegate void GcCallback(bool battle);

	private const int SLOT_NUM = 7;

	public FROMTYPE m_fromtype = FROMTYPE.NONE;
	/// <summary>
	/// Filled by createObject; _init reads all seven entries, so a viewer made with the bare
	/// constructor needs this set before it is added.
	/// </summary>
	public MachineParameter[] force;

	public IRes_Object ForceView = new IRes_Object(new IRes.Math.Vector3(720f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);
	public IRes_TextObject user_name = new IRes_TextObject(new IRes.Math.Vector3(40f, 20f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, string.Empty, Color.white, new Vector2(9f, 9f), TextAnchor.UpperLeft);
	public IRes_TextObject user_id = new IRes_TextObject(new IRes.Math.Vector3(260f, 20f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, string.Empty, Color.white, new Vector2(9f, 9f), TextAnchor.UpperLeft);
	public IRes_TextObject user_rightness = new IRes_TextObject(new IRes.Math.Vector3(420f, 20f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, string.Empty, Color.white, new Vector2(9f, 9f), TextAnchor.UpperLeft);

	private IRes_TransAnimeObject m_inOutAnime;
	private ForceUnitObjectView[] m_units = new ForceUnitObjectView[SLOT_NUM];
	private IResTouchButton m_return = new IResTouchButton();
	private IResTouchButton m_battle = new IResTouchButton();
	private GcCallback m_gcCallback;
	private bool m_battleSelect;
	/// <summary>
	/// Stays empty when no record applies, and then _draw skips the line.
	/// </summary>
	private string m_record = string.Empty;

	public ForceViewer()
	{
	}

	/// <summary>
	/// Unit i reads charaid[i] and its sub pilot charaid[i + 9]; the ship reads charaid 6 to 8.
	/// time, point and friend fill the record line of the ranking screens.
	/// </summary>
	public static ForceViewer createObject(long[] unitid, byte[] unitlv, long[] charaid, byte[] charalv, long shipid, int shiplv, int shipopid, long shipcharaid, int shipcharalv, int[] opid, ForceViewer.FROMTYPE _from = ForceViewer.FROMTYPE.NONE, string user_name = "", string user_id = "", string user_rightness = "", bool wakaba = false, float time = 0f, long point = 0L, byte friend = 0)
	{
		ForceViewer viewer = new ForceViewer();
		viewer.m_fromtype = _from;
		viewer.force = new MachineParameter[SLOT_NUM];
		// Arrays must hold at least six unitid, unitlv and opid entries, and charaid needs 15:
		// indices 0 to 5, 6 to 8 for the ship, and 9 to 14 for sub pilots.
		for (int i = 0; i < 6; i++)
		{
			viewer.force[i] = MachineParameter.createObjectNormal(unitid[i], (short)unitlv[i], false, charaid[i], (short)charalv[i], charaid[i + 9], 0L, 0L, opid[i], GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0);
		}
		// The ship's main pilot is shipcharaid; charaid 6 to 8 fill its three extra pilot
		// arguments.
		viewer.force[6] = MachineParameter.createObjectNormal(shipid, (short)shiplv, true, shipcharaid, (short)shipcharalv, charaid[6], charaid[7], charaid[8], shipopid, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0, 0);
		viewer.user_name.text = user_name + (wakaba ? " (初心者)" : string.Empty);
		viewer.user_id.text = user_id;
		viewer.user_rightness.text = user_rightness;
		// The ranking screen always shows time, even when point is above 0; otherwise points show
		// for solo or any point above 0. Example: time 12.5 gives "タイム 12.50".
		if (_from == ForceViewer.FROMTYPE.FROMSPRANKING)
		{
			viewer.m_record = "タイム " + time.ToString("0.00");
		}
		else if (_from == ForceViewer.FROMTYPE.FROMSOLO || point > 0)
		{
			viewer.m_record = "ポイント " + point + (friend != 0 ? "  フレンド" : string.Empty);
		}
		return viewer;
	}

	public void set_gcCallback(GcCallback call)
	{
		m_gcCallback = call;
	}

	public override void _init()
	{
		user_name.root = ForceView;
		user_id.root = ForceView;
		user_rightness.root = ForceView;
		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_units[i] = new ForceUnitObjectView();
			m_units[i].init();
			m_units[i].setRoot(ForceView);
			// Units form two columns of three: slot 3 sits at x 40 + 330 = 370, y 70 + 100 = 170;
			// the ship is at (40, 370).
			m_units[i].ForceUnit.pos.set(i < 6 ? 40f + (i % 2) * 330f : 40f, i < 6 ? 70f + (i / 2) * 100f : 370f, 0f);
			m_units[i].setup(force[i], false, 0, i);
			m_units[i].setLeader(i == 0);
		}

		SpriteAnimeObject returnAnim = new SpriteAnimeObject();
		returnAnim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		returnAnim.ChangeSeq(4);
		m_return.setSpriteAnime(returnAnim, 0, 0, false, false);
		m_return.Width = 80;
		m_return.Height = 80;
		m_return.noTouchIndex = 4;
		m_return.onTouchIndex = 5;
		m_return.Pos = new Vector3(630f, 380f, 0f);
		// Touch sounds 3 and 4 match FSUIManager.BUTTON_SE CANCEL and DECIDE.
		m_return.m_touchSe = 3;

		m_battle.Width = 165;
		m_battle.Height = 60;
		m_battle.Pos = new Vector3(440f, 410f, 0f);
		m_battle.Text = "対戦する";
		m_battle.m_touchSe = 4;

		m_inOutAnime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, ForceView, 0, new float[] { 0f, 20f }, new Vector3[] { new Vector3(720f, 0f, 0f), new Vector3(0f, 0f, 0f) });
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
		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_units[i].main(input, null, null, null, null, null);
		}
		// Return is checked first, so if both buttons fire in one frame the viewer closes with
		// m_battleSelect still false.
		if (m_return.isTouchUp(input) || input.isBackKey())
		{
			_returnAnimeStartFunc();
			return;
		}
		// Same condition as the draw below, so the battle button reacts only when it is shown.
		if (m_fromtype == FROMTYPE.FROMCOLISEUM && m_gcCallback != null && m_battle.isTouchUp(input))
		{
			m_battleSelect = true;
			// The flag is set before closing so that endFunc reports true.
			_returnAnimeStartFunc();
		}
	}

	public override void _draw()
	{
		for (int i = 0; i < SLOT_NUM; i++)
		{
			m_units[i].draw();
		}
		user_name.draw();
		user_id.draw();
		user_rightness.draw();
		if (m_record != string.Empty)
		{
			// Drawn relative to the panel x, so it slides with the panel, under the name row at y
			// 20.
			IRes2DManager.drawText(m_record, ForceView.pos.x + 40f, 45f, 0f, Color.white, 9f, 9f, TextAnchor.UpperLeft);
		}
		m_return.draw();
		if (m_fromtype == FROMTYPE.FROMCOLISEUM && m_gcCallback != null)
		{
			m_battle.draw();
		}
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
	}

	public override void _returnAnimeStartFunc()
	{
		m_inOutAnime.end = false;
		m_inOutAnime.mode = 1;
		base._returnAnimeStartFunc();
	}

	/// <summary>
	/// Reports whether the battle was chosen; closing with return reports false.
	/// </summary>
	public override void endFunc()
	{
		if (m_gcCallback != null)
		{
			m_gcCallback(m_battleSelect);
			// Cleared after the call so a second endFunc does not report again.
			m_gcCallback = null;
		}
	}
}
