/*
 * Holds static battle settings shared through the class: sprite resource paths and sub-sprite
 * names for the friend, enemy and ace bodies, screen bounds and two damage offset tables. On Start
 * it fades the scene in from black through ugui_fader.
 */
using UnityEngine;

using IRes;
using IRes.Math;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class Battle_main : MonoBehaviour
{
	public static string Friend_sprite = "Image/Char/AG_body";
	public static string Friend_sprite_1 = "AG_body_0";
	public static string Friend_sprite_2 = "AG_body_1";
	public static string Friend_sprite_3 = "AG_body_2";
	public static string Friend_sprite_4 = "AG_body_3";
	
	public static string enemy_sprite = "Image/Char/RJ_body";
	public static string enemy_sprite_1 = "RJ_body_0";
	public static string enemy_sprite_2 = "RJ_body_1";
	public static string enemy_sprite_3 = "RJ_body_2";
	public static string enemy_sprite_4 = "RJ_body_3";
	
	public static string ace_sprite = "Image/Char/ZZG";
	public static string sprite_1 = "ZZG_0";
	public static string sprite_2 = "ZZG_1";
	public static string sprite_3 = "ZZG_2";
	public static string sprite_4 = "ZZG_3";
	
	public static int max_screen_top = 105;
	public static int max_screen_bottom = -100;
	
	public static int max_screen_right = 160;
	public static int max_screen_left = -157;
	
	/// <summary>
	/// Both offset tables hold 22 entries, with the x and y values at the same index.
	/// </summary>
	public static readonly float[] damageOffsetx = new float[]{0,1,-7,6,0,-3,0,-6,2,-1,4,2,-8,4,-7,-7,-6,-4,0,-6,1,-8};
	public static readonly float[] damageOffsety = new float[]{0,5,-8,2,2,4,5,4,-7,-7,-2,-6,6,3,2,0,-7,-1,-2,1,-5,-3};
	
	public int WINDOW_WIDTH = 720;

	public int WINDOW_HEIGHT = 480;
	
	public Fader ugui_fader;
	
	public int friend_num;
	public int enemy_num;
	
	public GameObject friend_obj;
	
	public GameObject enemy_obj;

	private void Awake()
	{
	}
	
	void Start ()
	{
		// Runs once when the scene starts, with style BlackIn and a duration argument of 1.5.
		ugui_fader.Begin(Fader.Style.BlackIn, 1.5f);
	}
}
