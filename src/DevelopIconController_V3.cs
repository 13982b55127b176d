/*
 * Shows a countdown for one development job and switches the icon to its finished look when the
 * time runs out. A caller first stores an end point with SetEndTime or SetTimeSecond, then calls
 * SetInit to pick the starting look, and may call SetGrayPanel to dim the icon. Every frame,
 * Update subtracts LocalTimeManager_V3.localTime from that end point, writes the rest as HH:MM:SS
 * and, at zero or below, takes the state image and time text out of mutual and shows the
 * completion image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class DevelopIconController_V3 : MonoBehaviour
{
    [SerializeField] Text timeText;
    [SerializeField] Image stateImage;
    [SerializeField] GameObject completionImage;
    [SerializeField] GameObject grayImage;
    [SerializeField] MutualController_V3 mutual;
    [SerializeField] List<Sprite> imageSprite;

    TimeSpan timer;
    Int32 waitTime;

    /// <summary>
    /// Each value is used as an index into imageSprite, so that list needs at least six sprites in
    /// this order.
    /// </summary>
    enum DevelopState
    {
        MATERIAL,
        DEVELOPMENT,
        CONVENED,
        LEVEL,
        INCONVENED,
        INDEVELOPMENT
    }

    void Update()
    {
        if (waitTime > 0)
        {
            // waitTime is an end point on the localTime clock, so the difference is the time left;
            // e.g. 5405 - 5000 gives 405 seconds, shown as 00:06:45.
            timer = TimeSpan.FromSeconds((waitTime - LocalTimeManager_V3.localTime));

            if (timer.TotalSeconds <= 0)
                timeText.text = "00:00:00";
            else
                timeText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timer.Hours, timer.Minutes, timer.Seconds);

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
            timeText.text = "00:00:00";
        }
    }

    public void SetInit(byte type)
    {
        timeText.gameObject.SetActive(true);
        // This test runs before any branch on type, so a stored time of 0 always gives the
        // completed look. Negative values fall through to the running branches.
        if (waitTime == 0)
        {
            mutual.RemoveMutual(stateImage.gameObject);
            stateImage.gameObject.SetActive(false);
            timeText.gameObject.SetActive(false);
            completionImage.SetActive(true);
        }
        else if (type == 1)
        {
            mutual.AddMutual(timeText.gameObject);
            mutual.AddMutual(stateImage.gameObject);
            stateImage.sprite = imageSprite[(int)DevelopState.INCONVENED];
        }
        else
        {
            mutual.AddMutual(timeText.gameObject);
            mutual.AddMutual(stateImage.gameObject);
            stateImage.sprite = imageSprite[(int)DevelopState.INDEVELOPMENT]; //開発実行中
        }
    }

    public void SetGrayPanel(byte type, bool overlapFlg, bool shortageFlg)
    {
        bool combinationFlg = overlapFlg || shortageFlg;
        grayImage.SetActive(combinationFlg);

        if (overlapFlg)
        {
            stateImage.gameObject.SetActive(true);
            // Overlap wins over shortage when both are set. Type 0 picks the DEVELOPMENT sprite
            // and any other type picks CONVENED. With neither flag set, the state image is left as
            // it was.
            stateImage.sprite = (type == 0 ? imageSprite[(int)DevelopState.DEVELOPMENT] : imageSprite[(int)DevelopState.CONVENED]);
        }
        else if (shortageFlg)
        {
            stateImage.gameObject.SetActive(true);
            stateImage.sprite = imageSprite[(int)DevelopState.MATERIAL];
        }
    }

    /// <summary>
    /// APIより経過時間を取得して開発のアイコンを更新
    /// </summary>
    public void SetEndTime(string end_time)
    {
        double sec = 0;
        // Reads the string as six digits HHMMSS; e.g. "013005" gives 3600 + 1800 + 5 = 5405
        // seconds. A shorter or non-numeric string makes Substring or Parse throw.
        sec += TimeSpan.FromHours(Int32.Parse(end_time.Substring(0, 2))).TotalSeconds;
        sec += TimeSpan.FromMinutes(Int32.Parse(end_time.Substring(2, 2))).TotalSeconds;
        sec += TimeSpan.FromSeconds(Int32.Parse(end_time.Substring(4, 2))).TotalSeconds;

        waitTime = (Int32)sec;
    }
    /// <summary>
    /// 開発途中のアイコン描画時に残り時間の秒数を設定する
    /// </summary>
    public void SetTimeSecond(Int32 timeSeconds)
    {
        this.waitTime = timeSeconds;
    }

    /// <summary>
    /// 残り時間の秒数を返す
    /// </summary>
    public double GetTotalSecond()
    {
        // Returns the value from the last Update that had a positive waitTime. Until then it is
        // zero.
        return timer.TotalSeconds;
    }
}
