/*
 * Shows a yes/no caution dialog that slides down from above, draws the caller's message with OK
 * and close buttons, and runs the caller's yes or no callback once it has slid back out.
 * createAddObject queues a callback that builds the object and adds it to the menu scene; the
 * fields set there are the ones _init reads. _init parents every part under QuestOpenCaution,
 * builds the slide animation and fits the text size. In _main, a release on a button (or the back
 * key, for no) sets a touch flag. _updateNomralAnime then plays that button's effect to its end,
 * stores the choice in mode and starts the outward slide. endFunc reads mode to pick the callback.
 */
using UnityEngine;

public class MissionCardCautionObjectYesNo2 : GGeneObjectInterface
{
	/// <summary>
	/// Root of the whole dialog; it starts at y 480 and m_anim moves it to (0,0), carrying every
	/// child part with it.
	/// </summary>
	public IRes_Object QuestOpenCaution = new IRes_Object(
			new IRes.Math.Vector3(0, 480, 0),
			new IRes.Math.Vector3(1, 1, 1),
			0
		);
	public IRes_AnimeObject m_base = new IRes_AnimeObject(
			new IRes.Math.Vector3(0, 0, 0),
			new IRes.Math.Vector3(1, 1, 1),
			0,
			"FrameWork/anim/caution",
			new Color(1,1,1,1),
			 0,
			1,
			false
		);
	public IRes_AnimeObject m_campaign = new IRes_AnimeObject(
			new IRes.Math.Vector3( 148 , 50 , 0 ),
			new IRes.Math.Vector3( 1 , 1 , 1 ),
			0,
			"menu/data/anim/campaign06.bytes",
			new Color( 1 ,1 , 1, 1 ),
			0,
			1,
			true
		);

	public IRes_AnimeObject m_ng = new IRes_AnimeObject(
			new IRes.Math.Vector3( 545 , 124 , 0 ),
			new IRes.Math.Vector3( 0.75f , 0.75f , 0.75f ),
			0,
			"menu/data/anim/close.bytes",
			new Color( 1 ,1 , 1, 1 ),
			0,
			1,
			true
		);

	public IRes_AnimeObject m_noeffect = new IRes_AnimeObject(
			new IRes.Math.Vector3( 0 , 0 , 0 ),
			new IRes.Math.Vector3( 1 , 1 , 1 ),
			0,
			"menu/data/anim/close.bytes",
			new Color( 1 ,1 , 1, 1 ),
			1,
			GameParameter.button_effect_speed,
			true
		);

		

	public IRes_AnimeObject m_ok = new IRes_AnimeObject(
			new IRes.Math.Vector3( 320 , 304 , 0 ),
			new IRes.Math.Vector3( 1 , 1 , 1 ),
			0,
			"FrameWork/anim/caution",
			new Color( 1 ,1 , 1, 1 ),
			1,
			1,
			false
		);
	
	public IRes_AnimeObject m_yeseffect = new IRes_AnimeObject(
			new IRes.Math.Vector3( 0 , 0 , 0 ),
			new IRes.Math.Vector3( 1 , 1 , 1 ),
			0,
			"FrameWork/anim/caution",
			new Color( 1 ,1 , 1, 1 ),
			4,
			GameParameter.button_effect_speed,
			false
		);	
	/// <summary>
	/// Touch area is a 90 by 38 rectangle; the Vector2 before the -1 is exactly half of that,
	/// (45,19).
	/// </summary>
	public IRes_UnityTouchState m_yestouch = new IRes_UnityTouchState(
			new IRes.Math.Vector3( 0 , 0 , 0 ),
			new IRes.Math.Vector3( 1 , 1 , 1 ) ,
			0 ,
			new Vector2( 45 , 19) ,
			-1 ,
			new Vector2[]{
				new Vector2(0 , 0) ,
				new Vector2(90 , 0) ,
				new Vector2(90 , 38) ,
				new Vector2(0 , 38)
			}
		);
	public IRes_UnityTouchState m_notouch = new IRes_UnityTouchState(
			new IRes.Math.Vector3( 0 , 0 , 0 ),
			new IRes.Math.Vector3( 1 , 1 , 1 ) ,
			0,
			new Vector2( 22.5f , 22.5f ) ,
			-1 ,
			new Vector2[]{
				new Vector2(0 , 0) ,
				new Vector2(60 , 0) ,
				new Vector2(60 , 60) ,
				new Vector2(0 , 60)
			}
		);

