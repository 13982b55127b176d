/*
 * Puts a SpriteAnimeObject behind the IRes_Object interface. Each constructor loads an animation
 * file, selects a sequence, copies color, position, scale and z rotation into the sprite, and runs
 * one Update. After that, main steps the animation and draw renders it with the object's matrix.
 * isEnd follows the sprite animation instead of returning the base class's true. The two
 * subclasses wrap the base draw: they save a global IRes2DManager depth flag, force it, draw, and
 * then restore it, so later draws see the old setting.
 */
using UnityEngine;

using IRes.Math;
using Vector3 = IRes.Math.Vector3;
using Color = UnityEngine.Color;

/// <summary>
/// [指定場所]2Dアニメーションに関するファイル
/// クラス継承関係：IRes_Object, IRes_AnimeObject
/// 指定された位置に指定されたアニメを表示
/// </summary>

public class IRes_AnimeObject : IRes_Object
{
	/// <summary>
	/// Used for all four channels, giving white at full alpha when no color is passed.
	/// </summary>
	private const float INITIAL_COLOR = 1f;
	public SpriteAnimeObject anim;

	public IRes_AnimeObject(Vector3 pos, Vector3 scale, float rot, string file, Color color, int index, float speed = 1f, bool loop = true)
		: base(pos, scale, rot)
	{
		anim = new SpriteAnimeObject();
		// loop true loads "Resource/"+path with LoadFromFile; false uses LoadFromFileResouce with
		// the bare path.
		if (loop)
		{
			anim.LoadFromFile("Resource/" + file);
        } else
		{
			anim.LoadFromFileResouce(file);
        }
		anim.m_speed = speed;
		anim.ChangeSeq((short)index);
		anim.color.set(color.r, color.g, color.b, color.a);
		anim.m_pos.Set(pos.x, pos.y, pos.z);
		anim.m_scale.Set(scale.x, scale.y, scale.z);
		// Only z rotation is applied; x and y rotation stay zero.
		anim.m_dir.Set(0,0,rot);
		anim.Update();
	}

	public IRes_AnimeObject(float positionX, float positionY, float positionZ, float scaleX, float scaleY, float scaleZ, float directionZ, string path, short index, float speed, bool isLoadCpkFiles)
		: base(positionX, positionY, positionZ, scaleX, scaleY, scaleZ, directionZ)
	{
		anim = new SpriteAnimeObject();
		// Same loader choice as the first constructor, keyed by this flag.
		if (isLoadCpkFiles)
		{
			anim.LoadFromFile("Resource/" + path);
        } else
		{
			anim.LoadFromFileResouce(path);
        }
		anim.m_speed = speed;
		anim.ChangeSeq(index);
		anim.color.set(INITIAL_COLOR, INITIAL_COLOR, INITIAL_COLOR, INITIAL_COLOR);
		anim.m_pos.Set(positionX, positionY, positionZ);
		anim.m_scale.Set(scaleX, scaleY, scaleZ);
		anim.m_dir.Set(0, 0, directionZ);
		anim.Update();
	}

	/// <summary>
	/// Sets only position (z 0), sequence and white color on the sprite; speed, sprite scale and
	/// sprite rotation keep whatever SpriteAnimeObject starts with.
	/// </summary>
	public IRes_AnimeObject(float positionX, float positionY, string path, short index, bool isLoadCpkFiles)
		: base(positionX, positionY)
	{
		anim = new SpriteAnimeObject();
		if (isLoadCpkFiles)
		{
			anim.LoadFromFile("Resource/" + path);
        } else
		{
			anim.LoadFromFileResouce(path);
        }
		anim.ChangeSeq(index);
		anim.color.set(INITIAL_COLOR, INITIAL_COLOR, INITIAL_COLOR, INITIAL_COLOR);
		anim.m_pos.Set(positionX, positionY, 0);
		anim.Update();
	}

	/// <summary>
	/// Always uses LoadFromFile with the "Resource/" prefix.
	/// </summary>
	public IRes_AnimeObject(float positionX, float positionY, string path, short index)
		: base(positionX, positionY)
	{
		anim = new SpriteAnimeObject();
		anim.LoadFromFile("Resource/" + path);
		anim.ChangeSeq(index);
		anim.color.set(INITIAL_COLOR, INITIAL_COLOR, INITIAL_COLOR, INITIAL_COLOR);
		anim.m_pos.Set(positionX, positionY, 0);
		anim.Update();
	}

	public override void main(IResInput input = null)
    {
		anim.Update();
    }

	public override void draw()
	{
		anim.Draw(getMatrix());
	}
	public void draw(float offset_x , float offset_y)
	{
		// Builds a pure translation, so the object's scale and rotation are not applied. The
		// offset shifts only x and y: getPos (10,20,5) with offset (3,-4) draws at (13,16,5).
		anim.Draw(Matrix44.createTranslate(getPos().x + offset_x, getPos().y + offset_y, getPos().z));
	}

	public override void setColor(float r, float g, float b, float a = 1f)
    {
		anim.color.set(r,g,b,a);
    }

	public override bool isEnd()
    {
		return anim.isEnd();
    }
	
	public void reset()
	{
		// Re-selects the sequence already playing by passing its own index back to ChangeSeq.
		anim.ChangeSeq((short)anim.GetSeqIndex());
	}
}

public class IRes_ReAnimeObject : IRes_AnimeObject
{
    public IRes_ReAnimeObject(Vector3 _pos, Vector3 _scale, float _dir, string _path, Color _color, int index, float speed, bool type)
        : base(_pos, _scale, _dir, _path, _color, index, speed, type)
    {
    }
    public override void draw()
    {
        bool revers = IRes2DManager.getDepthReverse();
        // The previous value is put back after the draw so the global flag is not left forced for
        // other objects.
        IRes2DManager.setDepthReverse(true);
        base.draw();
        IRes2DManager.setDepthReverse(revers);
    }
}

public class IRes_NoDepthAnimeObject : IRes_AnimeObject
{
    public IRes_NoDepthAnimeObject(Vector3 _pos, Vector3 _scale, float _dir, string _path, Color _color, int index, float speed, bool type)
        : base(_pos, _scale, _dir, _path, _color, index, speed, type)
    {
    }
    public override void draw()
    {
        // Here revers holds the depth-enable state, not depth reverse, and it is restored after
        // the draw.
        bool revers = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);
        base.draw();
        IRes2DManager.setDepthEnable(revers);
    }
}
