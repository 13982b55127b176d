/*
 * Sets a static flag shared across instances; this class never resets it.
 */
using UnityEngine;

public class Fire_button_2 : MonoBehaviour
{
	public static bool push_flag = false;
	
	public void Fire_Weapon()
	{
		push_flag = true;
	}
}
