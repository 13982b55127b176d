using UnityEngine;
using IRes;
using IRes.Math;

/// <summary>
/// Empty MonoBehaviour with no behaviour in Start or Update.
/// </summary>
public class ObjectManagerV3 : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
