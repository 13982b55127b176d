/*
 * Keeps one empty template GameObject that survives scene loads, and returns clones of it, or of a
 * passed object, through GameObject.Instantiate.
 */
using UnityEngine;

public class GameObjectCreater
{
    public static GameObject m_gameObject = new GameObject();

	static GameObjectCreater()
	{
		GameObject.DontDestroyOnLoad(m_gameObject);
	}

	public static GameObject createObject()
	{
		return GameObject.Instantiate(m_gameObject);
	}
    
	public static GameObject createObject(string assetName)
	{
		return GameObject.Instantiate(m_gameObject);
	}
	
    /*
	 * 引数に指定したGameObjectを生成する。
	 */
	public static GameObject createObject(GameObject obj)
	{
		return GameObject.Instantiate(obj);
	}
}
