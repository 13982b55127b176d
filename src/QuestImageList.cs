/*
 * Draws a vertical carousel of quest thumbnails, where each image's horizontal position, scale and
 * grey level depend on its current screen height. createObject places one ImageData per id, each
 * 150 units above the previous, starting at the centre height of qi_TopImage. setIndex sets a
 * target offset that brings the chosen image to that centre, and main moves m_offset toward it by
 * a fixed step per frame. draw sorts the images so the one nearest the centre is painted last, and
 * drawImage interpolates each image's look between the two reference sprites whose heights bracket
 * it.
 */
using IRes;
using IRes.Math;
using System;
using UnityEngine;
using System.Collections.Generic;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;
using Color = UnityEngine.Color;


/** <summary>
 * クエストのサムネイルリスト
 * </summary> */
public class QuestImageList
{
    private float target_offset = 0.0f;
    private float m_offset = 0.0f;
    public IRes_Object QuestImage = new IRes_Object(
        new Vector3(-500.0f, 0.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f);
    /// <summary>
    /// Number of steps a setIndex move is spread over: the distance is divided by it to get speed.
    /// </summary>
    private float TIME = 30 / GameParameter.move_speed;

    /// <summary>
    /// Signed step per frame; its sign selects the Common.CLAMP argument order in main.
    /// </summary>
    public float speed = 1.0f;

    public IRes_AnimeObject qi_image = new IRes_AnimeObject(
        new Vector3(0.0f, 70.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.ANIM_PATH + "quest3.bytes",
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        7,
        1.0f,
        true);
    /// <summary>
    /// Keyframe for the top band: images at or above y=30 use scale 0.4, x=330 and grey 0.078.
    /// </summary>
    public IRes_Sprite qi_UpperUpperImage = new IRes_Sprite(
        new Vector3(330.0f, 30.0f, 0.0f),
        new Vector3(0.4f, 0.4f, 1.0f),
        0.0f,
        GameResourcesRoot.TEXTURE_PATH + "quest/quest2_04.png",
        349.0f, 336.0f,
        new Color(0.0784313725f, 0.0784313725f, 0.0784313725f, 1.0f),
        new Vector2(174.5f, 168.0f),
        new Vector2(0.0f, 0.0f),
        new Vector2(1.0f, 1.0f),
        true
        );
    public IRes_Sprite qi_LowerLowerImage = new IRes_Sprite(
        new Vector3(165.0f, 530.0f, 0.0f),
        new Vector3(0.4f, 0.4f, 1.0f),
        0.0f,
        GameResourcesRoot.TEXTURE_PATH + "quest/quest2_04.png",
        349.0f, 336.0f,
        new Color(0.0784313725f, 0.0784313725f, 0.0784313725f, 1.0f),
        new Vector2(174.5f, 168.0f),
        new Vector2(0.0f, 0.0f),
        new Vector2(1.0f, 1.0f),
        true
        );
    /// <summary>
    /// Lower middle keyframe at y=430, scale 0.5 and grey about 0.118; qi_UpperImage is its
    /// counterpart at y=110.
    /// </summary>
    public IRes_Sprite qi_LowerImage = new IRes_Sprite(
        new Vector3(160.0f, 430.0f, 0.0f),
        new Vector3(0.5f, 0.5f, 1.0f),
        0.0f,
        GameResourcesRoot.TEXTURE_PATH + "quest/quest2_04.png",
        349.0f, 336.0f,
        new Color(0.1176471f, 0.1176471f, 0.1176471f, 1.0f),
        new Vector2(174.5f, 168.0f),
        new Vector2(0.0f, 0.0f),
        new Vector2(1.0f, 1.0f),
        true
        );
    public IRes_Sprite qi_UpperImage = new IRes_Sprite(
        new Vector3(260.0f, 110.0f, 0.0f),
        new Vector3(0.5f, 0.5f, 1.0f),
        0.0f,
        GameResourcesRoot.TEXTURE_PATH + "quest/quest2_04.png",
        349.0f, 336.0f,
        new Color(0.1176471f, 0.1176471f, 0.1176471f, 1.0f),
        new Vector2(174.5f, 168.0f),
        new Vector2(0.0f, 0.0f),
        new Vector2(1.0f, 1.0f),
        true
        );
    /// <summary>
    /// Centre keyframe at y=260 with full brightness and scale 1. Its size, pivot and UVs are also
    /// used to draw every thumbnail.
    /// </summary>
    public IRes_Sprite qi_TopImage = new IRes_Sprite(
        new Vector3(100.0f, 260.0f, 0.0f),
        new Vector3(1.0f, 1.0f, 1.0f),
        0.0f,
        GameResourcesRoot.TEXTURE_PATH + "quest/quest2_01.png",
        349.0f, 336.0f,
        new Color(1.0f, 1.0f, 1.0f, 1.0f),
        new Vector2(174.5f, 168.0f),
        new Vector2(0.0f, 0.0f),
        new Vector2(1.0f, 1.0f),
        true
        );


    /// <summary>
    /// One thumbnail, holding its texture path, its unscrolled y, and the id derived from its quest
    /// id.
    /// </summary>
    class ImageData
    {
        public float y = 0.0f;
        public string path = null;
        public int stage_id = 0;

        public ImageData(string p, float pos, int id)
        {
            this.y = pos;
            this.path = p;
            this.stage_id = id;
        }
    }
    List<ImageData> images = new List<ImageData>();

    /// <summary>
    /// Group origin: main copies x and y to QuestImage, and drawImage adds it to every image
    /// position.
    /// </summary>
    public IRes.Math.Vector3 pos = new IRes.Math.Vector3(-500.0f, 0.0f, 0.0f);

    /// <summary>
    /// Last id passed to setIndex, so a repeated call with the same id does nothing.
    /// </summary>
    int target_index = -1;

    public QuestImageList()
    {
    }

    /** <summary> 初期化 </summary> */
    public void init()
    {
        qi_image.root = QuestImage;
        qi_UpperUpperImage.root = QuestImage;
        qi_LowerLowerImage.root = QuestImage;
        qi_LowerImage.root = QuestImage;
        qi_UpperImage.root = QuestImage;
        qi_TopImage.root = QuestImage;
    }

    /** <summary>
     * メイン処理
     * </summary> */
    public void main(IResInput input)
    {
        QuestImage.pos.x = pos.x;
        QuestImage.pos.y = pos.y;
        qi_image.main(null);

        /** 座標補間処理 */
        if (m_offset != target_offset)
        {
            if (speed > 0.0f)
            {
                // Moves m_offset one step toward target_offset through Common.CLAMP, with the
                // argument order flipped for negative speed.
                m_offset = Common.CLAMP(target_offset, m_offset, m_offset + speed);
            }
            else
            {
                m_offset = Common.CLAMP(m_offset, target_offset, m_offset + speed);
            }
        }
    }

    /** <summary>
     * 描画処理
     * </summary> */
    public void draw()
    {
        // A copy is sorted so the stored order, which setIndex searches by position, stays
        // unchanged.
        List<ImageData> sort = new List<ImageData>(images);
        sort.Sort(
            delegate(ImageData d1, ImageData d2)
            {
                // Sorts by distance from the centre height, largest first, so the central image is
                // drawn last and ends on top. Example: images at 110 and 260 with offset 0 give
                // distances 150 and 0, so the one at 110 is drawn first.
                float x = Common.ABS((d1.y + m_offset) - qi_TopImage.pos.y);
                float y = Common.ABS((d2.y + m_offset) - qi_TopImage.pos.y);
                if (x == y) return 0;
                return (y > x) ? 1 : -1;
            }
        );

        for (int i = 0; i < sort.Count; ++i)
        {
            this.drawImage(sort[i], m_offset);
        }

        // qi_image is drawn over all thumbnails.
        qi_image.draw();
    }

    /** <summary> 座標指定 </summary> */
    public void setIndex(int id)
    {
        // Negative ids and the id already targeted are ignored.
        if (id < 0 || target_index == id) return;

        // An unknown id leaves index at 0, the first image, and if ids repeat the last match wins.
        int index = 0;
        for (int i = 0; i < images.Count; ++i)
        {
            if (images[i].stage_id == id)
            {
                index = i;
            }
        }
        // This offset puts the image at y=260. Example: the third image at -40 gives 300, and from
        // m_offset 0 the speed becomes 300 / TIME.
        target_offset = 260.0f - images[index].y;
        speed = (target_offset - m_offset) / TIME;
        target_index = id;
    }

    public void setIndexUpdateAll()
    {
        // Skips the interpolation and jumps straight to the target.
        m_offset = target_offset;
    }

    /** <summary> 画像描画 </summary> */
    private void drawImage(ImageData d, float offset)
    {
        //画面外描画しない
        if (d.y + offset > 580) return;
        // Images whose screen y lies outside -100 to 580 are not drawn.
        if (d.y + offset < -100) return;

        float color = 0;
        float trans = 0;
        float scale = 0;

        // Picks a band by comparing screen y with the keyframe heights 30, 110, 260, 430 and 530,
        // and past either end uses the end keyframe unchanged. Example: y=185 is halfway between
        // 110 and 260, giving scale 0.75, x 180 and grey about 0.56.
        if (qi_UpperUpperImage.pos.y >= d.y + offset)
        {
            color = qi_UpperUpperImage.color.r;
            trans = qi_UpperUpperImage.pos.x;
            scale = qi_UpperUpperImage.scale.x;
        }
        else if (qi_UpperImage.pos.y >= d.y + offset)
        {
            color = this.getColorPoint(d.y + offset, this.qi_UpperUpperImage, this.qi_UpperImage);
            trans = this.getTransPoint(d.y + offset, this.qi_UpperUpperImage, this.qi_UpperImage);
            scale = this.getScalePoint(d.y + offset, this.qi_UpperUpperImage, this.qi_UpperImage);
        }
        else if (qi_TopImage.pos.y >= d.y + offset)
        {
            color = this.getColorPoint(d.y + offset, this.qi_UpperImage, this.qi_TopImage);
            trans = this.getTransPoint(d.y + offset, this.qi_UpperImage, this.qi_TopImage);
            scale = this.getScalePoint(d.y + offset, this.qi_UpperImage, this.qi_TopImage);
        }
        else if (qi_LowerImage.pos.y >= d.y + offset)
        {
            color = this.getColorPoint(d.y + offset, this.qi_TopImage, this.qi_LowerImage);
            trans = this.getTransPoint(d.y + offset, this.qi_TopImage, this.qi_LowerImage);
            scale = this.getScalePoint(d.y + offset, this.qi_TopImage, this.qi_LowerImage);
        }
        else if (qi_LowerLowerImage.pos.y >= d.y + offset)
        {
            color = this.getColorPoint(d.y + offset, this.qi_LowerImage, this.qi_LowerLowerImage);
            trans = this.getTransPoint(d.y + offset, this.qi_LowerImage, this.qi_LowerLowerImage);
            scale = this.getScalePoint(d.y + offset, this.qi_LowerImage, this.qi_LowerLowerImage);
        }
        else
        {
            color = qi_LowerLowerImage.color.r;
            trans = qi_LowerLowerImage.pos.x;
            scale = qi_LowerLowerImage.scale.x;
        }

        // Each thumbnail uses qi_TopImage's rectangle, pivot and UVs, scaled by the interpolated
        // factor and placed at pos plus the interpolated x and its screen y.
        IRes2DManager.drawSprite(
            d.path,
            -qi_TopImage.point.x, -qi_TopImage.point.y,
            qi_TopImage.width - qi_TopImage.point.x, qi_TopImage.height - qi_TopImage.point.y,
            0.0f,
            Matrix44.createScale(scale, scale, 1.0f) * Matrix44.createTranslate(this.pos.x + trans, this.pos.y + d.y + offset, 0.0f),
            new Color(color, color, color, 1.0f),
            qi_TopImage.uv1.x, qi_TopImage.uv1.y,
            qi_TopImage.uv2.x, qi_TopImage.uv2.y);
    }

    public Boolean isScroll()
    {
        return !(m_offset == target_offset);
    }

    private float getScalePoint(float y, IRes_Sprite s1, IRes_Sprite s2)
    {
        // Linear interpolation shared by the three helpers: t = (y - s1.y) / (s2.y - s1.y), which
        // is 0 at s1 and 1 at s2, and y equal to s1.y returns s1's value directly.
        float temp = y - s1.pos.y;
        float min = s2.pos.y - s1.pos.y;
        temp = (temp == 0.0f) ? 0.0f : temp / min;

        return s1.scale.x + (s2.scale.x - s1.scale.x) * temp;
    }

    private float getTransPoint(float y, IRes_Sprite s1, IRes_Sprite s2)
    {
        float temp = y - s1.pos.y;
        float min = s2.pos.y - s1.pos.y;
        temp = (temp == 0.0f) ? 0.0f : temp / min;

        return s1.pos.x + (s2.pos.x - s1.pos.x) * temp;
    }

    private float getColorPoint(float y, IRes_Sprite s1, IRes_Sprite s2)
    {
        float temp = y - s1.pos.y;
        float min = s2.pos.y - s1.pos.y;
        temp = (temp == 0.0f) ? 0.0f : temp / min;

        return s1.color.r + (s2.color.r - s1.color.r) * temp;
    }

    /** <summary>
     * 作成
     * </summary> */
    public static QuestImageList createObject(params int[] ids)
    {
        QuestImageList ret = new QuestImageList();

        for (int i = 0; i < ids.Length; ++i)
        {
            // The path uses the id divided by 1000 as a two-digit number, so id 3005 loads
            // quest2_03.png and stores 3. The y is 260 - 150i, so each later id sits higher.
            ret.images.Add(
                new ImageData(
                GameResourcesRoot.TEXTURE_PATH + "quest/quest2_" + string.Format("{0:00}", ids[i] / 1000) + ".png",
                (i * -150) + ret.qi_TopImage.pos.y,
                ids[i] / 1000)
                );
        }
        ret.init();
        return ret;
    }
};
