/*
 * Turns 2D drawing requests (sprites, lines, circle segments, text and depth clears) into quads or
 * triangles queued on one shared IResSpriteManager. A typical sprite call places four corners,
 * either by adding a translation or by multiplying through a matrix, shifts them by m_drawOffset,
 * drops them if their bounding box misses the draw rectangle, doubles the RGB, then queues the
 * vertices with a material chosen from the static reverse, depth and add flags. Those flags and
 * the offset are global state read at the moment each shape is queued, so changing them affects
 * only later calls. Text is either drawn at once through drawTextSprite or held in m_fontList
 * until sendBuffer runs. createManager must run before any other call, because m_manager and the
 * circle buffers stay null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IRes;
using IRes.Math;
using System.Diagnostics;
using Vector3 = UnityEngine.Vector3;

/*----------------------------------------------------------
 * 2D上の並びを考慮して 描画を行う管理クラス
 * 
 *		2D描画管理
 *------------------------------------------------------*/
public class IRes2DManager {
 
	//フォントのベースサイズ
	const float fontBaseSize = 21f;

	//スプライトの管理クラス
	static IResSpriteManager	m_manager 	= null;	
	//描画するたびに反転させるフラグ
	static bool					m_reverse;
	//深度書き込みの有効化
	static bool					m_depth 	= true;
	//加算有効
	static bool					m_add 		= false;
	//円描画用のバッファ
	static Vector3[]		m_vertexs 	= null;
	//円描画用のインデックス
	static int[]			m_indexs	= null;
	//描画のオフセット
	public static IRes.Math.Vector3	m_drawOffset = new IRes.Math.Vector3();
	//単位行列（変換なしの描画に使う）
	public static readonly Matrix44 IDENTITY = Matrix44.identity();
	//範囲指定描画インタフェース
	class DrawRect
	{
		/// <summary>
		/// Defaults to the whole window, so before setDrawRect is called culling keeps anything
		/// that overlaps the screen.
		/// </summary>
		public float left = 0f;
		public float upper= 0f;
		public float right = (float)IResSceneManager.WINDOW_WIDTH;
		public float bottom= (float)IResSceneManager.WINDOW_HEIGHT;
	};
	//文字の四角形
	static DrawRect m_rect = new DrawRect();
	//文字リスト
	static List<IResUnityFontObject.FontSplite> m_fontList = new List<IResUnityFontObject.FontSplite>();

	//インデックス保育テンプレート
	static readonly System.Int32[] m_indexTemp = new System.Int32[] {0,1,3,2};

	//マテリアルを描画するたびに反転するようトラフを変更する
	public static void setDepthReverse(bool r) {
		// Read by each getMaterial or getTextMaterial call when a quad is queued, so a change
		// applies only to shapes queued after it, not to ones already queued.
		m_reverse = r;
	}
	//描画するたびに反転させるフラグを取得する
	public static bool getDepthReverse() {
		return m_reverse;
	}
	//深度書き込みの有効化を行うトラフを変更する
	public static void setDepthEnable(bool d) {
		// Like m_reverse, this is captured per shape at queue time and not re-read when the batch
		// is rendered.
		m_depth = d;
	}
	//深度書き込みの有効化フラグを取得する
	public static bool getDepthEnable() {
		return m_depth;
	}
	//加算有効
	public static void setAddEnable(bool d) {
		// Passed into the material lookup together with the other two flags, so the same texture
		// name can resolve to different materials depending on all three.
		m_add = d;
	}
	//加算有効
	public static bool getAddEnable() {
		return m_add;
	}
	//描画範囲の設定
	public static void setDrawRect(float l,float r,float u,float b) {
		// The parameter order is left, right, upper, bottom, which differs from the left, top,
		// right, bottom order the draw methods take.
		m_rect.left 	= l;
		m_rect.right 	= r;
		m_rect.upper 	= u;
		m_rect.bottom 	= b;
	}
	//描画領域効果
	public static bool isInside(ref Vector3 vec1,ref Vector3 vec2,ref Vector3 vec3,ref Vector3 vec4) {
		// Bounding-box overlap test on the four corners: the quad is rejected only when it lies
		// wholly beyond one edge. Because M is never below m, each two-sided check reduces to a
		// single comparison, for example lmt > M for the top edge. With upper 0 and no camera
		// offset, a quad spanning y -50..-10 is dropped, while one spanning y -10..10 is kept.
		float m = Common.MIN( Common.MIN( vec1.y, vec2.y ), Common.MIN( vec3.y, vec4.y ) );
		float M = Common.MAX( Common.MAX( vec1.y, vec2.y ), Common.MAX( vec3.y, vec4.y ) );
		// The rectangle is stored in screen terms and shifted by the scene camera offset, so
		// culling follows the camera without changing m_rect.
		float off = IResSceneManager.getCameraOffset().y;
		float lmt = m_rect.upper + off;
		if( lmt > m && lmt > M ) {
			return false;
		}
		lmt = m_rect.bottom+off;
		if( lmt < m && lmt < M ) {
			return false;
		}
		m = Common.MIN( Common.MIN( vec1.x, vec2.x ), Common.MIN( vec3.x, vec4.x ) );
		M = Common.MAX( Common.MAX( vec1.x, vec2.x ), Common.MAX( vec3.x, vec4.x ) );
		off = IResSceneManager.getCameraOffset().x;
		// Same test on x. A quad only partly inside the rectangle passes, because no clipping is
		// done here, only rejection.
		lmt = m_rect.left + off;
		if( lmt > m && lmt > M ) {
			return false;
		}
		lmt = m_rect.right + off;
		if( lmt < m && lmt < M ) {
			return false;
		}
		return true;
	}

