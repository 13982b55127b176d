
/// <summary>
/// A maintenance notice drawn over the menu, with a yes button and a no button built from copies of
/// the global sprite animation. createObject builds it and stores the callbacks, and the touched
/// button decides which callback runs. The object never ends by itself, so whatever owns it has to
/// remove it.
/// </summary>
public class MaintenanceCautionObject : CautionObject{
	SpriteAnimeObject m_anim = new SpriteAnimeObject();
	string m_str;
	string m_url;

	IResTouchButton m_yes;
	IResTouchButton m_no;
	IResTouchButton m_urlb;

	Callback m_yesCallback;
	Callback m_noCallback;
	Callback m_urlCallback;

	bool wait;
	bool end;
	Callback call;
	
	public void init( bool yes, bool no, bool url, string text, string urlcommand ){
		m_url = urlcommand;
		m_str = text;
		m_anim.copy( m_globalAnim );
		if( yes ){
			m_yes = new IResTouchButton();
			SpriteAnimeObject anim = new SpriteAnimeObject();
			// Each button gets its own copy of the animation so that changing its sequence does
			// not affect the shared m_anim.
			anim.copy( m_anim );
			anim.ChangeSeq( 2 );

			m_yes.setSpriteAnime( anim, 0, 0, false,false);
			m_yes.noTouchIndex = 2;
			m_yes.onTouchIndex = 2;
			m_yes.m_touchSe = SoundManager.SeNumber.SE_ok;
			m_yes.Width = 360;
			m_yes.Height = 50;
			// The yes button sits above the no button, which is at y 285, and both are 360 by 50.
			m_yes.Pos.Set( 290, 362, 0 );
		}
		if( no ){
			m_no = new IResTouchButton();
			SpriteAnimeObject anim = new SpriteAnimeObject();
			anim.copy( m_anim );
			anim.ChangeSeq( 3 );
			
			m_no.setSpriteAnime( anim, 0, 0, false,false);
			m_no.noTouchIndex = 3;
			m_no.onTouchIndex = 3;
			m_no.m_touchSe = SoundManager.SeNumber.SE_cancel;
			m_no.Width = 360;
			m_no.Height = 50;
			m_no.Pos.Set( 290, 285, 0 );
		}
	}
	
	public override void main(IResInput input){
		// Yes is checked first, so at most one callback runs per call even if both buttons report
		// a touch release.
		if( m_yes != null && m_yes.isTouchUp( input ) ){
			m_yesCallback();
			return;
		}
		if( m_no != null && m_no.isTouchUp( input ) ){
			m_noCallback();
			return;
		}
		return;
	}

	public override bool isEnd(){
		return false;
	}

	public override void draw(){
		// Pending sprites are sent before the depth clear so that this notice draws over them.
		IRes2DManager.sendBuffer();
		IRes2DManager.clearDepth( 0, 0, 720, 960, 100 );
		IRes.Math.Vector3 stock = IRes2DManager.m_drawOffset;
		// The draw offset is moved to follow the camera's vertical offset while the notice is
		// drawn.
		IRes2DManager.m_drawOffset.set( 0, IResSceneManager.getCameraOffset().y, 0 );
		IRes2DManager.drawSprite( "Image/maintenance", 0, 0, 720, 480, 10,IRes.Math.Matrix44.identity() );
		// The text is drawn twice, first in black one pixel down and right, then in white, to give
		// it a drop shadow.
		IRes2DManager.drawText(m_str, 719, 479, 0, UnityEngine.Color.black, 10, 10, UnityEngine.TextAnchor.LowerRight );
		IRes2DManager.drawText(m_str, 718, 478, 0, UnityEngine.Color.white, 10, 10, UnityEngine.TextAnchor.LowerRight );
		IRes2DManager.m_drawOffset = stock;
	}

	static public MaintenanceCautionObject createObject(string str, string url, Callback yes, Callback no, Callback curl ){
		MaintenanceCautionObject obj = new MaintenanceCautionObject();
		// The url flag is true whenever a url string is given.
		obj.init( true, true, !(url == null), str, url );
		obj.m_yesCallback = yes;
		obj.m_noCallback = no;
		obj.m_urlCallback = curl;
		return obj;
	}
}
