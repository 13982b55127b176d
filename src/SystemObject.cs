/*
 * Builds modal confirmation popups for the menu scene and a standalone close button. Each popup
 * class queues its construction through createAddObject into IResSceneManager.m_callBack, and that
 * deferred delegate sets the callbacks and text, then hands the object to MenuScene.m_instance.
 * _init parents the sprites under a slide root, sizes the message text and builds a slide
 * animation between y 480 and 0. Input in _main raises a touch flag, _updateNomralAnime plays the
 * pressed-button effect until it ends, then records the choice and starts the out slide, and
 * endFunc invokes the callback for that choice. CloseButtonObject runs the same press, effect,
 * callback sequence inside its own main, driven by whoever owns it.
 */
using UnityEngine;





using IR = IRes;

using Vector3 = IRes.Math.Vector3;
using IRes;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;



/// <summary>
/// 確認用オブジェクトYESNO
/// </summary>
public class CautionObjectYesNo : GGeneObjectInterface
{
	public delegate void CallBack();

	/// <summary>
	/// Root of the whole popup, moved by m_anim; its pos is also added to the text draw position so
	/// the message slides together with the sprites.
	/// </summary>
	public IRes_Object QuestOpenCaution = new IRes_Object(new Vector3(0,480,0),new Vector3(1,1,1),0.0f);