	//マネージャーの作成
	public static void createManager() {
		// Until this runs m_manager is null, so every draw, reset and render call depends on this
		// having run first. createBuffer also fills the circle buffers that drawTest and
		// drawCircle read.
		m_manager = new IResSpriteManager();
		m_manager.init();
		createBuffer();
		//白のテクスチャを作成
		IResTextureManager.createNoTexture();
	}
	//すべてのマネージャーをリセット
	public static void resetManager() {
		// Clears the manager's materials and then the file, texture, animation and font caches, so
		// anything loaded before this must be loaded again before it is drawn.
		m_manager.allDeleteMaterial();
		FileLoader.clear();
		IResTextureManager.allUnload();
		SpriteAnimetion.clear();
		IResUnityFontObject.getInstance().resetTexture();
	}
	//システム終了
	public static void exitSystem() {
		m_manager.exit();
	}
	//テクスチャのロード
	public static void loadTexture(string name) {
		IResTextureManager.load(name);
	}
	//テクスチャのロード(リソース)
	public static void loadTextureResouce(string name) {
		IResTextureManager.loadResouce(name);
	}
	//テクスチャを指定したマテリアルの削除
	public static void delegateTextureMaterial(string name) {
		// Removes the manager's material for this texture name. getMaterial can then build it
		// again on the next draw that uses the name.
		m_manager.deleteMatrial(name);
	}
	//テクスチャの取得
	public static UnityEngine.Texture getTexture(string name) {
		return IResTextureManager.getTexture(name);
	}
	//スプライトの描画
	public static void drawSprite(string name,float left,float top,float right,float bottom,float z,Matrix44 mat,float r=1,float g=1,float b=1,float a=1,float u1=0,float v1=0,float u2=1,float v2=1) {
		
		//スプライト頂点
		Vector3 v1_p;
		Vector3 v2_p;
		Vector3 v3_p;
		Vector3 v4_p;

		//回転のない場合
		if( mat.m_isRotation == false && mat.m_isScale == false ) {
			//以下の処理は4頂点バッファで使用するケースを想定
			left	+= m_drawOffset.x + mat.transX;
			right	+= m_drawOffset.x + mat.transX;
			top		+= m_drawOffset.y + mat.transY;
			bottom	+= m_drawOffset.y + mat.transY;
			z		+= m_drawOffset.z + mat.transZ;
			v1_p.x = left;
			v1_p.y = top;
			v1_p.z = z;

			v2_p.x = right;
			v2_p.y = top;
			v2_p.z = z;

			v3_p.x = left;
			v3_p.y = bottom;
			v3_p.z = z;

			v4_p.x = right;
			v4_p.y = bottom;
			v4_p.z = z;
		} 
		else {
			//以下の処理は4頂点バッファで使用するケースを想定
			//行列による座標変換
			Matrix4x4 m = mat.data;
			// Computes M·(x, y, z, 1) for each corner but shares partial products. The left and
			// top terms are reused across corners, so each corner costs only additions. Example
			// with m00=0, m01=-1, m10=1, m11=0 and no translation: the corner (left 2, top 3)
			// becomes x = -3, y = 2.
			float leftX = m.m00 * left;
			float leftY = m.m10 * left;
			float leftZ = m.m20 * left;
			float topX = m.m01 * top;
			float topY = m.m11 * top;
			float topZ = m.m21 * top;
			// The z column is folded into the translation because every corner shares the same z.
			float transX = m.m02 * z + m.m03 + m_drawOffset.x;
			float transY = m.m12 * z + m.m13 + m_drawOffset.y;
			float transZ = m.m22 * z + m.m23 + m_drawOffset.z;
			v1_p.x = leftX + topX + transX;
			v1_p.y = leftY + topY + transY;
			v1_p.z = leftZ + topZ + transZ;

			float rightX = m.m00 * right;
			float rightY = m.m10 * right;
			float rightZ = m.m20 * right;
			v2_p.x = rightX + topX + transX;
			v2_p.y = rightY + topY + transY;
			v2_p.z = rightZ + topZ + transZ;

			float bottomX = m.m01 * bottom;
			float bottomY = m.m11 * bottom;
			float bottomZ = m.m21 * bottom;
			v3_p.x = leftX + bottomX + transX;
			v3_p.y = leftY + bottomY + transY;
			v3_p.z = leftZ + bottomZ + transZ;

			v4_p.x = rightX + bottomX + transX;
			v4_p.y = rightY + bottomY + transY;
			v4_p.z = rightZ + bottomZ + transZ;
		}
		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		// RGB is doubled and alpha is not. A colour of 0.5 reaches the vertex as 1.0 and the
		// default 1.0 reaches it as 2.0.
		r *= 2f;
		g *= 2f;
		b *= 2f;
		//描画リクエスト
		m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,r,g,b,a);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(m_manager.getMaterial(name,m_reverse,m_depth,m_add),4,m_indexTemp,7);
	}
	//スプライトの描画（UVの左右・上下反転付き）
	public static void drawSprite(string name,float left,float top,float right,float bottom,float z,Matrix44 mat,float r,float g,float b,float a,float u1,float v1,float u2,float v2,bool flipX,bool flipY) {
		// Flipping only swaps the UV ends before forwarding. For example, flipX with u1=0.25 and
		// u2=0.5 samples 0.5 at the left edge and 0.25 at the right.
		if( flipX ) {
			float t = u1; u1 = u2; u2 = t;
		}
		if( flipY ) {
			float t = v1; v1 = v2; v2 = t;
		}
		drawSprite(name,left,top,right,bottom,z,mat,r,g,b,a,u1,v1,u2,v2);
	}
	//テキストスプライトの描画
	public static void drawTextSprite(string name,float left,float top,float right,float bottom,float z,Matrix44 mat,Color color,float u1,float v1,float u2,float v2,bool flip) {
		
		//スプライト頂点
		Vector3 v1_p;
		Vector3 v2_p;
		Vector3 v3_p;
		Vector3 v4_p;

		//回転のない場合
		if( mat.m_isRotation == false && mat.m_isScale == false ) {
			//以下の処理は4頂点バッファで使用するケースを想定
			left	+= m_drawOffset.x + mat.transX;
			right	+= m_drawOffset.x + mat.transX;
			top		+= m_drawOffset.y + mat.transY;
			bottom	+= m_drawOffset.y + mat.transY;
			z		+= m_drawOffset.z + mat.transZ;
			v1_p.x = left;
			v1_p.y = top;
			v1_p.z = z;

			v2_p.x = right;
			v2_p.y = top;
			v2_p.z = z;

			v3_p.x = left;
			v3_p.y = bottom;
			v3_p.z = z;

			v4_p.x = right;
			v4_p.y = bottom;
			v4_p.z = z;
		} 
		else {
			//以下の処理は4頂点バッファで使用するケースを想定
			//行列による座標変換
			Matrix4x4 m = mat.data;
			float leftX = m.m00 * left;
			float leftY = m.m10 * left;
			float leftZ = m.m20 * left;
			float topX = m.m01 * top;
			float topY = m.m11 * top;
			float topZ = m.m21 * top;
			float transX = m.m02 * z + m.m03 + m_drawOffset.x;
			float transY = m.m12 * z + m.m13 + m_drawOffset.y;
			float transZ = m.m22 * z + m.m23 + m_drawOffset.z;
			v1_p.x = leftX + topX + transX;
			v1_p.y = leftY + topY + transY;
			v1_p.z = leftZ + topZ + transZ;

			float rightX = m.m00 * right;
			float rightY = m.m10 * right;
			float rightZ = m.m20 * right;
			v2_p.x = rightX + topX + transX;
			v2_p.y = rightY + topY + transY;
			v2_p.z = rightZ + topZ + transZ;

			float bottomX = m.m01 * bottom;
			float bottomY = m.m11 * bottom;
			float bottomZ = m.m21 * bottom;
			v3_p.x = leftX + bottomX + transX;
			v3_p.y = leftY + bottomY + transY;
			v3_p.z = leftZ + bottomZ + transZ;

			v4_p.x = rightX + bottomX + transX;
			v4_p.y = rightY + bottomY + transY;
			v4_p.z = rightZ + bottomZ + transZ;
		}
		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		// Color is a struct passed by value, so doubling it here does not change the caller's
		// colour.
		color.r *= 2f;
		color.g *= 2f;
		color.b *= 2f;
		// When flip is set, the corners take the UVs in a different arrangement: top-left samples
		// (u2, 1-v2), top-right (u2, 1-v1), bottom-left (u1, 1-v2) and bottom-right (u1, 1-v1).
		// The material comes from getTextMaterial instead of getMaterial.
		if( flip == false ) {
			//描画リクエスト
			m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,color.r,color.g,color.b,color.a);
			m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,color.r,color.g,color.b,color.a);
			m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,color.r,color.g,color.b,color.a);
			m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,color.r,color.g,color.b,color.a);
		}
		else {
			//描画リクエスト
			m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u2,1f-v2,color.r,color.g,color.b,color.a);
			m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,color.r,color.g,color.b,color.a);
			m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,color.r,color.g,color.b,color.a);
			m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u1,1f-v1,color.r,color.g,color.b,color.a);
		}
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(m_manager.getTextMaterial(name,m_reverse,m_depth,m_add),4,m_indexTemp,7);
	}
	/*
	 * スプライトの回転描画
	 * */
	[Conditional("ALVEDEX_DEBUG")]
	public static void drawSpriteRotation(float centerX,float centerY,float width,float height,float z,float angle,float red,float green,float blue,float alpha) {
	}

	/*
	 * スプライトの回転描画
	 * */
	[Conditional("ALVEDEX_DEBUG")]
	public static void drawSpriteRotation(float centerX,float centerY,float width,float height,float z,float angle,Color color) {
	}
	//スプライトの描画
	public static void drawSprite(string name,float left,float top,float right,float bottom,float z,Matrix44 mat,Color color,float u1=0,float v1=0,float u2=1,float v2=1) {
		// Splits the Color into channels, so the doubling happens once, in the overload it
		// forwards to.
		drawSprite(name,left,top,right,bottom,z,mat,color.r,color.g,color.b,color.a,u1,v1,u2,v2);
	}
	//スプライトの描画（z 0、色そのまま）
	public static void drawSprite(string name,float left,float top,float right,float bottom) {
		// Convenience form: z 0, white at full alpha, and the whole texture from UV (0,0) to
		// (1,1).
		drawSprite(name,left,top,right,bottom,0f,1f,1f,1f,1f);
	}
	//スプライトの描画
	public static void drawSprite(string name,float left,float top,float right,float bottom,float z,float r,float g,float b,float a,float u1=0,float v1=0,float u2=1,float v2=1) {
		
		//以下の処理は4頂点バッファで使用するケースを想定
		left	+= m_drawOffset.x;
		top		+= m_drawOffset.y;
		right	+= m_drawOffset.x;
		bottom	+= m_drawOffset.y;
		z		+= m_drawOffset.z;
		//スプライト頂点
		Vector3 v1_p;
		v1_p.x = left;
		v1_p.y = top;
		v1_p.z = z;
		
		Vector3 v2_p;
		v2_p.x = right;
		v2_p.y = top;
		v2_p.z = z;
		
		Vector3 v3_p;
		v3_p.x = left;
		v3_p.y = bottom;
		v3_p.z = z;
		
		Vector3 v4_p;
		v4_p.x = right;
		v4_p.y = bottom;
		v4_p.z = z;
		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		r *= 2f;
		g *= 2f;
		b *= 2f;
		//描画リクエスト
		m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,r,g,b,a);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(m_manager.getMaterial(name,m_reverse,m_depth,m_add),4,m_indexTemp,7);
	}
	//スプライトの描画
	public static void drawSprite(Material mt,float left,float top,float right,float bottom,float z,Matrix44 mat,float r,float g,float b,float a,float u1,float v1,float u2,float v2) {
		
		//スプライト頂点
		Vector3 v1_p;
		Vector3 v2_p;
		Vector3 v3_p;
		Vector3 v4_p;

		//回転のない場合
		if( mat.m_isRotation == false && mat.m_isScale == false ) {
			//以下の処理は4頂点バッファで使用するケースを想定
			left	+= m_drawOffset.x + mat.transX;
			// Same corner placement as the name-based Matrix44 overload. Only the material source
			// at the end differs.
			right	+= m_drawOffset.x + mat.transX;
			top		+= m_drawOffset.y + mat.transY;
			bottom	+= m_drawOffset.y + mat.transY;
			z		+= m_drawOffset.z + mat.transZ;
			v1_p.x = left;
			v1_p.y = top;
			v1_p.z = z;

			v2_p.x = right;
			v2_p.y = top;
			v2_p.z = z;

			v3_p.x = left;
			v3_p.y = bottom;
			v3_p.z = z;

			v4_p.x = right;
			v4_p.y = bottom;
			v4_p.z = z;
		} 
		else {
			//以下の処理は4頂点バッファで使用するケースを想定
			//行列による座標変換
			Matrix4x4 m = mat.data;
			float leftX = m.m00 * left;
			float leftY = m.m10 * left;
			float leftZ = m.m20 * left;
			float topX = m.m01 * top;
			float topY = m.m11 * top;
			float topZ = m.m21 * top;
			float transX = m.m02 * z + m.m03 + m_drawOffset.x;
			float transY = m.m12 * z + m.m13 + m_drawOffset.y;
			float transZ = m.m22 * z + m.m23 + m_drawOffset.z;
			v1_p.x = leftX + topX + transX;
			v1_p.y = leftY + topY + transY;
			v1_p.z = leftZ + topZ + transZ;

			float rightX = m.m00 * right;
			float rightY = m.m10 * right;
			float rightZ = m.m20 * right;
			v2_p.x = rightX + topX + transX;
			v2_p.y = rightY + topY + transY;
			v2_p.z = rightZ + topZ + transZ;

			float bottomX = m.m01 * bottom;
			float bottomY = m.m11 * bottom;
			float bottomZ = m.m21 * bottom;
			v3_p.x = leftX + bottomX + transX;
			v3_p.y = leftY + bottomY + transY;
			v3_p.z = leftZ + bottomZ + transZ;

			v4_p.x = rightX + bottomX + transX;
			v4_p.y = rightY + bottomY + transY;
			v4_p.z = rightZ + bottomZ + transZ;
		}
		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		r *= 2f;
		g *= 2f;
		b *= 2f;
		//描画リクエスト
		m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,r,g,b,a);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(mt,4,m_indexTemp,7);
	}
	//任意にパースされたスプライトの描画
	public static void drawSprite(string name,Vector3 vec1,Vector3 vec2,Vector3 vec3,Vector3 vec4,Matrix44 mat,float r,float g,float b,float a,float u1,float v1,float u2,float v2) {
		
		//スプライト頂点
		Vector3 v1_p;
		Vector3 v2_p;
		Vector3 v3_p;
		Vector3 v4_p;
		
		//回転のない場合
		if( mat.m_isRotation == false && mat.m_isScale == false ) {
			
			//以下の処理は4頂点バッファで使用するケースを想定
			v1_p.x = vec1.x + m_drawOffset.x + mat.transX;
			v1_p.y = vec1.y + m_drawOffset.y + mat.transY;
			v1_p.z = vec1.z + m_drawOffset.z + mat.transZ;
			
			v2_p.x = vec2.x + m_drawOffset.x + mat.transX;
			v2_p.y = vec2.y + m_drawOffset.y + mat.transY;
			v2_p.z = vec2.z + m_drawOffset.z + mat.transZ;
			
			v3_p.x = vec3.x + m_drawOffset.x + mat.transX;
			v3_p.y = vec3.y + m_drawOffset.y + mat.transY;
			v3_p.z = vec3.z + m_drawOffset.z + mat.transZ;

			v4_p.x = vec4.x + m_drawOffset.x + mat.transX;
			v4_p.y = vec4.y + m_drawOffset.y + mat.transY;
			v4_p.z = vec4.z + m_drawOffset.z + mat.transZ;
		} 
		//回転がある場合
		else {
			//以下の処理は4頂点バッファで使用するケースを想定
			
			//変換行列の頂点を変更
			Matrix4x4 m = mat.data;
			// Matrix4x4 is a struct, so the offset is added to a local copy and the caller's
			// matrix is unchanged.
			m[0,3] += m_drawOffset.x;
			m[1,3] += m_drawOffset.y;
			m[2,3] += m_drawOffset.z;
			//座標変換
			v1_p = m.MultiplyPoint(vec1);
			// MultiplyPoint also divides by the transformed w, unlike the hand-written multiplies
			// in the rectangle overloads, which ignore the bottom row.
			v2_p = m.MultiplyPoint(vec2);
			v3_p = m.MultiplyPoint(vec3);
			v4_p = m.MultiplyPoint(vec4);
		}
		
		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		r *= 2f;
		g *= 2f;
		b *= 2f;
		//描画リクエスト
		m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,r,g,b,a);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(m_manager.getMaterial(name,m_reverse,m_depth,m_add),4,m_indexTemp,7);
	}
	//スプライトの描画 4x4行列で作る場合
	public static void drawSprite(string name,float left,float top,float right,float bottom,float z,Matrix4x4 mat,float r,float g,float b,float a,float u1,float v1,float u2,float v2) {
		
		//行列で座標を回転させる
		float leftX = mat.m00 * left;
		float leftY = mat.m10 * left;
		float leftZ = mat.m20 * left;
		float topX = mat.m01 * top;
		float topY = mat.m11 * top;
		float topZ = mat.m21 * top;
		float transX = mat.m02 * z + mat.m03 + m_drawOffset.x;
		float transY = mat.m12 * z + mat.m13 + m_drawOffset.y;
		float transZ = mat.m22 * z + mat.m23 + m_drawOffset.z;
		
		//スプライト頂点
		Vector3 v1_p;
		v1_p.x = leftX + topX + transX;
		v1_p.y = leftY + topY + transY;
		v1_p.z = leftZ + topZ + transZ;
		
		float rightX = mat.m00 * right;
		float rightY = mat.m10 * right;
		float rightZ = mat.m20 * right;
		
		Vector3 v2_p;
		v2_p.x = rightX + topX + transX;
		v2_p.y = rightY + topY + transY;
		v2_p.z = rightZ + topZ + transZ;
		
		float bottomX = mat.m01 * bottom;
		float bottomY = mat.m11 * bottom;
		float bottomZ = mat.m21 * bottom;
		
		Vector3 v3_p;
		v3_p.x = leftX + bottomX + transX;
		v3_p.y = leftY + bottomY + transY;
		v3_p.z = leftZ + bottomZ + transZ;
		
		Vector3 v4_p;
		v4_p.x = rightX + bottomX + transX;
		v4_p.y = rightY + bottomY + transY;
		v4_p.z = rightZ + bottomZ + transZ;
		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		r *= 2f;
		g *= 2f;
		b *= 2f;
		//描画リクエスト
		m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,r,g,b,a);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(m_manager.getMaterial(name,m_reverse,m_depth,m_add),4,m_indexTemp,7);
	}
	//任意にパースされたスプライトの描画
	public static void drawSprite(string name,Vector3 vec1,Vector3 vec2,Vector3 vec3,Vector3 vec4,Matrix4x4 mat,float r,float g,float b,float a,float u1,float v1,float u2,float v2) {

		// mat and the four vectors are value copies, so folding in the offset and overwriting the
		// vectors below leaves the caller's values untouched.
		mat.m03 += m_drawOffset.x;
		mat.m13 += m_drawOffset.y;
		mat.m23 += m_drawOffset.z;
		float x,y,z;
		// Each corner is transformed as an affine point using rows 0 to 2. The results go into
		// temporaries first so the later rows still read the original x and y.
		x = mat.m00 * vec1.x + mat.m01 * vec1.y + mat.m02 * vec1.z + mat.m03;
		y = mat.m10 * vec1.x + mat.m11 * vec1.y + mat.m12 * vec1.z + mat.m13;
		z = mat.m20 * vec1.x + mat.m21 * vec1.y + mat.m22 * vec1.z + mat.m23;
		vec1.x = x;
		vec1.y = y;
		vec1.z = z;

		x = mat.m00 * vec2.x + mat.m01 * vec2.y + mat.m02 * vec2.z + mat.m03;
		y = mat.m10 * vec2.x + mat.m11 * vec2.y + mat.m12 * vec2.z + mat.m13;
		z = mat.m20 * vec2.x + mat.m21 * vec2.y + mat.m22 * vec2.z + mat.m23;
		vec2.x = x;
		vec2.y = y;
		vec2.z = z;

		x = mat.m00 * vec3.x + mat.m01 * vec3.y + mat.m02 * vec3.z + mat.m03;
		y = mat.m10 * vec3.x + mat.m11 * vec3.y + mat.m12 * vec3.z + mat.m13;
		z = mat.m20 * vec3.x + mat.m21 * vec3.y + mat.m22 * vec3.z + mat.m23;
		vec3.x = x;
		vec3.y = y;
		vec3.z = z;

		x = mat.m00 * vec4.x + mat.m01 * vec4.y + mat.m02 * vec4.z + mat.m03;
		y = mat.m10 * vec4.x + mat.m11 * vec4.y + mat.m12 * vec4.z + mat.m13;
		z = mat.m20 * vec4.x + mat.m21 * vec4.y + mat.m22 * vec4.z + mat.m23;
		vec4.x = x;
		vec4.y = y;
		vec4.z = z;
			
		//描画領域効果
		if( isInside( ref vec1 , ref vec2 , ref vec3 , ref vec4 ) == false ) {
			return;
		}
		r *= 2f;
		g *= 2f;
		b *= 2f;
		//描画リクエスト
		m_manager.addVertex(vec1.x,vec1.y,vec1.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(vec2.x,vec2.y,vec2.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(vec3.x,vec3.y,vec3.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(vec4.x,vec4.y,vec4.z,u2,1f-v2,r,g,b,a);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(m_manager.getMaterial(name,m_reverse,m_depth,m_add),4,m_indexTemp,7);
	}
	//マテリアルを直接指定して描画
	public static void drawSprite(Material mt,Vector3 vec1,Vector3 vec2,Vector3 vec3,Vector3 vec4,Matrix44 mat,float r,float g,float b,float a,float u1,float v1,float u2,float v2) {
		
		//以下の処理は4頂点バッファで使用するケースを想定
		Matrix4x4 m = new Matrix4x4();
		m = mat.data;
		// The offset goes into the copied matrix's translation column, so MultiplyPoint applies it
		// once to each corner.
		m[0,3] += m_drawOffset.x;
		m[1,3] += m_drawOffset.y;
		m[2,3] += m_drawOffset.z;
		//座標変換
		Vector3 v1_p = m.MultiplyPoint( new Vector3( vec1.x , vec1.y , vec1.z ) );
		Vector3 v2_p = m.MultiplyPoint( new Vector3( vec2.x , vec2.y , vec2.z ) );
		Vector3 v3_p = m.MultiplyPoint( new Vector3( vec3.x , vec3.y , vec3.z ) );
		Vector3 v4_p = m.MultiplyPoint( new Vector3( vec4.x , vec4.y , vec4.z ) );
		
		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		r *= 2f;
		g *= 2f;
		b *= 2f;
		//描画リクエスト
		m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,r,g,b,a);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(mt,4,m_indexTemp,7);
	}
	//テキスト描画
	public static void drawText(string text,float x,float y,float z,Color color,float sx = 12f,float sy = 12f,TextAnchor anchor = TextAnchor.UpperLeft) {

		// A null string queues nothing. An empty string still goes to createTextBuffer.
		if( text == null ) {
			return;
		}
		//フォントサイズ調整
		sx*=2f/20f;
		sy*=2f/20f;
		//テキストバッファの作成
		float r1,r2;
		// The draw offset is built into the glyph positions now. That is why sendBuffer zeroes the
		// offset while drawing the queued glyphs.
		List<IResUnityFontObject.FontSplite> fontList = IResUnityFontObject.getInstance().createTextBuffer(text,x+m_drawOffset.x,y+m_drawOffset.y,z+m_drawOffset.z,color,fontBaseSize,sx,sy,out r1,out r2,anchor);
		//外部バッファ管理リスト
		for(int i=0;i<fontList.Count;i++) {
			// Glyphs are only queued here and appear when sendBuffer or textBufferDraw runs.
			// allUnLock throws them away if it runs first.
			m_fontList.Add(fontList[i]);
		}
	}

	//文字列データの幅を取得する
	public static float getStringWidth(string str,int fontsize,float sizex) {
		return IResUnityFontObject.getInstance().stringWidth(str,fontsize,sizex);
	}

	//文字列データの高さを取得する
	public static float getStringHeight(string str,int fontsize,float sizey) {
		// Height is the line count times fontsize times sizey, with lines counted as newlines plus
		// one. For "a\nb" with fontsize 21 and sizey 1 it returns 42.
		int rate = 1;
		foreach(char c in str) {
			if( c =='\n' ) {
				rate++;
			}
		}
		return fontsize * sizey * rate;
	}
	//バッファに溜めたテキストを描画する
	public static void textBufferDraw() {
		// Flushes the queued text using the reverse, depth and add flags in force at the time of
		// the flush, not those in force when the text was queued.
		sendBuffer();
	}
	//線描画
	public static void drawLine(float x,float y,float x2,float y2,float z,float size,float r,float g,float b,float a = 1f) {
		// Builds a quad of width size around the segment. The unit direction (dx, dy) is scaled by
		// half the width and applied at right angles to the segment.
		float vx = x2-x;float vy = y2-y;
		float distant = Common.SQRT( vx*vx + vy*vy );
		// For a zero-length segment the inverse length is set to 0 instead of dividing by zero.
		// All four corners then collapse onto the start and end points.
		distant = (distant == 0f)?0:1/distant;
		float sin = vx *= distant;
		float cos = vy *= distant;
		sin *= size * 0.5f;
		cos *= size * 0.5f;
		//テクスチャ座標
		float u1 = 0f;
		float u2 = 0f;
		float v1 = 0f;
		float v2 = 0f;
		IResTextureManager.TextureAtlas.TextureInfo info = IResTextureManager.getTextureInfo(string.Empty);
		// When the texture info reports an atlas entry, the UVs come from its offset and size
		// multiplied by a fixed factor. Otherwise all UVs stay 0.
		if( info.atlas ) {
			u1 = info.offsetx;
			u2 = u1 + info.width;
			v1 = info.offsety;
			v2 = v1 + info.height;

			u1 *= 0.0009765625f;
			u2 *= 0.0009765625f;
			v1 *= 0.0009765625f;
			v2 *= 0.0009765625f;
		}
		//深度追加
		z += m_drawOffset.z;
		//ポリゴンの回転させ
		Vector3 v1_p;
		// Example: a line from (0,0) to (10,0) with size 4 gives sin 2 and cos 0. The corners are
		// then (0,2), (0,-2), (10,2) and (10,-2).
		v1_p.x = x - cos + m_drawOffset.x;
		v1_p.y = y + sin + m_drawOffset.y;
		v1_p.z = z;
		
		Vector3 v2_p;
		v2_p.x = x + cos + m_drawOffset.x;
		v2_p.y = y - sin + m_drawOffset.y;
		v2_p.z = z;
		
		Vector3 v3_p;
		v3_p.x = x2 - cos + m_drawOffset.x;
		v3_p.y = y2 + sin + m_drawOffset.y;
		v3_p.z = z;
		
		Vector3 v4_p;
		v4_p.x = x2 + cos + m_drawOffset.x;
		v4_p.y = y2 - sin + m_drawOffset.y;
		v4_p.z = z;

		//描画領域効果
		if( isInside( ref v1_p , ref v2_p , ref v3_p , ref v4_p ) == false ) {
			return;
		}
		r *= 2f;
		g *= 2f;
		b *= 2f;
		m_manager.addVertex(v1_p.x,v1_p.y,v1_p.z,u1,1f-v1,r,g,b,a);
		m_manager.addVertex(v2_p.x,v2_p.y,v2_p.z,u2,1f-v1,r,g,b,a);
		m_manager.addVertex(v3_p.x,v3_p.y,v3_p.z,u1,1f-v2,r,g,b,a);
		m_manager.addVertex(v4_p.x,v4_p.y,v4_p.z,u2,1f-v2,r,g,b,a);
		m_manager.addIndexAndMaterial(m_manager.getMaterial(string.Empty,m_reverse,m_depth,m_add),4,m_indexTemp,7);
	}

	//バッファ
	static void createBuffer() {
		
		// Sixteen slices give 48 vertices: three per slice and none shared.
		int DIVIDES = 16;
		//策テックスバッファ
		Vector3[] temps = new Vector3[DIVIDES * 3];
		//トラフ
		int num = 0;
		for( int i = 0 ; i < DIVIDES ; i ++ ) {
			
			//角度取得
			float r1 = getRadian( DIVIDES , i );
			float r2 = getRadian( DIVIDES , i + 1 );
			//ポリゴンの角
			temps[num].x = 0;
			temps[num].y = 0;
			temps[num].z = 0;
			num++;

			//縦に固定
			temps[num].x = Common.COSF(r1);
			temps[num].y = Common.SINF(r1);
			temps[num].z = 0;
			num++;

			temps[num].x = Common.COSF(r2);
			temps[num].y = Common.SINF(r2);
			temps[num].z = 0;
			num++;
		}
		//バッファに格納
		m_vertexs = temps;
		// The index buffer is the identity 0..47, so every three consecutive vertices form a
		// separate triangle. m_vertexs and m_indexs must stay the same length.
		int[] index = new System.Int32[DIVIDES * 3];
		for( int num2 = 0 ; num2 < DIVIDES * 3 ; num2 ++ ) {
			//中心から均等にずらす
			index[num2] = num2;
		}
		//インデックスの作成
		m_indexs = index;
	}
	//横から測った文字列の最大サイズを取る
	public static float getStringSafeSize_Width(string text,float baseSize,float width) {
		
		// A null text returns baseSize unchanged, without being measured.
		if( text == null ) {
			return baseSize;
		}
		float ret = baseSize;
		//横幅がセキュリティサイズを大きく上回ったらサイズを小さく 
		while( getStringWidth(text,ret) > width) {
			ret-=0.2f;
		}
		return ret;
	}
	//文字列データの幅を取得する
	public static float getStringWidth(string str,float size) {
		// size is scaled by 0.1 against fontBaseSize 21, the same scaling the text draw methods
		// use, so a size measured here matches what they draw.
		return IResUnityFontObject.getInstance().stringWidth(str,(int)fontBaseSize,size * 0.1f);
	}
	//文字列データの高さを取得する
	public static float getStringHeight(string str,float size) {
		//取る位置調整用
		int rate =1;
		//区切りマークが出たら加算
		foreach(char c in str.ToCharArray()) {
			// Same line count as the other overload, with the font fixed at fontBaseSize. For
			// "a\nb" at size 10 the result is 21 × 1 × 2 = 42.
			if( c =='\n' ) {
				rate++;
			}
		}
		//返り値にサイズに比率を加算して返す
		return IRes2DManager.fontBaseSize * (size * 0.1f) * rate;
	}
	//長方形内部に収まる文字列の高さを取得 
	public static float getStringHeight(string str,float x,float y,float size,Rect rect) {
		// Lays the text out inside rect and returns the second out value as the height. Layout
		// takes place, but nothing is queued for drawing.
		float out1;float out2;
		//一旦フォントの作成と同時に高さも取得して返す
		IResUnityFontObject.getInstance().getTextBufferInsideWidth_Height(str,x,y,0f,fontBaseSize,size,size,out out1,out out2,rect);
		return out2;
	}

	//長方形内部に収まる文字列の高さを取得 
	public static float getStringHeight(float x,float y,Rect rect,params IResFontSystem.IResStringData[] data) {
		// Same as the string form, but the text comes as IResStringData pieces.
		float out1;float out2;
		//一旦フォントの作成と同時に高さも取得して返す
		IResUnityFontObject.getInstance().getTextBufferInsideWidth_Height(x,y,0f,fontBaseSize,out out1,out out2,rect,data);
		return out2;
	}

	//テキスト描画
	public static void drawOneText(string text,float x,float y,float z,Color color,float sx,float sy,TextAnchor anchor) {
		
		// Unlike drawText, nothing is queued in m_fontList: the glyphs are turned into sprites at
		// once, in draw order.
		if( text == null ) {
			return;
		}
		//フォントサイズ調整
		sx *= 0.1f;
		sy *= 0.1f;
		//テキストバッファの作成
		float r1,r2;
		// The positions passed here are not offset. drawTextSprite adds m_drawOffset to each glyph
		// itself, so the offset is applied once.
		List<IResUnityFontObject.FontSplite> fontList = IResUnityFontObject.getInstance().createTextBuffer(text,x,y,z,color,fontBaseSize,sx,sy,out r1,out r2,anchor);

		//何も作成してない場合は処理しない
		if( fontList.Count <= 0 ) {
			// Returns early when layout produced no glyphs, so no identity matrix is built.
			return;
		}
		//描画行列
		IRes.Math.Matrix44 mat = Matrix44.identity();
		//即使用
		for(int i=0;i<fontList.Count;i++) {
			// Each glyph gets the caller's colour, not its own, and is drawn with an identity
			// matrix.
			IResUnityFontObject.FontSplite font = fontList[i];
			//頂点配置
			IResUnityFontObject.IResRect vertex = font.m_vertex;
			//uv座標
			IResUnityFontObject.IResRect uv = font.m_uv;
			//フォントバッファからスプライトを出力 
			drawTextSprite(font.textureName,vertex.x1,vertex.y1,vertex.x2,vertex.y2,font.z,mat,color,uv.x1,uv.y1,uv.x2,uv.y2,font.flip);
		}
	}

	//テキスト描画ラインの指定付きで
	public static void drawOneText(string text,float x,float y,float z,Color color,float sizex,float sizey,TextAnchor anchor,Rect rect) {
		
		if( text == null ) {
			return;
		}
		// The flags are read first so they can be restored. Depth writes are off only while the
		// full-window depth clear at z 100 is queued, then turned back on. Here reverse is
		// switched on before the invisible frame is drawn, so the frame and the text are both
		// drawn with reverse set.
		bool reverse = getDepthReverse();
		bool enable = getDepthEnable();
		
		//現在の深度状態を取得
		setDepthEnable(false);
		//画面の深度をクリア
		clearDepth(0f,0f,IResSceneManager.WINDOW_WIDTH,IResSceneManager.WINDOW_HEIGHT,100f);
		//前の状態の深度に戻す
		setDepthEnable(enable);

		//描画のための,反転トラフを有効にする
		setDepthReverse(true);

		//枠描画
		drawSprite(string.Empty,rect.xMin,rect.yMin,rect.xMax,rect.yMax,z-0.1f,0f,0f,0f,0f,0f,0f,0f,0f);
		//テキスト描画
		drawOneText(text,x,y,z,color,sizex,sizey,anchor);

		//反転処理を元に戻す
		setDepthReverse(reverse);
	}
	//テキスト描画ラインの指定付きで
	public static void drawText(string text,float x,float y,float z,Color color,float sizex,float sizey,TextAnchor anchor,Rect rect) {
		
		// Starts with a full-window depth clear at z 100, then ends with a second clear limited to
		// the rect.
		if( text == null ) {
			return;
		}
		//画面の深度をクリア
		clearDepth(0f,0f,IResSceneManager.WINDOW_WIDTH,IResSceneManager.WINDOW_HEIGHT,100f);

		// Here the frame is drawn with the caller's reverse setting. The text is drawn at once with
		// reverse set to true, before the depth of the rect is cleared again.
		bool reverse = getDepthReverse();
		
		//枠描画
		drawSprite(string.Empty,rect.xMin,rect.yMin,rect.xMax,rect.yMax,z-0.1f,0f,0f,0f,0f,0f,0f,0f,0f);

		//描画のための,反転トラフを有効にする
		setDepthReverse(true);
		//テキスト描画
		drawOneText(text,x,y,z,color,sizex,sizey,anchor);
		//反転処理を元に戻す
		setDepthReverse(reverse);
		//終了後に深度を戻す
		clearDepth(rect.xMin,rect.yMin,rect.xMax,rect.yMax,100f);
	}

	//テキスト描画
	public static void drawText(float x,float y,float z,TextAnchor anchor,params IResFontSystem.IResStringData[] data) {

		// Like the string drawText, glyphs are created with the draw offset included and are only
		// queued until sendBuffer runs.
		if( data == null ) {
			return;
		}
		//テキストバッファの作成
		float r1,r2;
		List<IResUnityFontObject.FontSplite> fontList = IResUnityFontObject.getInstance().createTextBuffer(x+m_drawOffset.x,y+m_drawOffset.y,z+m_drawOffset.z,fontBaseSize,out r1,out r2,anchor,data);
		//外部バッファ管理リスト
		for(int i=0;i<fontList.Count;i++) {
			m_fontList.Add(fontList[i]);
		}
	}

	//テキスト描画
	public static void drawText(int num,float x,float y,float z,TextAnchor anchor,params IResFontSystem.IResStringData[] data) {
		
		// Same as the form above, except that num is passed on to createTextBuffer.
		if( data == null ) {
			return;
		}
		//テキストバッファの作成
		float r1,r2;
		List<IResUnityFontObject.FontSplite> fontList = IResUnityFontObject.getInstance().createTextBuffer(num,x+m_drawOffset.x,y+m_drawOffset.y,z+m_drawOffset.z,fontBaseSize,out r1,out r2,anchor,data);
		//外部バッファ管理リスト
		for(int i=0;i<fontList.Count;i++) {
			m_fontList.Add(fontList[i]);
		}
	}

	//長方形内部に収まるテキストの描画
	public static void drawTextInside(string text,float x,float y,float z,Color color,float sizex,float sizey,TextAnchor anchor,Rect rect) {

		// The frame is an invisible quad (colour, alpha and UV all 0) at z - 0.1. It is drawn with
		// the caller's reverse setting before reverse is switched on for the text.
		if( text == null ) {
			return;
		}
		bool reverse = getDepthReverse();

		//枠描画
		drawSprite(string.Empty,rect.xMin,rect.yMin,rect.xMax,rect.yMax,z-0.1f,0f,0f,0f,0f,0f,0f,0f,0f);
		//逆方向を描画すると描画順に関係なく描画するので、ピンチ関係なく表示できる
		setDepthReverse(true);

		//テキストの描画
		if( text == null ) {
			return;
		}
		//フォントサイズ調整
		sizex *= 0.1f;
		sizey *= 0.1f;
		//テキストバッファの作成
		float r1,r2;
		// Glyphs are laid out to fit inside rect. Unlike drawOneText, the anchor is not passed to
		// the layout.
		List<IResUnityFontObject.FontSplite> fontList = IResUnityFontObject.getInstance().createTextBufferInside(text,x,y,z,color,fontBaseSize,sizex,sizey,out r1,out r2,rect);

		//何も作成してない場合は処理しない
		if( fontList.Count <= 0 ) {
			// The empty-result return restores reverse and clears the rect's depth just like the
			// normal exit, so callers see the same state either way.
			setDepthReverse(reverse);
			clearDepth(rect.xMin,rect.yMin,rect.xMax,rect.yMax,100f);
			return;
		}
		//描画行列
		IRes.Math.Matrix44 mat = Matrix44.identity();
		//即使用
		for(int i=0;i<fontList.Count;i++) {
			IResUnityFontObject.FontSplite font = fontList[i];
			//頂点配置
			IResUnityFontObject.IResRect vertex = font.m_vertex;
			//uv座標
			IResUnityFontObject.IResRect uv = font.m_uv;
			//フォントバッファからスプライトを出力 
			drawTextSprite(font.textureName,vertex.x1,vertex.y1,vertex.x2,vertex.y2,font.z,mat,color,uv.x1,uv.y1,uv.x2,uv.y2,font.flip);
		}
		//反転処理を元に戻す
		setDepthReverse(reverse);
		//終了後
		clearDepth(rect.xMin,rect.yMin,rect.xMax,rect.yMax,100f);
	}

	//長方形内部に収まるテキストの描画
	public static void drawTextInside(float x,float y,float z,TextAnchor anchor,Rect rect,params IResFontSystem.IResStringData[] data) {

		// Each glyph is drawn with its own colour from the layout, unlike the string overload,
		// which uses one colour for all of them.
		bool reverse = getDepthReverse();
		
		//枠表示
		drawSprite(string.Empty,rect.xMin,rect.yMin,rect.xMax,rect.yMax,z-0.1f,0f,0f,0f,0f,0f,0f,0f,0f);
		//深度情報
		setDepthReverse(true);
		
		float r1,r2;
		//テキストバッファの作成
		List<IResUnityFontObject.FontSplite> fontList = IResUnityFontObject.getInstance().createTextBufferInside(x,y,z,fontBaseSize,out r1,out r2,rect,data);
		
		//何も作成してない場合は処理しない
		if( fontList.Count <= 0 ) {
			// Keeps the same restore-then-clear order on the empty path as at the end.
			setDepthReverse(reverse);
			clearDepth(rect.xMin,rect.yMin,rect.xMax,rect.yMax,100f);
			return;
		}

		//即使用
		for(int i=0;i<fontList.Count;i++) {
			//フォントバッファからスプライトを出力 
			drawTextSprite(fontList[i].textureName
			              ,fontList[i].m_vertex.x1,fontList[i].m_vertex.y1,fontList[i].m_vertex.x2,fontList[i].m_vertex.y2
			              ,fontList[i].z
			              ,IRes.Math.Matrix44.identity()
			              ,fontList[i].color
			              ,fontList[i].m_uv.x1,fontList[i].m_uv.y1,fontList[i].m_uv.x2,fontList[i].m_uv.y2
			              ,fontList[i].flip);
		}
		//反転処理を元に戻す
		setDepthReverse(reverse);
		//終了後
		clearDepth(rect.xMin,rect.yMin,rect.xMax,rect.yMax,100f);
	}

	//長方形内部に収まるテキストの描画
	public static void drawTextInside(float x,float y,float z,TextAnchor anchor,Rect rect,List<IResUnityFontObject.FontSplite> list) {

		// Draws a glyph list built earlier, for example by cashTextInsideData, so the text is not
		// laid out again each frame. The frame, reverse and depth clear steps match the other
		// drawTextInside forms.
		bool reverse = getDepthReverse();

		//枠描画
		drawSprite(string.Empty,rect.xMin,rect.yMin,rect.xMax,rect.yMax,z-0.1f,0f,0f,0f,0f,0f,0f,0f,0f);
		//逆方向を描画すると描画順に関係なく描画するので、ピンチ関係なく表示できる
		setDepthReverse(true);
		
		//何も作成してない場合は処理しない
		if( list.Count <= 0 ) {
			// An empty list still leaves the invisible frame and the rect's depth clear queued.
			setDepthReverse(reverse);
			clearDepth(rect.xMin,rect.yMin,rect.xMax,rect.yMax,100f);
			return;
		}
		//描画行列
		IRes.Math.Matrix44 mat = Matrix44.identity();
		//即使用
		for(int i=0;i<list.Count;i++) {
			IResUnityFontObject.FontSplite font = list[i];
			//頂点配置
			IResUnityFontObject.IResRect vertex = font.m_vertex;
			//uv座標
			IResUnityFontObject.IResRect uv = font.m_uv;
			//フォントバッファからスプライトを出力 
			drawTextSprite(font.textureName,vertex.x1,vertex.y1,vertex.x2,vertex.y2,font.z,mat,font.color,uv.x1,uv.y1,uv.x2,uv.y2,font.flip);
		}
		//反転処理を元に戻す
		setDepthReverse(reverse);
		//終了後
		clearDepth(rect.xMin,rect.yMin,rect.xMax,rect.yMax,100f);
	}
	//テキストデータをキャッシュしておく（ループ毎の文字列化処理を回避する）
	public static List<IResUnityFontObject.FontSplite> cashTextInsideData(float x,float y,float z,TextAnchor anchor,Rect rect,params IResFontSystem.IResStringData[] data) {
		// Returns the laid-out glyphs for this rect so they can be passed each frame to the list
		// overload of drawTextInside.
		float r1,r2;
		return IResUnityFontObject.getInstance().createTextBufferInside(x,y,z,fontBaseSize,out r1,out r2,rect,data);
	}

	//円
	static float getRadian(int divides,int n) {
		// Angle in radians of step n out of divides steps: (2/divides)·n·π. Step 8 of 16 is π.
		return (2f/divides)*n*Mathf.PI;
	}

	//相対値に基づく描画
	public static void drawTest(string name,Color color,Matrix44 mat) {
		//頂点を3Dでの必要な位置に計算
		Matrix4x4 m = mat.data;
		m.m30 += m_drawOffset.x;
		m.m31 += m_drawOffset.y;
		m.m32 += m_drawOffset.z;

		// The RGB doubling matches the sprite methods.
		float r = color.r * 2f;
		float g = color.g * 2f;
		float b = color.b * 2f;
		{
			Vector3 v;
			// The 48 circle vertices from createBuffer are transformed by rows 0 to 2 of the
			// matrix and queued without culling. The draw offset is added to each vertex when it
			// is queued.
			for( int i = 0 ; i < m_vertexs.Length ; i ++ ) {
				//行列の回転処理
				v.x = m.m00 * m_vertexs[i].x + m.m01 * m_vertexs[i].y + m.m02 * m_vertexs[i].z + m.m03;
				v.y = m.m10 * m_vertexs[i].x + m.m11 * m_vertexs[i].y + m.m12 * m_vertexs[i].z + m.m13;
				v.z = m.m20 * m_vertexs[i].x + m.m21 * m_vertexs[i].y + m.m22 * m_vertexs[i].z + m.m23;
				//描画リクエスト
				m_manager.addVertex(v.x+ m_drawOffset.x,v.y+ m_drawOffset.y,v.z+ m_drawOffset.z,0,0,r,g,b,color.a);
			}
		}
		// Queues all 48 vertices with the identity index list, so each slice stays its own
		// triangle.
		m_manager.addIndexAndMaterial(m_manager.getMaterial(name,m_reverse,m_depth,m_add),m_vertexs.Length,m_indexs,4);
	}
	//相対値に基づく描画
	public static void drawCircle(string name,Color color,Matrix44 mat,float angle) {
		//分割数
		int cutCount = m_vertexs.Length / 3;
		//一つに取れる角度
		float baseAngle = 360f / cutCount; 
		// The arc is built fresh on each call. cutCount is 48 / 3 = 16 slices, so baseAngle is
		// 22.5 degrees.
		List<System.Int32> indexBuffer = new List<int>();
		
		List<Vector3> vertexBuffer = new List<Vector3>();
		//角度に切り込みをいれる
		IRes.Math.Vector3 v1 = new IRes.Math.Vector3(0,-1,0);
		// v2 starts at (0,-1,0). After each slice it holds the last rotated point, so consecutive
		// triangles share an edge and the arc stays continuous.
		IRes.Math.Vector3 v2 = new IRes.Math.Vector3(0,-1,0);
		IRes.Math.Vector3 v3 = new IRes.Math.Vector3(0,0,0);
		Vector3 temp;

		float cutAngle = 0;
		
		// isLoop ends the sweep once the clamped angle is reached. Example: angle 50 gives cuts at
		// 22.5, 45 and then 50, which makes three triangles and nine vertices.
		bool isLoop = false;
		//切断数搾取数 
		for( int i = 0 ; i < cutCount && isLoop == false ; i ++ ) {
			//数値に応じて最高角度を飛ばす
			cutAngle+=baseAngle;
			// A slice that would pass angle is shortened to end exactly at it. For angle at or
			// below 22.5 there is only one triangle, and at 360 or more all 16 slices run.
			if( cutAngle >= angle ) {
				cutAngle = angle;
				isLoop = true;
			}
			//中央に避けて指定角度を回転させる 
			indexBuffer.Add(vertexBuffer.Count);
			// Each triangle is the centre, the previous edge point, then the next edge point
			// rotated from v1 by the running angle. Every vertex gets a fresh index, so nothing is
			// shared.
			temp.x = v3.x;
			temp.y = v3.y;
			temp.z = v3.z;
			vertexBuffer.Add(temp);
			
			indexBuffer.Add(vertexBuffer.Count);
			temp.x = v2.x;
			temp.y = v2.y;
			temp.z = v2.z;
			vertexBuffer.Add(temp);

			// Rotates from the fixed start vector v1 by the total angle so far, rather than
			// stepping from the last point, so rounding does not build up from slice to slice.
			v2 = IRes.Math.Vector3.RotationZDeg(v1,cutAngle);
			indexBuffer.Add(vertexBuffer.Count);
			temp.x = v2.x;
			temp.y = v2.y;
			temp.z = v2.z;
			vertexBuffer.Add(temp);
		}
		//色
		float r = color.r * 2f;
		// Colour is doubled only for RGB, as in the other methods.
		float g = color.g * 2f;
		float b = color.b * 2f;
		//頂点を3Dでの必要な位置に計算
		Matrix4x4 m = mat.data;
		m.m30 += m_drawOffset.x;
		m.m31 += m_drawOffset.y;
		m.m32 += m_drawOffset.z;

		for( int i = 0 ; i < vertexBuffer.Count ; i ++ ) {
			//行列の回転処理
			temp.x = m.m00 * vertexBuffer[i].x + m.m01 * vertexBuffer[i].y + m.m02 * vertexBuffer[i].z + m.m03;
			// Transformed by rows 0 to 2 of the matrix. The draw offset is added when each vertex
			// is queued, and there is no culling.
			temp.y = m.m10 * vertexBuffer[i].x + m.m11 * vertexBuffer[i].y + m.m12 * vertexBuffer[i].z + m.m13;
			temp.z = m.m20 * vertexBuffer[i].x + m.m21 * vertexBuffer[i].y + m.m22 * vertexBuffer[i].z + m.m23;
			//描画リクエスト
			m_manager.addVertex(temp.x+m_drawOffset.x,temp.y+m_drawOffset.y,temp.z+m_drawOffset.z,0,0,r,g,b,color.a);
		}
		// The vertex count and the index array come from the same loop, so they always match.
		m_manager.addIndexAndMaterial(m_manager.getMaterial(name,m_reverse,m_depth,m_add),vertexBuffer.Count,indexBuffer.ToArray(),4);
	}
	//描画領域の深度をクリアする
	public static void clearDepth(float left,float top,float right,float bottom,float z) {
		// Quad with zero colour and UV at the given z, queued with the manager's no-depth
		// material. It skips culling and ignores the reverse, depth and add flags.
		left	+= m_drawOffset.x;
		top		+= m_drawOffset.y;
		right	+= m_drawOffset.x;
		bottom	+= m_drawOffset.y;
		z		+= m_drawOffset.z;
		//描画リクエスト
		m_manager.addVertex(left,top,z,0f,0f,0f,0f,0f,0f);
		m_manager.addVertex(right,top,z,0f,0f,0f,0f,0f,0f);
		m_manager.addVertex(left,bottom,z,0f,0f,0f,0f,0f,0f);
		m_manager.addVertex(right,bottom,z,0f,0f,0f,0f,0f,0f);
		//マテリアルの組み込み
		m_manager.addIndexAndMaterial(m_manager.getNoDepthMaterial(),4,m_indexTemp,7);
	}

	//バッファを送る
	public static void sendBuffer() {
		//ひとまず保存しておき、強制的に０にしておく
		//オフセットを強制的に０にする
		float x,y,z;
		// The queued glyphs already include the draw offset from when they were created. The
		// offset is zeroed here so drawTextSprite does not add it again, and it is restored
		// afterwards.
		x = m_drawOffset.x;
		y = m_drawOffset.y;
		z = m_drawOffset.z;
		m_drawOffset.x = 0f;
		m_drawOffset.y = 0f;
		m_drawOffset.z = 0f;
		
		Matrix44 mat = Matrix44.identity();
		// Glyphs are drawn in the order they were queued, each with its own colour and an identity
		// matrix.
		for(int i=0;i<m_fontList.Count;i++) {
			IResUnityFontObject.FontSplite font = m_fontList[i];
			//頂点配置
			IResUnityFontObject.IResRect vertex = font.m_vertex;
			//uv座標
			IResUnityFontObject.IResRect uv = font.m_uv;
			//フォントバッファからスプライトを出力 
			drawTextSprite(font.textureName,vertex.x1,vertex.y1,vertex.x2,vertex.y2,font.z,mat,font.color,uv.x1,uv.y1,uv.x2,uv.y2,font.flip);
		}
		//オフセットを元に戻す
		m_drawOffset.x = x;
		m_drawOffset.y = y;
		m_drawOffset.z = z;
		//内部バッファ管理リストのリセット
		m_fontList.Clear();
	}

	//描画を有効にする
	public static void allUnLock() {
		// Resets the manager and also drops queued text and the font's temporary characters, so
		// text queued but not yet sent is lost.
		m_manager.reset();
		//内部バッファ管理リストのリセット
		m_fontList.Clear();
		//フォント情報の状態をクリアする
		IResUnityFontObject.getInstance().clearTempCharacters();
	}
	//アンリーユのUpdate処理
	public static void unityUpdate() {
		// Hands the engine's per-frame update straight to the sprite manager.
		m_manager.Update();
	}
	//レンダリング開始
	public static void GLBegin() {
		// Paired with GLEnd. Both pass straight to the sprite manager.
		m_manager.GLBegin();
	}
	//レンダリング終了
	public static void GLEnd() {
		m_manager.GLEnd();
	}
	/*
	 * 描画終了処理
	 * */
	public static void postRender(bool isClear = true) {
		// isClear defaults to true and is passed unchanged to the sprite manager's post-render
		// step.
		m_manager.OnPostRender(isClear);
	}
}
