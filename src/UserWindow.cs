/*
 * Shows the player's profile window over a full-screen background and closes it on the return
 * button or the back key. init loads the window animation and the button and installs two
 * delegates; main and draw call through them. mainFunc steps a counter in dni that reaches
 * popScene a few calls after the close input. drawFunc reads its values from
 * GlobalDatas.m_userdata on every call, so the window always shows current data.
 */
using UnityEngine;


public class UserWindow : MenuScene.MenuSubScene
{
	/*-----------------------------------------------------------------------
	 *															メンバ変数
	 ------------------------------------------------------------------------*/

	MenuScene m_manager = null;

	/// <summary>
	/// main and draw do nothing until init assigns these delegates.
	/// </summary>
	CallMain m_main = null;
	CallMain m_draw = null;

    /// <summary>
    /// Holds a single position, used by the return button.
    /// </summary>
    public
	Vector3[] ButtonPos =
	{
        new Vector3( 630 , 380 ,0 ) , //戻る
	};


    SpriteAnimeObject m_windowAnimObj = new SpriteAnimeObject();


    IResTouchButton m_returnbutton = new IResTouchButton();

    protected IResInput m_input;

	/*-----------------------------------------------------------------------
	 *															初期化処理とか
	 ------------------------------------------------------------------------*/
    public UserWindow( MenuScene scene )
    {
        m_manager = scene;
        
    }
     

    /*-----------------------------------------------------------------------
	 *															接続処理
	 ------------------------------------------------------------------------*/
    public override NetworkThreadObject[] startConnect()
    {
        // Returns an empty array, so this window makes no network requests before opening.
        return new NetworkThreadObject[0];
    }




	public override void init()
    {
        m_manager.test = "";

        // Resets the step counter, so reopening the window starts again from the first step.
        dni = 0;

        m_windowAnimObj = new SpriteAnimeObject();
        m_windowAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/userinfo.bytes");
        m_windowAnimObj.ChangeSeq(0);
        m_windowAnimObj.m_scale = new Vector3(1, 1, 1);
        m_windowAnimObj.m_pos = new Vector3(0, 0, 0);
        m_windowAnimObj.Update();

        {
            SpriteAnimeObject anime = new SpriteAnimeObject();
            anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
            // Starts on sequence 4, the same index that is set as noTouchIndex below; onTouchIndex
            // switches the button to 5.
            anime.ChangeSeq(4);

            m_returnbutton.Text = "戻る";
            m_returnbutton.Height = 80.0f;
            m_returnbutton.Width = 80.0f;
            m_returnbutton.setSpriteAnime(anime, 0, 0, false, false);
            m_returnbutton.noTouchIndex = 4;
            m_returnbutton.onTouchIndex = 5;
            m_returnbutton.m_touchSe = 3;

            m_returnbutton.Pos = ButtonPos[0];

        }
        
        // The first call only swaps m_main to mainFunc, so step handling begins on the main call
        // after that.
        m_main = delegate() {
            m_main = mainFunc;


        };
        m_draw = drawFunc;

	}

   

	public override void main(IResInput input)
    {
        // Stored here because mainFunc takes no parameters.
        m_input = input;

        if (m_main != null)
        {
            m_main();
        }
    }

    delegate void CallMain();

    void mainFunc()
    {
        // Steps 0, 1 and 3 each last one call; step 2 waits for a tap or the back key, and step 4
        // pops this scene, so closing takes two more calls after the input.
        switch (dni)
        {
            case 0:
                {
                    dni = 1;
                }
                break;
            case 1:
                {
                    dni = 2;
                }
                break;
            case 2:
                {
                    if (m_returnbutton.isTouchUp(m_input) || m_input.isBackKey())
                    {
                        dni = 3;
                    }
                }
                break;
            case 3:
                {
                    dni = 4;
                }
                break;
            case 4:
                {
                    m_manager.popScene(1);
                }
                break;
        }


        // The window animation advances on every step, including the waiting step.
        if (m_windowAnimObj != null)
        {
            m_windowAnimObj.Update();
        }
    }


	public override void fiexdMain()
    {
    }


	public override void draw()
    {
        if (m_draw != null)
        {
            m_draw();
        }
    }

