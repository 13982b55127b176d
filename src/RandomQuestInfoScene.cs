/*
 * Shows one random quest's details. Create instantiates the prefab and fills in the title, the en
 * count, the grade icon and the new badge at once. Unity's Start runs later: it resets the panel's
 * transform, parses the time limit and shows the message. Reset refills an existing panel and does
 * the Start work immediately. The caller drives the countdown by calling TimeLimitUpdate each
 * frame.
 */
using static PrilaLio.GameConnectProt;
using System;
using UnityEngine;
using UnityEngine.UI;

public class RandomQuestInfoScene : MonoBehaviour
{
    public delegate void QuestStart();

    [SerializeField]
    private GameObject m_new = default;
    [SerializeField]
    private Text m_title = default;
    [SerializeField]
    private Text m_detialText = default;
    [SerializeField]
    private TimeNumbers m_timeLimitText = default;
    [SerializeField]
    private EnCountNumbers m_enText = default;
    [SerializeField]
    private Image m_gradeImage = default;

    [SerializeField]
    private RandomQuestInfoTextureManager m_textureManager = default;

    private string m_info;
    private int m_rank;
    private bool m_isNew;
    private string m_message;
    private string m_time;
    /// <summary>
    /// Remaining seconds of the time limit, set from m_time and reduced by TimeLimitUpdate.
    /// </summary>
    private float m_endTime;
    private QuestStart m_questStart;
    private stage_info_base_param m_stageInfo;

    /// <summary>
    /// Returns the remaining seconds, not the original limit.
    /// </summary>
    public float getTimeLimit()
    {
        return m_endTime;
    }

    public void ButtonEnabled(bool isEnable)
    {
    }

    public static GameObject Create(string info, string time, int rank, bool isNew, string message, stage_info_base_param stageInfo, QuestStart questStart)
    {
        var asset = Resources.Load("Prefabs/Random/RandomQuestInfoScene") as GameObject;
        GameObject gameObject = Instantiate(asset);

        var script = gameObject.transform.GetComponent<RandomQuestInfoScene>();
        script.m_info = info;
        script.m_time = time;
        script.m_stageInfo = stageInfo;
        script.m_rank = rank;
        script.m_isNew = isNew;
        script.m_message = message;
        script.m_questStart = questStart;
        // stageInfo is dereferenced here and in Reset, so it must not be null.
        script.m_title.text = stageInfo.name.ToString();
        script.m_enText.Make(stageInfo.en);
        script.GradeSet(rank);
        script.m_new.SetActive(isNew);

        return gameObject;
    }

    public void Reset(string info, string time, int rank, bool isNew, string message, stage_info_base_param stageInfo, QuestStart questStart)
    {
        m_info = info;
        m_time = time;
        m_stageInfo = stageInfo;
        m_rank = rank;
        m_isNew = isNew;
        m_message = message;
        m_questStart = questStart;
        m_title.text = stageInfo.name.ToString();
        m_enText.Make(stageInfo.en);
        GradeSet(rank);
        m_new.SetActive(isNew);

        TimeLimitSet();
        m_detialText.text = m_message;
    }

    /// <summary>
    /// Unity calls Start after Create has returned, so m_time and m_message are set by then. The
    /// panel gets unit scale, zero position and zero size delta.
    /// </summary>
    private void Start()
    {
        RectTransform rectTransform = base.gameObject.GetComponent<RectTransform>();
        rectTransform.localScale = Vector3.one;
        rectTransform.anchoredPosition3D = Vector3.zero;
        rectTransform.sizeDelta = Vector2.zero;

        TimeLimitSet();
        m_detialText.text = m_message;
    }

    /// <summary>
    /// m_time must be six digits in hhmmss form: "013005" gives 1 h 30 min 5 s, so m_endTime is
    /// 5405. Strings shorter than six characters make Substring throw, and non-digits make
    /// int.Parse throw.
    /// </summary>
    private void TimeLimitSet()
    {
        System.Func<string, TimeSpan> TransformTimeSpan = (_time) =>
        {
            int h = int.Parse(_time.Substring(0, 2));
            int m = int.Parse(_time.Substring(2, 2));
            int s = int.Parse(_time.Substring(4, 2));
            return new TimeSpan(h, m, s);
        };

        var time = TransformTimeSpan(m_time);
        m_endTime = (float)time.TotalSeconds;

        m_timeLimitText.ResetSprite();
    }

    public void TimeLimitUpdate()
    {
        // Once the limit reaches zero, the display is no longer updated.
        if(m_endTime <= 0)
        {
            return;
        }
        // The countdown uses the frame time, so it advances only on frames that call this method.
        m_endTime -= Time.deltaTime;
        var span = TimeSpan.FromSeconds(m_endTime);
        m_timeLimitText.MakeTime(span);


    }

    /// <summary>
    /// Grades 10, 20, 30 and 40 pick sprite indices 0 to 3; any other grade falls back to index 0,
    /// the same as grade 10.
    /// </summary>
    public void GradeSet(int rank)
    {
        switch(rank)
        {
            case 10:
                m_textureManager.SetSprite(RandomQuestInfoTextureManager.TextureKind.Grade, m_gradeImage, 0);
                break;
            case 20:
                m_textureManager.SetSprite(RandomQuestInfoTextureManager.TextureKind.Grade, m_gradeImage, 1);
                break;
            case 30:
                m_textureManager.SetSprite(RandomQuestInfoTextureManager.TextureKind.Grade, m_gradeImage, 2);
                break;
            case 40:
                m_textureManager.SetSprite(RandomQuestInfoTextureManager.TextureKind.Grade, m_gradeImage, 3);
                break;
            default:
                m_textureManager.SetSprite(RandomQuestInfoTextureManager.TextureKind.Grade, m_gradeImage, 0);
                break;
        }
    }
}
