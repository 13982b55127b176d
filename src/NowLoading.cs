/*
 * Plays a connection animation from the resource file: init loads it and rewinds to sequence 0,
 * main advances it each frame, and end rewinds it again.
 */
using UnityEngine;

using IRes.Math;

/*
 * 
 * 通信中アイコン等の
 * ネットワークで通信中で一定時間動作状態を維持しなければならないもの
 * 
 * 
 */

class NowLoading
{
	SpriteAnimeObject m_connectAnim=new SpriteAnimeObject();

	public NowLoading(){
		
	}

	public void init(){
		
		m_connectAnim.LoadFromFileResouce("FrameWork/anim/connect.bytes");
		
		m_connectAnim.ChangeSeq(0);
		m_connectAnim.Update();
	}
	
	public void main(){
		m_connectAnim.Update();
	}
	
	public void draw(){  
		// Depth testing is turned off only while the icon draws at the camera offset, then turned
		// back on.
		IRes2DManager.setDepthEnable(false);
		m_connectAnim.Draw(Matrix44.createTranslate(Common.UnityToIResVal(IResSceneManager.getCameraOffset())));
		IRes2DManager.setDepthEnable(true);
	}
	
	public void end(){ 
		m_connectAnim.ChangeSeq(0);
		m_connectAnim.Update();
	}
}
