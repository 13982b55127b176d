/*
 * Batches 2D geometry each frame and draws it with Unity's immediate-mode GL calls. Callers append
 * vertices with addVertex, then register indices into those vertices with addIndexAndMaterial,
 * which opens a new batch whenever the material or primitive type changes; OnPostRender replays
 * every non-empty batch and then flips to the other of two MeshInfo buffers. Materials are cloned
 * lazily from template materials loaded by init and cached per texture name in four maps, so init
 * must run before any other call, and reset clears only the buffer currently being filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using IRes.Math;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;

class IResSpriteManager
{
    /// <summary>
    /// These values match Unity's GL.TRIANGLES and GL.QUADS, since OnPostRender passes the stored
    /// shape straight to GL.Begin.
    /// </summary>
    public const byte SHAPE_TYPE_TRIANGLE = 4;
    public const byte SHAPE_TYPE_SQUARE = 7;
    protected static Material m_materialBase = null;
    protected static Material m_materialReverse;
    protected static Material m_materialNoDepth;
    protected static Material m_materialAdd;

    protected static Material m_materialTextBase;
    protected static Material m_materialTextReverse;
    protected static Material m_materialTextNoDepth;

    /// <summary>
    /// Material caches keyed by texture name, one per rendering mode; getMaterial and
    /// getTextMaterial share the default, no-depth and reverse maps, so whichever method creates a
    /// name's entry first decides the template both return.
    /// </summary>
    protected Dictionary<string, Material> m_materialMap =
        new Dictionary<string, Material>();
    protected Dictionary<string, Material> m_materialMapNoDepth =
        new Dictionary<string, Material>();
    protected Dictionary<string, Material> m_materialMapReverse =
        new Dictionary<string, Material>();
    protected Dictionary<string, Material> m_materialMapAdd =
        new Dictionary<string, Material>();

    /// <summary>
    /// Per-frame geometry: vertex, UV and color arrays with vertex_count entries in use, plus
    /// parallel per-batch data where index i of m_materials, m_indexs, m_indexsCount and
    /// m_shapeType describes one draw batch. code and shape hold the material hash and primitive
    /// type of the batch being filled, and material_count is that batch's slot.
    /// </summary>
    class MeshInfo
    {
        /// <summary>
        /// Starting capacities; the vertex arrays grow by 128 and the material array by 16 when
        /// full, and nothing shrinks them.
        /// </summary>
        private const int DEF_VER_SIZE = 2560;
        private const int DEF_MAT_SIZE = 96;
        public Vector3[] m_vertexs;
        public Vector2[] m_uvs;
        public Color[] m_colors;
        public Material[] m_materials;
        public List<List<int>>m_indexs;
        public List<int> m_indexsCount;
        public List<byte> m_shapeType;
        public int code;
        public int vertex_count;
        public int material_count;
        public byte shape;
        public void init ()
        {
            m_vertexs = new Vector3[DEF_VER_SIZE];
            m_uvs = new Vector2[DEF_VER_SIZE];
            m_colors = new Color[DEF_VER_SIZE];
            m_materials = new Material[DEF_MAT_SIZE];
            m_indexs = new List<List<int>>();
            m_indexsCount = new List<int>();
            m_shapeType = new List<byte>();
            this.vertex_count = 0;
            this.material_count = 0;
            this.code = 0;
            this.shape = 0;
        }
    };
    /// <summary>
    /// The two buffers alternate: OnPostRender flips m_drawBuffer after drawing, so adds after a
    /// render go into the other buffer, which keeps its old contents until reset is called.
    /// </summary>
    private MeshInfo[] m_drawDoubleBuffer = 
        new MeshInfo[2]{new MeshInfo(),new MeshInfo()};
    private MeshInfo m_drawBuffer;
    private byte m_dDB_index;

    void Awake()
    {
    }
		private int matrix_hash_code = -1;
    /// <summary>
    /// Must run before any drawing or material lookup, since addVertex and the getters dereference
    /// the buffer and templates set here. Setting matrix_hash_code to -1 makes the first
    /// OnPostRender load the camera projection.
    /// </summary>
    public void init()
    {
        m_drawDoubleBuffer[0].init();
        m_drawDoubleBuffer[1].init();
        
        m_drawBuffer = m_drawDoubleBuffer[0];
        this.m_dDB_index = 0;

		m_materialBase = (Material)Resources.Load("FrameWork/NormalMaterial");
		m_materialReverse = (Material)Resources.Load("FrameWork/ReverseMaterial");
        m_materialNoDepth = (Material)Resources.Load("FrameWork/NoDepthMaterial");
        m_materialAdd = (Material)Resources.Load("FrameWork/AddMaterial");

        m_materialTextBase = (Material)Resources.Load("FrameWork/TextNormal");
        m_materialTextReverse = (Material)Resources.Load("FrameWork/TextReverse");
        m_materialTextNoDepth = (Material)Resources.Load("FrameWork/TextNoDepth");
        CaptureFadeObject.m_baseMaterial = new Material(m_materialNoDepth);
				matrix_hash_code = -1;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Empties the current buffer for reuse without freeing anything: counts and shapes are zeroed,
    /// index lists keep their capacity, and material slots are nulled. Clearing code to 0 makes the
    /// next addIndexAndMaterial fill slot 0 instead of advancing.
    /// </summary>
    public void reset()
    {
        m_drawBuffer.vertex_count = 0;
        m_drawBuffer.material_count = 0;
        for (int i = 0; i < m_drawBuffer.m_indexsCount.Count; ++i)
        {
            m_drawBuffer.m_indexsCount[i] = 0;
        }
        m_drawBuffer.shape = 0;
        for (int i = 0; i < m_drawBuffer.m_shapeType.Count; ++i)
        {
            m_drawBuffer.m_shapeType[i] = 0;
        }
        m_drawBuffer.code = 0;

        for (int i = 0; i < m_drawBuffer.m_materials.Length; ++i)
        {
            m_drawBuffer.m_materials[i] = null;
        }

		matrix_hash_code = -1;
    }

    /// <summary>
    /// Checks only the default map, so materials made in add, no-depth or reverse mode are not
    /// reported.
    /// </summary>
    public bool isSetingMaterial (string name)
    {
		return m_materialMap.ContainsKey (name);
    }
    
    /// <summary>
    /// Flags are tested in a fixed priority: add wins over everything, then depth false, then re,
    /// then the default. On first use for a name the template is copied, given that name's texture
    /// from IResTextureManager and cached, so later calls return the same instance.
    /// </summary>
    public Material getMaterial ( string name, bool re, bool depth ,bool add)
    {
		Material mat = null;
		//  加算描画
		if( add)
		{
			m_materialMapAdd.TryGetValue(name, out mat);
			if( mat == null)
			{
				mat = new Material( m_materialAdd);
				mat.mainTexture = IResTextureManager.getTexture(name);
				m_materialMapAdd.Add(name, mat);			
			}
		}
		//    デプステストOFF
		else if (depth == false) 
		{
			m_materialMapNoDepth.TryGetValue(name, out mat);
			if (mat == null) {
				mat = new Material( m_materialNoDepth);
				mat.mainTexture = IResTextureManager.getTexture(name);
				m_materialMapNoDepth.Add(name, mat);			
			}

		}
    //  反転
		else if( re )
		{
			m_materialMapReverse.TryGetValue(name, out mat);
			if( mat == null)
			{
				mat = new Material( m_materialReverse);
				mat.mainTexture = IResTextureManager.getTexture(name);
				m_materialMapReverse.Add(name, mat);			
			}
		}

    //    デフォルト
		else
		{
			m_materialMap.TryGetValue (name, out mat);
			if (mat == null) {
				mat = new Material (m_materialBase);
				mat.mainTexture = IResTextureManager.getTexture (name);
				m_materialMap.Add (name, mat);			
			}
		}
		return mat;
    }

    public Material getTextMaterial( string name, bool re, bool depth ,bool add)
    {
		Material mat = null;
		if (depth == false) 
		{
			m_materialMapNoDepth.TryGetValue (name, out mat);
			if (mat == null) {
				mat = new Material( m_materialTextNoDepth);
				mat.mainTexture = IResTextureManager.getTexture (name);
				m_materialMapNoDepth.Add (name, mat);			
			}
		} else if (re == true) {
			m_materialMapReverse.TryGetValue (name, out mat);
			if (mat == null) {
				mat = new Material (m_materialTextReverse);
				mat.mainTexture = IResTextureManager.getTexture(name);
				m_materialMapReverse.Add(name, mat);			
			}
		} else {
			m_materialMap.TryGetValue (name, out mat);
			if (mat == null) {
				mat = new Material (m_materialTextBase);
				mat.mainTexture = IResTextureManager.getTexture(name);
				m_materialMap.Add(name, mat);			
			}
		}
		return mat;
	}

	public Material getNoDepthMaterial()
	{
	    return m_materialNoDepth;
	}

    /// <summary>
    /// Destroys the cached material in each of the four modes, then drops the keys; a name missing
    /// from a map is skipped there.
    /// </summary>
    public void deleteMatrial(string name)
    {
        Material mat = null;
        m_materialMap.TryGetValue(name, out mat);
        if (mat != null)
        {
            Material.DestroyObject(mat);
        }
        m_materialMapReverse.TryGetValue(name, out mat);
        if (mat != null)
        {
            Material.DestroyObject(mat);
        }
        m_materialMapNoDepth.TryGetValue(name, out mat);
        if (mat != null)
        {
            Material.DestroyObject(mat);
        }
        m_materialMapAdd.TryGetValue(name, out mat);
        if (mat != null)
        {
            Material.DestroyObject(mat);
        }
        m_materialMap.Remove(name);
        m_materialMapReverse.Remove(name);
        m_materialMapNoDepth.Remove(name);
        m_materialMapAdd.Remove(name);
    }

    /// <summary>
    /// Drops the cache entries without destroying the materials, unlike deleteMatrial.
    /// </summary>
    public void allDeleteMaterial ()
    {
        m_materialMap.Clear();
        m_materialMapAdd.Clear();
        m_materialMapReverse.Clear();
        m_materialMapNoDepth.Clear();
    }

    /// <summary>
    /// Appends one vertex at vertex_count, first growing all three arrays by 128 together so they
    /// stay the same length. Fields are written one by one into the existing array elements.
    /// </summary>
    public void  addVertex ( float x, float y, float z,
                            float u, float v,
                            float r, float g, float b, float a)
    {
        if (m_drawBuffer.vertex_count >= m_drawBuffer.m_vertexs.Length)
        {
            Vector3[] vs = new Vector3[m_drawBuffer.m_vertexs.Length + 128];
            Vector2[] uv = new Vector2[m_drawBuffer.m_uvs.Length + 128];
            Color[] cs = new Color[m_drawBuffer.m_colors.Length + 128];
            Array.Copy(m_drawBuffer.m_vertexs, vs, m_drawBuffer.m_vertexs.Length);
            Array.Copy(m_drawBuffer.m_uvs, uv, m_drawBuffer.m_uvs.Length);
            Array.Copy(m_drawBuffer.m_colors, cs, m_drawBuffer.m_colors.Length);
            m_drawBuffer.m_vertexs = vs;
            m_drawBuffer.m_uvs = uv;
            m_drawBuffer.m_colors = cs;
        }
        m_drawBuffer.m_vertexs[m_drawBuffer.vertex_count].x = x;
        m_drawBuffer.m_vertexs[m_drawBuffer.vertex_count].y = y;
        m_drawBuffer.m_vertexs[m_drawBuffer.vertex_count].z = z;
        m_drawBuffer.m_uvs[m_drawBuffer.vertex_count].x = u;
        m_drawBuffer.m_uvs[m_drawBuffer.vertex_count].y = v;
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].r = r;
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].g = g;
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].b = b;
        m_drawBuffer.m_colors[m_drawBuffer.vertex_count].a = a;

        m_drawBuffer.vertex_count++;

    }

    /// <summary>
    /// Registers index for the last num vertices added: vpos = vertex_count - num, clamped at 0, is
    /// added to each entry, so with 8 vertices and num 4 the indices {0,1,2,3} become 4..7. A new
    /// batch slot opens only when the material hash or shape differs from the current batch;
    /// otherwise the indices extend the current slot.
    /// </summary>
    public void addIndexAndMaterial ( Material m, int num, int[] index, byte _shape = 7)
    {
        int vpos = Common.MAX( 0, m_drawBuffer.vertex_count - num);
        int pos = m_drawBuffer.material_count;
        int code = m.GetHashCode();
        if (m_drawBuffer.code != code || m_drawBuffer.shape != _shape)
        {
          // code 0 means no batch has started since reset, so the first material goes into slot 0
          // rather than 1.
          if (m_drawBuffer.code != 0)
          {
            pos++;
            if (pos >= m_drawBuffer.m_materials.Length)
            {
              Material[] mats = new Material[m_drawBuffer.m_materials.Length + 16];
              Array.Copy(m_drawBuffer.m_materials, mats, m_drawBuffer.m_materials.Length);
              m_drawBuffer.m_materials = mats;
            }
          }
            m_drawBuffer.shape = _shape;
            m_drawBuffer.code = code;
            m_drawBuffer.m_materials[pos] = m;
        }
        
        // pos grows by at most one per call, so adding a single list covers it; lists created in
        // earlier frames are reused after reset.
        if (pos >= m_drawBuffer.m_indexs.Count)
        {
            int size = num + m_drawBuffer.m_indexs.Count;
            if (size < 64)
            {
                size = 64;
            }
            m_drawBuffer.m_indexs.Add(new List<int>(size));
            m_drawBuffer.m_indexsCount.Add(0);
            m_drawBuffer.m_shapeType.Add(0);
        }
        int indexCount = m_drawBuffer.m_indexsCount[pos];
        List<int> list = m_drawBuffer.m_indexs[pos];
        // Padding grows by 64 at a time, repeated until the list has room for every index in
        // this call.
        while (index.Length + indexCount >= list.Count)
        {
            for (int i = 0; i < 64; ++i)
            {
                list.Add(0);
            }
        }
        // Entries past indexCount may hold values from earlier frames; OnPostRender stops at
        // m_indexsCount, not at the list length.
        for (int i = 0; i < index.Length; ++i)
        {
            list[indexCount] = vpos + index[i];
            ++indexCount;
        }
        
    m_drawBuffer.m_indexsCount[pos] = indexCount;
    m_drawBuffer.m_shapeType[pos] = _shape;
    m_drawBuffer.material_count = pos;
    }

    /// <summary>
    /// Ortho with bottom = WINDOW_HEIGHT and top = 0 puts y = 0 at the top of the window with y
    /// increasing downward, and depth from -100 to 1000. Pair with GLEnd, which pops the matrix
    /// pushed here.
    /// </summary>
    public void GLBegin()
    {
        GL.PushMatrix();
        GL.LoadProjectionMatrix(
            Matrix4x4.Ortho(0, (float)IResSceneManager.WINDOW_WIDTH,
                            (float)IResSceneManager.WINDOW_HEIGHT, 0, -100, 1000));
    }

    public void GLEnd()
    {
        GL.End();
        GL.PopMatrix();
    }

    public void exit()
    {
    }

    /// <summary>
    /// The camera projection is pushed only when its hash differs from the last one loaded; init
    /// and reset set the stored hash to -1, so the next render reloads it. The matching PopMatrix
    /// runs only when that push happened.
    /// </summary>
    public void OnPostRender (bool isClear=true)
    {
        if (isClear)
        {
            GL.Clear(true, true, new Color(0, 0, 0, 0));
        }
        int hashMatrixCode = IResSceneManager.getCameraObject().projectionMatrix.GetHashCode();
        bool flag = !(matrix_hash_code == hashMatrixCode);
        if(flag)
        {
            GL.PushMatrix();
            GL.LoadProjectionMatrix(IResSceneManager.getCameraObject().projectionMatrix);
            matrix_hash_code = hashMatrixCode;
        }
        int num = m_drawBuffer.m_vertexs.Length;
        int num2 = m_drawBuffer.m_indexs.Count;
        Color color = default(Color);

        for (int i = 0; i < num2; ++i)
        {
            // Slots emptied by reset are skipped, so no empty GL.Begin/End pair is issued for
            // them.
            if (m_drawBuffer.m_indexsCount[i] <= 0)
            {
                continue;
            }
            GL.Begin((int)m_drawBuffer.m_shapeType[i]);
            m_drawBuffer.m_materials[i].SetPass(0);
            int j = 0;
            int len = m_drawBuffer.m_indexsCount[i];
            
        // The 2.0 sentinel lies outside the usual 0–1 color range, so the first vertex of each
        // batch sends its color; after that GL.Color is issued only when the color changes.
        color.a = 2.0f;
        color.r = 2.0f;
        color.g = 2.0f;
        color.b = 2.0f;
            for( int k = 0; k < m_drawBuffer.m_indexs[i].Count && j < len; k++)
            {
                int _index = m_drawBuffer.m_indexs[i][k];
                // Indices at or beyond the vertex array length are skipped and not counted toward
                // len.
                if( num <= _index)
                {
                }
                else
                {
                if (color.r != m_drawBuffer.m_colors[_index].r ||
                    color.g != m_drawBuffer.m_colors[_index].g ||
                    color.b != m_drawBuffer.m_colors[_index].b ||
                    color.a != m_drawBuffer.m_colors[_index].a)
                {
                    color = m_drawBuffer.m_colors[_index];
                    GL.Color(color);
                }
                    GL.TexCoord2(m_drawBuffer.m_uvs[_index].x,
                                m_drawBuffer.m_uvs[_index].y);
                GL.Vertex(m_drawBuffer.m_vertexs[_index]);

                ++j;
                }
            }
        GL.End();
        }
	    if(flag)
	    {
	        GL.PopMatrix();
	    }
        // Flips to the other buffer; the one just drawn keeps its data until it becomes current
        // again.
        m_dDB_index ^= 1;
        m_drawBuffer = m_drawDoubleBuffer[(int)m_dDB_index];
    }
}