	/// <summary>
	/// When set, m_rare is drawn; together with m_rare_multi it makes _init rebuild m_rare.
	/// </summary>
	public bool m_rare_flag = false;
	public bool m_rare_multi = false;
	public IRes_AnimeObject m_rare = new IRes_AnimeObject(
		new IRes.Math.Vector3( 0 , 0 , 0 ),
		new IRes.Math.Vector3( 1 , 1 , 1 ),
		0,
		"menu/data/anim/gcolo4.bytes",
		new Color( 1 , 1 , 1 , 1 ) ,
		34 ,
		1 ,
		true
	);

	public override void _init()
	{
		// The rebuild passes 49 where the field initializer passes 34. It must come before the
		// root assignments below, or the new object would have no parent.
		if ( m_rare_flag && m_rare_multi )
		{
			m_rare = new IRes_AnimeObject(
					new IRes.Math.Vector3( 0 , 0 , 0 ),
					new IRes.Math.Vector3( 1 , 1 , 1 ),
					0,
					"menu/data/anim/gcolo4.bytes",
					new Color( 1 , 1 , 1 , 1 ) ,
					49 ,
					1 ,
					true
				);
		}
		// Chain: QuestOpenCaution, then m_base, then campaign, rare, close and OK; the close
		// effect and touch area hang off m_ng, and the yes effect and touch area off m_ok.
		m_base.root = QuestOpenCaution;
		m_campaign.root = m_base;
		m_rare.root = m_base;
		m_ng.root = m_base;
		m_ok.root = m_base;
		m_noeffect.root = m_ng;
		m_notouch.root = m_ng;
		m_yeseffect.root = m_ok;
		m_yestouch.root = m_ok;
	
		// Two keys, at 0 and 10, slide the root from (0,480) to (0,0).
		m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,
								GameParameter.move_speed,
								QuestOpenCaution
								, 0 , 
								new float[]{0 , 10},
								new Vector3[]{new Vector3(0 , 480 , 0),
															new Vector3(0 , 0 , 0)});
	
