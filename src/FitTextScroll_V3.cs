/*
 * Scrolls a Text horizontally in an endless loop when it is wide enough, and restarts the scroll
 * whenever its content changes. SetText only raises a flag; the next FixedUpdate stops the old
 * tween and either starts a new one or puts the text back at the origin.
 */
using UnityEngine;
using UnityEngine.UI;

public class FitTextScroll_V3 : MonoBehaviour {
    [SerializeField]
    private Text informationText;

    [SerializeField]
    private float textSpeed = 100f;

    [SerializeField]
    private float PosX = 90f;

    private bool updateFlg;

    private void FixedUpdate()
    {
        if (updateFlg)
        {
            // Because the restart waits for FixedUpdate, several SetText calls between physics
            // steps cause only one restart.
            updateFlg = false;
            iTween.Stop(informationText.gameObject);
            UpdateTweenAnimetion();
        }
    }

    /// <summary>
    /// テキストの設定
    /// </summary>
    public void SetText(string text)
    {
        if (informationText.text != text)
        {
            updateFlg = true;
        }

        informationText.text = text;
    }

    /// <summary>
    /// 動きのアップデート
    /// </summary>
    private void UpdateTweenAnimetion()
    {
        // Widths under 150 do not scroll. Example: width 200 with PosX 90 gives toPosX 190, so the
        // text jumps to x=190, moves linearly to -190 at textSpeed, then loops.
        if (informationText.rectTransform.sizeDelta.x >= 150)
        {
            float toPosX = PosX + (informationText.rectTransform.sizeDelta.x / 2);
            informationText.rectTransform.localPosition = new Vector3(toPosX, informationText.rectTransform.localPosition.y, informationText.rectTransform.localPosition.z);
            iTween.MoveTo(informationText.gameObject,
                iTween.Hash(
                    "x", -toPosX,
                    "isLocal", true,
                    "speed", textSpeed,
                    "easeType", iTween.EaseType.linear,
                    "loopType", iTween.LoopType.loop
                )
            );

        }
        else
        {
            iTween.Stop(gameObject);
            informationText.transform.localPosition = Vector3.zero;
        }
    }	
}
