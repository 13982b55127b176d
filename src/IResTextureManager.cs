/*
 * Loads, caches and frees textures by name, and includes a block-allocated 1024x1024 atlas.
 * getTextureInfo is the entry point: a cache miss tries the archive through FileLoader or else
 * Unity Resources, and each path ends by registering an entry, so the second lookup finds it, with
 * a null texture when nothing was found. m_textureMap maps names to TextureInfo rectangles and
 * m_textureAtlasMap keeps the owning TextureObjects so allUnload and deleteTexture can free them;
 * Resources textures are unloaded through Resources, others destroyed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using IRes.Math;

public class IResTextureManager
{
    public class TextureAtlas
    {
        const int WidthMax = 1024;
        const int HeightMax = 1024;
        const int WidthMin = 16;
        const int HeightMin = 16;

        /// <summary>
        /// The atlas is tracked as a 64x64 grid of 16-pixel blocks; m_flag[h * 64 + w] marks block
        /// column w of row h as used.
        /// </summary>
        const int BlockWidth = 64;
        const int BlockHeight = 64;

        static int index = 0;
        public class TextureObject
        {
            public Texture2D m_texture;
            bool[] m_flag;
            int m_count = -1;
            public bool isResource;

            /// <summary>
            /// With a texture or n true this only wraps tex and leaves m_flag null; otherwise it
            /// builds a transparent 1024x1024 atlas with every block free and m_count = 64*64 =
            /// 4096 free blocks.
            /// </summary>
            public TextureObject (Texture2D tex, bool n, bool isres)
            {
                isResource = isres;
                if (tex != null || n)
                {
                    m_texture = tex;
                    return;
                }
                m_texture = new Texture2D(WidthMax, HeightMax, 
                    TextureFormat.RGBA32, false);
                for (int w = 0; w < WidthMax; ++w )
                {
                    for( int h = 0; h < HeightMax; ++h)
                    {
						m_texture.SetPixel(h, w, new Color(0,0,0,0));
                    }
                }
                m_texture.wrapMode = TextureWrapMode.Clamp;
                m_texture.filterMode = FilterMode.Bilinear;
                m_texture.anisoLevel = 9;
					m_texture.Apply();
					m_count = (WidthMax/WidthMin)*(HeightMax/HeightMin);
					m_flag = new bool[m_count];
					m_texture.name = "texture_" + index;
					for( int k = 0; k < m_flag.Length; ++k)
					{
						m_flag[k] = false;
					}
			}

			/// <summary>
			/// Describes the whole texture: offset 0,0, full size, not an atlas entry; a null
			/// texture gives a 0x0 rectangle.
			/// </summary>
			public TextureInfo createInfo()
            {
                if (m_texture == null)
                {
                    return new TextureInfo (0, 0, 0, 0, this, false);
                }
                return new TextureInfo (0, 0, 
                    m_texture.width, m_texture.height, this, false);
            }

            // 書き込めるかどうかのチェック
            // @param px x位置(Block単位)
            // @param py y位置(Block単位)
            // @param width 書き込みしようとする横幅(Block)
            // @param height 書き込みしようとする縦幅(Block)
            int isWriteImage (int px, int py, int width, int height)
            {
                // Returns -1 when every block in the rectangle is free, otherwise the column of
                // the first used block found, scanning each row from right to left.
                for( int h = py; h < py+height; ++h)
                {
                    for( int w = px+width-1;w >= px; --w)
                    {
                        if( m_flag[h*BlockHeight+w])
                        {
                          return w;
                        }
                    }
                }
				return -1;
            }

        // 書き込まれたことを書いておく
        // @param px x位置(Block単位)
        // @param py y位置(Block単位)
        // @param width 書き込みしようとする横幅(Block)
        // @param height 書き込みしようとする縦幅(Block)
        void writeImage( int px, int py, int width, int height)
        {
	        // Marks one extra block column and row beyond the requested size where they fit in the
	        // grid, so the next image placed there is not adjacent.
	        int wmax = Common.MIN( px+width+1, BlockWidth);
            int hmax = Common.MIN(py + height + 1, BlockHeight);
            for (int h = py; h < hmax; ++h)
            {
                for (int w = px; w < wmax; ++w)
                {
                    m_flag[h * BlockHeight + w] = true;
                }
            }
        }

	
        // 書き込まれたテクスチャの削除をする
        // @param info テクスチャ情報
        public void deleteImage(TextureInfo info)
        {
            // Converts the pixel rectangle to blocks with the same one-block margin as writeImage
            // and frees them; a 100-pixel width counts as 100/16 = 6 blocks. m_flag is null for
            // wrapped textures, so only m_count changes then.
            int px = info.offsetx / WidthMin;
            int py = info.offsety / HeightMin;
            int width = info.width / WidthMin;
            int height = info.height / HeightMin;
            int wmax = Common.MIN(px + width + 1, BlockWidth);
            int hmax = Common.MIN(py + height + 1, BlockHeight);
            if (m_flag != null)
            {
                for (int h = py; h < hmax; ++h)
                {
                    for (int w = px; w < wmax; ++w)
                    {
                        m_flag[h * BlockHeight + w] = false;
                    }
                }
            }
            m_count += width * height;
        }

        // テクスチャをアトラスに追加する
        // @param tex テクスチャ
        // @return 追加先のアトラス
        public TextureInfo AddTexture(Texture2D tex)
        {
            if (tex == null)
            {
                return null;
            }
            // Sizes round down to whole blocks with a minimum of one, so a 40x10 texture counts as
            // 2x1 blocks; the m_count check rejects early when too few blocks are free in total.
            int width = Common.MAX(1, tex.width / WidthMin);
            int height = Common.MAX(1, tex.height / HeightMin);
            // 空が足りないかもしれない
            if( width * height > m_count)
            {
                return null;
            }

            // First fit: rows then columns are scanned from the top-left, taking the first
            // position where isWriteImage finds the whole rectangle free.
            for (int h = 0; h < BlockHeight - height; ++h)
            {
                for (int w = 0; w < BlockWidth - width; ++w)
                {
                    if (isWriteImage(w, h, width, height) == -1)
                    {
                        writeImage(w, h, width, height);
                        if (tex.GetPixels() == null)
                            return new TextureInfo(w * WidthMin, h * HeightMin,
                                tex.width, tex.height, this, false);
                        // The destination y is flipped to WidthMax - tex.height - h * 16 because
                        // Texture2D rows start at the bottom while block rows are counted from the
                        // top.
                        m_texture.SetPixels(
                            w * WidthMin, WidthMax - tex.height - h * HeightMin,
                            tex.width, tex.height, tex.GetPixels());
                        m_texture.Apply();
                        m_count -= width * height;
                        return new TextureInfo(w * WidthMin, h * HeightMin,
                             tex.width, tex.height, this, true);
                    }
                }
            }
            return null;
        }
    }

    /// <summary>
    /// テクスチャの矩形情報
    /// </summary>
    public class TextureInfo
    {
        public int offsetx;
        public int offsety;
        public int width;
        public int height;
        public TextureAtlas.TextureObject obj; 
        public bool atlas;
        public float px;
        public float py;

        public TextureInfo(int x, int y, int width, int height, 
                            TextureAtlas.TextureObject o,bool at)
        {
            this.offsetx = x;
            this.offsety = y;
            this.width = width;
            this.height = height;
            this.obj = o;
            this.atlas = at;
            // Reciprocal sizes: width 256 gives px = 1/256 = 0.00390625, and a zero size gives 0
            // instead of dividing.
            this.px = width>0?1.0f/(float)width:0;
            this.py = height>0?1.0f/(float)height:0;
        }
    }
    }
    protected static Dictionary<string, TextureAtlas.TextureInfo> m_textureMap =
        new Dictionary<string, TextureAtlas.TextureInfo>();
    protected static List<TextureAtlas.TextureObject> m_textureAtlasMap = new List<TextureAtlas.TextureObject>();
    public static bool isLoad (string name)
    {
        return m_textureMap.ContainsKey(name);
    }
    
    /// <summary>
    /// getTextureInfo registers an entry on every miss, so the lookup returns an object even for an
    /// unknown name; its texture is then null.
    /// </summary>
    public static Texture getTexture(string name)
    {
        return getTextureInfo(name).obj.m_texture;
    }

	public static TextureAtlas.TextureInfo getTextureInfo (string name)
	{
			TextureAtlas.TextureInfo info = null;
			m_textureMap.TryGetValue (name, out info);
			if (info == null) {

				// Names not found in the archive fall back to Resources, and if that fails too a
				// null-texture entry is cached, so later lookups for the name stop searching.
				if( !FileLoader.isFileInArchive(name))
				{
					// Resourcesに含まれているかチェック
					if( !loadResouce(name))
					{
						addTextureMapResouce(name, null, false);
					}
				}
        else
        {
            load(name);
				}
				m_textureMap.TryGetValue (name, out info);
			}
			return info;
	}
	
    public static void deleteTexture( string name)
    {
        // Because getTextureInfo registers a missing name first, an unknown name goes through the
        // whole removal with a null texture; failures while freeing the texture are swallowed by
        // the catch.
        TextureAtlas.TextureInfo info = getTextureInfo(name);
        if (info == null)
        {
            return;
        }

        // Textureの情報を削除
        info.obj.deleteImage(info);
        m_textureMap.Remove(name);
        m_textureAtlasMap.Remove(info.obj);

        // 管理してるマテリアルも削除する
        IRes2DManager.delegateTextureMaterial (name);

        // Textureの破棄
        try
        {
            if (info.obj.isResource)
            {
                Resources.UnloadAsset(info.obj.m_texture);
            }
            else
            {
                UnityEngine.Object.Destroy(info.obj.m_texture);
            }
        }
        catch(Exception)
        {
        }
        info = null;
    }

    public static void addTextureMap(string name, Texture tex)
    {
        addTextureMapResouce(name, tex, false);
    }

    // Resourcesに保存されているか
    public static void addTextureMapResouce(string name, Texture tex, bool isResource)
    {
        // The first registration of a name wins; a later call with the same name is ignored and
        // its texture is not stored.
        if (m_textureMap.ContainsKey(name))
        {
            return;
        }
        TextureAtlas.TextureObject texture = 
            new TextureAtlas.TextureObject((Texture2D)tex, true, isResource);
        m_textureAtlasMap.Add(texture);
        m_textureMap.Add(name, texture.createInfo());
    }
		
	// リソースにあるから先にそちらで確認する
	public static bool loadResouce(string name)
	{
		if (isLoad (name)) {
			return true;
		}
		// Resources.Load takes a path without extension, so "ui/icon.png" is looked up as
		// "ui/icon".
		Texture2D tex = (Texture2D)Resources.Load(Path.ChangeExtension (name, null));
        if(tex != null ) {
            tex.filterMode = FilterMode.Bilinear; 
        }else{
        
            // Resourcesに入ってない
            return false;
        }
        
        addTextureMapResouce(name, tex, true);
        Resources.UnloadUnusedAssets();
        return true;
	}
	
	public static void load(string name)
    {
        if (isLoad(name))
        {
            return;
        }
        byte[] image = null;
        if (FileLoader.isFileInArchive (name)) {
            image = FileLoader.load (name);
		}
        // A null result from the archive registers a null texture, so the name is cached as
        // missing.
        if (image != null)
        {
            // LoadImage replaces the 0x0 placeholder size with the decoded image's dimensions.
            Texture2D tex = new Texture2D(0, 0, TextureFormat.RGBA32, false);
            tex.LoadImage(image);
            tex.filterMode = FilterMode.Bilinear;
            tex.wrapMode = TextureWrapMode.Clamp;
            addTextureMap(name, tex);
        }
        else
        {
            addTextureMap(name, null);
        }
    }

    public static void allUnload()
    {
        // Only textures not from Resources are destroyed here; Resources ones are left to
        // UnloadUnusedAssets after the maps are cleared, and a failure on one entry is ignored so
        // the loop continues.
        for (int i = 0; i < m_textureAtlasMap.Count; ++i)
        {
            try
            {
                if ( m_textureAtlasMap[i].m_texture != null)
                { 
                    if( m_textureAtlasMap[i].isResource == false)
                    {
                        UnityEngine.Texture.Destroy(m_textureAtlasMap[i].m_texture);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        m_textureMap.Clear();
        m_textureAtlasMap.Clear();
        Resources.UnloadUnusedAssets();
    }

    // テクスチャが読み込めなかった時の=差し替え用のテクスチャ
    public static void createNoTexture ()
    {
        Texture2D image = new Texture2D(32, 32);
        for (int h = 0; h < 32; ++h)
        {
            for (int w = 0; w < 32; ++w)
            {
                image.SetPixel(w, h, 
                    new Color(1.0f,1.0f,1.0f,1.0f));
            }
        }
        image.Apply();
        addTextureMap("no_texture_image", image);
		TextureAtlas.TextureInfo no_texture_info = getTextureInfo("no_texture_image");
		// The rectangle is inset by 2 pixels on each side, so the 32-pixel image is sampled as 28
		// pixels starting at offset 2.
		no_texture_info.height -= 4;
		no_texture_info.width -= 4;
		no_texture_info.offsetx += 2;
		no_texture_info.offsety += 2;
    }
    

	/**
	 * Texture を作成し、textureを書き込む
	 * @name Texutreの名前
	 * @path 書き込みたい画像
	 * @width 画像の横幅
	 * @height 画像の縦幅
	 * @offsetx 画像の書き込む位置
	 * @offsety 画像の書き込む位置
	 * */
	public static void createTextureAndWritingTexture(
            string name, string path, 
            int width, int height, int offsetx, int offsety ){
		// Called first so that path is loaded and cached before getTexture reads it.
		getTextureInfo(path);
        //Texture が存在しないのなら処理を終了する
		Texture2D basetex = (Texture2D)getTexture (path);
		if(basetex == null ) {
			return ;
		}
		
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGBA32, false);
		for( int h = 0; h < height; ++h){
			for( int w = 0; w < width; ++w){
				tex.SetPixel( w, h, new Color( 0.0f, 0.0f, 0.0f, 0.0f));	
			}
		}
		
		// Copies the source shifted by (offsetx, offsety) and drops pixels past the right or top
		// edge; with width 64, a 50-pixel-wide source at offsetx 20 keeps only source columns 0 to
		// 43.
		for( int h = 0; h < basetex.height; ++h)
		{
			for( int w = 0; w < basetex.width; ++w)
			{
				if( tex.width  <= w + offsetx){
					continue;	
				}
				
				if( tex.height <= h + offsety)
				{
					continue;
				}
				
				tex.SetPixel( offsetx + w, offsety + h, basetex.GetPixel(w,h));
			}	
		}
		
		tex.filterMode = FilterMode.Bilinear;
        tex.wrapMode = TextureWrapMode.Clamp;
	
		tex.Apply();
		// Registered under name rather than path; if name is already registered the new texture is
		// not stored.
		addTextureMap (name, tex);
	}
}
