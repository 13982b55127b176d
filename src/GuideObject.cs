/*
 * Shows a one-line guide message in a band 585 units wide, with an animation copied from
 * CautionObject's shared one. The text is measured at size 12. If it is wider than the band,
 * main() first waits 180 calls, then moves it 2 units per call and wraps it back to the right once
 * it has scrolled its full width. draw() renders four sprites, the animation and the text at
 * m_pos, with the text shifted by the scroll offset. The float overloads take the step or an extra
 * horizontal offset from the caller.
 */
using System;
using IRes.Math;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;

/// <summary>
/// ガイド表示オブジェクト。
/// ・ある程度文字列がオーバーするとスクロール表示に切り替わる
/// </summary>
public class GuideObject
{
    private float m_width = 0;
    /// <summary>
    /// Public so the owner can place the banner; both draw overloads read it.
    /// </summary>
    public Vector3 m_pos = new Vector3();
    private float scroll;
    private bool m_isScroll;
    private string m_text = string.Empty;
    private float textWidth;
    private SpriteAnimeObject m_anim = new SpriteAnimeObject();
    /// <summary>
    /// Calls of main() to wait before scrolling starts; setString does not reset it.
    /// </summary>
    private short waitTime = 3*60;

/// <summary>
/// コンストラクタ静的呼び出し。
/// </summary>
/// <returns>The object.</returns>
/// <param name='text'>Text.</param>
/// <param name='width'>Width.</param>
    public static GuideObject createObject(string text, float width)
    {
        GuideObject g = new GuideObject();
        // m_width must be set before setString, which compares the text width against it.
        g.m_width = 585;
        g.setString(text);
        g.m_anim.copy(CautionObject.m_globalAnim);
        g.m_anim.ChangeSeq(0);
        g.m_anim.Update();
        g.waitTime = 3*60;
        return g;
    }
    
/// <summary>
/// 更新。
/// </summary>
    public void main()
    {
        if(waitTime > 0) { waitTime--; return; }
        if(m_isScroll)
        {
            scroll += 2;
            if(scroll >= textWidth)
            {
                // Wraps to just past the right edge. With textWidth 800, scroll reaches 800 after
                // 400 calls and resets to -587, so the text is drawn at m_pos.x + 587 and scrolls
                // in again.
                scroll = -m_width-2.0f;
            }
        }
    }
    public void main(float scr)
    {
        // There is no wait countdown here; the caller supplies the step.
        if(m_isScroll)
        {
            scroll += scr;
            if(scroll >= textWidth)
            {
                scroll = -m_width-2.0f;
            }
        }
    }
    
/// <summary>
/// 表示メッセージ変更。
/// </summary>
/// <param name='text'>Text.</param>
    public void setString(string text)
    {
        scroll = 0;
        m_text = text;
        textWidth = IRes2DManager.getStringWidth(text,12.0f);
        // Text no wider than the band stays still at scroll 0.
        if(textWidth > m_width) { m_isScroll = true; }
        else { m_isScroll = false; }
    }
    
/// <summary>
/// 描画。
/// </summary>
    public void draw()
    {
        // The sprites span x from 0 to m_pos.x and from the band's right end to 720, each 35 high,
        // at depths z-1 and z+1.
        IRes2DManager.drawSprite(string.Empty,0,m_pos.y,m_pos.x,m_pos.y+35,m_pos.z-1,Matrix44.identity(),1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        IRes2DManager.drawSprite(string.Empty,0,m_pos.y,m_pos.x,m_pos.y+35,m_pos.z+1,Matrix44.identity(),0.000f,1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        IRes2DManager.drawSprite(string.Empty,m_pos.x+m_width,m_pos.y,720.0f,m_pos.y+35,m_pos.z-1,Matrix44.identity(),1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        IRes2DManager.drawSprite(string.Empty,m_pos.x+m_width,m_pos.y,720.0f,m_pos.y+35,m_pos.z+1,Matrix44.identity(),0.000f,1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        m_anim.Draw(Matrix44.createTranslate(m_pos));
        IRes2DManager.drawText(m_text,
                                m_pos.x-scroll,
                                m_pos.y+17,
                                m_pos.z,
                                Color.white,
                                12,12,
                                TextAnchor.MiddleLeft);
    }
    
    public void draw(float subscorll)
    {
        // Same layout with every x shifted left by subscorll; the text is shifted by both offsets.
        IRes2DManager.drawSprite(string.Empty,0-subscorll,m_pos.y,m_pos.x-subscorll,m_pos.y+35,m_pos.z-1,Matrix44.identity(),1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        IRes2DManager.drawSprite(string.Empty,0-subscorll,m_pos.y,m_pos.x-subscorll,m_pos.y+35,m_pos.z+1,Matrix44.identity(),0.000f,1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        IRes2DManager.drawSprite(string.Empty,m_pos.x+m_width-subscorll,m_pos.y,720.0f-subscorll,m_pos.y+35,m_pos.z-1,Matrix44.identity(),1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        IRes2DManager.drawSprite(string.Empty,m_pos.x+m_width-subscorll,m_pos.y,720.0f-subscorll,m_pos.y+35,m_pos.z+1,Matrix44.identity(),0.000f,1.000f,0.000f,0.000f,0.000f,0.000f,0.000f,0.000f);
        m_anim.Draw(Matrix44.createTranslate(new Vector3(m_pos.x-subscorll, m_pos.y, m_pos.z)));
        IRes2DManager.drawText(m_text,
                                m_pos.x-scroll-subscorll,
                                m_pos.y+17,
                                m_pos.z,
                                Color.white,
                                12,12,
                                TextAnchor.MiddleLeft);
    }
}
