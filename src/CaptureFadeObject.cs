/// <summary>
/// Fades out a screenshot over a scene change. initCapture stores a fresh capture in a static
/// texture shared by all instances. createObject copies the static base material around that
/// texture, so the capture and the material must be set beforehand. Each main call counts m_time
/// down, and draw fades and enlarges the image until the count reaches zero.
/// </summary>
public class CaptureFadeObject{
	private static UnityEngine.Texture2D m_captureTextue;
	public static UnityEngine.Material m_baseMaterial;
	public UnityEngine.Material m_useMaterial;
	public float m_time = 60;
	private float m_base = 1f/60f;
	public delegate void Callback();
	
	public static string capture_path = "capture_tex";
	public static void initCapture( CaptureFadeObject.Callback back ){
		if( m_captureTextue != null ){
			// The previous capture is removed from the texture manager before a new one is
			// requested, because each capture is registered under the same path.
			IResTextureManager.deleteTexture( capture_path );
			m_captureTextue = null;
		}
		IResSceneManager.getInstance().screenCapture( (UnityEngine.Texture2D tex)=>{
			m_captureTextue = tex;
			if( back != null )
				back();
		});
	}

	public static CaptureFadeObject createObject(){
		CaptureFadeObject cfo = new CaptureFadeObject();
		// Without a capture the object starts already finished, so draw does nothing.
		if( m_captureTextue == null )
			cfo.m_time = 0;
		else {
			IResTextureManager.addTextureMap( capture_path, m_captureTextue );
		}
		cfo.m_useMaterial = new UnityEngine.Material( m_baseMaterial );
		cfo.m_useMaterial.mainTexture = m_captureTextue;
		return cfo;
	}
	
	public bool isEnd(){
		return m_time == 0;
	}
	
	public void main(){
		if( m_time == 0 )
			return;
		m_time = IRes.Math.Common.MAX(0, m_time - 1 );
	}
	public void draw(){
		if( isEnd() )
			return;
		// With m_time at 60 and m_base at 1/60, the alpha falls from 1 to 0 and the scale grows
		// from 1 to 1.25; at m_time 30 the alpha is 0.5 and the scale 1.125. The quad is centred
		// on the origin, so the scaling happens about the screen centre.
		IRes2DManager.drawSprite( m_useMaterial, -360,-240,360,240, 0,
		                         IRes.Math.Matrix44.createScale( 1 + (1-m_time*m_base) * 0.25f, 1 + (1-m_time*m_base) * 0.25f, 1.0f ) *
		                         IRes.Math.Matrix44.createTranslate( 360, 240 + IResSceneManager.getCameraOffset().y,  0 ),
		                         1,1,1,m_time * m_base, 0,0,1,1 );
	}
}
