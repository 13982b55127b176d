/*
 * Plays the ship or unit design animation with card and tip textures swapped in, and lets the
 * player skip the intro, watch a looping part with a blinking touch prompt, then release to
 * finish. The constructor loads every texture and binds it into the animation's file slots. Each
 * frame, main() moves through three phases: intro, loop with prompt, and run to the end. draw()
 * renders the current phase with depth testing turned off. After the animation reports its end,
 * both main() and draw() do nothing.
 */
using UnityEngine;

public class DesignAnimObject : WebviewAnimInterface {
    /// <summary>
    /// Becomes true once the intro is skipped, either by a touch or by total time reaching 360.
    /// From then on the prompt is shown and a press-and-release ends the loop.
    /// </summary>
    bool m_touch;
    /// <summary>
    /// Set only by a press seen after m_touch is true, so releasing the touch that skipped the
    /// intro does not also end the loop.
    /// </summary>
    bool m_isTouch;
    bool m_isEnd;
    bool m_loop = true;
    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    /// <summary>
    /// Steps by 0.02 from -1 to just under 1, then wraps. Its square times 255 is the prompt alpha,
    /// so the prompt fades from opaque to clear and back every 100 frames.
    /// </summary>
    float m_textAnim = -1.0f;
    SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();

    public DesignAnimObject( long arg1 , long arg2 , long id , NewDesignObject.TYPE type ) {
        m_anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/sekkei.bytes" );
        m_anim.ChangeSeq( 1 );
        m_anim.m_speed = 0.7f;
        m_touchAnim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes" );
        m_touchAnim.m_scale.Set( 1.5f ,1.5f ,1 );
        m_touchAnim.m_pos.Set( 200 , 300 , 0 );
        m_touchAnim.Update();
        
        // All three card textures and the tip texture are loaded before the switch fetches them
        // back by the same paths.
        IResTextureManager.load( type == NewDesignObject.TYPE.SHIP ? GameParameter.createShipCardPath( arg1 ) : GameParameter.createUnitCardPath( arg1 ) );
        IResTextureManager.load( type == NewDesignObject.TYPE.SHIP ? GameParameter.createShipCardPath( arg2 ) : GameParameter.createUnitCardPath( arg2 ) );
        IResTextureManager.load( type == NewDesignObject.TYPE.SHIP ? GameParameter.createShipCardPath( id ) : GameParameter.createUnitCardPath( id ) );
        string c = GameParameter.createComaTipPath( id );
        IResTextureManager.load( c );

        // Rebinds animation slots 1 to 4 as arg2's card, the tip for id, arg1's card, then id's
        // card. A type other than UNIT or SHIP leaves the slots as the file defined them.
        switch( type ) {
        case NewDesignObject.TYPE.UNIT:
            m_anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = GameParameter.createUnitCardPath( arg2 );
            m_anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = c;
            m_anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = GameParameter.createUnitCardPath( arg1 );
            m_anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = GameParameter.createUnitCardPath( id );
            m_anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( GameParameter.createUnitCardPath( arg2 ) );
            m_anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( c );
            m_anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( GameParameter.createUnitCardPath( arg1 ) );
            m_anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( GameParameter.createUnitCardPath( id ) );
            break;
        case NewDesignObject.TYPE.SHIP:
            m_anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = GameParameter.createShipCardPath( arg2 );
            m_anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = c;
            m_anim.m_player.m_anim.m_header.m_filePtr[3].m_unityName = GameParameter.createShipCardPath( arg1 );
            m_anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = GameParameter.createShipCardPath( id );
            m_anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( GameParameter.createShipCardPath( arg2 ) );
            m_anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( c );
            m_anim.m_player.m_tex[3] = IResTextureManager.getTextureInfo( GameParameter.createShipCardPath( arg1 ) );
            m_anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( GameParameter.createShipCardPath( id ) );
            break;
        }
    }
    public void main( IResInput input ) {
        if( m_isEnd ) {
            return;
        }
        if( m_loop ) {
            if( m_touch ) {
                if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ) {
                    m_isTouch = true;
                } else if( input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_isTouch ) {
                    m_loop = false;
                    m_anim.setSeFlag( false );
                    m_anim.m_player.RestartSeq();
                    // The high speed and muted sound effects last for only this frame's Update,
                    // because both are restored right after it.
                    m_anim.m_speed = 360.0f;
                }
                m_textAnim += 0.02f;
                if( m_textAnim >= 1.0f ) {
                    m_textAnim = -1.0f;
                }
                m_touchAnim.m_pos.Set( 200 , 300 , 0 );
                // Worked example: m_textAnim of -0.5 gives 0.25 * 255 = 63.75, which the cast
                // turns into 63.
                m_touchAnim.color.setA( (byte)( m_textAnim * m_textAnim * 255 ) );
            } else {
                if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ) {
                    m_anim.m_player.RestartSeq();
                    m_anim.m_speed = 240.0f;
                    m_anim.setSeFlag( false );
                    // Only a touch stops sound effects that are already playing; the timed skip
                    // below does not.
                    IResSceneManager.m_soundManager.stopSeAll();
                    m_touch = true;
                }
            }
            // Skips the intro automatically once total time reaches 360, even with no input.
            if( m_anim.m_player.m_totalTime >= 360 ) {
                m_anim.m_player.RestartSeq();
                m_anim.m_speed = 240.0f;
                m_anim.setSeFlag( false );
                m_touch = true;
            }
        } else {
        }

        m_anim.Update();
        // Resetting these here limits any skip or finish override to the single Update above.
        m_anim.setSeFlag( true );
        m_anim.m_speed = 0.7f;
        m_isEnd = m_anim.isEnd();
    }
    public void draw() {
        if( m_isEnd ) {
            return;
        }
        // The caller's depth setting is saved and restored so that turning it off affects only
        // these draws.
        bool depthEnable = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable( false );
        m_anim.Draw();
        if( m_loop && m_touch ) {
            m_touchAnim.Draw();
        }
        IRes2DManager.setDepthEnable( depthEnable );
    }
    public bool isEnd() {
        return m_isEnd;
    }
}
