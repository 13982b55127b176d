/*
 * Awake allocates 50 static fire flags, and Fire_Weapon_enemy(num) sets one of them;
 * All_Char_control sizes its enemy timers from this length.
 */
using UnityEngine;

public class Fire_button_enemy : MonoBehaviour
{	
	public static bool[] push_flag;
	
	private void Awake()
	{
		
		push_flag = new bool[50];
		
		for(int i = 0; i < push_flag.Length; i++)
		{
			push_flag[i] = false;
		}
	}
	
	public void Fire_Weapon_enemy(int num)
	{
		push_flag[num] = true;
	}
}
