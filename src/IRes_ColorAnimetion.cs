/*
 * Keyframed color animation: ascending keyframe times in frame, paired by index with colors in
 * list, interpolated linearly onto the target's color. main or update advances now_time by speed
 * per call in the current direction, calls setParamater, then stops, wraps or reverses at the ends
 * according to PlayType. IRes_ColorAnimetion is the editor version: it also records the applied
 * color in dumpdata and persists as comma- and slash-separated XML text. IRes_ColorAnimeObject is
 * the runtime version built from arrays, with no active flag and no persistence.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;
using IResUnityObjects;
using IRes.Math;
using IRes;

public class IRes_ColorAnimetion : IRes_Animetion
{
    // 再生モード 
    // 0:正方向再生  1:時間逆再生

    private float maxtime;
    /// <summary>
    /// 0 plays forward and 1 plays backward; any other value makes main return without changing
    /// anything.
    /// </summary>
    public int play_mode;
    private int index;
    /// <summary>
    /// Indexed in step with frame, so every keyframe index needs a color.
    /// </summary>
    public List<Color> list = new List<Color>();
    /// <summary>
    /// Keyframe times in ascending order; the last one is the animation length.
    /// </summary>
    public List<float> frame = new List<float>();

    /// <summary>
    /// Holds the most recently applied color.
    /// </summary>
    public Color dumpdata = new Color(0, 0, 0 , 0);

    /// <summary>
    /// Linear interpolation of one channel between keyframe times sf and ef. For sf=10, ef=20,
    /// t=15, s=0.2, e=0.6, the rate is 0.5 and the result is 0.4. A zero-length segment, or t equal
    /// to sf, returns s.
    /// </summary>
    protected float getParam(float sf, float ef, float t, float s, float e)
    {
        float r1 = ef - sf;
        float r2 = t - sf;

        float t_rate = ((r1 == 0) || (r2 == 0)) ? 0 : r2 / r1;

        return s + t_rate * (e - s);
    }

    /// <summary>
    /// Returns one less than the first keyframe whose time is &gt;= t. With frames 0,10,20: t=15
    /// gives 1, t=10 gives 0, t=0 gives -1, and t=25 finds none and gives 3. Callers must therefore
    /// clamp the result.
    /// </summary>
    public int getIndex(float t, List<float> frame)
    {
        for (int i = 0; i < frame.Count; i++)
        {
            if (frame[i] >= t)
            {
                return i - 1;
            }
        }
        return frame.Count;
    }

    public virtual void setParamater()
    {
        // With frames 0,10,20: t=0 gives -1, clamped to 0, so key 0 is used exactly. For t=25 the
        // result 3 is clamped to 2 and next is also 2; the zero-length segment then returns the
        // last color.
        int current = Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int next = Common.CLAMP(frame.Count - 1, 0, current + 1);

        target.setColor(
        getParam(frame[current], frame[next], now_time, list[current].r, list[next].r),   // R
        getParam(frame[current], frame[next], now_time, list[current].g, list[next].g),   // G
        getParam(frame[current], frame[next], now_time, list[current].b, list[next].b),   // B
        getParam(frame[current], frame[next], now_time, list[current].a, list[next].a));  // A
        // Repeats the same interpolation so dumpdata matches the color just applied.
        dumpdata.r = getParam(frame[current], frame[next], now_time, list[current].r, list[next].r);
        dumpdata.g = getParam(frame[current], frame[next], now_time, list[current].g, list[next].g);
        dumpdata.b = getParam(frame[current], frame[next], now_time, list[current].b, list[next].b);
        dumpdata.a = getParam(frame[current], frame[next], now_time, list[current].a, list[next].a);

    }

    override public void main()
    {
        // Nothing plays until there is at least one keyframe and one color.
        if (frame.Count == 0 || list.Count == 0)
        {
            return;
        }

        if (target == null)
        {
            return;
        }

        if (active == false || end == true)
        {
            return;
        }

        // Recomputed on every call, so edits to frame take effect at once.
        maxtime = frame[frame.Count - 1];

        if (play_mode == 0)
        {
            // Clamping keeps now_time within 0..maxtime even when speed overshoots. The color is
            // applied before the end check, so the final key is shown on the last step.
            now_time = Common.CLAMP(maxtime, 0, now_time + speed);

            setParamater();

            if (now_time >= maxtime)
            {
                now_time = maxtime;

                if (type == PlayType.Normal)
                {
                    end = true;
                }
                else if (type == PlayType.Loop)
                {
                    // Wraps to the start; the next call advances from 0 by speed.
                    now_time = 0;
                }
                else if (type == PlayType.RoundTrip)
                {
                    // In this branch play_mode is always 0, so RoundTrip switches to backward
                    // playback from maxtime.
                    if (play_mode == 0)
                        play_mode = 1;
                    else
                        play_mode = 0;
                }
            }
        }
        else if (play_mode == 1)
        {
            // Backward playback subtracts speed and stops at 0.
            now_time = Common.CLAMP(maxtime, 0, now_time - speed);

            setParamater();

            if (now_time <= 0)
            {

                now_time = 0;

                if (type == PlayType.Normal)
                {
                    end = true;
                }
                else if (type == PlayType.Loop)
                {
                    // Backward looping restarts at the end time.
                    now_time = maxtime;
                }
                else if (type == PlayType.RoundTrip)
                {
                    if (play_mode == 0)
                        play_mode = 1;
                    else
                        play_mode = 0;
                }
            }
        }
    }

    override public void saveXml(XmlTextWriter w)
    {
        w.WriteStartElement(GetType().Name + "_Setting_" + name);
        base.saveXml(w);
        w.WriteElementString("count", frame.Count.ToString());
        w.WriteElementString("mode", play_mode.ToString());

        string str = string.Empty;
        // Needs at least one keyframe. Times use the invariant culture, e.g. "0,10,20".
        str += frame[0].ToString(CultureInfo.InvariantCulture) ;
        for (int i = 1; i < frame.Count; i++)
        {
            str += "," + frame[i].ToString(CultureInfo.InvariantCulture);
        }
        w.WriteElementString("frames", str);

        str = string.Empty;
        // Each color is written as "r,g,b,a", and colors are joined with "/", e.g.
        // "1,1,1,1/0,0,0,0". The loop bound is frame.Count, so list must hold at least that many
        // colors.
        str += list[0].r.ToString(CultureInfo.InvariantCulture) + "," + list[0].g.ToString(CultureInfo.InvariantCulture) + "," + list[0].b.ToString(CultureInfo.InvariantCulture) + "," + list[0].a.ToString(CultureInfo.InvariantCulture) + string.Empty;
        for (int i = 1; i < frame.Count; i++)
        {
            // キーフレーム
            str += "/";
            str += list[i].r.ToString(CultureInfo.InvariantCulture) + "," + list[i].g.ToString(CultureInfo.InvariantCulture) + "," + list[i].b.ToString(CultureInfo.InvariantCulture) + "," + list[i].a.ToString(CultureInfo.InvariantCulture) + string.Empty;
        }
        w.WriteElementString("data", str);
        w.WriteEndElement();
    }
    override public void loadXml(IResXmlReader.ReadData data, string offset)
    {
        base.loadXml(data, offset);

        list = new List<Color>();
        frame = new List<float>();

        int count = int.Parse(data.getData(offset + "count"));
        int _mode = int.Parse(data.getData(offset + "mode"));
        string str = data.getData(offset + "frames");
        // The keyframe times come from the comma-separated entries.
        string[] temp = str.Split(',');
        for (int i = 0; i < temp.Length; i++)
        {
            frame.Add(float.Parse(temp[i], CultureInfo.InvariantCulture));
        }

        str = data.getData(offset + "data");
        // Each "/"-separated entry must hold four comma-separated numbers, in r,g,b,a order.
        temp = str.Split('/');
        for (int i = 0; i < temp.Length ; i++)
        {
            string[] array = temp[i].Split(',');
            list.Add(new Color(
                float.Parse(array[0], CultureInfo.InvariantCulture),
                float.Parse(array[1], CultureInfo.InvariantCulture),
                float.Parse(array[2], CultureInfo.InvariantCulture),
                float.Parse(array[3], CultureInfo.InvariantCulture)));

        }
    }
}



/// <summary>
/// Runtime counterpart driven by update(); it ignores any active flag and keeps no dumpdata.
/// </summary>
public class IRes_ColorAnimeObject : IRes_AnimeBaseObject
{
    private float maxtime;
    public int mode;
    private int index;
    public List<Color> list = new List<Color>();
    public List<float> frame = new List<float>();

    /// <summary>
    /// The arrays are copied into new lists, so later changes to the arrays do not affect the
    /// animation.
    /// </summary>
    public IRes_ColorAnimeObject(IRes_Animetion.PlayType _type, float _speed, IRes_Object _target, int _mode
    , float[] _frame, Color[] _data)
        : base(_type, _speed, _target)
    {
        mode = _mode;
        frame = new List<float>(_frame);
        list = new List<Color>(_data);

    }

    protected float getParam(float sf, float ef, float t, float s, float e)
    {
        float r1 = ef - sf;
        float r2 = t - sf;

        float t_rate = ((r1 == 0) || (r2 == 0)) ? 0 : r2 / r1;

        return s + t_rate * (e - s);
    }

    public int getIndex(float t, List<float> frame)
    {
        for (int i = 0; i < frame.Count; i++)
        {
            if (frame[i] >= t)
            {
                return i - 1;
            }
        }
        return frame.Count;
    }

    public virtual void setParamater()
    {
        int current = Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int next = Common.CLAMP(frame.Count - 1, 0, current + 1);

        target.setColor(
        getParam(frame[current], frame[next], now_time, list[current].r, list[next].r),   // R
        getParam(frame[current], frame[next], now_time, list[current].g, list[next].g),   // G
        getParam(frame[current], frame[next], now_time, list[current].b, list[next].b),   // B
        getParam(frame[current], frame[next], now_time, list[current].a, list[next].a));  // A
    }

    override public void update()
    {
        if (frame.Count == 0 || list.Count == 0 )
        {
            return;
        }

        if (target == null)
        {
            return ;
        }

        // Here only end stops playback; there is no active check.
        if (end == true)
        {
            return ;
        }

        maxtime = frame[frame.Count - 1];

        if (mode == 0)
        {
            now_time = Common.CLAMP(maxtime,0 ,now_time + speed);

            setParamater();

            if ( now_time >= maxtime )
            {
                now_time = maxtime;

                if (type == PlayType.Normal )
                {
                    end = true;
                }
                else if ( type == PlayType.Loop )
                {
                    now_time = 0;
                }
                else if (type == PlayType.RoundTrip)
                {
                    if (mode == 0)
                        mode = 1;
                    else
                        mode = 0;
                }
            }
        }
        else if (mode == 1)
        {
            now_time = Common.CLAMP(maxtime, 0,now_time - speed);

            setParamater();

            if ( now_time <= 0 )
            {

                now_time = 0;

                if (type == PlayType.Normal)
                {
                    end = true;
                }
                else if ( type == PlayType.Loop )
                {
                    now_time = maxtime;
                }
                else if (type == PlayType.RoundTrip)
                {
                    if (mode == 0)
                        mode = 1;
                    else
                        mode = 0;
                }
            }
        }
    }
}
