/*
 * MonoBehaviour exposing Change_bar_scale(float) and bar_destroy to other components.
 */
using UnityEngine;

public class Char_icon : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{

	}
	
	void Start ()
	{
		
	}
	
	public void Change_bar_scale(float scale)
	{
	}
	
	public void bar_destroy()
	{

	}
}
