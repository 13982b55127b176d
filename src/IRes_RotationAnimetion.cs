/*
 * Rotation animations that reuse the translate classes' keyframes, lookup, interpolation and
 * playback, overriding only where the result is written. The editor version sets all three Euler
 * angles on the target's transform and mirrors them in dumpdata. The runtime version takes only
 * the z component as the target's direction.
 */
using System.Collections.Generic;

using UnityEngine;
using IResUnityObjects;
using IRes.Math;
using IRes;
using Vector3 = UnityEngine.Vector3;

public class IRes_RotationAnimetion : IRes_TranslateAnimetion
{
    public override void setParamater()
    {
        int current = Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
        int next = Common.CLAMP(frame.Count - 1, 0, current + 1);


        target.transform.eulerAngles = new Vector3(
        getParam(frame[current], frame[next], now_time, list[current].x, list[next].x),  // x
        getParam(frame[current], frame[next], now_time, list[current].y, list[next].y),  // y
        getParam(frame[current], frame[next], now_time, list[current].z, list[next].z)); // z
        dumpdata.Set(getParam(frame[current], frame[next], now_time, list[current].x, list[next].x),  // x
        getParam(frame[current], frame[next], now_time, list[current].y, list[next].y),  // y
        getParam(frame[current], frame[next], now_time, list[current].z, list[next].z));

    }
}


public class IRes_RotationAnimeObject : IRes_TransAnimeObject
{

    public IRes_RotationAnimeObject(IRes_Animetion.PlayType _type, float _speed, IRes_Object _target, int _mode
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

        // The x and y keyframe values are ignored; only z drives dir.
        target.dir = getParam(frame[current], frame[next], now_time, list[current].z, list[next].z); // z
    }
}
