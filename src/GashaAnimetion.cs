/*
 * Plays a draw animation that loops an intro until the player touches or the intro reaches
 * end_time, then shows a pulsing touch prompt. After a press and release it jumps to the ending
 * and runs until the sprite animation reports its end. The constructor loads the sequence and the
 * textures for the given id, main advances the state each frame, draw renders it, and isEnd tells
 * the caller when both stop working.
 */
using UnityEngine;

public class GashaAnimetion : WebviewAnimInterface
{
	protected bool m_touch, m_isTouch, m_isEnd;
	protected bool m_loop	= true;
    protected float start_time;
    protected float end_time;
    //アニメーションデータ
    protected SpriteAnimeObject m_anim = new SpriteAnimeObject();
    protected float m_textAnim = -1;
    protected SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();

	public GashaAnimetion( int id, bool special ){
		// An id of -1 leaves both animations unloaded so that subclasses can load their own files.
		if( id == -1) return;
		// アニメーションデータの読み込み
		if(special)
        {
			m_anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/gasha_02.bytes" );

		}
        else
        {
			m_anim.LoadFromFile( GameResourcesRoot.EFFECT_PATH + "anim/gasha_01.bytes" );
		}
        start_time = 120.0f;
        end_time = 240.0f;
		m_anim.ChangeSeq( 1 );
		m_anim.m_speed = 0.7f;

		m_touchAnim.LoadFromFile( GameResourcesRoot.MENU_PATH + "data/anim/touch.bytes" );
		//タッチのアニメーションをデータを拡大縮小させる。
		m_touchAnim.m_scale.Set( 1.5f, 1.5f, 1.0f );
		//タッチのアニメーションを表示位置を調整する。
		m_touchAnim.m_pos.Set( 200, 300, 0 );
		m_touchAnim.Update();

		// テクスチャの読み込み
		IResTextureManager.load( getCordPath(id) );
		// Slots 2 and 13 are the card picture and its tip; both the file name and the texture info
		// are replaced.
		m_anim.m_player.m_anim.m_header.m_filePtr[2].m_unityName = getCordPath(id);
		m_anim.m_player.m_anim.m_header.m_filePtr[13].m_unityName = GameParameter.createComaTipPath(id);
		m_anim.m_player.m_tex[2] = IResTextureManager.getTextureInfo( getCordPath(id) );
		m_anim.m_player.m_tex[13] = IResTextureManager.getTextureInfo( GameParameter.createComaTipPath(id) );
		if( getGoldEffect(id)){
			for( int i=0; i<m_anim.m_player.m_anim.m_header.m_filePtr.Length; i++)
			{
				if( m_anim.m_player.m_anim.m_header.m_filePtr[i].m_unityName == GameResourcesRoot.EFFECT_PATH + "anim/tex/gasha_01.png" ){
					m_anim.m_player.m_anim.m_header.m_filePtr[i].m_unityName = GameResourcesRoot.EFFECT_PATH + "anim/tex/gasha_03.png";
				}
			}
		}
	}
    protected string getCordPath( int id )
    {
        return GameParameter.getCordPath(id);
	}
	protected bool getGoldEffect( int id){
		GameParameter.getRandum(100);
		// The id range picks the object kind: above 40000000 a CharaObject, above 30000000 an
		// MSObject and above 20000000 a WSObject, each needing rarity 5 or more; lower ids never
		// get the gold effect.
		if( id > 40000000){
			CharaObject c = CharaObject.createObjectNoSave(id, 0, 0);
			if( c.getRarity() >= 5 ) {
            	if (GameParameter.getRandum(100) < 100)
            	{
                	return true;
				}
			}
		}else if( id > 30000000){
			MSObject m = MSObject.createObjectNoSave(id, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
            if (m.getRarity() >= 5)
            {
                return true;
            }
		}else if( id>20000000){
			WSObject w = WSObject.createObjectNoSave(id, 0, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
            if (w.getRarity() >= 5)
            {
                if (GameParameter.getRandum(100) < 100)
                {
                    return true;
                }
            }
		}
		return false;
	}

	//更新処理 「毎フレーム」呼ばれるモノ
	public virtual void main( IResInput input )
    {
		if( m_isEnd ) return;
		if(m_loop){
			if( m_touch ){
				if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ){
					m_isTouch = true;
				}else if( input.m_state == IResInput.InputTouchState.INPUT_STATE_UP && m_isTouch){
					m_loop = false;
					m_anim.m_player.RestartSeq();
					// m_speed holds end_time for the next Update only, since it is reset to 0.7
					// right after, and the sound effect flag is likewise off for just that frame.
					m_anim.m_speed = end_time;
					m_anim.setSeFlag(false);
				}
				// m_textAnim climbs from -1 to 1 in steps of 0.02 and wraps, and alpha is its
				// square times 255, so the prompt fades from opaque (-1) to invisible (0) and back
				// over each cycle.
				m_textAnim += 0.02f;
				if( m_textAnim >= 1.0f ) m_textAnim = -1;

				m_touchAnim.m_pos.Set( 200, 300, 0 );
				m_touchAnim.color.setA( ( byte )(m_textAnim * m_textAnim * 255) );
			}else if( input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH ){
				m_anim.m_player.RestartSeq();
				m_anim.m_speed = start_time;
				m_anim.setSeFlag(false);
				IResSceneManager.m_soundManager.stopSeAll();
				m_touch = true;
			}
			if( m_anim.m_player.m_totalTime >= end_time){
				m_anim.m_player.RestartSeq();
				m_anim.m_player.m_anim.m_header.m_seqPtr[1].m_loopType = SpriteAnimetion.O_SEQ_LOOPTYPE_STOP;
				m_anim.m_speed =start_time;
				m_anim.setSeFlag(false);
				m_touch = true;
			}
		}
		m_anim.Update();
		m_anim.m_speed = 0.7f;
		m_anim.setSeFlag(true);
		m_isEnd = m_anim.isEnd();
	}
	//描画処理 「毎フレーム」呼ばれるモノ
	public virtual void draw()
    {
		if( m_isEnd ) return;
		bool depthEnable = IRes2DManager.getDepthEnable();
		IRes2DManager.setDepthEnable( false );
		//アニメ描画
		m_anim.Draw();
		if( m_loop && m_touch ){
			m_touchAnim.Draw();

		}
		IRes2DManager.setDepthEnable( depthEnable );
    }
    //終了判断
    public bool isEnd()
    {
        return m_isEnd;
    }
}
