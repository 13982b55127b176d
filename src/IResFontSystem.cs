/*
 * Holds text rendering data: a global size multiplier, anchor positions, a per-glyph quad record
 * and styled string runs. IResStringData.create turns a mixed argument list into runs, where Color
 * and float arguments set the style for every text argument after them, and each run's size is
 * multiplied by font_par when it is created.
 */
using System.Collections.Generic;
using UnityEngine;
using IRes.Math;

public class IResFontSystem
{
	public enum IResTextAnchor
	{
		LowerCenter,
		LowerLeft,
		LowerRight,
		MiddleCenter,
		MiddleLeft,
		MiddleRight,
		UpperCenter,
		UpperLeft,
		UpperRight,
	}
	
	/// <summary>
	/// Global multiplier applied to every IResStringData size at creation; changing it later does
	/// not rescale runs that already exist.
	/// </summary>
	public static float font_par = 1.0f;
	
	/// <summary>
	/// One glyph quad: corners (x1,y1)-(x2,y2) at depth z, an RGBA tint, and the texture rectangle
	/// (u1,v1)-(u2,v2).
	/// </summary>
	public class FontSplite
	{
		public float x1;
		public float y1;
		public float x2;
		public float y2;
		public float z;
		public float r;
		public float g;
		public float b;
		public float a;	
		public float u1;
		public float v1;
		public float u2;
		public float v2;
		
		public void set (float x, float y, float x2, float y2, float z,
							float r, float g, float b, float a, 
							float u1, float v1, float u2, float v2)
		{
			this.x1 = x;
			this.y1 = y;
			this.x2 = x2;
			this.y2 = y2;
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;	
			this.u1 = u1;
			this.u2 = u2;
			this.v1 = v1;
			this.v2 = v2;
			this.z = z;
		}
		
		public static FontSplite createObject( float x, float y, float x2, float y2, float z,
											float r, float g, float b, float a, 
											float u1, float v1, float u2, float v2)
		{
			FontSplite font = new FontSplite();
			font.set(x,y,x2,y2,z,r,g,b,a,u1,v1,u2,v2);
			return font;
		}
	}
	
	public class IResStringData
	{
		public string str = string.Empty;
		public float size = 1.0f;
		public Color color = Color.white;
		
		public static IResStringData createObject( string s, float scale = 1f)
		{
			return createObject(s, scale, Color.white);
		}

		public static IResStringData createObject( string s, float scale, Color c)
		{
			IResStringData data = new IResStringData();
			scale *= IResFontSystem.font_par;
			data.str = s;
			data.size = scale;
			data.color = c;
			return data;
		}
		
		/// <summary>
		/// Arguments are read left to right: a Color or float sets the style for the arguments
		/// after it, and anything else becomes a run through ToString. For create(Color.red, 2f,
		/// "A", 1f, 5) the runs are "A" in red at 2*font_par and "5" in red at font_par; the int 5
		/// is not a float, so it becomes text.
		/// </summary>
		public static IResStringData[] create( params object[] args)
		{
			Color color = Color.white;
			float scale = 1.0f;
			List<IResStringData> list = new List<IResStringData>();
			for(int i = 0; i < args.Length; ++i)
			{
				object obj = args[i];
				if( obj is Color)
				{
					color = (Color)obj;
				}
				else if( obj is float)
				{
					scale = (float)obj;
				}
				else
				{
					list.Add(createObject(obj.ToString(),scale,color));
				}
			}
			return list.ToArray();
		}
	}
}
