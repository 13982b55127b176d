/*
 * Runs a script label as a blocking event that shows speech balloons. Each exec step advances the
 * label through ScriptManagerV3.main until it returns false, which ends the event. draw renders
 * the same label at the camera position. The script passed in must be a ScriptManagerV3, since
 * every call casts it.
 */
using UnityEngine;
using IRes;

/// <summary>
/// スクリプト吹き出し表示のイベント
/// </summary>
internal class ScriptEventObjectV3 : EventManager.EventObjectInterface
{
	protected ScriptManager m_script;
	private UnitManager m_unitManager;
	protected string m_label_name = string.Empty;
	private bool m_end;
	private int m_priority;

	/// <summary>
	/// スクリプト吹き出し表示のイベント作成
	/// </summary>
	public static ScriptEventObjectV3 createObject( ScriptManager script, string label, UnitManager manager, int priority )
	{
		ScriptEventObjectV3 ret = new ScriptEventObjectV3();
		ret.m_label_name = label;
		ret.m_end = false;
		ret.m_script = script;
		ret.m_unitManager = manager;
		ret.m_priority = priority;
		return ret;
	}

	public bool isEnd()
	{
		return m_end;
	}


	public bool isActive()
	{
		return !m_end;
	}

	public void exec( IResInput input )
	{
		// When main returns false the event ends: isActive turns false and getChengeMode releases
		// other events with EVENT_NONE.
		if( !((ScriptManagerV3)m_script).main( m_label_name, input, m_unitManager ) ){
			m_end = true;
		}
	}

	public int getPriority()
	{
		return m_priority;
	}

	public byte getChengeMode()
	{
		return isEnd() ? EventManager.EVENT_NONE : EventManager.EVENT_STOP;
	}

	public void draw()
	{
		// Depth is cleared over the screen so the balloons draw on top. The buffer is sent before
		// the draw offset is reset to zero, so the script's drawing uses the camera offset and
		// later drawing does not.
		IRes2DManager.clearDepth( 0, 0, BattleSceneV3.v3_width, BattleSceneV3.v3_height, 100 );
		IRes2DManager.m_drawOffset.set( IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, 0 );
		((ScriptManagerV3)m_script).draw( m_label_name );
        IRes2DManager.sendBuffer();
		IRes2DManager.m_drawOffset.set( 0, 0, 0 );
	}

	public bool isAddUnit()
	{
		return true;
	}

	public void update(){}
}
