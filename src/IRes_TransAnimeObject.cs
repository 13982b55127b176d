/*
 * Moves a target IRes_Object along keyframed positions. frame holds key times in ascending order,
 * and list holds the position for each key. Each update moves now_time forward by speed in mode 0
 * or back in mode 1, keeping it between 0 and the last key time. getIndex then finds the keys
 * around now_time, and setParamater writes their linear blend into target.pos. At either end of
 * the range the play type decides whether to stop, wrap or reverse direction.
 */
using System.Collections.Generic;
using UnityEngine;

using IRes.Math;
using Vector3 = UnityEngine.Vector3;

public class IRes_TransAnimeObject : IRes_AnimeBaseObject
{

    /// <summary>
    /// Last key time, read again on every update.
    /// </summary>
    private float maxtime;

    /// <summary>
    /// 0 plays forward and 1 plays backward.
    /// </summary>
    public int mode;

    private int index;

    public List<Vector3> list = new List<Vector3>();

    public List<float> frame = new List<float>();

    /// <summary>
    /// modeの値（0:正方向再生 1:逆再生）
    /// </summary>
    public enum TransAnimeBehavior
    {
        Normal,
        In,
    }

    public enum Type
    {
        IN,
        OUT,
    }

    public IRes_TransAnimeObject(IRes_Animetion.PlayType _type, float _speed, IRes_Object _target, int _mode, float[] _frame, params Vector3[] _data)
        :base(_type, _speed, _target)
    {
        mode = _mode;
        frame = new List<float>(_frame);
        list = new List<Vector3>(_data);
    }

    /// <summary>
    /// sf~ef・s~eとして、tに設定される値を計算
    /// </summary>
	protected float getParam(float sf, float ef, float t, float s, float e)
    {
		// Linear interpolation. sf 10, ef 20, t 15, s 0, e 100 gives c 0.5 and returns 50. Equal
		// key times, or t on sf, return s.
		float a = ef - sf;
		float b = t - sf;
		float c = (a == 0|| b == 0) ? 0 : b / a;
		return s + c * (e - s);
	}

    /// <summary>
    /// フレーム数の時間で何番目にいるか
    /// </summary>
	public int getIndex(float t, List<float> frame)
    {
		// Returns the index of the key starting the segment that holds t. For frame {0,10,20}: t
		// 15 gives 1, t 10 gives 0 (end of the first segment), t 0 gives -1, and t past 20 gives
		// Count.
		for (int i = 0; i < frame.Count; i++) {
			if (frame [i] >= t) {
				return i - 1;
			}
		}
		return frame.Count;
	}

    /// <summary>
    /// 指定された値を算出して、登録された値に設定する
    /// </summary>
	public virtual void setParamater()
    {
		// Pulls getIndex results back into the key range. At t 0, -1 becomes 0, fn1 is 1, and
		// getParam returns list[0].
		int fn = Common.CLAMP(frame.Count - 1, 0, getIndex(now_time, frame));
		int fn1 = Common.CLAMP(frame.Count - 1, 0, fn + 1);
		// list needs at least as many entries as frame, because both indices can reach frame.Count
		// - 1.
		target.pos.set(
			getParam(frame[fn], frame[fn1], now_time, list [fn].x, list [fn1].x),
			getParam(frame[fn], frame[fn1], now_time, list [fn].y, list [fn1].y),
			getParam(frame[fn], frame[fn1], now_time, list [fn].z, list [fn1].z));
    }
    public override void update()
    {
		// Nothing happens without keys, positions or a target, or after the animation has ended.
		if (frame.Count == 0 || list.Count == 0) {
			return;
		}
		if (target == null) {
			return;
		}
		if (end) {
			return;
		}
        maxtime = frame[frame.Count - 1];
		if (mode == 0) {
			// Example: maxtime 20, now_time 19.5 and speed 1 reach 20. The last pose is applied
			// first, and then the end rule runs; Loop restarts from 0 on the next call.
			now_time = Common.CLAMP(maxtime, 0, (now_time + speed));
            setParamater();
            if (now_time >= maxtime)
			{
                now_time = maxtime;
                if (type == PlayType.Normal)
				{
					end = true;
                } else if (type == PlayType.Loop)
				{
					now_time = 0;
                } else if (type == PlayType.RoundTrip)
				{
					// Inside the forward branch this switches play to backward.
					if (mode == 0)
					{
						mode = 1;
                    } else
					{
						mode = 0;
                    }
                }
            }
        }
		else if (mode == 1) {
			now_time = Common.CLAMP(maxtime, 0, (now_time - speed));
            setParamater();
            if (now_time <= 0)
			{
                now_time = 0;
                // The backward branch reads playtype; type was set from the same argument in the
                // base constructor.
                if (playtype == IRes_Animetion.PlayType.Normal)
				{
					end = true;
                } else if (playtype == IRes_Animetion.PlayType.Loop)
				{
					now_time = maxtime;
                } else if (playtype == IRes_Animetion.PlayType.RoundTrip)
				{
					if (mode == 0)
					{
						mode = 1;
                    } else
					{
						mode = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 最初のアップデート
    /// </summary>
    public void FirstUpdate()
    {
        // With speed 0 the pose for the current time is applied without moving time forward. speed
        // is then set back to the value it had before.
        float prev_speed = speed;
        speed = 0;
        update();
        speed = prev_speed;
    }
    /// <summary>
    /// Clearing end lets a finished animation run again from its current now_time. Values outside
    /// 0..1 are clamped, so SetMode(5) plays backward.
    /// </summary>
    public void SetMode(int targetMode)
    {
        end = false;
        mode = Mathf.Clamp(targetMode, 0, 1);
    }
}
