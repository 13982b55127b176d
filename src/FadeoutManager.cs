using UnityEngine;

/// <summary>
/// Both methods are empty; this component does nothing.
/// </summary>
public class FadeoutManager : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
