/*
 * Shows a caution panel that slides in, waits for one confirmation, then slides out and runs a
 * callback. The two factories fill in the callback and text segments, and _init must run before
 * drawing because it sizes the text and builds the slide animation. In _main, a touch release or
 * the back key sets touchflag and plays a sound. _updateNomralAnime then clears the flag and
 * starts the return animation, and endFunc invokes the callback. _draw changes the shared 2D draw
 * offset and puts it back afterwards.
 */
using System;
using IRes.Math;
using UnityEngine;
using UnityEngine.UI;
using IRes;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

    public class CautionObjectOk : GGeneObjectInterface
    {

        public delegate void CallBack();


        /// <summary>
        /// Set by _main on confirmation and cleared by _updateNomralAnime, so _isNormalAnime
        /// reports true for only that interval.
        /// </summary>
        private bool touchflag = false;

        /// <summary>
        /// Stays null until _init, which is why the in/out methods check it.
        /// </summary>
        private IRes_TransAnimeObject m_anim = null;

        private CautionObjectOk.CallBack m_call = null;

        /// <summary>
        /// Must be set before _init, whose loops read its Length; both factories assign it, and an
        /// empty params call gives an empty array.
        /// </summary>
        private IResFontSystem.IResStringData[] m_text = null;

        /** â\ëæèâä˙âª */
        public IRes_Object QuestOpenCaution = new IRes_Object(new Vector3(0, 480, 0), new Vector3(1, 1, 1), 0);

        /** ä›ñ{âÊëúèâä˙âª */
        public IRes_AnimeObject m_base = new IRes_AnimeObject
            (new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0,
            "FrameWork/anim/caution", new Color(1, 1, 1, 1), 0, 1,false);

        /// <summary>
        /// The four corner points outline a 720 by 480 area with 360,240 at its centre.
        /// </summary>
        public IRes_UnityTouchState m_touch = new IRes_UnityTouchState
            (new Vector3(0, 0, 0), new Vector3(1, 1, 1), 0,
            new Vector2(360, 240), -1, new Vector2(0, 0),
            new Vector2(720, 0), new Vector2(720, 480), new Vector2(0, 480));

        /** ï∂éöÉTÉCÉY */
        private float text_size = 1.0f;

        /** çÇÇ≥îºï™ÉIÉtÉZÉbÉg */
        private float height_offset;


        //---------------------------------------------------------------
        /** èâä˙âªä÷êî */
        public override void _init()
        {
            // Parents the frame to QuestOpenCaution, so the animation moving that object moves the
            // frame too.
            m_base.root = QuestOpenCaution;
            // à⁄å≈ècÇËÇ…ÉAÉjÉÅÅ[ÉVÉáÉìê∂ê¨
            m_anim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,// Ç±Ç±è„Ç‹Çƒê›íË
                GameParameter.button_effect_speed, //Ç±Ç±â∫Ç≈ê›íË
                this.QuestOpenCaution, 0, new float[] { 0, 10 }, new UnityEngine.Vector3[] { new UnityEngine.Vector3(0, 480, 0), new UnityEngine.Vector3(0, 0, 0) });

            // ÉeÉLÉXÉgÅiÉTÉCÉYÅj
            string total = string.Empty;
            // Joins all segments so the size and height are measured for the whole message at
            // once.
            for (int i = 0; i < m_text.Length; ++i)
            {
                total += m_text[i].str;
            }
            text_size = IRes2DManager.getStringSafeSize_Width(total, 10, 400);
            // Each segment gets one tenth of the computed size; a result of 10 gives every segment
            // size 1.0.
            for (int i = 0; i < m_text.Length; ++i)
            {
                m_text[i].size = text_size * 0.1f;
            }
            // Half the text height is subtracted from y 240 in _draw, which centres the block
            // vertically on the panel.
            height_offset = IRes2DManager.getStringHeight(total, text_size) * 0.5f;


            m_is_gmenu_on = false;
            IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(2), 0);

        }
        //---------------------------------------------------------------
        /** èIóπéûä÷êî */
        public override void endFunc()
        {
            // A null callback is allowed and is skipped.
            if (m_call != null) m_call();
        }
        //---------------------------------------------------------------
        /** è`é‘ÉAÉjÉÅÇÃç\ê¨èàóù */
        public override void _inOutAnimetion()
        {
            if (m_anim != null) m_anim.update();
        }
        //---------------------------------------------------------------
        /** è`é‘ÉAÉjÉÅÇÃèIóπîªíË */
        public override bool _isInOutAnimetionEnd()
        {
            // Without an animation, the in/out phase never counts as finished.
            if (m_anim == null) return false;
            return m_anim.isEnd();
        }
        //---------------------------------------------------------------
        /** í èÌÉAÉjÉÅèàóù */
        public override bool _isNormalAnime()
        {
            return touchflag;
        }
        //---------------------------------------------------------------
        /** í èÌÉAÉjÉÅä÷êîçXêV */
        public override void _updateNomralAnime()
        {
            // Clearing the flag first makes one confirmation start the return animation only once.
            if (touchflag)
            {
                // è¡Ç¶ë±ÇØÇÈ
                touchflag = false;
                // îjä¸ÉAÉjÉÅê›íË
                _returnAnimeStartFunc();
            }
        }
        //---------------------------------------------------------------
        /** ÉÅÉCÉìèàóù */
        public override void _main(IResInput input)
        {
            // ä›ñ{âÊëú
            m_base.main(null);
            // É^ÉbÉ`èàóùÅiíºê⁄Ç‚ÇÈÇÊÇËÇ†Ç¡ÇøÇÃÇ™ãCï™âÌÇ≈Ç∑Ç¢Ç»Çï˚Å[Å[Å[Å[Å[ÅBÅj
            if (m_touch.isTouchUp(input)||input.isBackKey())
            {
                touchflag = true;
                IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(4), 0);
            }
        }
        //---------------------------------------------------------------
        /** ï`âÊèàóù */
        public override void _draw()
        {
            // Keeps the current global offset so it can be restored at the end of the method.
            Vector3 drawOffset = new Vector3(IRes2DManager.m_drawOffset);
            IRes2DManager.m_drawOffset.set(0, IResSceneManager.getCameraOffset().y, 0);
            // ä›ñ{âÊëú
            m_base.draw();

            // ï∂éöÉwÉãÉvï`âÊ
            {
                int lenge = m_text.Length;
                // The text follows the panel position: while pos.y is 480, the text starts at 720
                // minus height_offset and reaches 240 minus height_offset once the slide-in
                // finishes.
                IRes2DManager.drawText(360 + QuestOpenCaution.pos.x, 240 - height_offset + QuestOpenCaution.pos.y, 0,
                TextAnchor.UpperCenter,
            m_text);
            }



            // Restores the saved offset so objects drawn later do not pick up the camera
            // adjustment.
            IRes2DManager.m_drawOffset = drawOffset;
        }
        //---------------------------------------------------------------
        /** ñﬂÇËÉAÉjÉÅÇÃèàóù */
        public override void _returnAnimeStartFunc()
        {
            // Clearing end makes isEnd false again until the backward playback completes.
            m_anim.end = false;
            m_anim.mode = (int)IRes_Animetion.PlayType.Return;
            base._returnAnimeStartFunc();
        }
        //---------------------------------------------------------------
        /** ÉÅâ‚é~ã÷é~äÆóπãKíË */
        public override bool _isGMenuUpperPriority()
        {
            return true;
        }

        //---------------------------------------------------------------
        /** ê∂ê¨Å^í«â¡ */
        public static void createAddObject(CautionObjectOk.CallBack call, params IResFontSystem.IResStringData[] text)
        {
            // Construction is deferred: the object is only built and added to the menu scene when
            // the scene manager runs its callback list.
            IResSceneManager.m_callBack.Add(() =>
            {
                CautionObjectOk tmp = new CautionObjectOk();
                tmp.m_call = call;
                tmp.m_text = text;
                MenuScene.m_instance.addGGeneObject(tmp);

            });
        }
        //---------------------------------------------------------------
        /** ê∂ê¨  */
        public static CautionObjectOk createObject(CautionObjectOk.CallBack call, params IResFontSystem.IResStringData[] text)
        {
            // The object is not added to any scene here; the caller must add it.
            CautionObjectOk tmp = new CautionObjectOk();
            tmp.m_call = call;
            tmp.m_text = text;

            return tmp;
        }

    }
