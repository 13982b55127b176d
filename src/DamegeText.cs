using UnityEngine;

/// <summary>
/// Empty component; it has no behaviour.
/// </summary>
public class DamegeText : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
	}
	
	private void Update()
	{
	}
	
	public void Start_Anim(int value)
	{
	}
}
