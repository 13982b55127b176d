/*
 * Blocking battle event that plays an animation over a darkened screen and shows a "count / max"
 * counter. It then moves the camera and fades the darkening away. exec moves m_mode through 0 to
 * 4: animation, fade to black, a one-frame camera move, fade out, then done. Creating an event
 * sets the static isEvent, and load bumps the shared BattleSceneV3Main.ReinforcementCount, so the
 * counter drawn includes this event.
 */
using UnityEngine;
using IRes;
using IRes.Math;

public class ReinforcementEventV3 : EventManager.EventObjectInterface
{
	/// <summary>
	/// The m_alpha default of 0.5 is the darkening level shown while the mode 0 animation plays.
	/// </summary>
	public SpriteAnimeObject m_obj = new SpriteAnimeObject();
	public ScriptManagerV3.LabelObjectV3.CameraDataV3 m_cameraData;
	public int m_mode;
	public UnitManagerV3 m_unitManager;
	public float m_alpha = 0.5f;
	public bool m_se;

	protected int m_counter;
	private Material NumberMat;

	/// <summary>
	/// The digit texture is read as 11 equal columns: digits 0–9, then the slash in column 10. For
	/// example, a count of 3 samples u from 3/11 to 4/11.
	/// </summary>
	private const float NumberMatOfs = 1f / 11f;

	/// <summary>
	/// Set true when an event is created, and cleared only when isEnd sees mode 4.
	/// </summary>
	public static bool isEvent = false;

	public static ReinforcementEventV3 createObject( UnitManager managr, ScriptManager script, string srp )
	{
		ReinforcementEventV3 ret = new ReinforcementEventV3();
		// The script form takes its camera target from the label srp. It also appends a camera
		// event to that label, built from the manager's current offset, camera target and army.
		ret.m_cameraData = ((ScriptManagerV3)script).getCameraInfo( srp );
		ret.m_unitManager = (UnitManagerV3)managr;

		ret.load();

		((ScriptManagerV3)script).addScriptEvent( srp, new ScriptManagerV3.LabelObjectV3.CameraEvent_AddV3( managr.m_offset, managr.m_cameraTarget, managr.m_cameraArmy, true ) );

		isEvent = true;

		return ret;
	}

	public static ReinforcementEventV3 createObject( UnitManager managr, float offset )
	{
		ReinforcementEventV3 ret = new ReinforcementEventV3();
		ret.m_cameraData = new ScriptManagerV3.LabelObjectV3.CameraDataV3();
		// A target of -1 sends mode 2 down the fixed-offset branch.
		ret.m_cameraData.target = -1;
		ret.m_cameraData.offset = offset;
		ret.m_unitManager = (UnitManagerV3)managr;

		ret.load();

		isEvent = true;

		return ret;
	}

	public virtual void load()
	{
		m_obj.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/zouen.bytes" );
		m_obj.ChangeSeq( 0 );
		m_obj.m_pos.Set( 0, 0, -51 );
		m_obj.m_scale.Set( 1, 1, 1 );
		m_obj.m_speed = 1;
		m_obj.Update();

		Sprite ts = Resources.Load<Sprite>( "Image/battleV3UI/suuji" );
		NumberMat = new Material ((Material)Resources.Load("FrameWork/NoDepthMaterial"));
		NumberMat.mainTexture = ts.texture;

		BattleSceneV3Main.ReinforcementCount++;

	}

	public virtual bool isEnd()
	{
		// isEnd is also called by getChengeMode, so polling the change mode clears isEvent once
		// mode 4 is reached.
		if( m_mode == 4 ){
			isEvent = false;
		}
		return m_mode == 4;
	}

