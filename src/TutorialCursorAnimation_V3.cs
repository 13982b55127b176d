/*
 * Loops the cursor back and forth between its local position and that position offset by moveAddX
 * and moveAddY, taking time seconds each way.
 */
using UnityEngine;

public class TutorialCursorAnimation_V3 : MonoBehaviour
{
    [SerializeField]
    float moveAddX = 10;

    [SerializeField]
    float moveAddY = 10;

    [SerializeField]
    float time = 1;


    void OnEnable( )
    {
        iTween.Init( this.gameObject );

        iTween.MoveTo( this.gameObject, iTween.Hash(
            "x", this.transform.localPosition.x + moveAddX,
            "y", this.transform.localPosition.y + moveAddY,
            "isLocal", true,
            "EaseType", "easeInOutSine",
            "time", time,
            "loopType", "pingPong"
        ) );

    }

    void OnDisable( )
    {
        // Disabling destroys the cursor object, so it can't be enabled again to restart the
        // motion.
        Destroy( this.gameObject );
    }

}