	public IRes_AnimeObject				m_base			= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),0,1.0f,false);

	/// <summary>
	/// Position is relative to m_base once _init sets the parent chain.
	/// </summary>
	public IRes_AnimeObject				m_ng			= new IRes_AnimeObject(new Vector3(404,304,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),2,1.0f,false);

	/// <summary>
	/// Played only while touchflag_no is set, at button_effect_speed; reset when it ends so the
	/// next press starts it from the beginning.
	/// </summary>
	public IRes_AnimeObject				m_noeffect		= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),4,GameParameter.button_effect_speed,false);


	public IRes_AnimeObject				m_ok			= new IRes_AnimeObject(new Vector3(220,304,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),1,1.0f,false);

	public IRes_AnimeObject				m_yeseffect		= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),4,GameParameter.button_effect_speed,false);

	/// <summary>
	/// Touch area is the 90x38 rectangle given by the four corners; the (45,19) argument equals
	/// half that size. Parented to m_ok in _init, so it follows the button and the slide.
	/// </summary>
	public IRes_UnityTouchState			m_yestouch		= new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		new Vector2(45,19),-1,
		new Vector2(0,0), new Vector2(90,0),
		new Vector2(90,38), new Vector2(0,38));
	
	public IRes_UnityTouchState			m_notouch		= new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		new Vector2(45,19),-1,
		new Vector2(0,0), new Vector2(90,0),
		new Vector2(90,38), new Vector2(0,38));

	/// <summary>
	/// Created only in _init, so it is null before then; _inOutAnimetion and _isInOutAnimetionEnd
	/// guard for that.
	/// </summary>
	private IRes_TransAnimeObject m_anim;

	/// <summary>
	/// Set in _main when a button is released or back is pressed, cleared in _updateNomralAnime
	/// once the matching effect finishes.
	/// </summary>
	private bool		touchflag_yes;
	private bool		touchflag_no;

	private	CallBack		m_yes;
	private	CallBack		m_no;

	/// <summary>
	/// true after the yes effect ends, false after the no effect ends; it stays false if neither
	/// ended, so endFunc then runs m_no.
	/// </summary>
	private bool			mode;

	private IResFontSystem.IResStringData[] m_text;
	private float height_offset;
	private float text_size = 1.0f;


	/// <summary>
	/// m_text must already be set by createAddObject; a null array throws in the loops below, and
	/// an empty one yields an empty string to measure.
	/// </summary>
	public override void _init(){
		// Parent chain QuestOpenCaution, m_base, buttons, effects and touch areas; without it
		// children would not move with the slide animation.
		m_base.root = QuestOpenCaution;

		m_ng.root = m_base;
		m_ok.root = m_base;

		m_noeffect.root = m_ng;
		m_notouch.root = m_ng;

		m_yeseffect.root = m_ok;
		m_yestouch.root = m_ok;

		// Two keyframes at times 0 and 10 move QuestOpenCaution from (0,480,0) to (0,0,0);
		// _returnAnimeStartFunc later switches the same animation to Out mode.
		m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.button_effect_speed,
			QuestOpenCaution, 0, new float[]{0.0f,10.0f}, new UnityEngine.Vector3[]{new UnityEngine.Vector3(0,480,0),new UnityEngine.Vector3(0,0,0)});

		string render_str = string.Empty;
		// All segments are joined so the message is measured as one string rather than per
		// segment.
		for(int i=0;i<m_text.Length;++i){
			render_str += m_text[i].str;
		}

		// The returned size is fitted with 10 and a 400 width limit; each segment then gets a
		// tenth of it, so a result of 10 gives segment size 1.0 and 8 gives 0.8.
		text_size = IRes2DManager.getStringSafeSize_Width(render_str,10,400);
		for(int i=0;i<m_text.Length;++i){
			m_text[i].size = (text_size*0.1f);
		}
		// Half the text height, subtracted from y 240 in _draw to centre the block; a height of 60
		// gives offset 30, so the text top sits at 210.
		height_offset = IRes2DManager.getStringHeight(render_str,text_size)*0.5f;
		m_is_gmenu_on = false;

		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2),0);
	}

	/// <summary>
	/// 本当に終了した時関数
	/// </summary>
	public override void endFunc()
	{
		// Only the callback for the recorded choice runs; a null callback is skipped.
		if(mode){
			if(m_yes!=null){
				m_yes();
			}
		}
		else
		{
			if(m_no!=null){
				m_no();
			}
		}
	}

	public override void _inOutAnimetion()
	{
		if(m_anim!=null) m_anim.update();
	}

	public override bool _isInOutAnimetionEnd()
	{
		// A missing animation counts as finished.
		if(m_anim==null) return true;
		
		return m_anim.isEnd();
	}

	public override bool _isNormalAnime()
	{
		return touchflag_yes||touchflag_no;
	}

	public override void _updateNomralAnime()
	{
		// Yes is handled before no; if both flags are set in one frame, both effects run, and when
		// they end together mode is left false because the no branch runs last.
		if(touchflag_yes)
		{
			m_yeseffect.main(null);
			if(m_yeseffect.isEnd())
			{
				m_yeseffect.reset();
				touchflag_yes = false;

				// The choice is recorded only once the effect has finished, just before the out
				// slide starts.
				mode = true;

				_returnAnimeStartFunc();
			}
		}


		if(touchflag_no)
		{
			m_noeffect.main(null);
			if(m_noeffect.isEnd())
			{
				m_noeffect.reset();
				touchflag_no = false;

				mode = false;

				_returnAnimeStartFunc();
			}
		}
	}

	public override void _main(IResInput input)
	{
		m_base.main(null);

		m_ok.main(null);

		// isTouchUp is checked with the input for this frame; the yes flag and its sound are set
		// on release.
		if(m_yestouch.isTouchUp(input))
		{
			touchflag_yes = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}

		// The back key is treated the same as pressing No.
		if(m_notouch.isTouchUp(input)||input.isBackKey())
		{
			touchflag_no = true;
			
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3),0);

		}
	}

	public override void _draw()
	{
		// The current draw offset is kept in offset and written back at the end of _draw, so
		// drawing after this popup uses the offset it had before; in between only the camera y
		// offset applies.
		Vector3 offset = new Vector3(IRes2DManager.m_drawOffset);
		IRes2DManager.m_drawOffset.set(0,IResSceneManager.getCameraOffset().y,0);
			
		m_base.draw();

		// Text is anchored upper centre at screen point (360, 240 - height_offset) plus the slide
		// root's position; at slide y 480 with offset 30 it is drawn at y 690.
		IRes2DManager.drawText(360+QuestOpenCaution.pos.x,240-height_offset+QuestOpenCaution.pos.y,0,TextAnchor.UpperCenter,m_text);


		// Later draws appear on top: panel, text, OK button, its effect, then No button and its
		// effect.
		m_ok.draw();
		if(touchflag_yes)
		{
			m_yeseffect.draw();
		}

		m_ng.draw();
		if(touchflag_no)
		{
			m_noeffect.draw();
		}

		IRes2DManager.m_drawOffset = offset;
	}

	public override void _returnAnimeStartFunc()
	{
		// Clearing end and switching to Out makes _isInOutAnimetionEnd false again until the
		// reverse slide finishes; this must happen before the base call.
		m_anim.end = false;
		m_anim.mode = IRes_Animetion.PlayMode.Out;

		base._returnAnimeStartFunc();
	}

	public override bool _isGMenuUpperPriority(){
		return true;
	}

	/// <summary>
	/// The text array is stored as given, and _init writes size into the elements of this same
	/// array.
	/// </summary>
	public static void createAddObject(CallBack yes,
			CallBack no,
			params IResFontSystem.IResStringData[] text)
	{
		// Construction is deferred: the popup is created and added only when the queued callbacks
		// are run.
		IResSceneManager.m_callBack.Add(delegate()
		{
			CautionObjectYesNo m_inout = new CautionObjectYesNo();
			
			m_inout.m_yes = yes;
			m_inout.m_no = no;
			m_inout.m_text = text;

			MenuScene.m_instance.addGGeneObject(m_inout);
		});
	}

}
/// <summary>
/// 確認用オブジェクト
/// </summary>
public class CautionObject2Quest : GGeneObjectInterface
{
	public delegate void CallBack();

