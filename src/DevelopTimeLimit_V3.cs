/*
 * Shows a time string as pictures by mapping each character, by position, onto the child RawImage
 * with the same index. Colons get the colon texture and digits get the matching entry of the
 * number texture array. Writing to the text property does the same as calling Set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevelopTimeLimit_V3 : MonoBehaviour
{
    #region 数字イメージ変数
    /// <summary>
    /// 数字イメージ配列
    /// </summary>
    [SerializeField] private Texture[] numberTexs;
    /// <summary>
    /// コロンイメージ
    /// </summary>
    [SerializeField] private Texture colonTexs;
    /// <summary>
    /// タイムバナーのゲームオブジェクト
    /// </summary>
    [SerializeField] private GameObject timePanel;
    #endregion

    /// <summary>
    /// 時間文字列をセットするさいはこの変数を呼び出すこと
    /// </summary>
    public string text
    {
        set
        {
            this.Set(value);
        }
    }

    /// <summary>
    /// 時間文字列をイメージ変更する関数
    /// </summary>
    /// <param name="nowTime">現在の時刻</param>
    public void Set(string nowTime)
    {
        //子オブジェクトのRawImageを取得
        RawImage[] rawImg = this.GetComponentsInChildren<RawImage>();

        //引数の文字列に"-"が入っていると処理しない（マスターデータの受信前に走る処理）
        //timePanelが非アクティブの時は処理しない（無料ポイント画面では動作しない）
        if (nowTime.Contains("-") || !this.timePanel.activeInHierarchy)
        {
            return;
        }

        // Child images are matched to characters by the order GetComponentsInChildren returns
        // them, so there must be at least as many child RawImages as characters in the string.
        for (int i = 0; i < nowTime.Length; i++)
        {
            //受け取ったstringが":"の場合はcolonTexsに切り変える
            if (nowTime[i] == ':')
            {
                rawImg[i].texture = this.colonTexs;
            }
            //受け取ったstringが数字の場合は対応した数字イメージに切り変える
            else
            {
                // Subtracting '0' gives the digit's value, so "12:05" puts digits 1, 2, 0 and 5 on
                // children 0, 1, 3 and 4, and the colon on child 2.
                int number = nowTime[i] - '0';
                rawImg[i].texture = this.numberTexs[number];
            }
        }
    }

}
