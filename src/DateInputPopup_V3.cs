/*
 * Slides a birth-date entry panel in from the side. When the panel is closed through OKButton, it
 * parses the three input fields and hands year, month and day to the callback given to Init. Init
 * stores the callback and calls Appear, which activates the panel and tweens it in. Disappear
 * tweens it out, and the panel is deactivated before any callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DateInputPopup_V3 : MonoBehaviour
{
    public delegate void Callback(int tempYear, int tempMonth, int tempDay);

    [SerializeField]
    private float DisappearPosY;

    [SerializeField]
    private float popupSpeed = 0.5f;

        [SerializeField]
        private float DisappearPosX = 900f;

    [SerializeField]
    private InputField inputYear;

    [SerializeField]
    private InputField inputMonth;

    [SerializeField]
    private InputField inputDay;

    private Callback okButtonCallback;

    private Callback buttonCallback;

    public void Init(Callback okButton)
    {
         // Clearing buttonCallback means a Disappear reached without OKButton closes the panel
         // silently; only OKButton copies the stored callback into it.
         buttonCallback = null;

        okButtonCallback = okButton;

        Appear();
    }

    /// <summary>
    /// Ok
    /// </summary>
    public void OKButton()
    {
        buttonCallback = okButtonCallback;
        Disappear();
    }

    public void Appear()
    {
        transform.parent.gameObject.SetActive(true);

        gameObject.SetActive(true);

         // Placing the panel at the hidden x before tweening to x = 0 makes every appearance start
         // from the same side.
         transform.localPosition = new Vector2 (DisappearPosX, DisappearPosY);

        StartMove();
    }

    public void Disappear()
    {
        // iTween calls SetActiveGameObject by name on this object once the move ends, so that
        // method name and this string must stay in step.
        iTween.MoveTo(gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", popupSpeed, "oncomplete", "SetActiveGameObject"));
    }

    void SetActiveGameObject()
    {
        transform.parent.gameObject.SetActive(false);
        gameObject.SetActive(false);

        if (buttonCallback != null)
        {
            // A blank field yields 0, which the receiving callback has to treat as an invalid
            // part.
            int iy = string.IsNullOrEmpty(inputYear.text) ? 0 : int.Parse(inputYear.text);
            int im = string.IsNullOrEmpty(inputMonth.text) ? 0 : int.Parse(inputMonth.text);
            int id = string.IsNullOrEmpty(inputDay.text) ? 0 : int.Parse(inputDay.text);
            buttonCallback(iy, im, id);
        }


    }

    void StartMove()
    {
        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", popupSpeed));
    }
}
