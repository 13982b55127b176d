/*
 * Shows the selected operator sliding in from the left and fading in, plus a speech bubble that
 * appears when the operator is tapped or restart is called. create builds the bubble sprite, a tap
 * area and two transition animations: MoveBase carries the horizontal slide in pos.x, and
 * AlphaBase carries the opacity in its pos.x. main advances both animations and accepts taps only
 * after one of them has finished. draw counts the bubble timer down and picks the line to show
 * from m_isSerif. endMode plays the animations backwards, isEndCheck reports when that exit is
 * done, and reset arms them to play forward again.
 */
using System;
using UnityEngine;

public class BaseTopOperatorObject
{

    /// <summary>
    /// Bubble lifetime in draw calls; each trigger sets it to 300, and draw decrements it while
    /// m_isSerif is non-zero.
    /// </summary>
    int m_serif_time;
    /// <summary>
    /// Selects the bubble text: 1 is the recovery-time message, 2 and above index m_serifList at
    /// m_isSerif - 2, and 98 and 99 pick two fixed notices; 0 means nothing has been triggered yet.
    /// </summary>
    byte m_isSerif;
    bool m_isSerif_flag = false;

    IResTouchButton m_ope_touch = new IResTouchButton();
    SpriteAnimeObject m_serif_base = new SpriteAnimeObject();

    /// <summary>
    /// Set by endMode so taps cannot start new lines during the exit; reset clears it.
    /// </summary>
    bool isEnd;

    #region イベント処理

    /// <summary>
    /// Only pos.x is read: it runs from -720 to 0 and is added to the operator's x position in
    /// draw.
    /// </summary>
    IRes_AnimeObject MoveBase;
    IRes_TransAnimeObject MoveBaseAnim;

    /// <summary>
    /// pos.x runs from 0 to 1 and is used as the alpha for the operator sprite, the bubble and
    /// every bubble text.
    /// </summary>
    IRes_AnimeObject AlphaBase;
    IRes_TransAnimeObject AlphaBaseAnim;

    #endregion

    public BaseTopOperatorObject()
    {
    }

