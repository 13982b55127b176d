/*
 * Shows a terms-of-use screen: a frame animation with a notice asking users to agree to the terms
 * (minors need parental consent) and a tappable polygon button. Releasing a touch on the button
 * plays a sound effect and starts a second animation. When that animation ends, a WebMenu subscene
 * opens; its callback swaps the menu over to LogoScene and clears ALVEDEXCondition.connect. The
 * inherited m_touch flag switches main between waiting for a tap and playing the animation.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using ZenleVo;
using UnityEngine.UI;


public class AgeSystem1 : AgeSystemBase
{
    IRes_UnityTouchState m_next;

    public AgeSystem1 ()
    {
		
    }

    /// <summary>
    /// Loads the animations and builds the touch region that main and draw use.
    /// </summary>
    public static AgeSystem1 createObject ()
    {
        AgeSystem1 temp = new AgeSystem1 ();

        temp.m_mainFrame = new SpriteAnimeObject ();
        temp.m_mainFrame.LoadFromFileResouce ("FrameWork/anim/kiyaku2");
        temp.m_mainFrame.ChangeSeq (0);
        temp.m_mainFrame.m_pos.Set (0f, 0f, 0f);
        temp.m_mainFrame.Update ();

        temp.m_anim2 = new SpriteAnimeObject ();
        temp.m_anim2.LoadFromFileResouce ("FrameWork/anim/kiyaku2");
        temp.m_anim2.ChangeSeq (9);
        temp.m_anim2.m_pos.Set (301f, 324f, 0f);
        temp.m_anim2.Update ();

		
        // Same position as m_anim2, so the touch region sits over the button animation.
        IRes.Math.Vector3 pos = new IRes.Math.Vector3 (301f, 324f, 0f);
        IRes.Math.Vector3 sca = new IRes.Math.Vector3 (1.0f, 1.0f, 1.0f);
        UnityEngine.Vector2 size = new UnityEngine.Vector2 (60f, 25f);
        // Six-point outline of the button with two opposite corners cut off: top-left at (10,0)
        // and bottom-right at (110,52).
        UnityEngine.Vector2[] pointColl = new UnityEngine.Vector2[] {
			new UnityEngine.Vector2 (10, 0),
			new UnityEngine.Vector2 (120, 0),
			new UnityEngine.Vector2 (120, 35),
			new UnityEngine.Vector2 (110, 52),
			new UnityEngine.Vector2 (0, 52),
			new UnityEngine.Vector2 (0, 17)
		};
	
	
        temp.m_next = new IRes_UnityTouchState (pos, sca, 0, size, 4, pointColl);
	
        return temp;
    }

    public override void main (IResInput input)
    {
        m_mainFrame.Update ();
        if (m_touch == false) {
            if (m_next.isTouchUp (input)) {
                if (IResSceneManager.m_soundManager != null) {
                    IResSceneManager.m_soundManager.playSe (GameParameter.createSePath (4), 0);
                }              
				
                // Advances the animation one step at once so it is already moving on the first
                // drawn frame.
                m_anim2.Update ();
                m_touch = true;
            }

        } else {
            m_anim2.Update ();
            if (m_anim2.isEnd ()) {
                m_touch = false;
                // Rewinds the animation so the next tap plays it from the start.
                m_anim2.m_player.RestartSeq ();
                MenuScene.m_instance.addSubScene (new MenuScene.MenuSubScene[]{
					new WebMenu(false,
						MenuScene.m_instance, 
						NetworkConnectList.REGULATION, 
						true, 
						() => {
                        	MenuScene.m_instance.clearAddScene (new MenuScene.MenuSubScene[] { new LogoScene (MenuScene.m_instance) });
							ALVEDEXCondition.connect = false;
                    	})});
 
            }
        }
    }

    public override void draw ()
    {
        IRes2DManager.drawSprite (string.Empty, -1f, -1f, 721f, 481f, 0, 0, 0, 0, 0.5f, 0f, 0f, 1f, 1f); 
        ZenleVo.PsIRes.DrawWithOffset (m_pos, () => {
            m_mainFrame.Draw ();
			
            IRes2DManager.drawText ("本サービスは、規約に同意して利用を\n開始してください。\n\n\nまた、未成年の方は、親権者の同意が\n必要です。\n\n\n※ないようがわからないかたは、おうち\nのひとにがめんをみせてください。\n\n\n", 190, 100, 0, Color.white, 9, 9, TextAnchor.UpperLeft);
        });

		
        // The button animation is drawn only while a tap is being played out.
        if (m_touch) {
            m_anim2.Draw ();
        }
    }
}
