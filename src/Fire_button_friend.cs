/*
 * Awake allocates 24 static fire flags, and Fire_Weapon_friend(num) sets one of them;
 * All_Char_control sizes its friend timers from this length.
 */
using UnityEngine;

public class Fire_button_friend : MonoBehaviour
{	
	public static bool[] push_flag;
	
	private void Awake()
	{
		push_flag = new bool[24];
		
		for(int i = 0; i < push_flag.Length; i++)
		{
			push_flag[i] = false;
		}
	}
	
	public void Fire_Weapon_friend(int num)
	{
		push_flag[num] = true;
	}
}
