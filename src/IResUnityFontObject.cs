/*
 * Lays out text as textured glyph quads from a primary Unity `Font`, falling back to a second font
 * for missing characters. It also measures text size and the width of the widest line. Both
 * textures are registered under "font" and "font2", and each quad records which one it uses.
 * Public entry points request glyphs in the font texture at the given size before reading
 * `CharacterInfo`. They funnel into one layout routine, which applies per-line anchor shifts at
 * the end. Measurement calls made off the main thread are queued on `IResSceneManager.m_callBack`,
 * and the calling thread sleeps until the main thread runs them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Threading;

public class IResUnityFontObject {
	/// <summary>
	/// Holds a rectangle as two corners: (x1,y1) for the first corner and (x2,y2) for the opposite
	/// one.
	/// </summary>
	public class IResRect{
		public float x1;
		public float y1;
		public float x2;
		public float y2;

		public IResRect( float x1 ,float y1,float x2,float y2 ){
			this.x1 = x1;
			this.x2 = x2;
			this.y1 = y1;
			this.y2 = y2;
		}
		public override string ToString ()
		{
			return "( x1:"+x1+",y1:"+y1+",x2:"+x2+",y2:"+y2+" )";
		}
	}
	/// <summary>
	/// Holds one glyph quad: a screen rectangle, a UV rectangle, a depth, a color and the name of
	/// the texture it samples.
	/// </summary>
	public class FontSplite{
		public IResRect m_vertex;
		public IResRect m_uv;
		public float z;
		public bool flip;
		public Color color;
		public string textureName = string.Empty;
		public FontSplite () {
		}
		public Vector3[] VertexArray {
			get {
				// Gives the corners in the order (x1,y1), (x2,y1), (x1,y2), (x2,y2). `UvArray`
				// uses the same order, so index i in both arrays describes the same corner.
				return new Vector3[]{new Vector3( m_vertex.x1 , m_vertex.y1 , z ),
					new Vector3( m_vertex.x2, m_vertex.y1 , z ),
					new Vector3( m_vertex.x1 , m_vertex.y2 , z ),
					new Vector3( m_vertex.x2, m_vertex.y2 , z )
				};
			}
		}
		public Vector2[] UvArray {
			get {
				return new Vector2[]{new Vector2( m_uv.x1 , m_uv.y1 ),
					new Vector2( m_uv.x2, m_uv.y1 ),
					new Vector2( m_uv.x1, m_uv.y2 ),
					new Vector2( m_uv.x2, m_uv.y2 )
				};
			}
		}
		public Color[] ColorArray {
			get {
				return new Color[]{ color , color , color , color };
			}
		}
		public void dump() {
		}
	}
	public Font.FontTextureRebuildCallback callback;

	public Font m_font;
	public Texture m_texture;
	public Font m_font2;
	public Texture m_texture2;
	public int m_fontSize;

	
	/// <summary>
	/// Sets clamp wrapping and anisotropic filtering on the primary texture, then registers both
	/// textures by name. The names must match the `textureName` values given to quads.
	/// </summary>
	public IResUnityFontObject( Font f , Texture t ,int size , Font.FontTextureRebuildCallback call,Font f2 , Texture t2  )
	{
		m_font = f;
		m_texture = t;
		m_font2 = f2;
		m_texture2 = t2;

		m_texture.wrapMode = TextureWrapMode.Clamp;
		m_texture.anisoLevel = 9;
		m_fontSize = size;
		callback = call;
		IResTextureManager.addTextureMapResouce( "font",t,true );
		IResTextureManager.addTextureMapResouce( "font2",t2,true );
	}
	private static IResUnityFontObject m_instance = null;
	/// <summary>
	/// Replaces the shared instance with each call; `getInstance` returns null until this has run.
	/// </summary>
	public static void createInstance(Font f , Texture t ,int size , Font.FontTextureRebuildCallback call,Font f2,Texture t2) {
		m_instance = new IResUnityFontObject ( f, t, size, call , f2 ,t2 );
	}
	public static IResUnityFontObject getInstance() {
		return m_instance;
	}
	/// <summary>
	/// Re-registers both textures under the same names as the constructor.
	/// </summary>
	public void resetTexture() {
		IResTextureManager.addTextureMapResouce( "font",m_texture,true );
		IResTextureManager.addTextureMapResouce( "font2",m_texture2,true );
	}
	public bool isCharcter( char c ) {
		return m_font.HasCharacter( c );
	}
	public List<FontSplite> createTextBuffer(string text,float x,float y,float z, Color color,float size,float sx,float sy,out float width,out float height,TextAnchor anchor) {
		// Glyphs are requested first because `GetCharacterInfo` can only return data for
		// characters already present in the font texture at that size. NUL characters are removed
		// before the request.
		m_font.RequestCharactersInTexture (text.Replace ("\0", string.Empty), (int)size);
		return createFontSpliteList (null, text, x, y, z , color ,size ,sx, sy,out width , out height, anchor );
	}
	public List<FontSplite> createTextBuffer(float x,float y,float z,float size,out float width , out float height,TextAnchor anchor, params IResFontSystem.IResStringData[] data) {
		// A null array gives an empty list with zero width and height. Null entries, and entries
		// with a null string, are skipped.
		if (data == null) {
			width = 0;
			height = 0;
			return new List<FontSplite> ();
		}
		string str = string.Empty;
		for (int i = 0; i < data.Length; ++i) {
			if (data [i] == null)
				continue;
			if (data [i].str == null)
				continue;
			str += data [i].str.Replace ("\0", string.Empty);
		}
		// This overload removes newlines from the combined string before requesting glyphs.
		m_font.RequestCharactersInTexture (str.Replace ("\n", string.Empty), (int)size);
		return createFontSpliteList (null, data, x, y, z , size , out width, out height,anchor );
	}
	/// <summary>
	/// `num` caps how many glyphs are emitted, counted across all entries.
	/// </summary>
	public List<FontSplite> createTextBuffer(int num,float x,float y,float z,float size,out float width , out float height,TextAnchor anchor, params IResFontSystem.IResStringData[] data) {
		if (data == null) {
			width = 0f;
			height = 0f;
			return new List<FontSplite> ();
		}
		for (int i = 0; i < data.Length; ++i) {
			if (data [i] == null)
				continue;
			if (data [i].str == null)
				continue;
			m_font.RequestCharactersInTexture (data [i].str.Replace ("\0", string.Empty), (int)size);
		}
		return createFontSpliteList (num, data, x, y, z , size , out width, out height,anchor );
	}
	public List<FontSplite> createTextBufferInside(string text,float x,float y,float z, Color color,float size,float sx,float sy,out float width,out float height,Rect rect) {
		m_font.RequestCharactersInTexture (text.Replace ("\0", string.Empty), (int)size);
		return createFontSpliteList (text, x, y, z , color ,size ,sx, sy,out width , out height, rect );
	}
	/// <summary>
	/// Unlike the overloads above, this one has no null check on `data`.
	/// </summary>
	public List<FontSplite> createTextBufferInside(float x,float y,float z,float size,out float width , out float height,Rect rect, params IResFontSystem.IResStringData[] data) {
		string str = string.Empty;
		for (int i = 0; i < data.Length; ++i) {
			if (data [i] == null)
				continue;
			if (data [i].str == null)
				continue;
			str += data [i].str.Replace ("\0", string.Empty);
		}
		m_font.RequestCharactersInTexture (str, (int)size);
		return createFontSpliteList (data, x, y, z , size , out width, out height,rect );
	}
	public void getTextBufferInsideWidth_Height(string text,float x,float y,float z,float size,float sx,float sy,out float width,out float height,Rect rect) {
		// Off the main thread, the work is queued as a callback. This thread sleeps until the flag
		// clears, so results arrive only once the main thread drains `m_callBack`. The captured
		// locals carry the out values back.
		if (!IResSceneManager.mainThread.Equals(Thread.CurrentThread)) {
			bool wait = true;
			var _w = 0f;
			var _h = 0f;
			IResSceneManager.m_callBack.Add( new IResSceneManager.CallBack(()=>{
				_getTextBufferInsideWidth_Height( text, x,y,z,size,sx,sy,out _w,out _h,rect );
				wait = false;
			}));
			while(wait)
				Thread.Sleep (TimeSpan.FromTicks(1));
			width = _w;
			height = _h;
			return;
		}
		_getTextBufferInsideWidth_Height (text, x, y, z, size, sx, sy, out width, out height,rect);
	}
	public void _getTextBufferInsideWidth_Height(string text,float x,float y,float z,float size,float sx,float sy,out float width,out float height,Rect rect) {
		// Applies the same 2-unit upward nudge that layout uses for UpperLeft text.
		y -= 2;

		if (!IResSceneManager.mainThread.Equals (Thread.CurrentThread)) {
			bool wait = true;
			IResSceneManager.m_callBack.Add( new IResSceneManager.CallBack(()=>{
				m_font.RequestCharactersInTexture (text.Replace ("\0", string.Empty), (int)size);
				wait = false;
			}));
			while(wait)
				Thread.Sleep(TimeSpan.FromTicks(1));
		} else {
			m_font.RequestCharactersInTexture (text.Replace ("\0", string.Empty), (int)size);
		}
		// Each line adds `size * sy` to the height. For example, with size 20 and sy 1, "ab\nc"
		// gives 40, unless a glyph's `maxY * sy` is larger.
		var _baseSize = size * sy;
		var _xbase = x;
		var _width = 0f;
		var _height = _baseSize;

		var list = text.ToCharArray ();
		foreach (var _char in list) {
			if (_char == '\n') {
				x = _xbase;
				y += _baseSize;
				_height += _baseSize;
				continue;
			}

			var f = m_font;
			if (!m_font.HasCharacter (_char)) {
				f = m_font2;
				f.RequestCharactersInTexture (_char.ToString (), (int)size);
			}
			CharacterInfo _charInfo;
			if (!f.GetCharacterInfo (_char, out _charInfo, (int)size)) {
				continue;
			}

			// Wraps to a new line when the unscaled advance would pass `rect.xMax`. The wrap
			// counts as a line, just as an explicit newline does.
			if (x + _charInfo.advance > rect.xMax) {
				x = _xbase;
				y += _baseSize;
				_height += _baseSize;
			}
			x +=  _charInfo.advance * sx;
			if (_charInfo.maxY * sy > _height) {
				_height = _charInfo.maxY * sy;
			}
			if (x > _width) {
				_width = x;
			}
		}
		// Width is the furthest x reached, measured from the start x.
		width = _width - _xbase;
		height = _height;
	}
	public void getTextBufferInsideWidth_Height(float x,float y,float z,float size,out float width , out float height, Rect rect, params IResFontSystem.IResStringData[] data) {
		if (!IResSceneManager.mainThread.Equals (Thread.CurrentThread)) {
			bool wait = true;
			var _w = 0f;
			var _h = 0f;
			IResSceneManager.m_callBack.Add (new IResSceneManager.CallBack (() => {
				this._getTextBufferInsideWidth_Height(x, y, z, size, out _w, out _h, rect, data);
				wait = false;
			}));
			while (wait)
				Thread.Sleep (TimeSpan.FromTicks (1));
			width = _w;
			height = _h;
			return;
		}
		_getTextBufferInsideWidth_Height (x, y, z, size, out width, out height, rect, data);
	}
	public void _getTextBufferInsideWidth_Height(float x,float y,float z,float size,out float width , out float height, Rect rect, params IResFontSystem.IResStringData[] data) {
		y -= 2;

		string _text = string.Empty;
		for (int i = 0; i < data.Length; ++i) {
			if (data [i] == null)
				continue;
			if (data [i].str == null)
				continue;
			_text += data [i].str.Replace ("\0", string.Empty);
		}
		m_font.RequestCharactersInTexture (_text, (int)size);
		var _xbase = x;
		var _ybase = y;
		var _width = 0f;
		var _height = 0f;
		var _baseSize = 0f;

		for (int j = 0; j < data.Length; ++j) {
			if (data [j] == null)
				continue;
			if (data [j].str == null)
				continue;
			// Each entry's line height is its own scale times `size`. `_height` ends up as the
			// largest such value seen.
			var _baseScale = data[j].size * size;
			_baseSize = _baseScale;
			var list = data[j].str.ToCharArray ();
			foreach (var _char in list) {
				if (_char == '\n') {
					x = _xbase;
					y += _baseScale;
					continue;
				}

				var f = m_font;
				if (!m_font.HasCharacter (_char)) {
					f = m_font2;
					f.RequestCharactersInTexture (_char.ToString (), (int)size);
				}

				CharacterInfo _charInfo;
				if (!f.GetCharacterInfo (_char, out _charInfo, (int)size)) {
					continue;
				}

				if (x + _charInfo.advance > rect.xMax ) {
					x = _xbase;
					y += _baseScale;
				}
				x +=  _charInfo.advance * data[j].size;
				if (size * data[j].size > _height) {
					_height = _baseScale;
				}
				if (x > _width) {
					_width = x;
				}
			}
		}
		width = _width - _xbase;
		// Height is the distance moved by line breaks plus one line. For example, with size 20, an
		// entry scale of 1.5 and one newline, the result is 30 + 30 = 60.
		height = (y - _ybase) + _height;
	}
	public float stringWidth(string str, int fontsize , float sizex) {
		if (!IResSceneManager.mainThread.Equals (Thread.CurrentThread)) {
			bool wait = true;
			var _w = 0f;
			IResSceneManager.m_callBack.Add (new IResSceneManager.CallBack (() => {
				// The queued path removes NUL characters from the string before measuring.
				_w = _stringWidth(str.Replace ("\0", string.Empty), fontsize, sizex);
				wait = false;
			}));
			while (wait)
				Thread.Sleep (TimeSpan.FromTicks (1));
			return _w;
		}
		return _stringWidth (str, fontsize, sizex);
	}
	/// <summary>
	/// Returns the widest line, because the running width resets at each newline. For example, with
	/// advance 10 and sizex 1, "ab\nabc" gives 30.
	/// </summary>
	public float _stringWidth(string str, int fontsize , float sizex) {
		if (!IResSceneManager.mainThread.Equals (Thread.CurrentThread)) {
			bool wait = true;
			IResSceneManager.m_callBack.Add( new IResSceneManager.CallBack(()=>{
				m_font.RequestCharactersInTexture (str.Replace ("\0", string.Empty), fontsize);
				wait = false;
			}));
			while (wait)
				Thread.Sleep (TimeSpan.FromTicks (1));
		} else {
			m_font.RequestCharactersInTexture (str.Replace ("\0", string.Empty), fontsize);
		}

		var list = str.ToCharArray ();
		var _width = 0f;
		var nw = 0f;
		foreach (var _char in list) {
			if (_char == '\n') {
				nw = 0f;
				continue;
			}

			var f = m_font;
			if (!m_font.HasCharacter (_char)) {
				f = m_font2;
				f.RequestCharactersInTexture (_char.ToString (), fontsize);
			}

			CharacterInfo _charInfo;
			if (!f.GetCharacterInfo (_char, out _charInfo, fontsize)) {
				continue;
			}
			nw += _charInfo.advance * sizex;
			if (nw > _width) {
				_width = nw;
			}
		}
		return _width;
	}
	public void clearTempCharacters() {
	}
	public void rebuildCallBack() {
		Thread.Sleep (TimeSpan.FromMilliseconds( 100 ));
	}

	private List<FontSplite> createFontSpliteList(int? num , string text, float x, float y, float z, Color color, float size ,float sx, float sy , out float width, out float height, TextAnchor anchor ) {
		// Wraps the string in a single entry with scale 1 and the given color. It passes -1, so
		// there is no glyph cap.
		var ifss = IResFontSystem.IResStringData.createObject (text, 1f, color);
		return createFontSpliteList ( -1,x, y, z , size ,sx, sy , out width, out height, anchor, false , default(Rect ) , ifss );
	}
	private List<FontSplite> createFontSpliteList(int? num , IResFontSystem.IResStringData[] data, float x, float y, float z, float size, out float width, out float height , TextAnchor anchor ) {
		return createFontSpliteList ( num ?? -1,x, y, z , size ,1f, 1f , out width, out height, anchor, false , default(Rect ) , data );
	}
	private List<FontSplite> createFontSpliteList( string text, float x, float y, float z, Color color, float size ,float sx, float sy , out float width, out float height, Rect rect ) {
		var ifss = IResFontSystem.IResStringData.createObject (text, 1f, color);
		// The inside variants force UpperLeft and turn on wrapping at `rect.xMax`.
		return createFontSpliteList ( -1,x, y, z , size ,sx, sy , out width, out height, TextAnchor.UpperLeft, true , rect , ifss );
	}
	private List<FontSplite> createFontSpliteList(  IResFontSystem.IResStringData[] data, float x, float y, float z, float size, out float width, out float height , Rect rect ) {
		return createFontSpliteList ( -1,x, y, z , size ,1f, 1f , out width, out height, TextAnchor.UpperLeft, true , rect , data );
	}


	private List<FontSplite> createFontSpliteList(int num , float x, float y, float z, float size ,float scaleX, float scaleY , out float width, out float height, TextAnchor anchor , bool inside  , Rect rect , params IResFontSystem.IResStringData[] data) {

		// Fixed pixel nudges depend on the anchor: y moves up 3 for every anchor, and UpperLeft
		// gets a further 2 up plus 4 to the right. LowerLeft and MiddleRight get 4 to the right.
		y -= 3;
		if (anchor == TextAnchor.UpperLeft) {
			y -= 2;
			x += 4;
		} else if (anchor == TextAnchor.LowerLeft || anchor == TextAnchor.MiddleRight) {
			x += 4;
		}


		var ret = new List<FontSplite>();
		var _xbase = x;
		var _ybase = y;
		var _width = 0f;
		var _height = 0f;
		var maxNum = 0;
		var _listWidth = new List<float> ();
		var _listEnter = new List<int> ();

		for (int j = 0; j < data.Length; ++j) {
			if (data [j] == null)
				continue;
			if (data [j].str == null)
				continue;
			var _scaleX = scaleX;
			var _scaleY = scaleY;
			// An entry scale other than 1 replaces both caller scales for that entry.
			if (data [j].size != 1f) {
				_scaleX = data[j].size;
				_scaleY = data[j].size;
			}

				var list = data[j].str.ToCharArray ();
				foreach (var item in list) {
					// Stops once `num` glyphs are emitted; -1 disables the cap.
					if (num > -1 && maxNum >= num )
						break;
					if (item == '\n') {
						// Records the finished line's width and the glyph count at its end. The
						// anchor pass uses these entries to know which quads belong to which line.
						_listWidth.Add (x - _xbase);
						x = _xbase;
						y += size * _scaleY;
						_listEnter.Add( maxNum );
						continue;
					}
					var mf = m_font;
					var texture = "font"; 
					if (!m_font.HasCharacter (item)) {
						mf = m_font2;
						texture = "font2";
						mf.RequestCharactersInTexture (item.ToString (), (int)size);
					}
					CharacterInfo info;
					if (!mf.GetCharacterInfo (item, out info, (int)size) ) {
						continue;
					}
					if (inside ) {
						if (x + info.advance > rect.xMax ) {
							x = _xbase;
							// When wrapping, the line advance is the tallest glyph bottom seen so
							// far, not `size`.
							y += _height;
						}
					}
					var k = new FontSplite ();
					// V is flipped with `1 - v`, so that v grows in the same downward direction as
					// screen y here.
					k.m_uv = new IResRect ( info.uvBottomLeft.x , 1f - info.uvTopRight.y , info.uvTopRight.x , 1f - info.uvBottomLeft.y);
					k.z = z;
					// Marks glyphs whose atlas UVs are stored rotated. The vertices are built the
					// same way either way.
					k.flip = ( info.uvTopLeft.x > info.uvBottomRight.x && info.uvTopLeft.y > info.uvBottomRight.y ) ;
					// `offsetY` is the gap from the top of the em box to the top of the glyph. The
					// quad spans from there down by `glyphHeight`, scaled.
					var offsetY = info.size - info.maxY;
					var bottom = info.glyphHeight + offsetY;
					k.m_vertex = new IResRect ( x + info.minX * _scaleX , y + offsetY * _scaleY, x + info.maxX * _scaleX , y + bottom * _scaleY );
					k.color = data[j].color;
					k.textureName = texture;
					ret.Add (k);
					x += info.advance * _scaleX;
					if ( bottom * _scaleY > _height ) {
						_height = bottom * _scaleY;
					}
					if(x > _width ) {
						_width = x;
					}
					// `maxNum` rises only when a quad is added, so it always equals `ret.Count`.
					// The anchor loops rely on this to index `ret` by line boundaries.
					++maxNum;
				}
		}
		// In inside mode, there is no anchor pass, and the height is the tallest glyph bottom.
		if (!inside ) {
			_listWidth.Add (x - _xbase);
			_listEnter.Add( maxNum );
			var maxX = 0;

			// Height is one line per recorded line, using the caller's `scaleY` rather than any
			// entry's own scale. For example, with size 20 and two lines, the height is 40.
			_height = (size * scaleY) * ( _listEnter.Count );
			switch(anchor) {
			case TextAnchor.LowerLeft:
				// LowerLeft shifts every quad up by the full height, so no per-line widths are
				// needed.
				for (int q = 0; q < ret.Count; ++q) {
					ret [q].m_vertex.y1 -= _height;
					ret [q].m_vertex.y2 -= _height;
				}
				break;
			case TextAnchor.MiddleLeft:
				for (int j = 0; j < _listWidth.Count; ++j) {
					for (int i = maxX; i < _listEnter[j]; ++i) {
						ret [i].m_vertex.y1 -= _height * 0.5f;
						ret [i].m_vertex.y2 -= _height * 0.5f;
						++maxX;
					}
				}
				break;
			case TextAnchor.UpperLeft:
				break;
			case TextAnchor.LowerRight:
				// Right anchors move each line left by its own width, and Center anchors by half
				// of it. Lower anchors move up by the full height, and Middle anchors by half.
				for (int j = 0; j < _listWidth.Count; ++j) {
					for (int i = maxX; i < _listEnter[j]; ++i) {
						ret [i].m_vertex.x1 -= _listWidth[j];
						ret [i].m_vertex.x2 -= _listWidth[j];
						ret [i].m_vertex.y1 -= _height;
						ret [i].m_vertex.y2 -= _height;
						++maxX;
					}
				}
				break;
			case TextAnchor.MiddleRight:
				for (int j = 0; j < _listWidth.Count; ++j) {
					for (int i = maxX; i < _listEnter[j]; ++i) {
						ret [i].m_vertex.x1 -= _listWidth[j];
						ret [i].m_vertex.x2 -= _listWidth[j];
						ret [i].m_vertex.y1 -= _height * 0.5f;
						ret [i].m_vertex.y2 -= _height * 0.5f;
						++maxX;
					}
				}
				break;
			case TextAnchor.UpperRight:
				for (int j = 0; j < _listWidth.Count; ++j) {
					for (int i = maxX; i < _listEnter[j]; ++i) {
						ret [i].m_vertex.x1 -= _listWidth[j];
						ret [i].m_vertex.x2 -= _listWidth[j];
						++maxX;
					}
				}
				break;
			case TextAnchor.LowerCenter:
				for (int j = 0; j < _listWidth.Count; ++j) {
					for (int i = maxX; i < _listEnter[j]; ++i) {
						ret [i].m_vertex.x1 -= _listWidth[j] * 0.5f;
						ret [i].m_vertex.x2 -= _listWidth[j] * 0.5f;
						ret [i].m_vertex.y1 -= _height;
						ret [i].m_vertex.y2 -= _height;
						++maxX;
					}
				}
				break;
			case TextAnchor.MiddleCenter:
				for (int j = 0; j < _listWidth.Count; ++j) {
					for (int i = maxX; i < _listEnter[j]; ++i) {
						ret [i].m_vertex.x1 -= _listWidth[j] * 0.5f;
						ret [i].m_vertex.x2 -= _listWidth[j] * 0.5f;
						ret [i].m_vertex.y1 -= _height * 0.5f;
						ret [i].m_vertex.y2 -= _height * 0.5f;
						++maxX;
					}
				}
				break;
			case TextAnchor.UpperCenter:
				for (int j = 0; j < _listWidth.Count; ++j) {
					for (int i = maxX; i < _listEnter[j]; ++i) {
						ret [i].m_vertex.x1 -= _listWidth[j] * 0.5f;
						ret [i].m_vertex.x2 -= _listWidth[j] * 0.5f;
						++maxX;
					}
				}
				break;
			}
		}
		// Width is the furthest x reached, measured from the start x after the anchor nudge.
		width = _width - _xbase;
		height = _height;

		return ret;
	}
}
