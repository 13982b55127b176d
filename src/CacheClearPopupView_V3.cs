/*
 * Confirms and performs a cache clear from a popup that slides in with iTween. Confirming deletes
 * graphic .cpk files in the resource root, unregisters them from the graphic cpk manager and
 * restarts FileLoader with the remaining mount list. Init resets the popup to its confirmation
 * panel; the clear swaps that for the information panel, and either closing button deactivates the
 * whole object.
 */
using UnityEngine;
using System.IO;

public class CacheClearPopupView_V3 : MonoBehaviour {

    [SerializeField]
    private GameObject informationPopupObj;

    [SerializeField]
    private GameObject cacheClearPopupObj;

    [SerializeField]
    private float disappearSpeed = 0.2f;

    [SerializeField]
    private float appearSpeed = 0.5f;

    [SerializeField]
    private float DisappearPosX = 760f;

    public void Appear () {
        // Jumping to the hidden offset first makes each Appear slide in from the same place,
        // whatever position a previous tween left.
        transform.localPosition = new Vector2 (DisappearPosX, 0);
        StartMove();
    }

    private void StartMove () {

        if ( SoundManager_V3.Instance != null ) {
            SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.System_Message_On_SE );
        }

        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
    }


    public void Disappear () {
        iTween.MoveTo(gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed));
    }

    /// <summary>
    /// 生成直後の初期化
    /// </summary>
    public void Init () {
        informationPopupObj.SetActive(false);
        cacheClearPopupObj.SetActive(true);
    }

    public void CacheClearButton () {

        if ( SoundManager_V3.Instance != null ) {
            SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.Confirm_SE );
        }

        string[] filePath = Directory.GetFiles(GameResourcesRoot.getRootPath (), "*.cpk", SearchOption.TopDirectoryOnly);
        string mountFile = string.Empty;
        string filename = string.Empty;
        if (filePath != null) {
            for (int i=0; i < filePath.Length; ++i) {
                filename = Path.GetFileName (filePath[i]);
                // Only names starting with "g" are removed; for "g123456.cpk", Substring(1, 6)
                // gives "123456", the key passed to deleteCpk before the file is deleted.
                if (filename.IndexOf ("g") == 0) {
                    mountFile = mountFile + filePath[i] + "\n";
                    LocalSaveData.m_graphicCpkManager.deleteCpk(new string[]{Path.GetFileName (filePath[i]).Substring (1, 6)});
                    File.Delete (filePath[i]);
                }
                // FileLoader is restarted for every scanned file, so it ends up mounted with the
                // list left after the last deletion.
                FileLoader.exit ();
                FileLoader.init(LocalSaveData.m_graphicCpkManager.getCpkMountList ());
            }
        }

        informationPopupObj.SetActive(true);
        cacheClearPopupObj.SetActive(false);
 
    }

    public void CancalButton () {

        if ( SoundManager_V3.Instance != null ) {
            SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.System_Message_Off_SE );
        }

        gameObject.SetActive(false);
    }

    public void InformationOKButton () {

        if ( SoundManager_V3.Instance != null ) {
            SoundManager_V3.Instance.PlaySE( SoundManager_V3.Instance.Confirm_SE );
        }

        gameObject.SetActive(false);
    }
}
