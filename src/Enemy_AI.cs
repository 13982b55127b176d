using UnityEngine;

/// <summary>
/// Stores its Char_control and does nothing else.
/// </summary>
public class Enemy_AI : MonoBehaviour
{
	public Char_control co;
	
	// Use this for initialization
	void Start ()
	{
		co = gameObject.GetComponent<Char_control>();
	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}
}
