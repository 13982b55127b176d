/*
 * Plays a result sprite animation whose two texture slots show the images from getCordPath and
 * getIconPath for the given id. It loops between frames 360 and 480 until the player taps and
 * releases, then plays to its end. main handles input and playback each frame, draw renders the
 * animation and a pulsing touch prompt, and isEnd reports completion.
 */
using UnityEngine;

public class ResultAnimetionObject : WebviewAnimInterface
{
	public ResultAnimetionObject(long id,bool special) 
	{
		// Both variants loop between the same times and differ only in the file loaded; playback
		// runs at speed 0.7.
		if(special == false)
		{
			m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/result_01.bytes");
			start_time = 360.0f;
			end_time = 480.0f;
		}
		else
		{
			m_anim.LoadFromFile(GameResourcesRoot.EFFECT_PATH + "anim/result_02.bytes");
			start_time = 360.0f;
			end_time = 480.0f;
		}
		m_anim.ChangeSeq(1);
		m_anim.m_speed = 0.7f;
		m_touchAnim.LoadFromFile(GameResourcesRoot.MENU_PATH+"data/anim/touch.bytes");
		m_touchAnim.m_scale.Set(1.5f,1.5f,1.0f);
		m_touchAnim.m_pos.Set(200,300,0);
		m_touchAnim.Update();
		
		// The textures are loaded first. Entries 0 and 1 of the animation's file table and the
		// player's texture slots are then pointed at them, so the animation draws these images.
		IResTextureManager.load(getCordPath(id));
		IResTextureManager.load(getIconPath(id));
		
		m_anim.m_player.m_anim.m_header.m_filePtr[0].m_unityName = getCordPath(id);
		m_anim.m_player.m_anim.m_header.m_filePtr[1].m_unityName = getIconPath(id);
		
		m_anim.m_player.m_tex[0] = IResTextureManager.getTextureInfo(getCordPath(id));
		m_anim.m_player.m_tex[1] = IResTextureManager.getTextureInfo(getIconPath(id));
	}
	
	private string getCordPath(long id)
	{
		return GameParameter.getCordPath(id);
	}
	private string getIconPath(long id)
	{
		return GameParameter.createComaTipPath(id);
	}
	
	public void main(IResInput input)
	{
		if(m_isEnd == true){
			return ;
		}
		if(m_loop == true){
			if(m_touch == false){
				// The first touch jumps to start_time, stops all playing sound effects and shows
				// the prompt; a later press followed by a release jumps to end_time and leaves the
				// loop.
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
					m_anim.m_player.RestartSeq();
					m_anim.m_speed = start_time;
					m_anim.setSeFlag(false);
					m_touch = true;
					IResSceneManager.m_soundManager.stopSeAll();
				}
			}else{
				if(input.m_state == IResInput.InputTouchState.INPUT_STATE_TOUCH){
					m_isTouch = true;
				}else if(input.m_state == IResInput.InputTouchState.INPUT_STATE_UP){
					if(m_isTouch == true){
						m_loop = false;
						m_anim.m_player.RestartSeq();
						m_anim.m_speed = end_time;
						m_anim.setSeFlag(false);
					}
				}
				m_textAnim += 0.02f;
				if(m_textAnim >= 1.0f){
					m_textAnim = -1.0f;
				}
				m_touchAnim.m_pos.Set(200,300,0);
				m_touchAnim.color.setA((byte)(m_textAnim*m_textAnim*255));
			}
			
			// Without a touch, reaching end_time also jumps back to start_time and turns the
			// prompt on.
			if(m_anim.m_player.m_totalTime >= end_time){
				m_anim.m_player.RestartSeq();
				m_anim.m_speed = start_time;
				m_anim.setSeFlag(false);
				m_touch = true;
			}
		}
		
		// A jump speed lasts for this Update only; the normal 0.7 speed and sound effects return
		// afterwards.
		m_anim.Update();
		m_anim.setSeFlag(true);
		m_anim.m_speed = 0.7f;
		
		
		m_isEnd = m_anim.isEnd();
	}
	
	public void draw()
	{
		if(m_isEnd == true){
			return ;
		}

		// Depth testing is off while drawing, and the caller's setting is restored afterwards.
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
	float start_time,end_time;
	bool m_touch=false;
	bool m_isTouch=false;
	float m_textAnim= -1;
	SpriteAnimeObject m_touchAnim = new SpriteAnimeObject();
	
	
	bool m_isEnd = false;
};
