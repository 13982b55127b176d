/*
 * Plays back a sprite animation: it loads an Animetion and its textures, moves a current sequence
 * and frame forward by per-update time steps, fires user-data strings as events, and draws the
 * current frame's sprites through IRes2DManager. A caller loads data, then calls ChangeSeq or
 * RestartSeq, which sets the loop count, the user-data range and m_active. Tick then moves
 * m_frameIdx, m_time and m_totalTime and passes m_totalTime to tickUserData. Draw,
 * createMatrixAndColor and getSeqInfoNow read the position that Tick leaves in m_seqIdx and
 * m_frameIdx. fullBuild can precompute vertex, colour and UV data for every frame into
 * m_anim.m_buildData, after which Draw takes the precomputed path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using static SpriteAnimetion;
using Color = SpriteAnimetion.Color;

public class SpriteAnimePlayer
{
	/// <summary>
	/// One entry per source texture, indexed by a rect's m_srcId or a packed cell's idx. A null
	/// entry makes the draw code use rect coordinates as UVs unscaled; otherwise they are
	/// multiplied by px and py.
	/// </summary>
	public IResTextureManager.TextureAtlas.TextureInfo[] m_tex = null;
	public Animetion m_anim = null;	// あにめーしょんじょうほう
	protected bool m_active = false;		// アニメーション再生中かどうか

	protected Int16 m_seqIdx = 0;		// 現在のSeqインデックス
	protected Int16 m_frameIdx = 0;		// 現在のシーケンス内のフレームインデックス
	protected Int16 m_loopCount = 0;		// ループカウンタ
	/// <summary>
	/// Number of passes Tick plays before a STOP sequence stops or a JUMP sequence jumps.
	/// RestartSeq copies it from the sequence's m_loopCount, and a jump copies it again.
	/// </summary>
	protected Int16 m_loopNum = 0;			// ループ回数

	public float m_time = 0.0f;			// Seq内の現在の再生時刻(m_frameIdx以下のフレーム内での再生時刻)
	public float m_totalTime = 0.0f;	//Seq内の現在の再生時刻(m_frameIdxを考慮しない全体での再生時刻)

	protected Int16 m_userDataIdx = 0;	// 今どこを処理しているか
	/// <summary>
	/// Stays -1 when the current sequence has no user data, which also sets m_userDataIdx to -1 and
	/// turns tickUserData off.
	/// </summary>
	protected Int16 m_userDataHead = 0;	// 今のシーケンスのイベントの先頭
	protected Int16 m_userDataTail = 0;	// 今のシーケンスのイベントの末尾+1

	protected Vector3 m_trans = new Vector3();
	protected Vector3 m_rotate = new Vector3();
	protected Vector3 m_scale = new Vector3( 1.0f, 1.0f, 1.0f );

	public Matrix4x4 m_matrix = Matrix4x4.identity;		// マトリクス
	public Color m_color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );

	/// <summary>
	/// バイトなどをfloatに変換する際に使う
	/// </summary>
	public static float par_255_1 = ( 1.0f / 255.0f );
	/// <summary>
	/// The Z axis, used as the rotation axis for every sprite angle, so all rotation stays in the
	/// XY plane.
	/// </summary>
	private static UnityEngine.Vector3 m_angleBase = new Vector3( 0f, 0f, 1f );

	/// <summary>
	/// Raised by Tick when a STOP sequence has used up its passes; it is not raised for JUMP
	/// sequences or for sequences that wrap forever.
	/// </summary>
	public event Action OnStopedEvent;

	/// <summary>
	/// 描画フラグ（updateはする必要があるが、描画しない場合に使用）
	/// </summary>
	protected bool m_fixed = false;

	/// <summary>
	/// Receives every user-data string that tickUserData fires, after the optional sound effect
	/// from playSe.
	/// </summary>
	public userFuncCallback m_func = null;
 
	public delegate void userFuncCallback( string str );

	/// <summary>
	/// Set by Tick when a sequence that is neither STOP nor JUMP wraps back to frame 0, and cleared
	/// by RestartSeq; checkAnimEnd reads it.
	/// </summary>
	public bool m_isLoopOne = false;
	/// <summary>
	/// When true, checkAnimEnd ignores m_isLoopOne and reports the end only once playback is
	/// inactive.
	/// </summary>
	public bool m_noOneLoopEnd = false;
	/// <summary>
	/// Sprite slot within the current cell that Draw, fullBuild and createMatrixAndColor skip; -1
	/// skips none. fullBuild reads it only while building, so changing it later does not affect the
	/// prebuilt path.
	/// </summary>
	public int m_deleteSeqIndex = -1;
	/// <summary>
	/// When true, tickUserData also passes each fired string to playSe.
	/// </summary>
	public bool m_isSe = true;
	
	public SpriteAnimePlayer() {

		m_active = false;
		m_seqIdx = 0;
		m_frameIdx = 0;
		m_loopCount = 0;
		m_loopNum = 0;
		m_time = 0.0f;
		m_totalTime = 0.0f;

		m_trans = new Vector3();
		m_rotate = new Vector3();
		m_scale = new Vector3( 1.0f, 1.0f, 1.0f );
		m_matrix = Matrix4x4.identity;
		m_color = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		m_fixed = false;
	}

	/// <summary>
	/// テクスチャリロード
	/// 基本未使用
	/// </summary>
	public void reloadTexture(){
		if( m_anim == null ){
			return;
		}

		// The count comes from m_tex, which the Load methods size to the number of source files,
		// so one of them must have run first.
		for( int i = 0; i < m_tex.Length; i++ ){
			IRes2DManager.getTexture( m_anim.getUnityTextureHandle( i ) );
		}
	}


	/// <summary>
	/// ファイルからロード
	/// </summary>
	/// <param name="filename">Filename.</param>
	public void LoadFromFile( string filename ) {
		// m_anim is replaced before loading, so on failure the player holds an empty Animetion
		// while m_tex keeps its previous array.
		m_anim = new Animetion();
		if( m_anim.LoadFromFile( filename ) ) {
			m_tex = new IResTextureManager.TextureAtlas.TextureInfo[m_anim.getNumSrcFile()];

			string path = string.Empty;
			// Texture names are resolved against the directory that GetDirectoryName returns for
			// the animation file.
			path = System.IO.Path.GetDirectoryName( filename ) + "/";
			//texをロード
			for( int i = 0; i < m_anim.getNumSrcFile(); i++ ) {
				string tex_path = path + m_anim.getSrcFileName( i );
				IRes2DManager.loadTexture( tex_path );
				m_tex[i] = IResTextureManager.getTextureInfo( tex_path );
				// The texture path is registered as the handle for source i, which the draw
				// methods fetch with getUnityTextureHandle.
				m_anim.setUnityTextureHandle( i ,tex_path);
			}
		}
	}

	/// <summary>
	/// リソースからロード
	/// </summary>
	/// <param name="filename">Filename.</param>
	public void LoadFromFileResouce( string filename ) {
		m_anim = new Animetion();
		if( m_anim.LoadFromFileResouce( filename ) ) {
			m_tex = new IResTextureManager.TextureAtlas.TextureInfo[m_anim.getNumSrcFile()];

			// The directory prefix is everything before the last '/', e.g. "anim/a" gives "anim/".
			// With no slash, or only one at index 0, the prefix stays empty.
			int last = filename.LastIndexOf( "/" );
			string path = string.Empty;
			if( last > 0 ) {
				path = filename.Substring( 0, last ) + "/";
			}
			//texをロード
			for( int i = 0; i < m_anim.getNumSrcFile(); i++ ) {
				// Uses getSrcFileNameOnly rather than the getSrcFileName call that LoadFromFile
				// makes.
				string tex_path = path + m_anim.getSrcFileNameOnly( i );
				IRes2DManager.loadTextureResouce(tex_path);
				m_tex[i] = IResTextureManager.getTextureInfo( tex_path );
				m_anim.setUnityTextureHandle( i ,tex_path);
			}
		}
	}
	
	/// <summary>
	/// リアル等バッファからロード
	/// </summary>
	/// <param name="buffer">Buffer.</param>
	public void LoadFromBuffer( byte[] buffer ) {
		m_anim = new Animetion();
		m_anim.LoadFromBuffer( buffer );
		// No textures are loaded here, so every m_tex entry stays null and the draw code uses rect
		// coordinates as UVs unscaled.
		m_tex = new IResTextureManager.TextureAtlas.TextureInfo[m_anim.getNumSrcFile()];
	}

	//画像バッファ付のデータを受け取った場合の処理
	public void loadFormBufferTexture( string filename ){

	}

	public float getframeTime(){

		OSeqInfo seq = m_anim.getSeq( m_seqIdx );
		// This is the same length Tick wraps m_totalTime against.
		return seq.m_totalFrame ;
	}

	/// <summary>
	/// そのアニメーションがループ系かどうかを判定。
	/// </summary>
	public bool isLoopAnime(){

		OSeqInfo seq = m_anim.getSeq( m_seqIdx );
		// True only when the current sequence's loop type is O_SEQ_LOOPTYPE_STOP.
		return seq.m_loopType == SpriteAnimetion.O_SEQ_LOOPTYPE_STOP;
	}

	/// <summary>
	/// 更新
	/// </summary>
	/// <param name="time">経過時間（Update内のDelta）</param>
	public void Tick( float time ) {
		if( m_anim == null ){
			return;
		}

		// Reads the frame at the current position; when playback is inactive nothing below
		// advances and only tickUserData runs.
		OSeqInfo seq = m_anim.getSeq( m_seqIdx );
		OFrameInfo frm = m_anim.getFrame( seq.m_frameIdxList[ m_frameIdx ]  );

		//Seqが始まっている
		if( m_active ) {
			m_totalTime += time;
			m_time += time;

			// m_totalTime wraps at most once per call. It is the clock that tickUserData compares
			// event times against, separate from the per-frame m_time.
			if( m_totalTime >= seq.m_totalFrame ) {
				m_totalTime -= seq.m_totalFrame;
			}

			// A large step can pass several frames in one call. For example, with durations 5,5,5,
			// m_time 4 and a step of 8, m_time becomes 12, then 7 at frame 1, then 2 at frame 2.
			while( m_time >= frm.m_duration ) {
				m_time -= frm.m_duration;
				m_frameIdx++;

				//Seqの最後のシーケンス処理
				if( m_frameIdx >= seq.m_numFrame ) {
					if( seq.m_loopType == SpriteAnimetion.O_SEQ_LOOPTYPE_STOP ) {
						//nextを止める、もしくnextを再度繰り替えす
						m_loopCount ++;
						// m_loopNum counts passes. For example, 2 wraps once and stops at the end
						// of the second pass, while 0 or 1 stops after the first pass.
						if( m_loopCount >= m_loopNum ) {
							//アニメーションを止める場合
							//指定SEQを再生し終えて停止したとき、そのSeqの最終状態を保持する
							m_frameIdx = (Int16)( seq.m_numFrame - 1 );
							// frm still points at the last frame here, so m_time holds its full
							// duration and Draw keeps showing the final frame.
							m_time = frm.m_duration;
							m_totalTime = seq.m_totalFrame;
							
							// The stop event fires after m_active is cleared. A handler that
							// calls ChangeSeq or RestartSeq will have m_active set back by
							// RestartSeq and playback continues.
							m_active = false;

							if( OnStopedEvent != null ) {
								OnStopedEvent();
							}

							// Returning here skips tickUserData for this call.
							return;
						} else {
							//ループの場合frmを飛ばして先頭に
							m_frameIdx = 0;
							// Rewinding m_userDataIdx lets the sequence's user data fire again on
							// the next pass.
							m_userDataIdx = m_userDataHead;
						}
					} else if( seq.m_loopType == SpriteAnimetion.O_SEQ_LOOPTYPE_JUMP ) {
						//アニメーションをジャンプさせる
						m_loopCount++;
						// After the last pass the player switches to m_jumpIdx and recomputes the
						// loop count and user-data range as RestartSeq does. m_time and
						// m_totalTime carry their remainders into the new sequence.
						if( m_loopCount >= m_loopNum) {
							m_loopCount = 0; 
							m_frameIdx = 0;
							m_seqIdx = seq.m_jumpIdx;
							m_loopNum = m_anim.getSeq( m_seqIdx ).m_loopCount;
							
							// head stays -1 when the target sequence has no user data, giving a
							// tail and an index of -1 that turn tickUserData off. The range
							// assumes that one sequence's entries are stored consecutively.
							Int16 head = -1, tail = 0;
							for( Int16 i = 0; i < m_anim.getNumUserData(); i++ ) {
								OUserData data = m_anim.getUserData( i );
								if( data.m_seq == m_seqIdx ) {
									if( head == -1 ) head = i;
									tail ++;
								}
							}
							m_userDataHead = head;
							m_userDataTail = (Int16)( head + tail );
							m_userDataIdx  = m_userDataHead;
							
							// Refreshes seq and frm so the while loop measures the remaining time
							// against the new sequence's first frame.
							seq = m_anim.getSeq( m_seqIdx );
							frm = m_anim.getFrame( seq.m_frameIdxList[ m_frameIdx ]  );
						} else {
							//ループの場合frmを飛ばして先頭に
							m_frameIdx = 0;
							m_userDataIdx = m_userDataHead;
						}
					} else {
						// Any other loop type wraps forever and flags the wrap in m_isLoopOne for
						// checkAnimEnd.
						m_frameIdx = 0;
						m_userDataIdx = m_userDataHead;
						m_isLoopOne = true;
					}
				}

				// Picks up the next frame's duration for the next while test.
				frm = m_anim.getFrame( seq.m_frameIdxList[ m_frameIdx ]  );
			}
		}

		// Runs even when inactive, so events at time 0 still fire after RestartSeq on a sequence
		// too short to play.
		tickUserData( m_totalTime );
	}

	/// <summary>
	/// スプライト情報数をfor文で回すと、forの回数分配列が作られ
	/// 大量で不要なGCが発生していたので、とりあえず取得しないようにしておく
	/// </summary>
	/// <returns>The seq info now.</returns>
	[System.ObsoleteAttribute("不要なGCの原因となるため、Index指定付きのものを使用することを推奨")]
	public OSpriteInfo[] getSeqInfoNow() {

		if( m_anim == null ){
			return null;
		}

		OSeqInfo seq = m_anim.getSeq( m_seqIdx );
		OFrameInfo frm = m_anim.getFrame( seq.m_frameIdxList[ m_frameIdx ] );
		OCellInfo cell = m_anim.getCell( frm.m_cellIdx );

		List<OSpriteInfo> spr_list = new List<OSpriteInfo>();
		for( int i = 0; i < cell.m_numSprt; i++ ) {
			spr_list.Add( m_anim.getSprite( cell.m_sprtIdxList[ i ] ));
		}
		return spr_list.ToArray();
	}

	/// <summary>
	/// 指定したスプライト情報取得
	/// </summary>
	/// <param name="idx">Index.</param>
	public OSpriteInfo getSeqInfoNow( int idx ) {
		if( m_anim == null || idx < 0 ) {
			return null;
		}
		

		OSeqInfo seq = m_anim.getSeq( m_seqIdx );
		OFrameInfo frm = m_anim.getFrame( seq.m_frameIdxList[ m_frameIdx ] );
		OCellInfo cell = m_anim.getCell( frm.m_cellIdx );

		// The bound is the array length rather than m_numSprt; an index past the list returns
		// null.
		if( cell.m_sprtIdxList.Length <= idx ) {
			return null;
		}
		return m_anim.getSprite( cell.m_sprtIdxList[ idx ] );
	}


	/// <summary>
	/// 描画
	/// </summary>
	/// <param name="mtx">行列</param>
	/// <param name="col">カラー</param>
	public void Draw( Matrix4x4 mtx, Color col ) {
		if( m_anim == null ){
			return;
		}

		// After fullBuild the prebuilt path runs. Its vertices already carry the frame and parent
		// transforms, so only mtx and col are applied here, and UVs that fullBuild stored unscaled
		// are multiplied by the texture's px and py.
		if( m_anim.m_buildData != null ) {
			var Key = m_anim.m_buildData.m_frame[m_seqIdx][m_frameIdx];
			var data = Key.datas;
			for( int i = 0; i<data.Count; i++ ) { 
				var packer = data[i];
				var px = m_tex[packer.idx];
				if(px != null ) 
					IRes2DManager.drawSprite( m_anim.getUnityTextureHandle( (int)packer.idx ),
					                         data[i].vec[0],
					                         data[i].vec[1],
					                         data[i].vec[2],
					                         data[i].vec[3],
					                         mtx,
					                         packer.cr * col.R,
					                         packer.cg * col.G,
					                         packer.cb * col.B,
					                         packer.ca * col.A,
					                         packer.u0 * px.px,
					                         packer.v0 * px.py,
					                         packer.u1 * px.px,
					                         packer.v1 * px.py
					                         );
				else
					IRes2DManager.drawSprite( m_anim.getUnityTextureHandle( (int)packer.idx ),
					                         data[i].vec[0],
					                         data[i].vec[1],
					                         data[i].vec[2],
					                         data[i].vec[3],
					                         mtx,
					                         packer.cr * col.R,
					                         packer.cg * col.G,
					                         packer.cb * col.B,
					                         packer.ca * col.A,
					                         packer.u0,
					                         packer.v0,
					                         packer.u1,
					                         packer.v1
					                         );
			}
		} else {
			OSeqInfo seq = m_anim.getSeq( m_seqIdx );
			OFrameInfo frm = m_anim.getFrame( seq.m_frameIdxList[ m_frameIdx ] );
			OCellInfo cell = m_anim.getCell( frm.m_cellIdx );
			
			Matrix4x4 rMtx = Matrix4x4.identity;

			float u0, u1, v0, v1;

			Vector3 pos;
			pos.z = 1.0f;
			Vector3 scale;
			scale.z = 1.0f;

			// The caller matrix is multiplied by the frame matrix; an identity mtx leaves only
			// frm.m_mtx.
			Matrix4x4 c_mtx = !mtx.isIdentity ? mtx * frm.m_mtx : frm.m_mtx;
			
			Vector3 p = Vector3.zero;
			p.z = 0f;
			Vector3 s = Vector3.one;
			s.z = 1.0f;
			
			for( int i = 0; i < cell.m_numSprt; i++ ) {
				OSpriteInfo spr = m_anim.getSprite( cell.m_sprtIdxList[ i ] );
				if( spr.m_rectIdx == -1 || i == m_deleteSeqIndex) {
					continue;
				}

				ORectInfo rect = m_anim.getRect( spr.m_rectIdx );
				
				// pIdx walks up the cell's parent slots until -1. Each ancestor's TRS is
				// multiplied on the left, so pMtx ends as root × … × parent and col2 as the
				// product of their colours.
				int pIdx = cell.m_parentList[ i ];
				Matrix4x4 pMtx = Matrix4x4.identity;
				Color col2 = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
				
				// The pIdx != i test stops a sprite listed as its own parent from looping forever.
				while( pIdx != -1 && pIdx != i ) {
					OSpriteInfo pSpr = m_anim.getSprite( cell.m_sprtIdxList[ pIdx ] );
					
					p.x = pSpr.m_posX;
					p.y = pSpr.m_posY;
					s.x = pSpr.m_scaleX;
					s.y = pSpr.m_scaleY;

					if( pMtx.isIdentity ) {
						pMtx.SetTRS( p, Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -pSpr.m_angle ), m_angleBase ), s );
					} else {
						pMtx = Matrix4x4.TRS( p, Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -pSpr.m_angle ), m_angleBase ), s ) * pMtx;
					}
					
					col2.set( col2.R * pSpr.m_color.R, col2.G * pSpr.m_color.G, col2.B * pSpr.m_color.B, col2.A * pSpr.m_color.A );
					
					pIdx = cell.m_parentList[ pIdx ];
				}
				// The frame matrix goes outermost, so the full chain is caller × frame × ancestors
				// × sprite.
				if( !c_mtx.isIdentity ) {
					pMtx = c_mtx * pMtx;
				}
				
				col2.set( col2.R * col.R, col2.G * col.G, col2.B * col.B, col2.A * col.A * frm.m_alpha );
				// Fully transparent sprites are skipped unless additive mode is on; a sprite whose
				// own alpha is 0 is skipped in either case.
				if( col2.A == 0f && !IRes2DManager.getAddEnable() ) continue;
				if( spr.m_color.A == 0 ) continue;
				
				// m_tex is indexed by rect.m_srcId, so a Load method must have sized it to the
				// source count before drawing.
				IResTextureManager.TextureAtlas.TextureInfo tmp = m_tex[ rect.m_srcId ];
				if( tmp == null ) {
					u0 = rect.m_left;
					u1 = rect.m_right;
					v0 = rect.m_top;
					v1 = rect.m_bottom;
				} else {
					u0 = rect.m_left * tmp.px;
					u1 = rect.m_right * tmp.px;
					v0 = rect.m_top * tmp.py;
					v1 = rect.m_bottom * tmp.py;
				}
				
				// Bit 0 of m_flip mirrors horizontally by swapping u0 and u1, and bit 1 mirrors
				// vertically; for example, m_flip 3 swaps both.
				if( ( spr.m_flip & 1 ) != 0 ) {
					float t = u0;
					u0 = u1; u1= t;
				}
				if( ( spr.m_flip & 2 ) != 0 ) {
					float t = v0;
					v0 = v1; v1 = t;
				}

				pos.x = spr.m_posX;
				pos.y = spr.m_posY;
				scale.x = spr.m_scaleX;
				scale.y = spr.m_scaleY;
				
				rMtx.SetTRS( pos, Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -spr.m_angle ), m_angleBase ), scale );
				
				if( !pMtx.isIdentity ) {
					rMtx = pMtx * rMtx;
				}

				// The quad runs from minus the sprite origin to that point plus the rect's width
				// and height, in sprite space before rMtx is applied.
				IRes2DManager.drawSprite( m_anim.getUnityTextureHandle( rect.m_srcId ),
										 (float)-spr.m_orgX, 
										 (float)-spr.m_orgY, 
										 (float)-spr.m_orgX + (float)( rect.m_right - rect.m_left ),
										 (float)-spr.m_orgY + (float)( rect.m_bottom - rect.m_top ),
					                         rMtx[3, 2],
					                         rMtx, 
										 spr.m_color.R * col2.R, spr.m_color.G * col2.G, spr.m_color.B * col2.B, spr.m_color.A * col2.A, u0, v0, u1, v1 );
				
				// m_color is overwritten for each sprite, so afterwards it holds the colour of the
				// last sprite drawn.
				m_color.R  = ( spr.m_color.R * col2.R );
				m_color.G  = ( spr.m_color.G * col2.G );
				m_color.B  = ( spr.m_color.B * col2.B );
				m_color.A  = ( spr.m_color.A * col2.A );
			}
		}
	}

	/// <summary>
	/// スプライト単体を描画
	/// </summary>
	/// <param name="mtx">Mtx.</param>
	/// <param name="col">Col.</param>
	/// <param name="sprt">Sprt.</param>
	/// <param name="rect">Rect.</param>
	private void DrawSprite( Matrix4x4 mtx, Color col, OSpriteInfo sprt, ORectInfo rect ) {
		if( m_anim == null ){
			return;
		}

		// Draws one sprite using only its own TRS and mtx: no parent chain, frame matrix or frame
		// alpha is applied.
		string tex = m_anim.getUnityTextureHandle( rect.m_srcId );
		var px = m_tex[rect.m_srcId];
		float u0 = rect.m_left * (px == null ? 1 : px.px);
		float u1 = rect.m_right * (px == null ? 1 : px.px);
		float v0 = rect.m_top * (px == null ? 1 : px.py);
		float v1 = rect.m_bottom * (px == null ? 1 : px.py);

		if ( ( sprt.m_flip & 1 ) != 0 ) {
			float u = u0;
			u0 = u1; u1 = u;		// サイン反転のため u変換入替
		}
		if ( ( sprt.m_flip & 2 ) != 0 ) {
			float v = v0;
			v0 = v1; v1 = v;		// サイン反転のため v変換入替
		}

		Matrix4x4 spriteMtx = Matrix4x4.identity;
		spriteMtx.SetTRS( new Vector3( (float)sprt.m_posX, (float)sprt.m_posY, 1.0f ),
		                 Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -sprt.m_angle ), m_angleBase ),
		                 new Vector3( sprt.m_scaleX, sprt.m_scaleY, 1.0f ));

		if( !mtx.isIdentity ) {
			spriteMtx = mtx * spriteMtx;
		}

		IRes2DManager.drawSprite( tex,
		                         (float)-sprt.m_orgX,
		                         (float)-sprt.m_orgY,
		                         (float)-sprt.m_orgX + (float)( rect.m_right - rect.m_left ),
		                         (float)-sprt.m_orgY + (float)( rect.m_bottom - rect.m_top ),
		                         spriteMtx[3,2],
		                         spriteMtx,
		                         sprt.m_color.R * col.R, sprt.m_color.G * col.G, sprt.m_color.B * col.B, sprt.m_color.A * col.A,
		                         u0, v0, u1, v1 );		// UV を指定する
		// Unlike Draw, this also stores the final sprite matrix in m_matrix.
		m_matrix = spriteMtx;
		m_color.R = ( sprt.m_color.R * col.R );
		m_color.G = ( sprt.m_color.G * col.G );
		m_color.B = ( sprt.m_color.B * col.B );
		m_color.A = ( sprt.m_color.A * col.A );
	}

	/// <summary>
	/// 現在保有しているシーケンス数を取得する
	/// </summary>
	/// <returns>現在保有しているシーケンス数</returns>
	public int GetNumSeq() {

		if( m_anim == null ){
			return 0;
		}

		return m_anim.getNumSeq();
	}

	/// <summary>
	/// 変更先Seqの変更
	/// </summary>
	/// <param name="seq">Seqの値</param>
	public void ChangeSeq( Int16 seq ) {

		if( m_anim == null ){
			return;
		}

		// Indices at or above the sequence count are ignored and the playback state is left as it
		// is.
		if( seq < m_anim.getNumSeq() ) {
			m_seqIdx = seq;
			RestartSeq();
		}
	}

	/// <summary>
	/// 現在Seq位置の取得
	/// </summary>
	/// <returns>現在Seqの位置の取得</returns>
	public int GetSeqIndex() {
		return m_seqIdx;
	}

	/// <summary>
	/// Seqを最初から再開する
	/// </summary>
	public void RestartSeq() {

		if( m_anim == null ){
			return;
		}
		
		OSeqInfo seq = m_anim.getSeq( m_seqIdx );
		m_frameIdx = 0;
		m_totalTime = 0f;
		m_time = 0f;
		// m_loopNum comes from the sequence data while m_loopCount restarts at 0, so the sequence
		// plays m_loopNum passes before its loop type acts.
		m_loopNum = seq.m_loopCount;
		m_loopCount = 0;
		m_isLoopOne = false;
		
		Int16 head = -1, tail = 0;
		for( Int16 i = 0; i < m_anim.getNumUserData(); i++ ) {
			OUserData data = m_anim.getUserData( i );
			if( data.m_seq == m_seqIdx ) {
				if( head == -1 ) head = i;
				tail ++;
			}
		}
		
		m_userDataHead = head;
		m_userDataTail = (Int16)( head + tail );
		m_userDataIdx  = m_userDataHead;
		// Sequences whose m_totalFrame is 2 or less are never advanced by Tick and stay on frame
		// 0.
		if( seq.m_totalFrame > 2 ) {
			m_active = true;
		} else {
			m_active = false;
		}
	}

	/// <summary>
	/// ユーザーデータ処理
	/// </summary>
	/// <param name="time">Time.</param>
	private void tickUserData( float time ) {

		if( m_userDataIdx == -1 || m_anim == null ){
			return;
		}
		
		OUserData data = m_anim.getUserData( m_userDataIdx );
		if( data == null ){
			return;
		}
		
		// Fires, in stored order, every event of the current sequence whose m_frame is at or
		// before time. For example, with events at 0, 10 and 20 and time 15, the first two fire
		// and the index is left on the third.
		while( m_userDataIdx < m_userDataTail && data.m_frame <= time ) {
			// TrimEnd with a one-element char array strips trailing '\0' characters from the
			// fixed-size buffer.
			string str = new string( data.m_str ).TrimEnd( new char[1] );
			if( m_isSe ){
				playSe( str );
			}
			if( m_func != null ){
				m_func( str );
			}
			m_userDataIdx++;

			// A null entry past the end of the user-data table ends the loop.
			data = m_anim.getUserData( m_userDataIdx );
			if( data == null ){
				break;
			}
		}
	}

	/// <summary>
	/// ユーザーデータの文字列に応じてSEを再生する
	/// </summary>
	/// <param name="str">Seのパスとかの文字列</param>
	public void playSe( string str ) {
		// The marker may appear anywhere in the string, and Replace removes every occurrence. The
		// rest must be a decimal integer: for example, "se:play=C12" gives 12; otherwise
		// Convert.ToInt32 throws.
		if( str.Contains("se:play=C")){
			string se_path = str.Replace("se:play=C",string.Empty);
			IResSceneManager.m_soundManager.playSe( GameParameter.createSePath(Convert.ToInt32(se_path)), 0 );
		}
	}

	public bool checkAnimEnd(){
		// Until a wrap has set m_isLoopOne, or whenever m_noOneLoopEnd is set, the end means Tick
		// has cleared m_active. Otherwise it is true once an endlessly wrapping sequence has
		// wrapped.
		if( !m_isLoopOne || m_noOneLoopEnd ) {
			return !m_active;
		}
		
		return m_isLoopOne;
	}

	public void fullBuild(){
		// The result is stored on m_anim and an existing m_buildData is never rebuilt, so settings
		// read here stay fixed for the prebuilt path.
		if( m_anim == null || m_anim.m_buildData != null ) return;
		m_anim.m_buildData = new FullBuildAnimetionData();
		//全seqに対応
		for( int ci=0;ci<m_anim.getNumSeq();ci++ ) {
			OSeqInfo seq = m_anim.getSeq( ci );
			// m_frame is indexed [sequence][frame] to match the m_seqIdx and m_frameIdx lookup in
			// Draw.
			m_anim.m_buildData.m_frame.Add(new List<FullBuildAnimetionData.FrameData>());
			//全frameに対応
			for( int fri=0;fri<seq.m_numFrame;fri++ ) {
				m_anim.m_buildData.m_frame[ci].Add(new FullBuildAnimetionData.FrameData());
				OFrameInfo frm = m_anim.getFrame( seq.m_frameIdxList[ fri ] );
				OCellInfo cell = m_anim.getCell( frm.m_cellIdx );
				
				Matrix4x4 rMtx = Matrix4x4.identity;
				
				float u0, u1, v0, v1;
				
				Vector3 pos = Vector3.zero;
				Vector3 scale = Vector3.zero;
				
				Matrix4x4 c_mtx = frm.m_mtx;
				
				
				for( int si = 0; si < cell.m_numSprt; si++ ) {
					OSpriteInfo spr = m_anim.getSprite( cell.m_sprtIdxList[ si ] );
					if( spr.m_rectIdx == -1 || si == m_deleteSeqIndex) {
						continue;
					}
					
					ORectInfo rect = m_anim.getRect( spr.m_rectIdx );
					
					int pIdx = cell.m_parentList[ si ];
					Matrix4x4 pMtx = Matrix4x4.identity;
					Color col2 = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
					Vector3 p = new Vector3();
					Vector3 s = new Vector3();
					
					while( pIdx != -1 && pIdx != si ) {
						OSpriteInfo pSpr = m_anim.getSprite( cell.m_sprtIdxList[ pIdx ] );
						
						p.Set( pSpr.m_posX, pSpr.m_posY, 0.0f );
						s.Set( pSpr.m_scaleX, pSpr.m_scaleY, 1.0f );
						
						if( pMtx.isIdentity ) {
							pMtx.SetTRS( p, Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -pSpr.m_angle ), m_angleBase ), s );	//小計算が大量に発生する関数・・・
						} else {
							pMtx = Matrix4x4.TRS( p, Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -pSpr.m_angle ), m_angleBase ), s ) * pMtx;
						}
						
						col2.set( col2.R * pSpr.m_color.R, col2.G * pSpr.m_color.G, col2.B * pSpr.m_color.B, col2.A * pSpr.m_color.A );
						
						pIdx = cell.m_parentList[ pIdx ];
					}
					
					// The frame matrix is baked into the vertices here, while Draw applies the
					// caller's matrix and colour at draw time.
					if( !c_mtx.isIdentity ) {
						pMtx = c_mtx * pMtx;
					}
					
					// The caller colour is not multiplied in, so the skip below sees only the
					// ancestor and frame alphas and reads the additive setting at build time.
					col2.set( col2.R, col2.G, col2.B, col2.A * frm.m_alpha );
					if( col2.A == 0f && !IRes2DManager.getAddEnable() ) continue;
					if( spr.m_color.A == 0 ) continue;
					
					// tmp is always null here, so UVs are stored in rect units and Draw multiplies
					// them by the texture's px and py.
					IResTextureManager.TextureAtlas.TextureInfo tmp = null;
					u0 = rect.m_left * ( tmp == null ? 1f : tmp.px );
					u1 = rect.m_right * ( tmp == null ? 1 : tmp.px );
					v0 = rect.m_top * ( tmp == null ? 1 : tmp.py );
					v1 = rect.m_bottom * ( tmp == null ? 1 : tmp.py );
					
					if( ( spr.m_flip & 1 ) != 0 ) {
						float t = u0;
						u0 = u1; u1= t;
					}
					if( ( spr.m_flip & 2 ) != 0 ) {
						float t = v0;
						v0 = v1; v1 = t;
					}
					
					pos.Set( spr.m_posX, spr.m_posY, 1.0f );
					scale.Set( spr.m_scaleX, spr.m_scaleY, 1.0f );
					rMtx.SetTRS( pos, Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -spr.m_angle ), m_angleBase ), scale );    //小計算が大量に発生する関数・・・
					
					if( !pMtx.isIdentity ) {
						rMtx = pMtx * rMtx;
					}
					// The four quad corners are transformed now, so Draw does no per-sprite matrix
					// work on this path.
					Vector3 rd = rMtx.MultiplyPoint( new Vector3( (float)-spr.m_orgX, (float)-spr.m_orgY, 1.0f ) );
					Vector3 ru = rMtx.MultiplyPoint( new Vector3( (float)-spr.m_orgX + (float)( rect.m_right - rect.m_left ), (float)-spr.m_orgY, 1.0f ) );
					Vector3 ld = rMtx.MultiplyPoint( new Vector3( (float)-spr.m_orgX, (float)-spr.m_orgY + (float)( rect.m_bottom - rect.m_top ) , 1.0f) );
					Vector3 lu = rMtx.MultiplyPoint( new Vector3( (float)-spr.m_orgX + (float)( rect.m_right - rect.m_left ), (float)-spr.m_orgY + (float)( rect.m_bottom - rect.m_top ), 1.0f ) );
					
					m_anim.m_buildData.m_frame[ci][fri].datas.Add( new FullBuildAnimetionData.CellData( rd,ru,ld,lu,
					                                                                                   spr.m_color.R * col2.R, spr.m_color.G * col2.G, spr.m_color.B * col2.B, spr.m_color.A * col2.A, u0, v0, u1, v1 ,rect.m_srcId)  );
				}
			}
		}
	}

	/// <summary>
	/// 全ユーザーデータの文字列を取り出す
	/// </summary>
	public List<string> getUserDatas(){
		if( m_anim == null ){
			return null;
		}
		
		List<string> names = new List<string>();
		// Collects the strings of every sequence in table order, trimming trailing '\0' as
		// tickUserData does.
		for( int i = 0; i < m_anim.getNumUserData(); i++ ) {
			OUserData data = m_anim.getUserData( i );
			names.Add( new string( data.m_str ).TrimEnd( new char[1] ));
		}
		
		return names;
	}

	/// <summary>
	/// Runs the same per-sprite transform and colour walk as Draw without drawing anything. It
	/// leaves m_color as the colour of the last sprite that passes the skips.
	/// </summary>
	public void createMatrixAndColor( Matrix4x4 mtx, Color col ) {
		if( m_anim == null ){
			return;
		}
		
		OSeqInfo seq = m_anim.getSeq( m_seqIdx );
		OFrameInfo frm = m_anim.getFrame( seq.m_frameIdxList[ m_frameIdx ] );
		OCellInfo cell = m_anim.getCell( frm.m_cellIdx );
		
		Matrix4x4 rMtx = Matrix4x4.identity;
		Matrix4x4 dMtx;

		float u0, u1, v0, v1;

		Vector3 pos = Vector3.zero;
		Vector3 scale = Vector3.zero;

		if( !mtx.isIdentity ) {
			dMtx = mtx * frm.m_mtx;
		} else {
			dMtx = frm.m_mtx;
		}
		
		for( int i = 0; i < cell.m_numSprt; i++ ) {
			OSpriteInfo spr = m_anim.getSprite( cell.m_sprtIdxList[ i ] );
			if( spr.m_rectIdx == -1 || i == m_deleteSeqIndex) {
				continue;
			}

			ORectInfo rect = m_anim.getRect( spr.m_rectIdx );
			
			int pIdx = cell.m_parentList[ i ];
			Matrix4x4 pMtx = Matrix4x4.identity;
			Color col2 = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
			Vector3 p = new Vector3();
			Vector3 s = new Vector3();
			
			while( pIdx != -1 && pIdx != i ) {
				OSpriteInfo pSpr = m_anim.getSprite( cell.m_sprtIdxList[ pIdx ] );
				
				p.Set( pSpr.m_posX, pSpr.m_posY, 0.0f );
				s.Set( pSpr.m_scaleX, pSpr.m_scaleY, 1.0f );
				
				if( pMtx.isIdentity ) {
					pMtx.SetTRS( p,Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -pSpr.m_angle ), m_angleBase ), s );	//小計算が大量に発生する関数・・・
				} else {
					pMtx = Matrix4x4.TRS( p, Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -pSpr.m_angle ), m_angleBase ), s ) * pMtx;
				}
				
				col2.set( col2.R * pSpr.m_color.R, col2.G * pSpr.m_color.G, col2.B * pSpr.m_color.B, col2.A * pSpr.m_color.A );
				
				pIdx = cell.m_parentList[ pIdx ];
			}
			
			if( !dMtx.isIdentity ) {
				pMtx = dMtx * pMtx;
			}
			
			col2.set( col2.R * col.R, col2.G * col.G, col2.B * col.B, col2.A * col.A * frm.m_alpha );
			if( col2.A == 0f && !IRes2DManager.getAddEnable() ) continue;
			if( spr.m_color.A == 0 ) continue;
			
			IResTextureManager.TextureAtlas.TextureInfo tmp = m_tex[ rect.m_srcId ];
			u0 = rect.m_left * ( tmp == null ? 1f : tmp.px );
			u1 = rect.m_right * ( tmp == null ? 1 : tmp.px );
			v0 = rect.m_top * ( tmp == null ? 1 : tmp.py );
			v1 = rect.m_bottom * ( tmp == null ? 1 : tmp.py );
			
			if( ( spr.m_flip & 1 ) != 0 ) {
				float t = u0;
				u0 = u1; u1= t;
			}
			if( ( spr.m_flip & 2 ) != 0 ) {
				float t = v0;
				v0 = v1; v1 = t;
			}

			pos.Set( spr.m_posX, spr.m_posY, 1.0f );
			scale.Set( spr.m_scaleX, spr.m_scaleY, 1.0f );
			rMtx.SetTRS( pos,Quaternion.AngleAxis( IRes.Math.Common.GET_DEGREE( -spr.m_angle ), m_angleBase ), scale );    //小計算が大量に発生する関数・・・
			
			if( !pMtx.isIdentity ) {
				rMtx = pMtx * rMtx;
			}
			
			// m_matrix receives dMtx, the caller matrix times the frame matrix, not the per-sprite
			// rMtx, so its value does not depend on which sprite is processed.
			m_matrix = dMtx;
			m_color.R  = ( spr.m_color.R * col2.R );
			m_color.G  = ( spr.m_color.G * col2.G );
			m_color.B  = ( spr.m_color.B * col2.B );
			m_color.A  = ( spr.m_color.A * col2.A );
		}
	}
}
