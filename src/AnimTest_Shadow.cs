using UnityEngine;

/// <summary>
/// Its methods are empty and do nothing.
/// </summary>
public class AnimTest_Shadow : MonoBehaviour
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
	
	public void Start_anim()
	{
	}
	
	public void Stop_anim()
	{
	}
}
