/*
 * Draws a textured quad through IRes2DManager.drawSprite, sized by width and height, placed around
 * a pivot point and cut by a UV range. Three subclasses each set one global IRes2DManager flag
 * (depth reverse, depth off or additive blend) for the length of the base draw and restore the
 * previous value afterwards.
 */
using UnityEngine;

using IRes.Math;
using Vector2 = UnityEngine.Vector2;
using Vector3 = IRes.Math.Vector3;
using Color = UnityEngine.Color;

public class IRes_Sprite : IRes_Object
{

	public string path;

	public float width;
	public float height;
	public Color color;
	public Vector2 point = new Vector2(64f, 64f);
	public Vector2 uv1;
	public Vector2 uv2;
	public IRes_Sprite(Vector3 _pos, Vector3 _scale, float _dir, string _path, float _width, float _height, Color _color, Vector2 _point, Vector2 _uv1, Vector2 _uv2, bool type = true)
        :base(_pos, _scale, _dir)
    {
		// type true adds the "Resource/" prefix; false uses the path as given.
		if (type)
		{
			path = "Resource/" + _path;
        } else
		{
			path = _path;
        }
		width = _width;
		height = _height;
		color = _color;
		point = _point;
		uv1 = _uv1;
		uv2 = _uv2;
    }

	public IRes_Sprite(float positionX, float positionY, string path, float _width, float _height)
		:base(positionX, positionY)
	{
		this.path = "Resource/" + path;
		width = _width;
		height = _height;
		// Defaults to opaque white, a pivot at (0,0) and the full texture UV range from 0 to 1.
		color.a = 1;
		color.r = 1;
		color.g = 1;
		color.b = 1;
		point.x = 0;
		point.y = 0;
		uv1.x = 0;
		uv1.y = 0;
		uv2.x = 1;
		uv2.y = 1;
	}

	public override void draw()
    {
		// The quad spans -point to (width,height)-point in local space, so point is placed at the
		// object's position and is the center of its scale and rotation. Width 128, height 64 and
		// point (64,32) give (-64,-32) to (64,32), a centered quad.
		IRes2DManager.drawSprite(path, -point.x, -point.y, width - point.x, height - point.y, 0, getMatrix(), color, uv1.x, uv1.y, uv2.x, uv2.y);
   }
	public override void setColor(float r, float g, float b, float a)
	{
		color.r = r;
		color.g = g;
		color.b = b;
		color.a = a;
	}
}

public class IRes_ReSprite : IRes_Sprite
{
    private IRes_ReSprite(Vector3 _pos, Vector3 _scale, float _dir, string _path, float width, float height, Color _color, Vector2 _point, Vector2 _uv1, Vector2 _uv2, bool type)
        :base(_pos, _scale, _dir, _path, width, height, _color, _point, _uv1, _uv2, type)
    {
    }

    public override void draw()
    {
        // Saved first so the global flag is restored after the draw instead of left forced for
        // other sprites.
        bool revers = IRes2DManager.getDepthReverse();
        IRes2DManager.setDepthReverse(true);
        base.draw();
        IRes2DManager.setDepthReverse(revers);
    }
}

public class IRes_NoDepthSprite : IRes_Sprite
{
    private IRes_NoDepthSprite(Vector3 _pos, Vector3 _scale, float _dir, string _path, float width, float height, Color _color, Vector2 _point, Vector2 _uv1, Vector2 _uv2, bool type)
        : base(_pos, _scale, _dir, _path, width, height, _color, _point, _uv1, _uv2, type)
    {
    }

    public override void draw()
    {
        // revers here holds the depth-enable state and is put back after drawing.
        bool revers = IRes2DManager.getDepthEnable();
        IRes2DManager.setDepthEnable(false);
        base.draw();
        IRes2DManager.setDepthEnable(revers);
    }
}

public class IRes_AddSprite : IRes_Sprite
{
    private IRes_AddSprite(Vector3 _pos, Vector3 _scale, float _dir, string _path, float width, float height, Color _color, Vector2 _point, Vector2 _uv1, Vector2 _uv2, bool type)
        : base(_pos, _scale, _dir, _path, width, height, _color, _point, _uv1, _uv2, type)
    {
    }
    /// <summary>
    /// Additive blending is switched on for this draw and the previous value is put back
    /// afterwards.
    /// </summary>
    public override void draw()
    {
        bool add = IRes2DManager.getAddEnable();
        IRes2DManager.setAddEnable(true);
        base.draw();
        IRes2DManager.setAddEnable(add);
    }
}
