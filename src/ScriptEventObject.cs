/// <summary>
/// Runs one script label as an event: each exec calls the script's main for that label, and the
/// first false return ends the event. Until then getChengeMode returns EVENT_STOP, and draw renders
/// the label's output shifted by the camera's vertical offset.
/// </summary>
class ScriptEventObject : EventManager.EventObjectInterface
	{
	    protected ScriptManager m_script;
	    protected string m_label_name = "";
	    private UnitManager m_unitManager;
	    private bool m_end;
	    private int m_priority;
	    public ScriptEventObject()
	    {
	    }
	    /** コンストラクター */
	    public static ScriptEventObject createObject(ScriptManager script, string label, UnitManager manager, int priority)
	    {
	        ScriptEventObject obj = new ScriptEventObject();
	        obj.m_label_name = label;
	        obj.m_end = false;
	        obj.m_script = script;
	        obj.m_unitManager = manager;
	        obj.m_priority = priority;
	        return obj;
	    }
	
	    public bool isEnd()
	    {
	        return m_end;
	    }
	    public bool isActive()
	    {
	        return !m_end;
	    }
	    public void exec(IResInput input)
	    {
	        // m_end is never reset, so a finished label is not run again by this object.
	        if (!m_script.main(m_label_name, input, m_unitManager)) {
	             m_end = true;
	        }
	    }
	    public int getPriority()
	    {
	        return m_priority;
	    }
	    public byte getChengeMode()
	    {
	        return ( !isEnd() ) ? EventManager.EVENT_STOP : EventManager.EVENT_NONE;
	    }
	    public void draw()
	    {
	        IRes2DManager.clearDepth(0.0f,0.0f,720.0f,  960.0f,100.0f);
	        IRes2DManager.m_drawOffset.@set(0.0f , IResSceneManager.getCameraOffset().y , 0.0f);
	        m_script.draw(m_label_name);
	        IRes2DManager.sendBuffer();
	        // The offset goes back to zero after the buffer is sent so later drawing is not
	        // shifted.
	        IRes2DManager.m_drawOffset.@set(0 , 0 , 0);
	
	    }
	    /// <summary>
	    /// Returns true, unlike the other event objects here.
	    /// </summary>
	    public bool isAddUnit() { return true; }
	    public void update()
	    {
	    }
	}
