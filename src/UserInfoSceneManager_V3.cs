/*
 * Loads a named scene through a transition: the load callback is registered before MovePanel
 * starts.
 */
using UnityEngine;

public class UserInfoSceneManager_V3 : MonoBehaviour
{
    [SerializeField]
    SceneMoveManager_V3 sceneMoveManager;

    AsyncOperation async;

    public void MoveSceneTo( string name )
    {
        sceneMoveManager.SetCallbak( ( ) =>
        {
            Application.LoadLevel( name );
        } );
        sceneMoveManager.MovePanel( );
    }

}
