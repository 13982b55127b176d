using UnityEngine;

/// <summary>
/// Entry point to the options scene from elsewhere.
/// </summary>
public class optionSceneCheck : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
	
	public void OptionSceneChange()
	{
		// The load runs as the callback of StartConnection.
		SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection ( () => {
			Application.LoadLevel("OptionScene_V3");
		}); 
	}
}
