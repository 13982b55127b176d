using UnityEngine;

/// <summary>
/// Its methods are empty and do nothing.
/// </summary>
public class AnimTest : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}
	
	public void Change_Sprite(int num)
	{
	}
	
	public void Start_anim(float angle)
	{
	}
	
	private void Create_velocity(double char_angle,ref float x,ref float y)
	{
	}
	
	public void Stop_anim()
	{
	}
}
