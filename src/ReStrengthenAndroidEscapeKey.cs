using UnityEngine;
using static PrilaLio.GameConnectProt;

//Android端末用　ESCキーの実装イベント
public class ReStrengthenAndroidEscapeKey : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // On Android the hardware back key arrives as Escape, so this sends the player home the
        // same way the home button does.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SingletonMonoBehaviour<ReStrengthenCanvasManager>.Instance.OnClickHomeButton();

        }
    }
}
