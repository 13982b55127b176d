/// <summary>
/// Shows a test text message as an event object, ended by a countdown of exec calls or at once by a
/// touch. While the window is unfinished and its trigger fires, getChengeMode returns EVENT_STOP,
/// and update keeps the trigger advancing.
/// </summary>
public class MessageWindow : EventManager.EventObjectInterface
	{
	    public EventTrigger m_trigger;
	    private SpriteAnimeObject m_obj = new SpriteAnimeObject();
	    /// <summary>
	    /// Counts exec calls left; from 300 with no touch it reaches 0 after 300 calls.
	    /// </summary>
	    protected short m_time = 300;
	
	    public MessageWindow() {}
	
	    /** コンストラクター */
	    public static MessageWindow createObject(EventTrigger trigger)
	    {
	        MessageWindow obj = new MessageWindow();
	        obj.load();
	        // Set after load, so load must not rely on the trigger.
	        obj.m_trigger = trigger;
	        return obj;
	    }
	    public void load()
	    {
	    }
	    public bool isEnd()
	    {
	        return m_time == 0;
	    }
	    public bool isActive()
	    {
	        return m_trigger.isTrigger();
	    }
	    public void exec(IResInput input)
	    {
	        if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_TOUCH)
	        {
	            m_time = 0;
	        }
	        // MAX holds the count at 0, so a touch leaves 0 here rather than -1.
	        m_time = (short)IRes.Math.Common.MAX( 0, m_time - 1);
	    }
	    public int getPriority()
	    {
	        return 900;
	    }
	    public byte getChengeMode()
	    {
	        return ( !isEnd() && m_trigger.isTrigger() ) ? EventManager.EVENT_STOP : EventManager.EVENT_NONE;
	    }
	    public void draw()
	    {
	        // Both sprites are translated by the camera's vertical offset so the window stays in
	        // view as the camera scrolls.
	        IRes2DManager.drawSprite("notexture",-1,-1, 856.0f,482.0f, -20.0f,IRes.Math.Matrix44.createTranslate(0.0f , IResSceneManager.getCameraOffset().y ,0), 0,0,0,0.2f,0,0,0,0);
	        IRes2DManager.drawSprite("notexture", 10.0f,280.0f, 846.0f,470.0f, -30.0f,IRes.Math.Matrix44.createTranslate(0.0f , IResSceneManager.getCameraOffset().y ,0), 0,0,1,0.8f,0,0,0,0);
	
	        IRes2DManager.drawText("text event test",20.0f,290+IResSceneManager.getCameraOffset().y,-40.0f,UnityEngine.Color.white,10.0f,10.0f,UnityEngine.TextAnchor.UpperLeft);
	    }
	    public bool isAddUnit() { return false; }
	    public void update()
	    {
	        m_trigger.update();
	    }
	}