	public virtual void playSe()
	{
		// m_se makes the sound play once even though mode 0 calls playSe every frame.
		if( !m_se ){
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(35), 0 );
			m_se = true;
		}
	}


	public bool isActive()
	{
		return true;
	}

	public void exec( IResInput input )
	{
		switch (m_mode) {
			case 0:
			playSe();
			// The animation follows the camera each frame and scales with v3_width/720. When it
			// finishes, the darkening fade starts.
			m_obj.m_pos.Set( IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, -51 );
			m_obj.m_scale.x = m_obj.m_scale.y = BattleSceneV3.v3_width / 720f;
			m_obj.Update();
				if( m_obj.isEnd() ){
				m_mode = 1;
				m_counter = 0;
			}

			break;
			case 1:
			m_counter++;
			// Alpha rises from 0.5 (a counter of 6 gives 0.75) and is held at 1 once the counter
			// passes 12.
			m_alpha = 0.5f + (0.5f*(m_counter/12f));
			if( m_counter > 12 ){
				m_alpha = 1;
				m_mode = 2;
			}
			break;
			case 2:
			if (m_cameraData != null) {
				m_unitManager.m_cameraTarget = -1;
				// A script target is first looked up among the live units. If none matches, it is
				// looked up in the battle data by a two-digit ID, where 7 becomes "07". A tile
				// position found there is scaled by 30 to get the camera point.
				if( m_cameraData.target > -1 ){
					//スクリプト指定
					BattleUnitV3 unitBase = null;

					foreach (BattleUnitV3 b in m_unitManager.m_allUnit) {
						if (b.m_id == m_cameraData.target) {
							unitBase = b;
							break;
						}
					}

					if (unitBase != null) {
						m_unitManager.setCameraTargetForV3 (unitBase, true);
					}else {
						PrilaLio.GameConnectProt.battle_base_param unit = BattleScene.searchUnitToID(string.Format("{0:00}", m_cameraData.target));
						if( unit != null ){
							m_unitManager.setCameraTargetForV3(unit.pos_x*30, unit.pos_y*30);
						}					
					}
				}else {
					// With no target, only the vertical camera offset is applied.
					m_unitManager.m_offset_y = m_cameraData.offset;
					m_unitManager.updateCameraTargetForV3(true);
				}

			}
			m_mode = 3;
			m_counter = 0;
			break;

			case 3:
			m_counter++;
			// Alpha falls from 1 toward 0 over 13 frames, and mode 4 marks the event as ended.
			m_alpha = 1 - (m_counter/12f);
			if( m_counter > 12 ){
				m_alpha = 0;
				m_mode = 4;
			}
			break;
			case 4:

			break;
		}
	}

	public int getPriority()
	{
		//比較に時間がかかるので・・・
		return 3000;
	}

	public byte getChengeMode()
	{
		// Other events are held with EVENT_STOP until this one ends.
		return isEnd() ? EventManager.EVENT_NONE : EventManager.EVENT_STOP;
	}

	public void draw()
	{
		//DepthBufferをOFF
		bool a = IRes2DManager.getDepthEnable();
		// Depth testing is switched off so the overlay draws over the scene, and the previous
		// setting is restored at the end.
		IRes2DManager.setDepthEnable( false );

		// 暗転
		IRes2DManager.drawSprite( string.Empty, -1, -1, IResSceneManager.DrawWindowWidth, IResSceneManager.DrawWindowHeight, -20, Matrix44.createTranslate( IResSceneManager.getCameraOffset().x, IResSceneManager.getCameraOffset().y, 3 ), 0, 0, 0, m_alpha, 0, 0, 0, 0);

		if( !m_obj.isEnd() ){
			m_obj.Draw();
		}

		// The counter frame, the count, the slash and the maximum are drawn only while the mode 0
		// animation is running.
		if( m_mode == 0 ){
			// テロップ枠
			IRes2DManager.drawSprite( "Image/battleV3UI/suuji_window", 0, 0, 259, 60, -20,
                                     Matrix44.createTranslate(IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width / 2 - 130, IResSceneManager.getCameraOffset().y + 354, 3), 1, 1, 1, 1, 0, 0, 1, 1);
			// ウエーブ数
			IRes2DManager.drawSprite( NumberMat, 0, 0, 48, 48, -20, Matrix44.createTranslate( IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width / 2 - 60, IResSceneManager.getCameraOffset().y + 360, 3 ), 1, 1, 1, 1, NumberMatOfs * BattleSceneV3Main.ReinforcementCount, 0, NumberMatOfs * (BattleSceneV3Main.ReinforcementCount + 1), 1 );

			// /（スラッシュ）
			IRes2DManager.drawSprite( NumberMat, 0, 0, 48, 48, -20, Matrix44.createTranslate( IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width / 2 - 24, IResSceneManager.getCameraOffset().y + 360, 3 ), 1, 1, 1, 1, NumberMatOfs * 10, 0, NumberMatOfs * 11, 1 );

			// ウエーブ数の最大値
			IRes2DManager.drawSprite( NumberMat, 0, 0, 48, 48, -20, Matrix44.createTranslate( IResSceneManager.getCameraOffset().x + BattleSceneV3.v3_width / 2 + 12, IResSceneManager.getCameraOffset().y + 360, 3 ), 1, 1, 1, 1, NumberMatOfs * BattleSceneV3Main.ReinforcementCountMax, 0, NumberMatOfs * (BattleSceneV3Main.ReinforcementCountMax + 1), 1 );
		}

		//DepthBufferをもとに戻す
		IRes2DManager.setDepthEnable( a );

	}

	public bool isAddUnit()
	{
		return false;
	}

	public void update()
	{

	}
}
