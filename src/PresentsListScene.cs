/*
 * Menu sub-scene that adds one PresentsListPopup on its first main tick, then pops itself once the
 * object manager reports every object under its hash code ended. restart lets the popup be created
 * again if no object remains for this scene.
 */
using UnityEngine;

internal class PresentsListScene : MenuScene.MenuSubScene
{
	private bool iscreateUserwin;

	private float TimeCont;

	private GGenePopObject.SLIDETYPE startAnim;

	private GGenePopObject.SLIDETYPE endAnim;
	private float Slidespeed;

	public PresentsListScene(GGenePopObject.SLIDETYPE _startAnim = GGenePopObject.SLIDETYPE.NOthing, GGenePopObject.SLIDETYPE _endAnim = GGenePopObject.SLIDETYPE.NOthing,float _speed = 1.5f)
	{
		startAnim = _startAnim;
		endAnim = _endAnim;
		// Scales the given speed by the global move speed, e.g. 1.5 × 2 gives 3.
		Slidespeed = _speed * GameParameter.move_speed;
	}

	public override void init()
	{
		MenuScene.m_instance.on_menu = true;
	}
	public override void restart()
	{
		MenuScene.m_instance.on_menu = true;
		if (!MenuScene.m_instance.m_ggeneObjManager.isCodeObject(GetHashCode()))
		{
			iscreateUserwin = false;
		}
	}
	public override bool isDrawGuide()
	{
		return false;
	}
	public override bool isDrawEN()
	{
		return false;
	}

	public override void main(IResInput input)
	{
		if (!iscreateUserwin)
		{
			// Set before adding, so later ticks never add a second popup.
			iscreateUserwin = true;
			MenuScene.m_instance.addGGeneObject(new PresentsListPopup(startAnim, endAnim, Slidespeed));

		}

		if (MenuScene.m_instance.m_ggeneObjManager.isAllEnd(GetHashCode()))
		{
			MenuScene.m_instance.popScene(1);
		}


	}
}
