/*
 * Wraps a touch button that plays a sprite animation and is driven by public flags that outside
 * code sets before each update() call. Setting pathImageload copies ImagePath to the button's
 * texture on the next update. Setting load makes that update check the file, build the animation,
 * record the sequence count and status, and skip drawing. Otherwise update copies size, position,
 * color and sequence choices onto the button, handles touch, draws it, and can mark the position
 * of one sequence entry with three small squares. Any exception thrown inside update is swallowed.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

class SpriteAnimObject : IResObjectBase
{
    public bool isDrawSpriteAnim = true;
    /// <summary>
    /// Read only when load is set: a Resources path when isResource is true, otherwise a path
    /// inside the file archive.
    /// </summary>
    public string path = "no";

    /// <summary>
    /// Idle and touched sequence indexes; both are cast to short before they reach the button.
    /// </summary>
    public int sequence = 0;
    public int touchSequence = 0;
    public bool changeSequence = false;
    public float animSpeed = 1;
    public bool anim = false;
    public int anim_num = 0;
    public float Width = 100;
    public float Height = 100;
    public Color ImageColor = Color.white;
    /// <summary>
    /// One-shot request: update clears it and loads on that same call.
    /// </summary>
    public bool load = false;
    public bool isResource = false;

    public bool drawTouchSprite = false;

    public float base_x;
    public float base_y;
    /// <summary>
    /// Only grows: it keeps the largest m_totalTime the player has reported.
    /// </summary>
    public float time;

    private string bufPath = string.Empty;
    public string ImagePath = string.Empty;


    public bool pathImageload = false;

    /// <summary>
    /// Reports the last load outcome, either an error message or a success message.
    /// </summary>
    public string status = "normal";

    protected IResTouchButton m_button = new IResTouchButton();

    /// <summary>
    /// Index into the current sequence's info array; the marker is drawn only while it is below
    /// seq_num.
    /// </summary>
    public int seq_index = 0;
    public bool seq_draw = false;
    public int seq_num = 0;

    public bool isTouch = true;

    public SpriteAnimObject()
    {
    }

    public override void update()
    {
        try
        {

            if (pathImageload)
            {
                // Cleared first, so the texture is assigned once per request and not on every
                // frame.
                pathImageload = false;
                bufPath = ImagePath;
                m_button.TextureName = bufPath;
            }

            if (load)
            {
                // Cleared before the existence check, so a missing file is not retried until load
                // is set again; status keeps the error.
                load = false;
                if (isResource)
                {
                    TextAsset file = (TextAsset)Resources.Load(path);
                    if (file == null)
                    {
                        status = "load error no file";
                        return;
                    }
                }
                else if(!FileLoader.isFileInArchive(path))
                {
                    status = "load error no file";
                    return;
                }
                // Each successful load replaces any animation object the button already had.
                m_button.m_object = new SpriteAnimeObject();
                if (isResource)
                {
                    m_button.m_object.LoadFromFileResouce(path);
                }
                else
                {
                    m_button.m_object.LoadFromFile(path);
                }
                m_button.isSpriteAnime = true;
                m_button.m_object.ChangeSeq(0);
                // Filled only after sequence 0 is selected, so it reflects the file just loaded.
                anim_num = m_button.m_object.GetNumSeq();
                status = "success load end";

                List<string> datas = m_button.m_object.getUserDatas();
                if (datas != null)
                {
                    for (int s = 0; s < datas.Count; s++)
                    {
                        IResDebugLogSystem.debugLog(datas[s]);
                    }
                }
            }
            else
            {

                m_button.Width = Width;
                m_button.Height = Height;
                // Offset by -1 on z from this object's transform.
                m_button.Pos.Set(transform.position.x, transform.position.y, transform.position.z - 1f);
                m_button.ImageColor = ImageColor;
                m_button.EnableText = false;
                m_button.EnableTexture = drawTouchSprite;
                m_button.base_x = base_x;
                m_button.base_y = base_y;
                // Compared with the value stored at the end of the previous frame, so ChangeSeq
                // runs only on a change; for example, sequence moving from 2 to 3 calls
                // ChangeSeq(3) once, after which noTouchIndex becomes 3.
                if (m_button.noTouchIndex != (short)sequence)
                {
                    if (m_button.m_object != null)
                    {
                        m_button.m_object.ChangeSeq((short)sequence);
                    }
                }

                if (m_button.m_object != null)
                {
                    m_button.m_object.m_speed = animSpeed;

                    m_button.m_object.m_scale.Set(transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    if (time < m_button.m_object.m_player.m_totalTime)
                    {
                        time = m_button.m_object.m_player.m_totalTime;
                    }

                    // Refreshed every frame, so the seq_index check below uses the current
                    // sequence's entry count.
                    seq_num = m_button.m_object.m_player.getSeqInfoNow().Length;
                    
                }

                m_button.noTouchIndex = (short)sequence;
                m_button.onTouchIndex = (short)touchSequence;
                m_button.isSpriteAnime = true;

                // With isTouch false, input is ignored but the button is still drawn.
                if (isTouch)
                {
                    m_button.isTouchUp(IResSceneManager.m_input);
                }
                m_button.draw();

                if (m_button.m_object != null)
                {
                    if (seq_draw && m_button.m_object.m_player.getSeqInfoNow().Length > 0 &&
                    seq_index < seq_num)
                    {
                        //draw
                        IRes2DManager.clearDepth(0, 0, 720, 480, 100);

                        // Three concentric squares, 8, 6 and 4 units wide, drawn largest first,
                        // each with its own color values, at the chosen entry's offset from the
                        // transform position.
                        IRes2DManager.drawSprite(string.Empty,
                            -4, -4,
                            4, 4,
                            0,
                            IRes.Math.Matrix44.createTranslate(transform.position.x + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posX,
                            transform.position.y + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posY, transform.position.z - 1f),
                            0, 0, 1, 1,
                            0, 0, 0, 0,
                            false, false);

                        IRes2DManager.drawSprite(string.Empty,
                            -3, -3,
                            3, 3,
                            0,
                            IRes.Math.Matrix44.createTranslate(transform.position.x + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posX,
                            transform.position.y + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posY, transform.position.z - 1f),
                            0, 1, 0, 1,
                            0, 0, 0, 0,
                            false, false);

                        IRes2DManager.drawSprite(string.Empty,
                            -2, -2,
                            2, 2,
                            0,
                            IRes.Math.Matrix44.createTranslate(transform.position.x + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posX,
                            transform.position.y + m_button.m_object.m_player.getSeqInfoNow()[seq_index].m_posY, transform.position.z - 1f),
                            1, 0, 0, 1,
                            0, 0, 0, 0,
                            false, false);
                        //----
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }
}
