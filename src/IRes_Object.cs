/*
 * Base for drawable objects. It stores a local position, scale and z rotation plus an optional
 * parent link, root. The getters walk up the root chain: positions and angles add, and scales
 * multiply. getMatrix builds scale, then rotation, then translation from those totals. Subclasses
 * override the empty init, main, draw and setColor hooks, and isEnd returns true unless
 * overridden.
 */
using UnityEngine;

using IRes.Math;
using Vector3 = IRes.Math.Vector3;

/// <summary>
/// [指定場所]表示するオブジェクトに関するファイル
/// クラス継承関係：IRes_Object,IRes_AnimeObject
/// </summary>

public class IRes_Object
{
	public const float INITIAL_POSITION = 0f;
	public const float INITIAL_SCALE = 1f;
	public const float INITIAL_DIRECTION = 0f;

	public Vector3 pos;
	public Vector3 scale;
	public float dir;
	public IRes_Object root;
	public IRes_Object(Vector3 _pos, Vector3 _scale, float _dir)
	{
		pos = _pos;
		scale = _scale;
		dir = _dir;
	}

	public IRes_Object(float positionX, float positionY, float positionZ, float scaleX, float scaleY, float scaleZ, float directionZ)
	{
		pos.x = (positionX);
		pos.y = (positionY);
		pos.z = (positionZ);
		scale.x = (scaleX);
		scale.y = (scaleY);
		scale.z = (scaleZ);
		dir = (directionZ);
	}

	/// <summary>
	/// dir is left at its default of 0; scale is 1 on each axis.
	/// </summary>
	public IRes_Object(float positionX, float positionY)
	{
		pos.x = (positionX);
		pos.y = (positionY);
		pos.z = (0);
		scale.x = (INITIAL_SCALE);
		scale.y = (INITIAL_SCALE);
		scale.z = (INITIAL_SCALE);
	}

	public Matrix44 getMatrix()
	{
		// The parent's rotation does not turn a child's offset. Parent pos (100,0) with dir 90 and
		// child pos (10,0) gives world position (110,0) and angle 90.
		return Matrix44.createScale(getScale()) * Matrix44.createRotationZDeg(getDir()) * Matrix44.createTranslate(getPos());
	}

    /// <summary>
    /// 描画位置を親オブジェクトを参照して取得
    /// </summary>
	public Vector3 getPos()
    {
        Vector3 v = pos;
        // The root chain must end in null; a cycle would keep this loop running.
        for (IRes_Object o = root; o != null; o = o.root)
        {
            v += o.pos;
        }
        return v;
    }

    /// <summary>
    /// 描画スケールを親オブジェクトを参照して取得
    /// </summary>
	public Vector3 getScale()
	{
		Vector3 v = scale;
		for (IRes_Object o = root; o != null; o = o.root)
		{
			v *= o.scale;
		}
		return v;
    }
	public float getDir()
	{
		float v = dir;
		for (IRes_Object o = root; o != null; o = o.root)
		{
			v += o.dir;
		}
		return v;
	}
	public virtual void setColor(float r, float g, float b, float a = 1f)
    {

    }

    /// <summary>
    /// 初期化処理
    /// </summary>
	public virtual void init()
    {

    }

    /// <summary>
    /// 更新処理
    /// </summary>
	public virtual void main(IResInput input = null)
    {

    }

    /// <summary>
    /// 描画処理
    /// </summary>
	public virtual void draw()
    {

    }

    /// <summary>
    /// オブジェクト死んだかどうか
    /// </summary>
	public virtual bool isEnd()
    { 
        // A plain IRes_Object counts as ended right away.
        return true;
    }
}
