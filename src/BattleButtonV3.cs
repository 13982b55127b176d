/*
 * Holds one button's screen rectangle and either a sprite file path or a material to draw it with.
 * CheckTouch is a static hit test of the touch position against any rectangle, with all four edges
 * counted as inside. Check runs that test on this button's own rectangle. Draw offsets the
 * rectangle by the given origin and uses the file when it is non-empty, falling back to the
 * material.
 */
using UnityEngine;
using IRes.Math;
using Vector2 = UnityEngine.Vector2;

/// <summary> ボタン</summary>
public class BattleButtonV3
{
	private Rect rect;
	private string file = null;
	private Material material;

	// コンストラクタ
	public BattleButtonV3(string file,Rect r) { rect = r; this.file = file;}
	public BattleButtonV3(Material mat, Rect r) {rect = r; material = mat;}
	
	/// <summary>描画用変換行列。</summary>
	private static Matrix44 sIdentity = Matrix44.identity();

	/// <summary> ボタン用 画面タッチ </summary>
	public static bool CheckTouch( IResInput input, Rect rect )
	{
		// Only the state of input index 0 is checked, and any state other than a touch returns
		// false without reading the position.
		if ( input.getState( 0 ) == IResInput.InputTouchState.INPUT_STATE_TOUCH )
		{
			Vector2 pos = input.getTouchPos();
			float px = pos.x;
			float py = pos.y;
			if ( rect.x <= px && px <= rect.xMax )
			{
				if ( rect.y <= py && py <= rect.yMax )
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool Check( IResInput input )
	{
		return CheckTouch( input, rect );
	}

    public void Draw(float x,float y,float z)
    {
		if(string.IsNullOrEmpty(file) == false) {
	    	IRes2DManager.drawSprite(file, x + rect.x, y + rect.y, x + rect.xMax, y + rect.yMax, z, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f); 
		}else
		if(material)
		{
	    	IRes2DManager.drawSprite(material, x + rect.x, y + rect.y, x + rect.xMax, y + rect.yMax, z, sIdentity, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 1.0f); 
		}
    }
}
