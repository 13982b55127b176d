/*
 * Scale animations built the same way as rotation: the translate classes supply keyframes, lookup
 * and playback, and these classes override only where the result goes. The editor version sets the
 * target transform's localScale and records it in dumpdata. The runtime version passes all three
 * components to target.scale.set.
 */
using System.Collections.Generic;

using UnityEngine;
using IResUnityObjects;
using IRes.Math;
using IRes;
using Vector3 = UnityEngine.Vector3;
public class IRes_ScaleAnimetion : IRes_TranslateAnimetion
{
    public override void setParamater()
    {
        int current = Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int next = Common.CLAMP(frame.Count - 1, 0, current + 1);

        // Uses localScale, which is relative to the parent, whereas the base class sets the world
        // position.
        target.transform.localScale = new Vector3(
        getParam(frame[current], frame[next], now_time, list[current].x, list[next].x),
        getParam(frame[current], frame[next], now_time, list[current].y, list[next].y),
        getParam(frame[current], frame[next], now_time, list[current].z, list[next].z));

        dumpdata.Set(getParam(frame[current], frame[next], now_time, list[current].x, list[next].x),
        getParam(frame[current], frame[next], now_time, list[current].y, list[next].y),
        getParam(frame[current], frame[next], now_time, list[current].z, list[next].z));

    }
}


public class IRes_ScaleAnimeObject :  IRes_TransAnimeObject
{
    public IRes_ScaleAnimeObject(IRes_Animetion.PlayType _type, float _speed, IRes_Object _target, int _mode
    , float[] _frame, Vector3[] _data)
        : base(_type, _speed, _target,_mode,_frame,_data)
    {
        // After the base constructor, mode is set again and the arrays are copied into fresh
        // lists.
        mode = _mode;
        frame = new List<float>(_frame);
        list = new List<Vector3>(_data);

    }

    public override void setParamater()
    {
        int current = Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int next = Common.CLAMP(frame.Count - 1, 0, current + 1);

        // Applies x, y and z, unlike the rotation runtime object, which takes only z.
        target.scale.set(
        getParam(frame[current], frame[next], now_time, list[current].x, list[next].x),
        getParam(frame[current], frame[next], now_time, list[current].y, list[next].y),
        getParam(frame[current], frame[next], now_time, list[current].z, list[next].z));
    }
}
