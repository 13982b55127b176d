using System;
using UnityEngine;

/// <summary>
/// スプライトアニメのパーティクル
/// </summary>
public class SpriteAnimeParticle
{
	/// <summary>
	/// パーティクルの情報
	/// </summary>
	public class ParticleObject
	{
		/// <summary>
		/// アニメ
		/// </summary>
		SpriteAnimeObject	anime;
		/// <summary>
		/// アニメの時間
		/// </summary>
		float	time;
		/// <summary>
		/// 速度
		/// </summary>
		float	speed;
		/// <summary>
		/// 加速度
		/// </summary>
		float	addspeed;
		/// <summary>
		/// 角度
		/// </summary>
		Vector2	n;
		/// <summary>
		/// 位置
		/// </summary>
		Vector2	p;
		/// <summary>
		/// 色
		/// </summary>
		Color	c;
		/// <summary>
		/// 色変化
		/// </summary>
		Color	cv;
		/// <summary>
		/// 拡縮
		/// </summary>
		Vector2	scale;
		/// <summary>
		/// 拡縮変化
		/// </summary>
		Vector2	scale_v;
		/// <summary>
		/// 時間
		/// </summary>
		float	a_time;
		/// <summary>
		/// アニメインデックス
		/// </summary>
		short	index;
		/// <summary>
		/// パーティクル終了時処理
		/// </summary>
		public delegate void EndCallBack();
		EndCallBack end;
		/// <summary>
		/// 初期化
		/// </summary>
		public ParticleObject()
		{
		}
		/// <summary>
		/// パーティクルを作成
		/// </summary>
		/// <param name="a">anime</param>
		/// <param name="index">index</param>
		/// <param name="at">時間</param>
		/// <param name="sp">初期位置</param>
		/// <param name="v">角度</param>
		/// <param name="speed">スピード</param>
		/// <param name="add">加速度</param>
		/// <param name="sc">初期色</param>
		/// <param name="ac">色変化</param>
		/// <param name="scale">初期大きさ</param>
		/// <param name="scalev">大きさ変化</param>
		/// <param name="e">終了時処理</param>
		public static ParticleObject createObject( SpriteAnimeObject a,short index,float at, Vector2 sp, Vector2	v, float speed,float add, Color sc, Color ac, Vector2 scale, Vector2 scalev,EndCallBack e )
		{
			ParticleObject	temp = new ParticleObject();
			temp.anime = a;
			temp.a_time = at;
			temp.p = sp;
			temp.n = v;
			temp.speed = speed;
			temp.time = 0.0f;
			temp.c = sc;
			temp.cv = ac;
			temp.end = e;
			temp.addspeed = add;
			temp.index = index;
			temp.scale = scale;
			temp.scale_v = scalev;
			return temp;
		}
		/// <summary>
		/// 実行
		/// </summary>
		public void main()
		{
			if( a_time < 0.0f ){ return; }
			p += n * speed;
			a_time --;
			speed += addspeed;
			time ++;
			// Looping anime wrap their time by one frame length; non-looping ones keep counting
			// past the end.
			if( anime.getframeTime() <= time && anime.isLoopAnime() ){
				time -= anime.getframeTime();
			}
			c.a = IRes.Math.Common.CLAMP( 1.0f, 0.0f, c.a + cv.a );
			c.r = IRes.Math.Common.CLAMP( 1.0f, 0.0f, c.r + cv.r );
			c.g = IRes.Math.Common.CLAMP( 1.0f, 0.0f, c.g + cv.g );
			c.b = IRes.Math.Common.CLAMP( 1.0f, 0.0f, c.b + cv.b );
			scale += scale_v;
			// Scale change can be negative; size is held at zero rather than turning the sprite
			// inside out.
			scale.x = IRes.Math.Common.MAX( scale.x, 0.0f );
			scale.y = IRes.Math.Common.MAX( scale.y, 0.0f );
			// The end callback runs once, on the frame a_time first goes negative; it is cleared
			// so it never fires twice.
			if( a_time < 0.0f && end != null ){
				end(); end = null;
			}
		}
		/// <summary>
		/// 描画実行
		/// </summary>
		public void draw()
		{
			// Drawing stops at zero, one frame before isEnd reports the end, so the last frame is
			// never drawn.
			if( a_time <= 0.0f ){ return; }
			anime.color.A = c.a;
			anime.color.R = c.r;
			anime.color.G = c.g;
			anime.color.B = c.b;
			anime.drawSetSequenceAndTime( index, time, IRes.Math.Matrix44.createScale( scale.x, scale.y, 1.0f ) * IRes.Math.Matrix44.createTranslate( p.x, p.y, 0.0f ) );
		}
		/// <summary>
		/// パーティクルが終了したか
		/// </summary>
		/// <returns>t:終了 f:終了していない</returns>
		public bool	isEnd()
		{
			return a_time < 0.0f;
		}
	}
	/// <summary>
	/// アニメ
	/// </summary>
	SpriteAnimeObject					m_anim;
	ParticleObject[]		m_objects;
	/// <summary>
	/// 最大数
	/// </summary>
	private int num = 100;
	/// <summary>
	/// 角度
	/// </summary>
	public float angle = 360.0f;
	/// <summary>
	/// 速度
	/// </summary>
	public Vector3	speed = new Vector3( 0.0f, 0.0f, 0.0f );
	/// <summary>
	/// 大きさ
	/// </summary>
	public Vector3	size = new Vector3( 0.0f, 0.0f, 0.0f );
	public Vector3 r_v = new Vector3( 1.0f, 0.0f, 0.0f );
	public Vector3 g_v = new Vector3( 1.0f, 0.0f, 0.0f );
	public Vector3 b_v = new Vector3( 1.0f, 0.0f, 0.0f );
	public Vector3 a_v = new Vector3( 1.0f, 0.0f, 0.0f );
	/// <summary>
	/// 発生速度
	/// </summary>
	public float rate = 60.0f;
	/// <summary>
	/// 基本角度
	/// </summary>
	public Vector2		base_angle;
	/// <summary>
	/// 位置
	/// </summary>
	public Vector2		p;
	/// <summary>
	/// 時間加算
	/// </summary>
	float	m_rateTime;
	/// <summary>
	/// アニメインデックス
	/// </summary>
	short	index;
	/// <summary>
	/// 表示時間
	/// </summary>
	float	active;
	/// <summary>
	/// 発射停止
	/// </summary>
	public bool stop = false;
	/// <summary>
	/// 初期化
	/// </summary>
	public SpriteAnimeParticle(  )
	{
	}
	/// <summary>
	/// パーティクラの作成
	/// </summary>
	/// <param name="anim">aime</param>
	/// <param name="index">index</param>
	/// <param name="num">最大数</param>
	/// <param name="rate">発生速度</param>
	/// <param name="bangle">基準角度</param>
	/// <param name="pos">位置</param>
	public static SpriteAnimeParticle createObject( SpriteAnimeObject	anim,short index, int num, float rate, float angle, Vector2	bangle, Vector2 pos, float active )
	{
		SpriteAnimeParticle		temp = new SpriteAnimeParticle();
		temp.m_anim = new SpriteAnimeObject();
		temp.m_anim.copy( anim );
		
		temp.rate = rate;
		temp.index = index;
		temp.num = num;
		// Num fixes the number of slots and so the most particles alive at once.
		temp.m_objects = new ParticleObject[num];
		temp.angle = angle;
		temp.base_angle = bangle;
		temp.p = pos;
		temp.active = active;
		return temp;
	}
	/// <summary>
	/// 速度を設定
	/// </summary>
	/// <param name="bSpeed">基準速度</param>
	/// <param name="sSpeed">初速</param>
	/// <param name="aSpeed">変化量</param>
	public void		setSpeedState( float bSpeed, float sSpeed, float aSpeed )
	{
		speed.Set( bSpeed, sSpeed, aSpeed );
	}
	/// <summary>
	/// スケールを設定
	/// </summary>
	/// <param name="bScale">初期サイズ</param>
	/// <param name="sScale">基準サイズ</param>
	/// <param name="aScale">変化量</param>
	public void		setScaleState( float bScale, float sScale, float aScale )
	{
		size.Set( bScale, sScale, aScale );
	}
	/// <summary>
	/// α値の変化量を設定
	/// </summary>
	public void		setColorAState( float b, float s, float a )
	{
		a_v.Set( b, s, a );
	}
	/// <summary>
	/// R値の変化量を設定
	/// </summary>
	public void		setColorRtate( float b, float s, float a )
	{
		r_v.Set( b, s, a );
	}
	/// <summary>
	/// G値の変化量を設定
	/// </summary>
	public void		setColorGtate( float b, float s, float a )
	{
		g_v.Set( b, s, a );
	}
	/// <summary>
	/// B値の変化量を設定
	/// </summary>
	public void		setColorBtate( float b, float s, float a )
	{
		b_v.Set( b, s, a );
	}
	/// <summary>
	/// パーティクルの実行
	/// </summary>
	public void		main()
	{
		m_rateTime ++;
		if( m_rateTime > rate && !stop ){
			// If every slot is full nothing is emitted this time, but the rate time is still
			// consumed.
			for( int i = 0; i < m_objects.Length; i ++ ){
				if( m_objects[i] == null ){
					int	intemp = i;
					// Speed and scale are drawn between y and z in steps of 0.001; e.g. y 1.0 and
					// z 1.5 give getRandum(500) scaled to 0..0.5, added to 1.0.
					float speed	= this.speed.y + (GameParameter.getRandum( (int)((this.speed.z - this.speed.y) * 1000) )) * 0.001f;
					float scale	= this.size.y + (GameParameter.getRandum( (int)((this.size.z - this.size.y) * 1000) )) * 0.001f;
					float	sSpeed = (GameParameter.getRandum( (int)((this.speed.x) * 1000) )) * 0.001f;
					// The spread is centred on the base direction; an angle of 360 gives offsets
					// from -180 up to just under 180 degrees.
					float	angle = (GameParameter.getRandum( (int)this.angle ) - this.angle*0.5f);
					IRes.Math.Vector2 v = IRes.Math.Vector2.RotationDeg( new IRes.Math.Vector2( base_angle.x, base_angle.y ), angle );
					// Y is negated after rotating, so the direction is flipped vertically before
					// it is used as the screen step.
					Vector2 vv = new Vector2( v.x, -v.y );
					// Speed.x and size.x are the start values and the random speed/scale become
					// per-frame changes; colours start at x and change by z each frame, so the y
					// parts of the colour vectors are not read here.
					m_objects[i] = ParticleObject.createObject( m_anim, index, active, this.p, vv, sSpeed, speed, new Color( r_v.x, g_v.x, b_v.x, a_v.x ), new Color( r_v.z, g_v.z, b_v.z, a_v.z ), new Vector2( this.size.x, this.size.x ), new Vector2( scale, scale ), ()=>{ m_objects[intemp] = null; } );
					// At most one particle is emitted per call, so a rate below one frame still
					// yields only one particle a frame.
					break;
				}
			}
			// Subtracting rate keeps the leftover time, so a rate of 2.5 emits on an uneven
			// 3,2,3,2 frame pattern instead of drifting.
			m_rateTime -= rate;
		}
		for( int i = 0; i < m_objects.Length; i ++ ){
			if( m_objects[i] == null ){ continue; }
			m_objects[i].main();
		}
	}
	/// <summary>
	/// パーティクルの描画
	/// </summary>
	public void		draw()
	{
		for( int i = 0; i < m_objects.Length; i ++ ){
			if( m_objects[i] == null ){ continue; }
			m_objects[i].draw();
		}
	}
}