		// Width is measured on all strings joined, so every piece gets the same size below.
		string tmp = string.Empty;
		for ( int i = 0 ; i < m_text.Length ; i++ )
		{
			tmp += m_text[i].str;
		}
		text_size = IRes2DManager.getStringSafeSize_Width(tmp ,10f , 400f );
		for ( int i = 0 ; i < m_text.Length ; i++ )
		{
			m_text[i].size = text_size * 0.1f;
		}
		// Half the text height, which _draw subtracts from y 240 to centre the block vertically.
		height_offset = IRes2DManager.getStringHeight(tmp , text_size) * 0.5f;
		m_is_gmenu_on = false;
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2),0);
	}
	
	//演出終了演出
	public override void endFunc()
	{
		// mode is true after the yes effect finishes and false after the close effect finishes.
		if ( mode )
		{
			if ( m_yes != null )
			{
				m_yes();
			}
		}
		else
		{
			if ( m_no != null )
			{
				m_no();
			}
		}
	}
	
	//登場演出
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
		// True while a pressed button's effect still has to play out.
		if ( touchflag_yes ||
				 touchflag_no )
		{
				return true;
		}
		return false;
	}

	private bool touchflag_yes = false;
	private bool touchflag_no = false;
	public override void _updateNomralAnime()
	{
	if ( touchflag_yes )
		{
			m_yeseffect.main(null);
			if ( m_yeseffect.isEnd() )
			{
				// Rewinds the effect so it starts from the beginning if drawn again.
				m_yeseffect.reset();
				touchflag_yes = false;
				mode = true;
				_returnAnimeStartFunc();
			}
		}

		if ( touchflag_no )
		{
			m_noeffect.main(null);
			if ( m_noeffect.isEnd() )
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
		m_campaign.main(null);
		m_rare.main(null);

		if ( m_yestouch.isTouchUp(input))
		{
			touchflag_yes = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4),0);
		}
		// The back key counts as choosing no.
		if ( m_notouch.isTouchUp(input) || input.isBackKey())
		{
			touchflag_no = true;
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(3),0);
		}	
	}
	
	//2d表示
	private float text_size = 1.0f;
	public override void _draw()
	{
		// Copies the current offset and swaps in the camera's y; the copy is restored at the end
		// so later drawing is unaffected.
		IRes.Math.Vector3 tmp = new IRes.Math.Vector3(IRes2DManager.m_drawOffset);
		IRes2DManager.m_drawOffset.set(0 , IResSceneManager.getCameraOffset().y , 0);
		m_base.draw();


		int c = m_text.Length;
		// Upper-centre anchor at x 360. For text 100 high, the top is at y 190 once the slide has
		// reached 0.
		IRes2DManager.drawText(
				360+QuestOpenCaution.pos.x , 
				240-height_offset+QuestOpenCaution.pos.y , 
				0 , 
				TextAnchor.UpperCenter ,
				 m_text);

		m_ok.draw();
		if ( touchflag_yes )
		{
			m_yeseffect.draw();
		}
		m_ng.draw();
		if ( touchflag_no )
		{
			m_noeffect.draw();
		}

		if ( m_campaige_flag )
		{
			m_campaign.draw();
		}
		if ( m_rare_flag )
		{
			m_rare.draw();
		}
		IRes2DManager.m_drawOffset = tmp;
		
	}
	
	private IResFontSystem.IResStringData[] m_text;
	float height_offset;
	bool mode;

	//の戻りで呼ばれる
	public override void _returnAnimeStartFunc()
	{
		// Reuses m_anim in OUT mode. Clearing end makes _isInOutAnimetionEnd report false until
		// the outward slide finishes.
		m_anim.end = false;
		m_anim.mode = (int)IRes_TransAnimeObject.Type.OUT;
		base._returnAnimeStartFunc();
	}
	
	//上位互換か判定します
	public override bool _isGMenuUpperPriority()
	{
		return true;
	}


	private bool m_campaige_flag;
	/// <summary>
	/// The object is not added during this call; it is built when the queued IResSceneManager
	/// callback runs. rank_flag and rank_multi become m_rare_flag and m_rare_multi.
	/// </summary>
	public static void createAddObject(
							MissionCardCautionObjectYesNo2.CallBack yes ,
							MissionCardCautionObjectYesNo2.CallBack no,
							IResFontSystem.IResStringData[] text,
							bool campaige_flag = false,
							bool rank_flag = false,
							bool rank_multi = false
							)
	{
		IResSceneManager.m_callBack.Add(new IResSceneManager.CallBack(() => {
			MenuScene.m_instance.addGGeneObject(
				new MissionCardCautionObjectYesNo2(){

					m_yes = yes , 
					m_no = no,
					m_text = text,
					m_campaige_flag = campaige_flag , 
					m_rare_flag = rank_flag,
					m_rare_multi = rank_multi
				}
			);
		}));
	}

	//イベント
		public delegate void CallBack();
		/// <summary>
		/// Either callback may be null; endFunc then skips it.
		/// </summary>
		private CallBack m_yes;
		private CallBack m_no;
	
	
	
	/**
	 *	@brief	アニメーション
	 */
	private IRes_TransAnimeObject m_anim;
}
