/*
 * Editor-side keyframed position animation: ascending times in frame and positions in list,
 * indexed together. setParamater interpolates them linearly into the target's world position, and
 * main drives it forward or backward by speed each call. It also serves as the base for the
 * rotation and scale animations, which replace only setParamater. Settings persist as comma- and
 * slash-separated XML text. The class also generates C# source that declares, constructs and
 * updates an IRes_TransAnimeObject holding the same data.
 */
using System.Collections.Generic;
using System.Globalization;

using System.Xml;
using UnityEngine;
using IResUnityObjects;
using IRes.Math;
using IRes;
using Vector3 = UnityEngine.Vector3;

public class IRes_TranslateAnimetion : IRes_Animetion
{
    // 再生モード 
    // 0:正方向再生  1:時間逆再生

    private float maxtime;
    /// <summary>
    /// 0 plays forward and 1 plays backward; other values leave main idle.
    /// </summary>
    public int play_mode;
    private int index;
    public List<Vector3> list = new List<Vector3>();
    public List<float> frame = new List<float>();

    /// <summary>
    /// Last interpolated vector; subclasses store rotation or scale here instead.
    /// </summary>
    public Vector3 dumpdata = new Vector3();

    /// <summary>
    /// With sf=0, ef=30, t=10, s=0, e=90, the rate is 1/3 and the result is 30. A zero-length
    /// segment, or t equal to sf, returns s.
    /// </summary>
    protected float getParam(float sf, float ef, float t, float s, float e)
    {
        float r1 = ef - sf;
        float r2 = t - sf;

        float t_rate = ((r1 == 0) || (r2 == 0)) ? 0 : r2 / r1;

        return s + t_rate * (e - s);
    }

    /// <summary>
    /// Returns one less than the first keyframe time &gt;= t: -1 at or before the first key, and
    /// frame.Count when t is past every key.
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
        // Clamping makes t=0 use key 0 exactly, and t past the last key use the last key for both
        // ends.
        int current = Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int next = Common.CLAMP(frame.Count - 1, 0, current + 1);

