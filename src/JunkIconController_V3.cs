/*
 * Drives one countdown icon. SetEndTime or SetTimeSecond stores a total second count. SetInit then
 * chooses between the running display and the completed image: the running display registers the
 * time text and state sprite with the mutual controller. Update redraws the remaining time every
 * frame; when it reaches zero, Update unregisters both objects, hides them and shows the
 * completion image. SetGrayPanel separately toggles the gray overlay and an overlay sprite.
 * SetInit reads waitTime, so the time has to be set before it is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JunkIconController_V3 : MonoBehaviour
{
    private enum DevelopState
    {
        USE // 使用
        , TRADE // 取引
        , EXHIBIT // 出品
        , DISSOLUTION // 分解
        , DISMANTLING // 解体
    }

    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Image stateImage;
    [SerializeField]
    private GameObject completionImage;
    [SerializeField]
    private GameObject grayImage;
    [SerializeField]
    private MutualController_V3 mutual;//コマンドセンター画面相互表示処理
    /// <summary>
    /// Sprites are used by position: 0 to 2 for the SetGrayPanel overlays and 3 and 4 for SetInit,
    /// so the list needs at least five entries.
    /// </summary>
    [SerializeField]
    private List<Sprite> imageSprite;
    /// <summary>
    /// Remaining time, recomputed each frame from waitTime; only Update reads it.
    /// </summary>
    TimeSpan timer;

    int waitTime;//残り秒数

    void Update()
    {
        if (waitTime > 0)
        {
            // Remaining time is waitTime minus LocalTimeManager_V3.localTime; e.g. waitTime 5405
            // and localTime 5000 leave 405 seconds, shown as 00:06:45. Hours excludes whole days,
            // so 90000 seconds left displays 01:00:00.
            timer = TimeSpan.FromSeconds(waitTime - LocalTimeManager_V3.localTime);
            if (timer.TotalSeconds <= 0)
            {
                timeText.text = "00:00:00";
            }
            else
            {
                timeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timer.Hours, timer.Minutes, timer.Seconds);
            }
            // This runs on every frame after expiry while waitTime stays positive, so these calls
            // repeat until waitTime is changed.
            if (timer.TotalSeconds <= 0)
            {
                mutual.RemoveMutual(stateImage.gameObject);
                mutual.RemoveMutual(timeText.gameObject);
                stateImage.gameObject.SetActive(false);
                timeText.gameObject.SetActive(false);
                completionImage.SetActive(true);
            }
        }
        else
        {
            // A waitTime of zero or below never counts down and always shows zero.
            timeText.text = "00:00:00";
        }
    }

    /// <summary>
    /// Stateによって画像を差し変える
    /// </summary>
    public void SetInit(Byte type)
    {
        timeText.gameObject.SetActive(true);
        // Zero means no time has been set (or 0 was set), so the icon goes straight to the
        // completed look without registering anything with the mutual controller; a negative
        // waitTime takes the else branch.
        if (waitTime == 0)
        {
            mutual.RemoveMutual(stateImage.gameObject);
            stateImage.gameObject.SetActive(false);
            timeText.gameObject.SetActive(false);
            completionImage.SetActive(true);
        }
        else
        {
            // Any type other than 1 uses sprite 4; both branches register the time text and state
            // image with the mutual controller.
            if (type == 1)
            {
                mutual.AddMutual(timeText.gameObject);
                mutual.AddMutual(stateImage.gameObject);
                stateImage.sprite = imageSprite[3];
            }
            else
            {
                mutual.AddMutual(timeText.gameObject);
                mutual.AddMutual(stateImage.gameObject);
                stateImage.sprite = imageSprite[4];
            }
        }
    }

    /// <summary>
    /// グレーアウト用の画像を表示する
    /// </summary>
    public void SetGrayPanel(Byte type, Byte state, bool useFlg)
    {
        bool GrayActiveFlg = false;
        // useFlg takes priority over state; when none of the three cases match, the gray overlay
        // is hidden and stateImage keeps its current sprite and active state.
        if (useFlg)
        {
            GrayActiveFlg = true;
            stateImage.gameObject.SetActive(true);
            stateImage.sprite = imageSprite[0];
        }
        else if (state == 4)
        {
            GrayActiveFlg = true;
            stateImage.gameObject.SetActive(true);
            stateImage.sprite = imageSprite[1];
        }
        else if (state == 31)
        {
            GrayActiveFlg = true;
            stateImage.gameObject.SetActive(true);
            stateImage.sprite = imageSprite[2];
        }
        grayImage.SetActive(GrayActiveFlg);
    }

    /// <summary>
    /// 終了時刻を秒数に変更しセットする
    /// </summary>
    public void SetEndTime(string end_time)
    {
        double second = 0;
        // end_time is read as six digits HHMMSS: "013005" gives 3600 + 1800 + 5 = 5405 seconds. A
        // shorter string throws in Substring, and non-digits throw in int.Parse.
        second += TimeSpan.FromHours(int.Parse(end_time.Substring(0, 2))).TotalSeconds;
        second += TimeSpan.FromMinutes(int.Parse(end_time.Substring(2, 2))).TotalSeconds;
        second += TimeSpan.FromSeconds(int.Parse(end_time.Substring(4, 2))).TotalSeconds;
        waitTime = (int)(second);
    }

    /// <summary>
    /// 秒数をセット
    /// </summary>
    public void SetTimeSecond(int timeSeconds)
    {
        waitTime = timeSeconds;
    }
}