	public IRes_Object QuestOpenCaution = new IRes_Object(new Vector3(0,480,0),new Vector3(1,1,1),0.0f);

	/// <summary>
	/// Single-button variant: panel uses sequence 5 and the one button sits at x 320.
	/// </summary>
	public IRes_AnimeObject				m_base			= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),5,1.0f,false);

	public IRes_AnimeObject				m_ok			= new IRes_AnimeObject(new Vector3(320,304,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),3,1.0f,false);

	public IRes_AnimeObject				m_effect		= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),4,GameParameter.button_effect_speed,false);

	/// <summary>
	/// Same 90x38 touch rectangle as the Yes/No popup, parented to m_ok in _init.
	/// </summary>
	public IRes_UnityTouchState			m_touch		= new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		new Vector2(45,19),-1,
		new Vector2(0,0), new Vector2(90,0),
		new Vector2(90,38), new Vector2(0,38));
	
	private IRes_TransAnimeObject m_anim;

	/// <summary>
	/// Set by a touch release or the back key, cleared when m_effect finishes.
	/// </summary>
	private bool		touchflag;


	private	CallBack		m_call;

	private IResFontSystem.IResStringData[] m_text;
	private float height_offset;
	private float text_size = 1.0f;


	/// <summary>
	/// Same setup as the Yes/No popup, with one button, one effect and one touch area.
	/// </summary>
	public override void _init(){
		m_base.root = QuestOpenCaution;
		m_ok.root = m_base;
		m_effect.root = m_ok;
		m_touch.root = m_ok;

		m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.button_effect_speed,
			QuestOpenCaution, 0, new float[]{0.0f,10.0f}, new UnityEngine.Vector3[]{new UnityEngine.Vector3(0,480,0),new UnityEngine.Vector3(0,0,0)});

		string render_str = string.Empty;
		for(int i=0;i<m_text.Length;++i){
			render_str += m_text[i].str;
		}

		text_size = IRes2DManager.getStringSafeSize_Width(render_str,10,400);
		for(int i=0;i<m_text.Length;++i){
			m_text[i].size = (text_size*0.1f);
		}

		height_offset = IRes2DManager.getStringHeight(render_str,text_size)*0.5f;
		m_is_gmenu_on = false;

		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2),0);
	}

	/// <summary>
	/// One callback for every way of closing, whether by touch or back key.
	/// </summary>
	public override void endFunc(){
		if(m_call!=null){
			m_call();
		}
	}

	public override void _inOutAnimetion()
	{
		// No null guard here, so this must only run after _init has created m_anim.
		m_anim.update();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return m_anim.isEnd();
	}

	public override bool _isNormalAnime()
	{
		return touchflag;
	}

	public override void _updateNomralAnime()
	{
		if(touchflag)
		{
			m_effect.main(null);
			if(m_effect.isEnd())
			{
				m_effect.reset();
				touchflag = false;

				_returnAnimeStartFunc();
			}
		}
	}

	public override void _main(IResInput input)
	{
		m_base.main(null);

		m_ok.main(null);

		// Touch release and the back key both confirm, playing the same sound.
		if(m_touch.isTouchUp(input)||input.isBackKey())
		{
			touchflag = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}

	}

	public override void _draw()
	{
		Vector3 offset = new Vector3(IRes2DManager.m_drawOffset);
		IRes2DManager.m_drawOffset.set(0,IResSceneManager.getCameraOffset().y,0);
			
		m_base.draw();

		IRes2DManager.drawText(360+QuestOpenCaution.pos.x,240-height_offset+QuestOpenCaution.pos.y,0,TextAnchor.UpperCenter,m_text);


		m_ok.draw();
		if(touchflag)
		{
			m_effect.draw();
		}

		IRes2DManager.m_drawOffset = offset;
	}

	public override void _returnAnimeStartFunc()
	{
		m_anim.end = false;
		m_anim.mode = IRes_Animetion.PlayMode.Out;

		base._returnAnimeStartFunc();
	}

	public override bool _isGMenuUpperPriority(){
		return true;
	}
	/// <summary>
	/// Queues construction like the Yes/No popup; the single callback runs from endFunc after the
	/// out slide.
	/// </summary>
	public static void createAddObject(CallBack call,
			params IResFontSystem.IResStringData[] text)
	{
		IResSceneManager.m_callBack.Add(delegate()
		{
			CautionObject2Quest m_inout = new CautionObject2Quest();
			
			m_inout.m_call = call;
			m_inout.m_text = text;

			MenuScene.m_instance.addGGeneObject(m_inout);
		});
	}
}