        // Writes the world position, not localPosition.
        target.transform.position = new Vector3(
        getParam(frame[current], frame[next], now_time, list[current].x, list[next].x),  // x
        getParam(frame[current], frame[next], now_time, list[current].y, list[next].y),  // y
        getParam(frame[current], frame[next], now_time, list[current].z, list[next].z)); // z
        dumpdata.Set(getParam(frame[current], frame[next], now_time, list[current].x, list[next].x),  // x
        getParam(frame[current], frame[next], now_time, list[current].y, list[next].y),  // y
        getParam(frame[current], frame[next], now_time, list[current].z, list[next].z));

    }

    override public void main()
    {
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

        maxtime = frame[frame.Count - 1];

        if (play_mode == 0)
        {
            // Clamped to 0..maxtime, and applied before the end check, so the last key is reached
            // exactly.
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
                    now_time = 0;
                }
                else if (type == PlayType.RoundTrip)
                {
                    // RoundTrip at the end switches to backward playback.
                    if (play_mode == 0)
                        play_mode = 1;
                    else
                        play_mode = 0;
                }
            }
        }
        else if (play_mode == 1)
        {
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
                    // Backward looping restarts at maxtime.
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

    override public void getSaveString(XmlTextWriter w)
    {
        w.WriteStartElement(GetType().Name + "_Setting_" + name);
        // The base writes speed, PlayType and TargetName, reading target.name, so a target must be
        // assigned before saving.
        base.saveXml(w);
        w.WriteElementString("count", frame.Count.ToString());
        w.WriteElementString("playmode", play_mode.ToString());

        string str = string.Empty;
        // Needs at least one keyframe. Times use the invariant culture.
        str += frame[0].ToString(CultureInfo.InvariantCulture);
        for (int i = 1; i < frame.Count; i++)
        {
            str += "," + frame[i].ToString(CultureInfo.InvariantCulture);
        }
        w.WriteElementString("frames", str);

        str = string.Empty;
        // Each key is written as "x,y,z", joined with "/", e.g. "0,0,0/100,0,0".
        str += list[0].x.ToString(CultureInfo.InvariantCulture) + "," + list[0].y.ToString(CultureInfo.InvariantCulture) + "," + list[0].z.ToString(CultureInfo.InvariantCulture) + string.Empty;
        for (int i = 1; i < frame.Count; i++)
        {
            // キーフレーム
            str += "/";
            str += list[i].x.ToString(CultureInfo.InvariantCulture) + "," + list[i].y.ToString(CultureInfo.InvariantCulture) + "," + list[i].z.ToString(CultureInfo.InvariantCulture) + string.Empty;
        }
        w.WriteElementString("data", str);
        w.WriteEndElement();
    }

    override public void loadXml(IResXmlReader.ReadData data, string offset)
    {
        base.loadXml(data, offset);

        list = new List<Vector3>();
        frame = new List<float>();

        int count = int.Parse(data.getData(offset + "count"));
        // Reads "playmode", the key that getSaveString writes.
        play_mode = int.Parse(data.getData(offset + "playmode"));
        string str = data.getData(offset + "frames");
        string[] temp = str.Split(',');
        for (int i = 0; i < temp.Length; i++)
        {
            frame.Add(float.Parse(temp[i], CultureInfo.InvariantCulture));
        }

        str = data.getData(offset + "data");
        temp = str.Split('/');
        for (int i = 0; i < temp.Length; i++)
        {
            string[] value = temp[i].Split(',');
            // Each "/"-separated entry must hold three numbers.
            list.Add(new Vector3(
                float.Parse(value[0], CultureInfo.InvariantCulture),
                float.Parse(value[1], CultureInfo.InvariantCulture),
                float.Parse(value[2], CultureInfo.InvariantCulture)));
        }
    }

    override public string getProgramCode_define()
    {
        //IRes_TranslateAnimetion
        string str = "// 平行移動アニメーションデータ " + name + "変数定義\n";
        // Only declares the field; construction happens in the generated init code.
        str += "public IRes_TransAnimeObject " + name + ";\n";


        return str;
    }

    override public string getProgramCode_init()
    {
        string str = "// 平行移動アニメーションデータ " + name + "の初期化\n";
        // Example: name anim, Loop, speed 1, target spr, play_mode 0, frames 0 and 30, positions
        // (0,0,0) and (100,0,0). This produces "anim = new
        // IRes_TransAnimeObject(IRes_Animetion.PlayType.Loop,1,spr,0,new float[]{0,30},new
        // UnityEngine.Vector3[]{new UnityEngine.Vector3(0,0,0),new
        // UnityEngine.Vector3(100,0,0)});". The target's name is emitted as an identifier, and
        // numbers use the current culture.
        str += name + " = new IRes_TransAnimeObject(IRes_Animetion.PlayType." + type.ToString() + "," + speed + "," + target.name +"," + play_mode   + ",new float[]{";
        for (int i = 0; i < frame.Count; i++)
        {
            // Closing brackets are appended only after the last element, so at least one frame and
            // one position are needed.
            str += frame[i].ToString();
            if ((frame.Count - 1) != i)
            {
                str +=",";
            }
            else
            {
                str += "},";
            }
        }

        str +="new UnityEngine.Vector3[]{" ;
        for( int i =  0 ;i < list.Count ; i ++ )
        {
            str += "new UnityEngine.Vector3(" + list[i].x + "," + list[i].y + "," + list[i].z + ")";
            if ((list.Count - 1) != i)
            {
                str += ",";
            }
            else
            {
                str += "}";
            }
        }
        str += ");\n\n";

        return str;
    }


    override public string _getProgramCode_main()
    {
        string str = "// 平行移動アニメーションデータ " + name + "の動作\n";
        // The generated per-frame code calls update on the runtime object.
        str += name + ".update();\n";
        return str;
    }
}
