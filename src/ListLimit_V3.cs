/*
 * Draws numbers given as digit strings as rows of RawImage digits, with one row for the left
 * value, one for the right value and a separate row for the selected value. Each digit's texture
 * is picked from numberTexs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListLimit_V3 : MonoBehaviour
{
    [SerializeField]
    private RawImage[] L_Number;
    [SerializeField]
    private RawImage[] R_Number;
    [SerializeField]
    private RawImage[] L_SelectedNumber;
    [SerializeField]
    private Texture[] numberTexs;

    /// <summary>
    /// Hides only the L and R rows; the selected row is reset only by SetSelected.
    /// </summary>
    private void init()
    {
        RawImage[] imageArray = this.L_Number;
        for (int i = 0; i < imageArray.Length; i++)
        {
            imageArray[i].gameObject.SetActive(false);
        }
        imageArray = this.R_Number;
        for (int j = 0; j < imageArray.Length; j++)
        {
            imageArray[j].gameObject.SetActive(false);
        }
    }

    public void Set(string current, string limit)
    {
        this.init();
        // Digits are written from the right. For "25", '5' goes to slot 0 and '2' to slot 1, so
        // slot 0 holds the ones digit, and unused higher slots stay hidden.
        for (int i = 0; i < limit.Length; i++)
        {
            // Each character must be '0' to '9' so that its offset indexes numberTexs, and the
            // string may be no longer than the row array.
            int index = limit[i] - '0';
            this.R_Number[(limit.Length - i) - 1].texture = this.numberTexs[index];
            this.R_Number[(limit.Length - i) - 1].gameObject.SetActive(true);
        }
        for (int j = 0; j < current.Length; j++)
        {
            int num4 = current[j] - '0';
            this.L_Number[(current.Length - j) - 1].texture = this.numberTexs[num4];
            this.L_Number[(current.Length - j) - 1].gameObject.SetActive(true);
        }
    }

    public void SetSelected(string current)
    {
        RawImage[] imageArray = this.L_SelectedNumber;
        for (int i = 0; i < imageArray.Length; i++)
        {
            imageArray[i].gameObject.SetActive(false);
        }
        for (int j = 0; j < current.Length; j++)
        {
            int index = current[j] - '0';
            this.L_SelectedNumber[(current.Length - j) - 1].texture = this.numberTexs[index];
            this.L_SelectedNumber[(current.Length - j) - 1].gameObject.SetActive(true);
        }
    }
}
