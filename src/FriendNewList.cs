/*
 * A menu sub-scene that marks the menu active, adds one FirendListWindows object on its first
 * update, and pops itself one level once the object manager reports everything keyed by this
 * scene's hash code as ended. It draws a background sprite scaled by two each frame.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using static GameParameter;

public class FriendNewList:MenuScene.MenuSubScene{
	public static string name_input = string.Empty;
	public static string id_input = string.Empty;

	private bool is_created = false;

	public FriendNewList():base(){
	}

	public override void init ()
	{
		restart ();
	}
	
	public override void restart ()
	{
		MenuScene.m_instance.on_menu = true;
	}
	
	public override void main (IResInput input)
	{
		// The flag keeps later frames from adding another window.
		if( is_created == false ){
			is_created = true;
			MenuScene.m_instance.addGGeneObject( new FirendListWindows() );
		}

		if( MenuScene.m_instance.m_ggeneObjManager.isAllEnd( GetHashCode() ) == true ){
			MenuScene.m_instance.popScene( 1 );
		}
	}
	
	public override void draw ()
	{
		IRes2DManager.drawSprite( GameResourcesRoot.MENU_PATH + "data/anim/tex/bg_norm.png" , 0f , 0f , 360f , 240f , 0f , Matrix44.createScale( 2f , 2f , 1f ) * Matrix44.createTranslate( 0f , 0f , 0f ) , 0.5f , 0.5f , 0.5f , 1f , 0f , 0f , 1f , 1f );
	}
	
	public override void onGui ()
	{
	}

	public static bool isOnSrech = false;
}
