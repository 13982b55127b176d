using UnityEngine;

public class ShopHeaderPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    public void HomeButton()
    {
        // The home scene is loaded only inside the StartConnection callback.
        SingletonMonoBehaviour<ConnectCanvas_V3>.Instance.StartConnection(delegate
        {
            Application.LoadLevel("HomeScene_V3");
        });
    }
}
