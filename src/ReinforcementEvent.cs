/// <summary>
/// Plays a reinforcement announcement: an animation over a dimming overlay, then a camera move,
/// then a fade-out. exec steps through modes 0 to 4, one step per call, and draw uses the m_alpha
/// and animation state that exec leaves. The static isEvent is set when an instance is created and
/// cleared once isEnd sees mode 4, so other code can test whether one is running. Until mode 4,
/// getChengeMode returns EVENT_STOP.
/// </summary>
public class ReinforcementEvent : EventManager.EventObjectInterface
	{
	    public static bool isEvent = false;
	
	    public ScriptManager.LabelObject.CameraData m_cameraData;
	    public int m_mode;
	    public UnitManager m_unitManager;
	    public bool m_se = false;
	    protected int m_counter;
	    public SpriteAnimeObject m_obj = new SpriteAnimeObject();
	    public float m_alpha = 0.5f;
	    public ReinforcementEvent() {}
	
	    public static ReinforcementEvent createObject(UnitManager managr, ScriptManager script, string srp)
	    {
	        ReinforcementEvent obj = new ReinforcementEvent();
	        // This can be null; mode 2 then leaves the camera alone.
	        obj.m_cameraData = script.getCameraInfo(srp);
	        obj.m_unitManager = managr;
	        obj.load();
	        // Passes the manager's offset, target and army as they are now, before mode 2 changes
	        // them.
	        script.addScriptEvent(srp, new ScriptManager.LabelObject.CameraEvent_Add(managr.m_offset , managr.m_cameraTarget , managr.m_cameraArmy , true));
	        isEvent = true;
	        return obj;
	    }
	
	    public static ReinforcementEvent createObject(UnitManager managr,float offset)
	    {
	        ReinforcementEvent obj = new ReinforcementEvent();
	        obj.m_cameraData = new ScriptManager.LabelObject.CameraData();
	        // A target of -1 sends mode 2 down the plain offset branch.
	        obj.m_cameraData.target = -1;
	        obj.m_cameraData.offset = offset;
	        obj.m_unitManager = managr;
	        obj.load();
	        isEvent = true;
	        return obj;
	    }
	    public virtual void load()
	    {
	        m_obj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/zouen.bytes");
	        m_obj.ChangeSeq( 0 );
	        m_obj.m_pos.Set( 0.0f , 0.0f , -51.0f );
	        m_obj.m_scale.Set( 1.0f , 1.0f , 1.0f );
	        m_obj.m_speed = 1.0f;
	        m_obj.Update();
	    }
	    public virtual bool isEnd()
	    {
	        // Reading isEnd has a side effect, so each getChengeMode call can also clear isEvent.
	        if (m_mode == 4) isEvent = false;
	        return m_mode == 4;
	    }
	    public virtual void playSe()
	    {
	        // The sound plays once even though mode 0 calls this on every exec until the animation
	        // ends.
	        if (m_se== false)
	        {
	            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath( 35 ) , 0);
	            m_se = true;
	        }
	    }
	    public bool isActive()
	    {
	        return true;
	    }
	    public void exec(IResInput input)
	    {
	        switch (m_mode)
	        {
	        case 0:
	            playSe();
	            // Keeps the animation at the camera's vertical offset while it plays.
	            m_obj.m_pos.Set( 0.0f,IResSceneManager.getCameraOffset().y , -51.0f );
	            m_obj.Update();
	            if (m_obj.isEnd())
	            {
	                m_mode = 1;
	                m_counter = 0;
	            }
	            break;
	        case 1:
	            m_counter++;
	            // Counter 1 gives about 0.54 and counter 12 gives 1.0; at 13 alpha is pinned to 1
	            // and mode 2 follows.
	            m_alpha = 0.5f+0.5f*(m_counter/12.0f);
	            if (m_counter > 12)
	            {
	                m_alpha = 1;
	                m_mode = 2;
	            }
	            break;
	
	        case 2:
	            if (m_cameraData != null)
	            {
	                // Cleared before either branch, so the old camera target is dropped even if
	                // the unit lookup finds nothing.
	                m_unitManager.m_cameraTarget = -1;
	                if (m_cameraData.target > -1)
	                {
	                    // IDs are searched as two-digit strings, so target 7 looks for "07".
	                    PrilaLio.GameConnectProt.battle_base_param unit = BattleScene.searchUnitToID(string.Format("{0:00}" , m_cameraData.target) );
	                    if( unit != null ){
	                        // Unit pos_y 10 gives -240+300 = 60; pos_y 30 gives 660, held to 480
	                        // by the clamp bounds of 0 and 480.
	                        m_unitManager.m_offset = IRes.Math.Common.CLAMP(480.0f,0.0f,-240.0f+unit.pos_y*30.0f);
	                        m_unitManager.updateCameraTarget();
	                    }
	                }
	                else
	                {
	                    m_unitManager.m_offset = IRes.Math.Common.CLAMP(480.0f,0.0f,m_cameraData.offset);
	                    m_unitManager.updateCameraTarget();
	                }
	            }
	            // Mode 3 follows after this single call whichever camera branch ran.
	            m_mode =3;
	            m_counter = 0;
	            break;
	
	        case 3:
	            m_counter++;
	            // Fades down from 1.0: counter 6 gives 0.5, and past 12 alpha is pinned to 0.
	            m_alpha = 1.0f-m_counter/12.0f;
	            if (m_counter > 12)
	            {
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
	        return 3000;
	    }
	    public byte getChengeMode()
	    {
	        return ( !isEnd() ) ? EventManager.EVENT_STOP : EventManager.EVENT_NONE;
	    }
	    public void draw()
	    {
	        // The depth setting is saved and restored so the overlay and animation draw without
	        // depth testing while later drawing keeps the previous setting.
	        bool depth_flag = IRes2DManager.getDepthEnable();
	        IRes2DManager.setDepthEnable(false);
	        IRes2DManager.drawSprite(string.Empty ,-1,-1, 802.0f,482.0f, -20.0f,IRes.Math.Matrix44.createTranslate(0 , IResSceneManager.getCameraOffset().y , 0), 0,0,0,m_alpha,0,0,0,0);
	        if( m_obj.isEnd() == false ){
	            m_obj.Draw();
	        }
	        IRes2DManager.setDepthEnable(depth_flag);
	    }
	    public bool isAddUnit() { return false; }
	    public void update()
	    {
	    }
	}
