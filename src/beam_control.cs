using UnityEngine;

/// <summary>
/// ビームの弾. All_Char_control が位置を読んで当たり判定する.
/// </summary>
public class beam_control : MonoBehaviour
{
	public Vector2 Get_position()
	{
		return transform.position;
	}
}