/// <summary>
/// 確認用オブジェクト
/// </summary>
public class CautionObjectOk2 : GGeneObjectInterface
{
	public delegate void CallBack();

	public IRes_Object QuestOpenCaution = new IRes_Object(new Vector3(0,480,0),new Vector3(1,1,1),0.0f);

	public IRes_AnimeObject				m_base			= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),0,1.0f,false);


	/// <summary>
	/// A separate close animation, scaled to 0.75 and placed at (545,124) relative to m_base, acts
	/// as the No button.
	/// </summary>
	public IRes_AnimeObject				m_ng			= new IRes_AnimeObject(new Vector3(545,124,0), new Vector3(0.75f,0.75f,0.75f), 0,
		"FrameWork/anim/close",new Color(1,1,1,1),0,1.0f,false);

	public IRes_AnimeObject				m_noeffect		= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/close",new Color(1,1,1,1),1,GameParameter.button_effect_speed,false);


	public IRes_AnimeObject				m_ok			= new IRes_AnimeObject(new Vector3(320,304,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),1,1.0f,false);

	public IRes_AnimeObject				m_yeseffect		= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"FrameWork/anim/caution",new Color(1,1,1,1),4,GameParameter.button_effect_speed,false);

	public IRes_UnityTouchState			m_yestouch		= new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		new Vector2(45,19),-1,
		new Vector2(0,0), new Vector2(90,0),
		new Vector2(90,38), new Vector2(0,38));
	
	/// <summary>
	/// Touch area is the 60x60 rectangle given by the corners, parented to m_ng.
	/// </summary>
	public IRes_UnityTouchState			m_notouch		= new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		new Vector2(22.5f,22.5f),-1,
		new Vector2(0,0), new Vector2(60,0),
		new Vector2(60,60), new Vector2(0,60));
	
	private IRes_TransAnimeObject m_anim;

	private bool		touchflag_yes;
	private bool		touchflag_no;

	private	CallBack		m_yes;
	private	CallBack		m_no;

	private bool			mode;

	private IResFontSystem.IResStringData[] m_text;
	private float height_offset;
	private float text_size = 1.0f;

	/// <summary>
	/// Path is empty until _init sets the item thumbnail; drawn only when both item id and count
	/// are non-zero.
	/// </summary>
	public IRes_Sprite request_item = new IRes_Sprite(new Vector3(180,216,0), new Vector3(1,1,1), 0,
		string.Empty,60,60,new Color(1,1,1,1),new Vector2(0,0),new Vector2(0,0),new Vector2(1,1));

	public IRes_TextObject request_item_text = new IRes_TextObject(new Vector3(250,234,0), new Vector3(1,1,1), 0,
		string.Empty,new Color(1,1,1,1),new Vector2(11,11),TextAnchor.UpperLeft);

	/// <summary>
	/// Set to null in _init when m_wakaba_flag is 0, so every later use checks for null.
	/// </summary>
	public IRes_AnimeObject guest_anim = new IRes_AnimeObject(new Vector3(162,156,0), new Vector3(1.5f,1.5f,1), 0,
		"menu/data/anim/beginner.bytes",new Color(1,1,1,1),1,1.0f,true);

	/// <summary>
	/// An id of 0 means no item; _init then forces the count to 0 so neither the icon nor its text
	/// is drawn.
	/// </summary>
	private int m_request_item_id;
	private int m_request_item_num;

	private byte m_wakaba_flag;
	private bool m_ok_flag;

	/// <summary>
	/// Same slide and text setup as the other popups, plus the optional item row, guest animation
	/// and OK-button variant.
	/// </summary>
	public override void _init(){
		m_base.root = QuestOpenCaution;

		m_ng.root = m_base;
		m_ok.root = m_base;

		m_noeffect.root = m_ng;
		m_notouch.root = m_ng;

		m_yeseffect.root = m_ok;
		m_yestouch.root = m_ok;

		request_item.root = m_base;
		request_item_text.root = m_base;

		guest_anim.root = m_base;

		m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.button_effect_speed,
			QuestOpenCaution, 0, new float[]{0.0f,10.0f}, new UnityEngine.Vector3[]{new UnityEngine.Vector3(0,480,0),new UnityEngine.Vector3(0,0,0)});

		string render_str = string.Empty;
		for(int i=0;i<m_text.Length;++i){
			render_str += m_text[i].str;
		}

		text_size = IRes2DManager.getStringSafeSize_Width(render_str,10,400);
		for(int i=0;i<m_text.Length;++i){
			m_text[i].size = (text_size*0.1f);
		}
		height_offset = IRes2DManager.getStringHeight(render_str,text_size)*0.5f;
		m_is_gmenu_on = false;

		if(m_request_item_id==0){
			m_request_item_num = 0;
		}
		else
		{
			// For a real item the thumbnail and the name text with its count are loaded here.
			request_item.path = GameParameter.getThumbnailPath(m_request_item_id);
			string item_name = GameParameter.getItemName(m_request_item_id);
			// The font width is fitted to the exact string shown, with 11 and a 300 width limit,
			// so a long name shrinks instead of overflowing.
			request_item_text.font.x = IRes2DManager.getStringSafeSize_Width(item_name+" × "+m_request_item_num,11,300);
			request_item_text.text = item_name+" × "+m_request_item_num;
		}

		// Any value other than 0 keeps the guest animation.
		if(m_wakaba_flag==0){
			guest_anim = null;
		}

		// When ok_flag is set, the OK button switches to sequence 3 of its animation.
		if(m_ok_flag){
			m_ok.anim.ChangeSeq(3);
		}


		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2),0);
	}

	/// <summary>
	/// 本当に終了した時関数
	/// </summary>
	public override void endFunc()
	{
		if(mode){
			if(m_yes!=null){
				m_yes();
			}
		}
		else
		{
			if(m_no!=null){
				m_no();
			}
		}
	}

	public override void _inOutAnimetion()
	{
		m_anim.update();
	}

	public override bool _isInOutAnimetionEnd()
	{
		return m_anim.isEnd();
	}

	public override bool _isNormalAnime()
	{
		return touchflag_yes||touchflag_no;
	}

	public override void _updateNomralAnime()
	{
		if(touchflag_yes)
		{
			m_yeseffect.main(null);
			if(m_yeseffect.isEnd())
			{
				m_yeseffect.reset();
				touchflag_yes = false;

				mode = true;

				_returnAnimeStartFunc();
			}
		}
		
		
		if(touchflag_no)
		{
			m_noeffect.main(null);
			if(m_noeffect.isEnd())
			{
				m_noeffect.reset();
				touchflag_no = false;
				
				mode = false;
				
				_returnAnimeStartFunc();
			}
		}
	}

	public override void _main(IResInput input)
	{
		// Null checks matter mainly for guest_anim, which _init may have cleared.
		if(m_base!=null) m_base.main(null);
		if(m_ok!=null) m_ok.main(null);
		if(m_ng!=null) m_ng.main(null);

		if(request_item!=null) request_item.main(null);
		if(guest_anim!=null) guest_anim.main(null);

		if(m_yestouch.isTouchUp(input))
		{
			touchflag_yes = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		
		// The close button release and the back key both count as No.
		if(m_notouch.isTouchUp(input)||input.isBackKey())
		{
			touchflag_no = true;
			
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3),0);
			
		}
	}

	public override void _draw()
	{
		Vector3 offset = new Vector3(IRes2DManager.m_drawOffset);
		IRes2DManager.m_drawOffset.set(0,IResSceneManager.getCameraOffset().y,0);

		if(m_base!=null){
			m_base.draw();
		}

		IRes2DManager.drawText(360+QuestOpenCaution.pos.x,240-height_offset+QuestOpenCaution.pos.y,0,TextAnchor.UpperCenter,m_text);

		// Both checks are needed because the count alone could be non-zero while the id is 0
		// before _init runs.
		if(request_item!=null && m_request_item_id!=0 && m_request_item_num!=0){
			request_item.draw();
		}

		if(request_item_text!=null && m_request_item_id!=0 && m_request_item_num!=0){
			request_item_text.draw();
		}

		if(guest_anim!=null){
			guest_anim.draw();
		}

		if(m_ok!=null){
			m_ok.draw();
		}
		if(touchflag_yes)
		{
			m_yeseffect.draw();
		}
		
		if(m_ng!=null){
			m_ng.draw();
		}
		if(touchflag_no)
		{
			m_noeffect.draw();
		}
		
		IRes2DManager.m_drawOffset = offset;
	}

	public override void _returnAnimeStartFunc()
	{
		m_anim.end = false;
		m_anim.mode = IRes_Animetion.PlayMode.Out;
		
		base._returnAnimeStartFunc();
	}

	public override bool _isGMenuUpperPriority(){
		return true;
	}
	
	/// <summary>
	/// Takes a plain array rather than params; item_id 0 hides the item row, wakaba 0 hides the
	/// guest animation.
	/// </summary>
	public static void createAddObject(CallBack yes,
	                                   CallBack no, 
	                                   IResFontSystem.IResStringData[] text,
	                                   int item_id,
	                                   int item_num,
	                                   byte wakaba,
	                                   bool ok_flag)
	{
		IResSceneManager.m_callBack.Add(delegate()
		{
			CautionObjectOk2 m_inout = new CautionObjectOk2();
			
			m_inout.m_yes = yes;
			m_inout.m_no = no;
			m_inout.m_text = text;

			m_inout.m_request_item_id = item_id;
			m_inout.m_request_item_num = item_num;

			m_inout.m_wakaba_flag = wakaba;

			m_inout.m_ok_flag = ok_flag;
			
			MenuScene.m_instance.addGGeneObject(m_inout);
		});
	}
}

