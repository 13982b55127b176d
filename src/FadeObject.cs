using UnityEngine;

/**
 * フェードイン、アウト
 */
public class FadeObject
{
        /** フェードアウトの種類 */
        public static byte FADE_TYPE_OUT = 0;
        /** フェードインの種類 */
        public static byte FADE_TYPE_IN = 1;
		/** 時間 */
        public short m_time = 0;
        /** 最大値(上限) */
        public short m_max = 0;
        /** ブレンド色(R) */
        public float m_r = 0.0f;
        /** ブレンド色(G) */
        public float m_g = 0.0f;
        /** ブレンド色(B) */
        public float m_b = 0.0f;
        /** offset */
        public float offset = 0.0f;

        /** 種類*/
        public byte m_type = FADE_TYPE_OUT;

        /**
        * フェードインアウトオブジェクトを作る
        * @param time 表示時間
        * @param r ブレンド色(R)
        * @param g ブレンド色(G)
        * @param b ブレンド色(B)
        */
        public static FadeObject createObject(byte type, short time, float r = 0.0f, float g = 0.0f, float b = 0.0f)
        {
            // Arguments are ignored, so the object keeps the zero defaults and fade-out type.
            return new FadeObject();
        }

        /**
        * 終わり
        */
        public bool isEnd()
        {
            // Always reports finished, so any fade using this ends at once.
            return true;
        }

        /**
        * 実行
        */
        public void main()
        {
           
        }

        /**
        * 描画
        */
        public void draw()
        {
                          
        }
}
