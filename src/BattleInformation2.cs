/*
 * Shows a pre-battle conditions screen as an event object: win, lose and trigger text, an optional
 * two-digit break countdown, a pulsing touch prompt and, after a reopen, two buttons. createObject
 * builds everything, then exec handles input and draw renders each frame, while getChengeMode
 * returns EVENT_STOP until isEnd reports the screen has finished. Two transition animations,
 * move_base_anim and move_button_anim, move the panel from x -720 and the buttons from x 720 to 0
 * over keys 0 and 30. endMode and changeMode set them to mode 1; reset and changeModeEnd set mode
 * 0. An optional SkillConbiObject2 from setSkillViewer lets button 2 swap the panel for a skill
 * view and back.
 */
using System;
using UnityEngine;
using IRes;
using IRes.Math;

/**
 * バトル開始前画面（戦闘開始メニュー）
 */
public class BattleInformation2 : EventManager.EventObjectInterface{
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	/// <summary>
	/// False only when the trigger text is exactly "なし"; together with m_waitMode and m_isGBreak it
	/// decides whether the countdown is drawn.
	/// </summary>
	private bool m_hasBreak;
	private bool m_waitMode;
	/// <summary>
	/// Characters of the two-digit countdown built in reset; draw maps each one to sprite sequence
	/// 4 + (char - '0'), so "07" uses sequences 4 and 11.
	/// </summary>
	private char[] m_array;
	private bool m_touchFlag;
	private SpriteAnimeObject m_anim_breakTime = new SpriteAnimeObject();
	
	private bool m_anim_end;
	private float m_anim_offset;
	private bool m_isGBreak;
	public void setGBkreak( bool flag ){
		m_isGBreak=flag;
	}
	private byte m_anim_move;

	private int m_breakTime;
	
	private SpriteAnimeObject m_touch = new SpriteAnimeObject();
	/// <summary>
	/// Runs from -1 toward 1 in steps of 0.015 and wraps back to -1; its square sets the touch
	/// prompt alpha.
	/// </summary>
	private float m_color = -1;

	/** アニメーションのテーブル */
	public IRes_TransAnimeObject move_base_anim,move_button_anim;
	
