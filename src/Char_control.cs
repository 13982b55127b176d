/*
 * Per-unit component with public setters and getters for sprite, direction, life and unit IDs.
 * get_position reads the unit's world position from its transform as a 2D vector.
 */
using UnityEngine;

public class Char_control : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	public void Set_Sprite(int type)
	{
	}
	
	public void Change_direction(int new_direction)
	{
	}
	
	public int Get_direction()
	{
		return 0;
	}
	
	public void Set_life(int new_value)
	{
	}
	
	public int Get_life()
	{
		return 0;
	}
	
	public void Set_unit_id(int new_id)
	{
	}
	
	public int Get_unit_id()
	{
		return 0;
	}
	
	public void Set_unit_number(int new_num)
	{
	}
	
	public int Get_unit_number()
	{
		return 0;
	}
	
	public void Change_life(int value)
	{

	}

	
	public void Change_Sprite(int num)
	{
	}
	
	private void Set_Vernier()
	{
	}
	
	public void Set_position(Vector2 new_vec2)
	{
	}
	
	
	
	public Vector2 get_position()
	{
		// Only transform x and y are copied, so z is dropped and callers get world coordinates on
		// the battle plane.
		Vector2 vec;
		vec.x = this.gameObject.transform.position.x;
		vec.y = this.gameObject.transform.position.y;
		return vec;
	}
	public void check_direction(Vector2 vec1,Vector2 vec2)
	{
	}
	
	void OnBecameVisible()
	{
	}
	
	void OnBecameInvisible()
	{
	}
	
	public bool Get_visible_flag()
	{
		return false;
	}

	public void Damage_Action_Start()
	{
	}

	public void Damage_Action_End()
	{
	}
	
	public void Hit_collision_indamage()
	{
	}
}
