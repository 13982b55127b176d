/*
 * Plays a raid boss sprite animation that repeats its last ten frames until the player taps and
 * releases, then plays out to its end. The constructor loads the animation and a touch prompt,
 * main advances input and playback once per frame, draw renders both, and isEnd reports when
 * playback has stopped.
 */
using UnityEngine;

internal class BonusRaidBossAnimObject : WebviewAnimInterface
{
	public BonusRaidBossAnimObject(string str = null,short seq = 0) 
	{
		// A non-null str replaces the default file and picks sequence seq; otherwise sequence 1 of
		// the default file plays.
		string path = GameResourcesRoot.EFFECT_PATH + "anim/raidboss_ma.bytes";
		if(str != null){
			path = str;
		}
		m_anim.LoadFromFile(path);
		if(str != null){
			m_anim.ChangeSeq(seq);
		}else{
			m_anim.ChangeSeq(1);
		}
		m_anim.m_speed = 1.0f;
		m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/touch.bytes");
		m_touchAnim.m_scale.Set(1.5f,1.5f,1.0f);
		m_touchAnim.m_pos.Set(200,300,0);
		m_touchAnim.Update();
		
		loop_end = m_anim.m_player.m_anim.getSeq(0).m_totalFrame;
		// Example: 120 frames in sequence 0 give loop_end 120 and loop_start 110.
		loop_start = loop_end - 10.0f;
		
		for(int i =0; i <  m_anim.m_player.m_anim.getNumSeq(); i++){
			m_anim.m_player.m_anim.getSeq(i).m_loopType = SpriteAnimetion.O_SEQ_LOOPTYPE_STOP;
		}
	}
	
	
	public void main(IResInput input)
	{
		if(m_isEnd == true){
			return ;
		}
		if(m_loop == true){
			// The first touch jumps to loop_start and shows the prompt; a later press followed by
			// a release jumps to loop_end and leaves the loop.
			if(m_touch == false){
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
					m_anim.m_player.RestartSeq();
					m_anim.m_speed = loop_start;
					m_anim.setSeFlag(false);
					m_touch = true;
				}
			}else{
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
					m_isTouch = true;
				}else if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP){
					if(m_isTouch == true){
						m_loop = false;
						m_anim.m_player.RestartSeq();
						m_anim.m_speed = loop_end;
						m_anim.setSeFlag(false);
					}
				}
				m_textAnim += 0.02f;
				if(m_textAnim >= 1.0f){
					m_textAnim = -1.0f;
				}
				m_touchAnim.m_pos.Set(200,300,0);
				// m_textAnim cycles from -1 to 1 in 0.02 steps, so the squared alpha fades from
				// 255 to 0 and back; at -0.5 the alpha is 63.
				m_touchAnim.color.setA((byte)(m_textAnim*m_textAnim*255));
			}
			
			// The player stops once it reaches loop_end, so the jump back is taken on the last frame.
			if(m_anim.m_player.m_totalTime >= loop_end - 1.0f){
				m_anim.m_player.RestartSeq();
				m_anim.m_speed = loop_start;
				m_anim.setSeFlag(false);
				m_touch = true;
			}
		}
		
		m_anim.Update();
		// A jump speed set above lasts for this one Update only; normal speed and sound effects
		// are restored right after it.
		m_anim.m_speed = 1.0f;
		m_anim.setSeFlag(true);
		m_isEnd = m_anim.isEnd();
	}
	
	public void draw()
	{
		if(m_isEnd == true){
			return ;
		}

		bool depthEnable = IRes2DManager.getDepthEnable();
		IRes2DManager.setDepthEnable(false);
			m_anim.Draw();
			if(m_loop == true && m_touch == true){
				m_touchAnim.Draw();
			}
		IRes2DManager.setDepthEnable(depthEnable);
	}
	
	public bool isEnd()
	{
		return m_isEnd;
	}
	
	bool m_loop = true;
	SpriteAnimeObject m_anim = new SpriteAnimeObject();
	float loop_start;
	float loop_end;
	bool m_touch=false;
	bool m_isTouch=false;
	float m_textAnim= -1;
	SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();
	
	
	bool m_isEnd = false;
};
