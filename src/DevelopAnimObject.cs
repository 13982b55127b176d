/*
 * Plays the development animation with two card textures and a tip texture bound into its slots,
 * and lets the player skip the intro and then end a prompt loop with a press and release. Each
 * frame, main() moves from intro to loop to run-out. It sets speed and sound-effect overrides for
 * one Update and then restores them. draw() renders while depth testing is turned off, and nothing
 * runs once the animation reports its end.
 */
using UnityEngine;

public class DevelopAnimObject : WebviewAnimInterface {
    bool m_touch;
    /// <summary>
    /// True only for a press made after the intro was skipped, so the skipping touch's own release
    /// does not end the loop.
    /// </summary>
    bool m_isTouch;
    bool m_isEnd;
    bool m_loop = true;
    SpriteAnimeObject m_anim = new SpriteAnimeObject();
    float m_textAnim = -1.0f;
    SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();
    public DevelopAnimObject( int arg1 , int arg2 ) {
        m_anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/kaihatsu.bytes" );
        m_anim.ChangeSeq( 1 );
        m_anim.m_speed = 0.7f;
        m_touchAnim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes" );
        m_touchAnim.m_scale.Set( 1.5f ,1.5f ,1 );
        m_touchAnim.m_pos.Set( 200 , 300 , 0 );
        m_touchAnim.Update();

        IResTextureManager.load( getCordPath( arg1 ) );
        IResTextureManager.load( getCordPath( arg2 ) );
        // The tip texture is chosen by arg2, the same id whose card fills slot 1.
        string coma = GameParameter.createComaTipPath( arg2 );
        IResTextureManager.load( coma );

        // Slot 0 takes arg1's card, slot 1 takes arg2's card and slot 4 takes the tip. Every other
        // slot keeps what the file loaded.
        m_anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath( arg1 );
        m_anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getCordPath( arg2 );
        m_anim.m_player.m_anim.m_header.m_filePtr[4].m_unityName = coma;

        m_anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo( getCordPath( arg1 ) );
        m_anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo( getCordPath( arg2 ) );
        m_anim.m_player.m_tex[4] = IResTextureManager.getTextureInfo( coma );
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
                    // Ends looping after a fresh press is released, and plays the restarted
                    // sequence to its end at a one-frame speed of 360.
                    m_loop = false;
                    m_anim.m_player.RestartSeq();
                    m_anim.m_speed = 360.0f;
                    m_anim.setSeFlag( false );
                }
                m_textAnim += 0.02f;
                if( m_textAnim >= 1.0f ) {
                    m_textAnim = -1.0f;
                }
                m_touchAnim.m_pos.Set( 200 , 300 , 0 );
                // The alpha is the squared phase times 255, so for example -0.5 gives 63.
                m_touchAnim.color.setA( (byte)( m_textAnim * m_textAnim * 255 ) );
            } else {
                if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ) {
                    m_anim.m_player.RestartSeq();
                    m_anim.m_speed = 240.0f;
                    m_anim.setSeFlag( false );
                    IResSceneManager.m_soundManager.stopSeAll();
                    m_touch = true;
                }
            }
            // Skips the intro once total time reaches 360, the same as a touch but without
            // stopping sound effects.
            if( m_anim.m_player.m_totalTime >= 360 ) {
                m_anim.m_player.RestartSeq();
                m_anim.m_speed = 240.0f;
                m_anim.setSeFlag( false );
                m_touch = true;
            }
        } else {
        }

        m_anim.Update();
        m_anim.setSeFlag( true );
        // Restoring the speed and sound flag after Update keeps the overrides above to one frame.
        m_anim.m_speed = 0.7f;
        m_isEnd = m_anim.isEnd();
    }
    public void draw() {
        if( m_isEnd ) {
            return;
        }
        // The previous depth state is put back after drawing.
        bool depthEnable = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable( false );
        m_anim.Draw();
        if( m_loop && m_touch ) {
            m_touchAnim.Draw();
        }
        IRes2DManager.setDepthEnable( depthEnable );
    }
    string getCordPath( int id ) {
        return GameParameter.getCordPath( id );
    }
    public bool isEnd() {
        return m_isEnd;
    }

}