    public static BaseTopOperatorObject create()
    {
        BaseTopOperatorObject obj = new BaseTopOperatorObject();


        //吹き出し用のアニメ
        obj.m_serif_base = new SpriteAnimeObject();
        obj.m_serif_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main2.bytes");
        obj.m_serif_base.ChangeSeq(15);

        //タップ可能域
        obj.m_ope_touch = new IResTouchButton();
        // No sprite is attached, so this button acts as an invisible 250 by 260 hit area over the
        // operator.
        obj.m_ope_touch.setSpriteAnime(null, 0, 0, false, true);
        obj.m_ope_touch.Width = 250;
        obj.m_ope_touch.Height = 260;
        obj.m_ope_touch.Pos = new Vector3(240.0f, 100.0f, 0);
        obj.m_ope_touch.m_touchSe = 1;

        {
            //移動アニメの制御
            obj.MoveBase = new IRes_AnimeObject(new IRes.Math.Vector3(-720, 480, 0), new IRes.Math.Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);
            // Keyframes 0 and 30 map the slide from x = -720 to x = 0 at GameParameter.move_speed;
            // y stays 480 and draw ignores it.
            obj.MoveBaseAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,
                GameParameter.move_speed, obj.MoveBase, 0, new float[2] { 0, 30 }, new Vector3(-720, 480, 0), new Vector3(0, 480, 0));

            //アルファ
            obj.AlphaBase = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1, 1, 1), 0, string.Empty, new Color(1, 1, 1, 1), 0, 1, true);
            // Uses the same timing as the slide, so the fade from 0 to 1 finishes together with
            // it.
            obj.AlphaBaseAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, obj.AlphaBase, 0, new float[2] { 0, 30 }, new Vector3(0, 0, 0), new Vector3(1, 0, 0));
        }

        return obj;
    }


    public void restart()
    {
        // The pick is one more than what getRandum returns for Count + 1, so it lands on 1 or on
        // list entries from 2 upward.
        m_isSerif = (byte)( GameParameter.getRandum(DataBaseOperator.getInfo(LocalSaveData.getOperator()).m_serifList.Count + 1) + 1 );
        // When EN is already full, the remaining minutes are 0, so the recovery message is swapped
        // for the first list line; (int) truncates the difference before the multiplication by 3.
        if (m_isSerif == 1 && (int)( GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint ) * 3 == 0)
        {
            m_isSerif = 2;
        }
        // A pick of 11 is lowered by getRandum(5) + 1; only restart does this, and touchStart does
        // not.
        if (m_isSerif == 11)
        {
            m_isSerif -= (byte)( GameParameter.getRandum(5) + 1 );
        }
        m_serif_time = 300;
        m_isSerif_flag = true;
    }

    public void touchStart()
    {
        // Same pick as restart, but without the adjustment for 11.
        m_isSerif = (byte)(GameParameter.getRandum(DataBaseOperator.getInfo(LocalSaveData.getOperator()).m_serifList.Count + 1) + 1);
        if (m_isSerif == 1 && (int)(GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3 == 0)
        {
            m_isSerif = 2;
        }

        m_serif_time = 300;
        m_isSerif_flag = true;
    }



    public void main(IResInput input)
    {

        //移動アニメの更新
        MoveBaseAnim.update();
        AlphaBaseAnim.update();
        // Taps are ignored until an animation has finished, so the operator cannot be tapped while
        // it slides in.
        if (MoveBaseAnim.isEnd() || AlphaBaseAnim.isEnd())
        {
            MoveBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Reverse;

            MoveBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Reverse;

            // After endMode, the tap area stays inactive even though the animations have ended.
            if (!isEnd)
            {
                if (m_ope_touch.isTouchUp(input))
                {
                    touchStart();
                }
            }
        }

    }
	
	public void endMode()
	{
        // Clearing end makes both animations run again, now backwards, which slides the operator
        // out and fades it.
        MoveBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Reverse;
        MoveBaseAnim.end = false;

        AlphaBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Reverse;
        AlphaBaseAnim.end = false;
        isEnd = true;
	}



    public void draw()
    {
        // Nothing counts down until the first trigger sets m_isSerif; after that, the counter is
        // clamped at 0.
        if (m_isSerif != 0)
        {
            m_serif_time--;

                if (m_serif_time < 0)
                {
                    m_serif_time = 0;
                    m_isSerif_flag = false;
                }
        }


        // Operator 19 is drawn 40 units further right than the others; every operator shares the
        // 1.35 scale and the slide offset.
        if (LocalSaveData.getOperator() == 19)
        {
            IRes2DManager.drawSprite(GameParameter.createOperatorPath(19), 0, -272,
                256, 0, 0, IRes.Math.Matrix44.createScale(1.35f, 1.35f, 1)
                * IRes.Math.Matrix44.createTranslate(191.2f + 40 + MoveBase.pos.x, 480, 0),
                0.5f, 0.5f, 0.5f,
                AlphaBase.pos.x, 0, 0, 1, 1);
        }
        else
        {
            IRes2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0, -272,
                256, 0, 0, IRes.Math.Matrix44.createScale(1.35f, 1.35f, 1)
                * IRes.Math.Matrix44.createTranslate(191.2f + MoveBase.pos.x, 480, 0),
                0.5f, 0.5f, 0.5f,
                AlphaBase.pos.x, 0, 0, 1, 1);
        }

        // The bubble and its text are drawn only while time remains, faded with the same alpha as
        // the operator.
        if (m_serif_time > 0)
        {
            m_serif_base.m_pos.Set(0, 0, 0);
            m_serif_base.color.set(1, 1, 1, AlphaBase.pos.x);
            m_serif_base.Update();
            m_serif_base.Draw();
            if (m_isSerif == 1)
            {

                int h = 0;
                int m = 0;

                // Each missing EN point counts as 3 minutes; a gap of 25 gives 75 minutes, so h =
                // 1 and m = 15, and the red part reads 01時間15分.
                int minutes = (int)(GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3;
                if (minutes >= 60) //1時間以上
                {
                    h = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3) / 60;
                    m = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3) - 60 * h;

						IRes2DManager.drawText(
                              338, 270
                            , 0, TextAnchor.UpperCenter
                            , new IResFontSystem.IResStringData[]
                        {
                            IResFontSystem.IResStringData.createObject("クエストＥＮの全回復まで\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                            IResFontSystem.IResStringData.createObject(string.Format("{0:00}", h) + "時間" + string.Format("{0:00}", m) + "分", 1.1f, new Color(1, 0, 0, AlphaBase.pos.x)),
                            IResFontSystem.IResStringData.createObject("です。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                        }
                            );
                    
                }
                else
                {
						// Under an hour, only the minutes are shown with two digits; a gap of 4
						// gives 12分.
						IRes2DManager.drawText(
                              338, 270
                            , 0, TextAnchor.UpperCenter
                            , new IResFontSystem.IResStringData[]
                        {
                            IResFontSystem.IResStringData.createObject("クエストＥＮの全回復まで\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                            IResFontSystem.IResStringData.createObject(string.Format("{0:00}", minutes) + "分", 1.1f, new Color(1, 0, 0, AlphaBase.pos.x)),
                            IResFontSystem.IResStringData.createObject("です。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                        }
                            );

                }
            }
            else
            {
                string text = "";
                // A value of 0 or 1 that reaches this branch is treated as the first list line.
                if (m_isSerif <= 1)
                {
                    m_isSerif = 2;
                }
                // For a list of 3 lines, values 2 to 4 map to entries 0 to 2.
                if (m_isSerif - 2 < DataBaseOperator.getInfo(LocalSaveData.getOperator()).m_serifList.Count)
                {
                    text = DataBaseOperator.getInfo(LocalSaveData.getOperator()).m_serifList[(m_isSerif - 2)];
                }
                else
                {
                    // Values past the end of the list fall through to the two fixed notices; any
                    // other value falls back below.
                    if (m_isSerif == 98)
                    {
                        text = "新着の入札があったようですよ";
                    }
                    else if (m_isSerif == 99)
                    {
                        text = "フリーマーケットで出品を落札しました";
                    }
                    else
                    {
                        //無理やりピックアップのセリフにする
						if(DataBaseOperator.getInfo(LocalSaveData.getOperator()).m_serifList.Count!= 0){	
							// With a non-empty list, an out-of-range pick is reset to the first
							// line, and the reset value is kept for later draw calls.
							m_isSerif = 2;
							text = DataBaseOperator.getInfo(LocalSaveData.getOperator()).m_serifList[(m_isSerif - 2)];
						}
						else{
							// With an empty list, the bubble falls back to the recovery-time
							// message, and storing 1 sends later draw calls into the first branch;
							// this copy anchors the text MiddleCenter and draws the minutes at
							// 1.2.
							m_isSerif = 1;
							
	                    	int h = 0;
	                    	int m = 0;
	                    	
	                    	int minutes = (int)(GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3;
	                    	if(minutes >= 60) //1時間以上
	                    	{
	                    		h = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3) / 60;
	                    		m = (int)((GlobalDatas.m_userdata.m_maxEN - GlobalDatas.m_userdata.LoaclPoint) * 3) - 60 * h;
	                    		
								IRes2DManager.drawText(
                              			338, 270
                            			, 0, TextAnchor.MiddleCenter
                            			, new IResFontSystem.IResStringData[]
                        				{
                            				IResFontSystem.IResStringData.createObject("クエストＥＮの全回復まで\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                            				IResFontSystem.IResStringData.createObject(string.Format("{0:00}", h) + "時間" + string.Format("{0:00}", m) + "分", 1.1f, new Color(1, 0, 0, AlphaBase.pos.x)),
                            				IResFontSystem.IResStringData.createObject("です。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                        				}
                            			);
	                    	}
	                    	else
	                    	{
								IRes2DManager.drawText(
                              		338, 270
                            		, 0, TextAnchor.MiddleCenter
                            		, new IResFontSystem.IResStringData[]
                        			{
                            			IResFontSystem.IResStringData.createObject("クエストＥＮの全回復まで\n約", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                            			IResFontSystem.IResStringData.createObject(string.Format("{0:00}", minutes) + "分", 1.2f, new Color(1, 0, 0, AlphaBase.pos.x)),
                            			IResFontSystem.IResStringData.createObject("です。", 1.1f, new Color(1, 1, 1, AlphaBase.pos.x)),
                        			}
                            		);
                    	}
						}
                    }

                }

                // Every branch shrinks the text to fit at most 460 units wide from base size 10
                // and draws it anchored upper-centre at 338, 270.
                if (text.Split('\n').Length == 1)
                {
						
						float size = IRes2DManager.getStringSafeSize_Width(text, 10, 460);

	                    IRes2DManager.drawText(text
	                        , 338, 270, 0, new Color(1, 1, 1, AlphaBase.pos.x), size, 10, TextAnchor.UpperCenter);
                }
                else if (text.Split('\n').Length == 2)
                {
					
					float size = IRes2DManager.getStringSafeSize_Width(text, 10, 460);

						
                    IRes2DManager.drawText(text
                         , 338, 270, 0, new Color(1, 1, 1, AlphaBase.pos.x), size, 10, TextAnchor.UpperCenter);
                }
                else
                {
						float size = IRes2DManager.getStringSafeSize_Width(text, 10, 460);
					
						IRes2DManager.drawText(text
                        	, 338, 270, 0, new Color(1, 1, 1, AlphaBase.pos.x), size, 10, TextAnchor.UpperCenter);
                }
            }
        }
    }

    /// <summary>
    /// Arms both animations to play forward from the start and reopens the tap area; this is the
    /// counterpart of endMode.
    /// </summary>
    public void reset()
    {
        //移動アニメの更新
        isEnd = false;
        MoveBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Normal;
        MoveBaseAnim.end = false;

        AlphaBaseAnim.mode = (int)IRes_TransAnimeObject.PlayType.Normal;
        AlphaBaseAnim.end = false;
    }

    /// <summary>
    /// Returns true only after endMode has been called and both reversed animations have set their
    /// end flags.
    /// </summary>
    public bool isEndCheck()
    {
        //再生中なら処理をしない
        if (!isEnd)
        {
            return false;
        }

        if (!MoveBaseAnim.end || !AlphaBaseAnim.end)
        {
            return false;
        }

        return true;
    }
}