    void drawFunc()
    {
        // The background fills the 720 by 480 area before the window and the texts are layered on
        // top.
        IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_etc.png", 0, 0,720, 480, 10, IRes.Math.Matrix44.createTranslate(0, 0, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);

        if (m_windowAnimObj != null)
        {
            m_windowAnimObj.Draw();
        }




        // "0" marks an empty first slot in the first force; in that case the unit card is skipped.
        if (GlobalDatas.m_userdata.m_force[0][0].UnitNumber != "0")
        {
            int id = GlobalDatas.m_userdata.searchItemIDUnitSaveData(GlobalDatas.m_userdata.m_force[0][0].UnitNumber).id;
            IRes2DManager.drawSprite(GameParameter.createUnitCardPath(id),
                0, 0, 286, 420, 0, IRes.Math.Matrix44.createTranslate(10, 50, 0), 0.5f, 0.5f, 0.5f, 1, 0, 0, 1, 1);
        }

        string _nameTest = GlobalDatas.m_userdata.m_userName;



        // Each text is shrunk from size 12 as needed to fit its width limit, here 580, before it
        // is drawn.
        float fontSize = IRes2DManager.getStringSafeSize_Width(_nameTest, 12, 580);


        IRes2DManager.drawText(_nameTest, 298, 25,
                    0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.MiddleCenter);
		
		

        fontSize = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_userID.ToString(), 12, 205);

        IRes2DManager.drawText(GlobalDatas.m_userdata.m_userID.ToString(),
                    497, 65, 0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.MiddleCenter);
					
        fontSize = IRes2DManager.getStringSafeSize_Width(ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level), 12, 85);
		
        IRes2DManager.drawText(ColosseumParam.getClassName(GlobalDatas.m_userdata.m_colosseum_level), 428, 110, 0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.MiddleCenter);

        fontSize = IRes2DManager.getStringSafeSize_Width(ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString(), 12, 85);

        IRes2DManager.drawText(ColosseumParam.getClassLevel(GlobalDatas.m_userdata.m_colosseum_level).ToString(), 568, 110
                    , 0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.MiddleCenter);

        fontSize = IRes2DManager.getStringSafeSize_Width("Lv" + GlobalDatas.m_userdata.m_colonyLevel.ToString(), 12, 85);
		
        IRes2DManager.drawText("Lv" + GlobalDatas.m_userdata.m_colonyLevel.ToString(), 375, 180,
                    0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperCenter);
        // A next-level requirement of 0 is treated as the maximum level; otherwise the remaining
        // amount is shown, so 1500 needed with 1200 held prints 300 EXP.
        if (GlobalDatas.m_userdata.m_colonyNextExp == 0)
        {
            // MAX

            fontSize = IRes2DManager.getStringSafeSize_Width("拠点レベル" + "MAX!", 12, 170);

            IRes2DManager.drawText("拠点レベル" + "MAX!", 600,
                        180, 0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperRight);
        }
        else
        {
            fontSize = IRes2DManager.getStringSafeSize_Width((GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp).ToString( ) + " EXP", 12, 170);
		
            IRes2DManager.drawText((GlobalDatas.m_userdata.m_colonyNextExp - GlobalDatas.m_userdata.m_colonyExp).ToString()
                + " EXP", 600, 180, 0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperRight);
        }

        // The owned counts come from the sizes of the unit, character and ship lists.
        fontSize = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_units.Count.ToString( ), 12, 210);
		
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_units.Count.ToString(), 600, 220,
                    0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperRight);

		fontSize = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_chars.Count.ToString( ), 12, 160);
		
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_chars.Count.ToString(), 600, 258,
                    0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperRight);

		fontSize = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_ships.Count.ToString( ), 12, 210);
		
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_ships.Count.ToString(), 600, 294,
                    0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperRight);

        fontSize = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_colosseum_win + " 勝", 12, 260);

		IRes2DManager.drawText(GlobalDatas.m_userdata.m_colosseum_win + " 勝", 600, 375,
                    0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperRight);


        // The friend count and limit are joined into a string such as 12 / 50.
        fontSize = IRes2DManager.getStringSafeSize_Width(GlobalDatas.m_userdata.m_friend_num + " / " + GlobalDatas.m_userdata.m_friend_max, 12, 200);
		
        IRes2DManager.drawText(GlobalDatas.m_userdata.m_friend_num + " / " + GlobalDatas.m_userdata.m_friend_max, 495, 427,
                    0, new Color(1.0f, 1.0f, 1.0f), fontSize, 12, TextAnchor.UpperCenter);

        //戻るボタン
        m_returnbutton.draw();
                

    }
	
	

	public override void restart()
    {
    }

	public override void exit()
    {

    }

    /// <summary>
    /// This window hides both the EN display and the guide.
    /// </summary>
    public override bool isDrawEN()
    {
        return false;
    }

    public override bool isDrawGuide()
    {
        return false;
    }
}