/// <summary>
/// 閉じるボタンオブジェクト
/// </summary>
public class CloseButtonObject
{
	public delegate void CallBack();
	private CallBack m_call;

	/// <summary>
	/// Private, so instances come from createObject, which also wires the parent chain.
	/// </summary>
	private CloseButtonObject(CallBack c){
		m_call = c;
	}
	
	/// <summary>
	/// Root at the origin; the owner moves CloseButton to place the button.
	/// </summary>
	public IRes_Object CloseButton = new IRes_Object(new Vector3(0,0,0),new Vector3(1,1,1),0.0f);
	
	public IRes_AnimeObject			sprite		= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"menu/data/anim/close.bytes",new Color(1,1,1,1),0,1.0f,true);
	
	public IRes_AnimeObject				effect		= new IRes_AnimeObject(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		"menu/data/anim/close.bytes",new Color(1,1,1,1),1,GameParameter.button_effect_speed,true);

	public IRes_UnityTouchState			button		= new IRes_UnityTouchState(new Vector3(0,0,0), new Vector3(1,1,1), 0,
		new Vector2(30,30),-1,
		new Vector2(0,0), new Vector2(60,0),
		new Vector2(60,60), new Vector2(0,60));

	/// <summary>
	/// Set on release and cleared once the effect finishes.
	/// </summary>
	public bool effect_flag;

	public void init(){
		sprite.root = CloseButton;
		effect.root = sprite;

		button.root = sprite;
	}

	/// <summary>
	/// Must be called every frame with input; it also advances the sprite animation.
	/// </summary>
	public void main(IResInput input){
		sprite.main(null);
		// While the effect plays, touches are ignored because of the else branch.
		if(effect_flag){
			effect.main(null);
			// The callback runs inside main on the frame the effect ends, after the effect is
			// reset.
			if(effect.isEnd()){
				effect.reset();
				effect_flag = false;
				if(m_call!=null){
					m_call();
				}
			}
		}
		else if(button.isTouchUp(input)){
			effect_flag = true;
		}
	}

	/// <summary>
	/// The effect is drawn over the sprite only while the flag is set.
	/// </summary>
	public void draw(){
		sprite.draw();
		if(effect_flag){
			effect.draw();
		}
	}

	public bool isEffect(){
		return effect_flag;
	}

	/// <summary>
	/// Calls init so the effect and touch area are parented to the sprite before first use.
	/// </summary>
	public static CloseButtonObject createObject(CallBack call){
		CloseButtonObject ret = new CloseButtonObject(call);
		ret.init();

		return ret;
	}
}