	/// <summary>
	/// Target object whose pos.x is driven by move_base_anim; draw adds pos.x to every panel
	/// element so they slide together. move_button plays the same role for the buttons.
	/// </summary>
	public IRes_AnimeObject move_base = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1),
											0, string.Empty, new Color(1, 1, 1, 1), 0, 1f, true);
	
	public IRes_AnimeObject move_button = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1),
											0, string.Empty, new Color(1, 1, 1, 1), 0, 1f, true);
											
	/// <summary>
	/// Non-null while a button press animation plays; exec acts on m_button_mode only after it
	/// ends, and draw advances it.
	/// </summary>
	private SpriteAnimeObject m_push_anim;
	private IResTouchButton m_botton_1;
	private IResTouchButton m_botton_2;
	
	private string m_win = string.Empty;
	private string m_lose = string.Empty;
	private string m_trigger = string.Empty;


    /// <summary>
    /// 0 while waiting for the first touch, 1 after that touch dismisses the screen, SPEED after
    /// reset reopens it; the buttons are only drawn and checked when it is above 1.
    /// </summary>
    private int m_mode;
    /// <summary>
    /// Which button started m_push_anim: 0 for button 1 (close), 1 for button 2 (skill view
    /// toggle).
    /// </summary>
    private int m_button_mode;
    /// <summary>
    /// Set by endMode; once true exec stops handling input and endModeEnd waits for the panel to
    /// finish moving.
    /// </summary>
    private bool m_end_mode;
    private SkillConbiObject2 m_skillConbiObj;
    /// <summary>
    /// Set by changeMode; changeModeEnd clears it once both animations are done and then activates
    /// the skill view.
    /// </summary>
    private bool m_change_mode;

    private const int SPEED = 10;

	/// <summary>
	/// Splits trigger at commas: the first part is the displayed trigger text and a second part, if
	/// any, is parsed as the break time. A parse failure is only printed, leaving m_breakTime at 0.
	/// </summary>
	public static BattleInformation2 createObject(string win,string lose,string trigger){
		BattleInformation2 _this = new BattleInformation2();
		_this.load();
		_this.m_win = win;
		_this.m_lose = lose;
		
		_this.m_hasBreak = trigger != "なし";
		string[] t=trigger.Split(',');
		_this.m_trigger = t[ 0 ];
		if( t.Length > 1 ){
			try{
				_this.m_breakTime = int.Parse( t[ 1 ] );
			}catch( Exception e ){
				ZenleVo.PsUtility.PrintStackTrace(e);
			}
		}
		
		_this.m_anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes" );
		_this.m_anim.m_pos.Set( 100, 100, -20 );
		_this.m_anim.ChangeSeq( 0 );
		_this.m_anim.Update();
		
		_this.m_anim_breakTime.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes" );
		_this.m_anim_breakTime.m_pos.Set( 100, 100, -20 );
		_this.m_anim_breakTime.ChangeSeq( 3 );
		_this.m_anim_breakTime.Update();
		
		_this.m_touch.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes" );
		_this.m_touch.m_scale.Set( 2, 2, 1 );
		_this.m_touch.m_pos.Set( 200, 380, 0 );
		_this.m_touch.ChangeSeq( 0 );
		_this.m_touch.Update();
		
		_this.m_anim_end = false;
		
		
		_this.m_anim_offset = -720;
		_this.m_anim_move = 0;
		
		// Panel key 0 is at x -720, key 30 at 0; the button animation mirrors it from x 720. The
		// update right after construction applies the first frame before anything is drawn.
		_this.move_base_anim = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, 1, _this.move_base, 0, new float[]{00,30}, new UnityEngine.Vector3[]{ new UnityEngine.Vector3( -720, 0, 0 ), new UnityEngine.Vector3( 0, 0, 0 ) } );
		_this.move_base_anim.update(); 

		_this.move_button_anim = new IRes_TransAnimeObject( IRes_Animetion.PlayType.Normal, 1, _this.move_button, 0, new float[]{00,30}, new UnityEngine.Vector3[]{ new UnityEngine.Vector3( 720, 0, 0 ), new UnityEngine.Vector3( 0, 0, 0 ) } );
		_this.move_button_anim.update();
		
		SpriteAnimeObject anim = new SpriteAnimeObject();
		anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes" );
		anim.ChangeSeq( 1 );
		// Button 1 uses sequence 1 for both touch states; its press animation is sequence 2.
		_this.m_botton_1 = new IResTouchButton();
		_this.m_botton_1.Width = 100;
		_this.m_botton_1.Height = 30;
		_this.m_botton_1.setSpriteAnime( anim, 0, 0, false, false );
		_this.m_botton_1.noTouchIndex = 1;
		_this.m_botton_1.onTouchIndex = 1;
		_this.m_botton_1.Pos = new UnityEngine.Vector3( 610, 440, 0 );
		_this.m_botton_1.m_touchSe = 1;

		SpriteAnimeObject anim2 = new SpriteAnimeObject();
		anim2.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes" );
		anim2.ChangeSeq( 14 );
		// Button 2 starts with sequence 14; changeModeEnd swaps in sequence 15 while the skill
		// view is shown and back to 14 after it.
		_this.m_botton_2 = new IResTouchButton();
		_this.m_botton_2.Width = 100;
		_this.m_botton_2.Height = 60;
		_this.m_botton_2.setSpriteAnime( anim2, 0, 0, false, false );
		_this.m_botton_2.noTouchIndex = 14;
		_this.m_botton_2.onTouchIndex = 14;
		_this.m_botton_2.Pos = new UnityEngine.Vector3( 570, 0, 0 );
		_this.m_botton_2.m_touchSe = 1;

		return _this;
	}

	/// <summary>
	/// Prepares the screen for another showing. The countdown is m_breakTime minus
	/// BattleChecker.getTime(), passed through Common.CLAMP with 99 and 0 and formatted "{0:00}",
	/// so 7 becomes "07".
	/// </summary>
	public void reset() {
		m_color = -1;
		m_touchFlag = false;
		m_waitMode = true;
		
		string breakStr = string.Format("{0:00}", Common.CLAMP(99, 0, (m_breakTime - BattleChecker.getTime())));
		
		m_array = breakStr.ToCharArray();

		resetEnd();
		// m_mode above 0 means the screen was already dismissed once, so it comes back in SPEED
		// mode with buttons enabled, both animations replayed in mode 0 and button 2 rebuilt with
		// sequence 14.
		if (m_mode > 0) {
			m_mode = SPEED;
			move_base_anim.mode = 0;
			move_base_anim.end = false;

			move_button_anim.mode = 0;
			move_button_anim.end = false;
			m_end_mode = false;
			m_change_mode = false;

			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
			anim.ChangeSeq(14);
			this.m_botton_2 = new IResTouchButton();
			this.m_botton_2.Width = 100;
			this.m_botton_2.Height = 60;
			this.m_botton_2.setSpriteAnime(anim, 0, 0, false, false);
			this.m_botton_2.noTouchIndex = 14;
			this.m_botton_2.onTouchIndex = 14;
			this.m_botton_2.Pos = new UnityEngine.Vector3(570, 0, 0);
			this.m_botton_2.m_touchSe = 1;
		}
	}

	public void load() {
	}

	/// <summary>
	/// Ends either when the skill view finishes its own end transition or when endModeEnd holds.
	/// The first case also sets m_skillConbiObj to null, so setSkillViewer must run again before
	/// the skill view can return.
	/// </summary>
	public bool isEnd() {
        if (m_skillConbiObj != null && m_skillConbiObj.endModeEnd())
        {
            m_skillConbiObj = null;
            return true;
        }
        return endModeEnd();
	}
	
	public bool isActive(){
		return true;
	}
	

	/// <summary>
	/// Order per frame: record a touch, advance both transitions, stop if ending, finish any
	/// pending mode change, then handle either a finished press animation, the active skill view,
	/// or the base panel.
	/// </summary>
	public void exec( IResInput input ){
		if ( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ) {
			// A release only dismisses the first screen if a touch was seen since reset, so a
			// release left over from earlier input is ignored.
			m_touchFlag = true;
		}
        move_base_anim.update();
        move_button_anim.update();
        if (m_end_mode)
        {
            return;
        }
        changeModeEnd();
        if (m_push_anim != null)
        {
            if (m_push_anim.isEnd())
            {
                m_push_anim = null;
                // Button 1 closes: from the skill view it ends that view and moves the buttons in
                // mode 1; otherwise the whole panel leaves through endMode.
                if (m_button_mode == 0)
                {
                    if (m_skillConbiObj != null && m_skillConbiObj.m_active)
                    {
                        m_skillConbiObj.endMode();
                        move_button_anim.mode = 1;
                        move_button_anim.end = false;
                    }
                    else
                    {
                        endMode();
                    }
                }
                else if (m_button_mode == 1)
                {
                    // Button 2 toggles: from the skill view it asks that view to change back,
                    // otherwise it starts changeMode to move the panel in mode 1 and open the
                    // view.
                    if (m_skillConbiObj != null)
                    {
                        if (m_skillConbiObj.m_active)
                        {
                            m_skillConbiObj.changeMode();
                            move_button_anim.mode = 1;
                            move_button_anim.end = false;
                        }
                        else
                        {
                            changeMode();
                        }
                    }
                }
            }
        }
        else if (m_skillConbiObj != null && m_skillConbiObj.m_active)
        {
            m_skillConbiObj.main(input);

            // Buttons are only checked while the skill view reports it accepts input.
            if (m_skillConbiObj.isInput())
            {
                if (m_mode > 1 && m_botton_1.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                    m_push_anim.ChangeSeq(2);
                    m_push_anim.m_pos.Set(610, 445, 0);
                    m_button_mode = 0;
                }
                if (m_skillConbiObj != null && m_mode > 1 && m_botton_2.isTouchUp(input))
                {
                    m_push_anim = new SpriteAnimeObject();
                    m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                    m_push_anim.ChangeSeq(16);
                    m_push_anim.m_pos.Set(570, 0, 0);
                    m_button_mode = 1;
                }
            }
        }
        else
        {
            // Base panel input waits until its transition has finished.
            if (move_base_anim.isEnd())
            {
                if (input.getState(0) == IResInput.InputTouchState.INPUT_STATE_UP
                    && m_touchFlag && m_mode == 0
                    && move_base_anim.isEnd())
                {
                    m_mode = 1;
                    endMode();
                }
                // Requiring SPEED and isInput blocks the buttons during the first showing and
                // while either transition is running.
                if (m_mode == SPEED && isInput())
                {
                    if (m_mode > 1 && m_botton_1.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                        m_push_anim.ChangeSeq(2);
                        m_push_anim.m_pos.Set(610, 445, 0);
                        m_button_mode = 0;
                    }

                    if (m_skillConbiObj != null && m_mode > 1 && m_botton_2.isTouchUp(input))
                    {
                        m_push_anim = new SpriteAnimeObject();
                        m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes");
                        m_push_anim.ChangeSeq(16);
                        m_push_anim.m_pos.Set(570, 0, 0);
                        m_button_mode = 1;
                    }
                }
            }

            // Alpha is m_color² × 255: 255 at -1, 0 at 0 and rising again toward 1, so the prompt
            // fades out and in about every 134 frames.
            m_touch.color.setA((byte)((m_color * m_color) * 255));
            m_anim.Update();
            m_touch.Update();

            m_color += 0.015f;
            if (m_color >= 1) {
                m_color = -1;
            }
        }
	}

	public int getPriority(){
		return 700;
	}
	
	/// <summary>
	/// Keeps the event manager at EVENT_STOP until isEnd; since isEnd can clear m_skillConbiObj,
	/// calling this has that side effect too.
	/// </summary>
	public byte getChengeMode(){
		return isEnd() ? (byte)0 : EventManager.EVENT_STOP;
	}
	
	
	public void draw(){

		// Depth testing is off for the overlay, panel and text and is restored before the skill
		// view and the buttons are drawn.
		bool depth = IRes2DManager.getDepthEnable();
		IRes2DManager.setDepthEnable(false);
		IRes2DManager.drawSprite(string.Empty,0,0,720,960,0,0,0,0,0.5f,0,0,0,0);
		
		m_anim.Draw(Matrix44.createTranslate(0 + move_base.pos.x, 0 + IResSceneManager.getCameraOffset().y, 0));
		
		// The countdown digits start at x 455 and are spaced 40 apart, moving with the panel.
		if (m_waitMode && m_hasBreak && !m_isGBreak ) {
			m_anim_breakTime.Draw(Matrix44.createScale(0.9f, 1, 1) * Matrix44.createTranslate(35 + move_base.pos.x, 0 + IResSceneManager.getCameraOffset().y, 0));
			for (int i = 0; i < m_array.Length; i++) {
				m_anim_breakTime.drawSetSequenceAndTime((short)(4 + m_array[i] - 48), 0, 
				Matrix44.createTranslate(455 + i * 40 + move_base.pos.x, 315 + IResSceneManager.getCameraOffset().y, 0));
			}
		}
		drawShadowText( m_win, 360 + move_base.pos.x, 150 );
		drawShadowText( m_lose, 360 + move_base.pos.x, 220 );
		drawShadowText( m_trigger, 360 + move_base.pos.x, 293 );
		
		// The touch prompt only appears on the first showing and only after the panel has finished
		// moving.
		if( m_mode == 0 && move_base_anim.isEnd() ){
			m_touch.Draw(Matrix44.createScale(1.5f, 1.5f, 1) * Matrix44.createTranslate(200 + move_base.pos.x, 380 + IResSceneManager.getCameraOffset().y, 0));
		}
		
		IRes2DManager.setDepthEnable( depth );
		
		if( m_skillConbiObj != null && m_skillConbiObj.m_active ){
			m_skillConbiObj.draw();
		}
		
		
		// Buttons and the press animation are drawn with the draw offset set to the camera's y
		// offset; the previous offset is copied first and restored at the end.
		IRes.Math.Vector3 def = new IRes.Math.Vector3( IRes2DManager.m_drawOffset );
		IRes2DManager.m_drawOffset.set( 0, IResSceneManager.getCameraOffset().y, 0 );
		if( m_mode > 1 && m_botton_1 != null ){
			m_botton_1.Pos.Set( 610+move_button.pos.x, 445, 0 );
			m_botton_1.draw();
		}
		
		if( m_skillConbiObj != null && m_mode > 1 && m_botton_2 != null ){
			m_botton_2.Pos.Set( 570+move_button.pos.x, 0, 0 );
			m_botton_2.draw();
		}
		
		if( m_push_anim != null ){
			m_push_anim.Update();
			m_push_anim.Draw();
		}
		IRes2DManager.m_drawOffset.set( def.x,def.y,def.z );
	}
	

	/// <summary>
	/// Draws the text twice, in black shifted 1 right and in white shifted 1 down, both centred at
	/// size 12, with width from getStringSafeSize_Width limited by 350 (720 - 370).
	/// </summary>
	public void drawShadowText(string text, float x, float y) {
		y += IResSceneManager.getCameraOffset().y;
		float width = IRes2DManager.getStringSafeSize_Width(text, 12, 720 - 370);
		IRes2DManager.drawText(text, x+1, y, 0, Color.black, width, 12, TextAnchor.MiddleCenter);
		IRes2DManager.drawText(text, x+0, y+1, 0, Color.white, width, 12, TextAnchor.MiddleCenter);
	}

	public bool isAddUnit() {
		return false;
	}

	public bool isEndAnim() {
		return m_anim.isEnd();
	}

	public void update() {
	}

	/// <summary>
	/// Resets the same three fields as resetEnd, but only when obj is non-null and its m_inAnim is
	/// set.
	/// </summary>
	public void setSkillConbiDrawObj( ActiveSkillConbiObject obj ){
		if( obj != null && obj.m_inAnim ){
			m_anim_offset = -720;
			m_anim_move = 0;
			m_anim_end = false;
		}
	}

	public void resetEnd() {
		m_anim_end = false;
		m_anim_offset = -720;
		m_anim_move = 0;
	}

	/// <summary>
	/// True only when both the panel and button transitions have finished.
	/// </summary>
	public bool isInput() {
		return move_base_anim.isEnd() && move_button_anim.isEnd();
	}

	public void endMode() {
		this.move_base_anim.mode = 1;
		this.move_base_anim.end = false;
		
		this.move_button_anim.mode = 1;
		this.move_button_anim.end = false;
		m_end_mode = true;
	}

    public bool endModeEnd()
    {
        return m_end_mode && move_base_anim.isEnd();
    }

	/// <summary>
	/// A null argument removes the skill view, which hides button 2 and disables its input.
	/// </summary>
	public void setSkillViewer( CharacterSkill units ) {
		m_skillConbiObj = units != null ? new SkillConbiObject2( units ) : null;
	}


	public void changeMode() {
		this.move_base_anim.mode = 1;
		this.move_base_anim.end = false;
		
		this.move_button_anim.mode = 1;
		this.move_button_anim.end = false;
		
		m_change_mode = true;
		
	}


	/// <summary>
	/// Called each frame from exec; returns true on the frame a transition completes. The first
	/// branch runs once the panel and buttons have finished in mode 1: it activates the skill view,
	/// moves it and the buttons in mode 0 and shows button 2 as sequence 15. exec only calls
	/// changeMode when m_skillConbiObj is set.
	/// </summary>
	public bool changeModeEnd() {
		if( m_change_mode && move_base_anim.isEnd() && move_button_anim.isEnd() ){
			m_skillConbiObj.m_active = true;
			m_change_mode = false;
			this.m_skillConbiObj.move_anim.mode = 0;
			this.m_skillConbiObj.move_anim.end = false;
			
			this.move_button_anim.mode = 0;
			this.move_button_anim.end = false;
			

			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes" );
			anim.ChangeSeq( 15 );
			this.m_botton_2 = new IResTouchButton();
			this.m_botton_2.Width = 100;
			this.m_botton_2.Height = 60;
			this.m_botton_2.setSpriteAnime( anim, 0, 0, false, false );
			this.m_botton_2.noTouchIndex = 15;
			this.m_botton_2.onTouchIndex = 15;
			this.m_botton_2.Pos = new UnityEngine.Vector3( 570, 0, 0 );
			this.m_botton_2.m_touchSe = 1;
			

			return true;
		}
		// When the skill view finishes changing back, the panel and buttons are reset to mode 0
		// and button 2 returns to sequence 14.
		if( m_skillConbiObj != null && m_skillConbiObj.changeModeEnd() ){
			this.move_base_anim.mode = 0;
			this.move_base_anim.end = false;
			
			this.move_button_anim.mode = 0;
			this.move_button_anim.end = false;
			

			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/jouken2.bytes" );
			anim.ChangeSeq( 14 );
			this.m_botton_2 = new IResTouchButton();
			this.m_botton_2.Width = 100;
			this.m_botton_2.Height = 60;
			this.m_botton_2.setSpriteAnime( anim, 0, 0, false, false );
			this.m_botton_2.noTouchIndex = 14;
			this.m_botton_2.onTouchIndex = 14;
			this.m_botton_2.Pos = new UnityEngine.Vector3( 570, 0, 0 );
			this.m_botton_2.m_touchSe = 1;
			

			return true;
		}
		return false;
	}
}
