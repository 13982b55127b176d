/*
 * Holds the state shared by property animations: target object, elapsed time, play type, speed and
 * end flag. update is empty here, and isEnd reports the flag.
 */
using UnityEngine;

public class IRes_AnimeBaseObject
{

	public IRes_Object target;

	public float now_time;


	public bool end;

	public IRes_Animetion.PlayType playtype;
	public PlayType type;
	public float speed = 1;
	public IRes_AnimeBaseObject(IRes_Animetion.PlayType _type, float _speed, IRes_Object _target)
	{
		playtype = _type;
		type = (PlayType)_type;
		speed = _speed;
		target = _target;
	}
	public virtual void update()
	{

	}
	public virtual bool isEnd()
	{
		return end;
	}
	 
	public enum PlayType
	{
		Normal, Loop, RoundTrip,
		// modeに入れる逆再生の値
		Reverse = 1
	}
}
