/*
 * Shows a countdown as sprite digits hh:mm:ss from quest3.bytes, under a label whose sequence
 * depends on the count type. The constructor picks the label and the per-tick update delegate,
 * then parents the colons and digits to the label so one position moves them all. Main takes the
 * time elapsed since construction and subtracts it from the fixed starting time. It then splits
 * the rest into clamped hours, minutes and seconds, lets the delegate set the digit sequences and
 * ticks every sprite; Draw draws them in array order.
 */
using System;
using System.Linq;

/// <summary>
/// クエストの一定期間の制限を設定し残り時間表示する
/// </summary>
public class QuestOneTimer{
    /// <summary>
    /// カウントの種類。
    /// </summary>
    public enum CountType {
        /// <summary>
        /// 制限なし
        /// </summary>
        NON,
        /// <summary>
        /// イベントクエストの残り時間
        /// </summary>
        EVENT,
        /// <summary>
        /// レイドボスの残り時間
        /// </summary>
        RAID_BOSS,
        /// <summary>
        /// 自動出撃の残り時間
        /// </summary>
        AUTO_SORTIE
    }
    /// <summary>
    /// カウント更新用デリゲート。
    /// </summary>
    /// <param name="time"></param>
    private delegate void UpdateTime(int[] time);

    private const string DATA_FILE_NAME = "menu/data/anim/quest3.bytes";
    private const int INDEX_HOUR = 0;
    private const int INDEX_MINUTES = 1;
    private const int INDEX_SECONDS = 2;

    /// <summary>
    /// Order matters: the label sits at 0 and the colons at 1 and 2. Digit sprites fill 3 to 8,
    /// from seconds ones up to hours tens, matching the order SetTime builds its digit array in.
    /// </summary>
    private IRes_AnimeObject[] m_animeObjects;
    
    private IRes_AnimeObject m_label;
    /// <summary>
    /// Positions are relative to the label once the constructor makes it their root: the left colon
    /// at 148 sits between the seconds and minutes digits, and the right colon at 115 between the
    /// minutes and hours digits.
    /// </summary>
    private IRes_AnimeObject m_colonLeft = new IRes_AnimeObject(new IRes.Math.Vector3(148, 4, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 54, 1, true);
    private IRes_AnimeObject m_colonRight = new IRes_AnimeObject(new IRes.Math.Vector3(115, 4, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 54, 1, true);
    private IRes_AnimeObject m_time_00_00_01 = new IRes_AnimeObject(new IRes.Math.Vector3(168, 5, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 44, 1, true);
    private IRes_AnimeObject m_time_00_00_10 = new IRes_AnimeObject(new IRes.Math.Vector3(155, 5, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 44, 1, true);
    private IRes_AnimeObject m_time_00_01_00 = new IRes_AnimeObject(new IRes.Math.Vector3(136, 5, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 44, 1, true);
    private IRes_AnimeObject m_time_00_10_00 = new IRes_AnimeObject(new IRes.Math.Vector3(123, 5, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 44, 1, true);
    private IRes_AnimeObject m_time_01_00_00 = new IRes_AnimeObject(new IRes.Math.Vector3(103, 5, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 44, 1, true);
    private IRes_AnimeObject m_time_10_00_00 = new IRes_AnimeObject(new IRes.Math.Vector3(91, 5, 0), new IRes.Math.Vector3(1, 1, 1), 0, DATA_FILE_NAME, new UnityEngine.Color(1, 1, 1, 1), 44, 1, true);
    private System.TimeSpan m_remainingTime;
    private float m_positionX;
    private float m_positionY;
    private UpdateTime m_update;
    private CountType m_type;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="remainingTime">残り時間</param>
    /// <param name="x">座標ｘ</param>
    /// <param name="y">座標ｙ</param>
    public QuestOneTimer(System.TimeSpan remainingTime, float x, float y, CountType type) {
        // NON keeps label sequence 0 and assigns no update delegate.
        var animNo = 0;
        switch (type) {
            case CountType.EVENT:
                animNo = 11;
                this.m_update = this.SetTimerToRemaining;
                break;
            case CountType.RAID_BOSS:
                animNo = 77;
                this.m_update = this.SetTimerToDisableAfterFleeing;
                break;
            case CountType.AUTO_SORTIE:
                animNo = 92;
                this.m_update = this.SetTimerToRemaining;
                break;
            default:
                break;
        }
        this.m_label = new IRes_AnimeObject(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3 (1,1,1), 0, DATA_FILE_NAME, new UnityEngine.Color(1,1,1,1), animNo, 1, true);
        this.m_remainingTime = remainingTime;
        this.m_type = type;
        this.SetPosition(x, y);

        this.m_animeObjects = new IRes_AnimeObject[] {
            m_label,
            m_colonLeft,
            m_colonRight,
            m_time_00_00_01,
            m_time_00_00_10,
            m_time_00_01_00,
            m_time_00_10_00,
            m_time_01_00_00,
            m_time_10_00_00,
        };
        // Starts at 1 so the label is not made its own parent; moving the label then moves every
        // colon and digit with it.
        for (int i = 1; i < this.m_animeObjects.Length; ++i) {
            this.m_animeObjects[i].root = m_label;
        }
    }
    /// <summary>
    /// 親座標の設定
    /// </summary>
    /// <param name="parent"></param>
    public void SetRoot(IRes_Object parent) {
        // Hangs the label, and with it the whole group, under another object's position.
        m_label.root = parent;
    }

    /// <summary>
    /// 座標設定
    /// </summary>
    /// <param name="x">x座標</param>
    /// <param name="y">y座標</param>
	public void SetPosition(float x, float y) {
        this.m_positionX = x;
        this.m_positionY = y;
        this.m_label.pos.x = x;
        this.m_label.pos.y = y;
	}

    /// <summary>
    /// 更新処理。
    /// </summary>
    /// <param name="elapsedTime">経過時間。</param>
    public void Main(System.TimeSpan elapsedTime) {
        // m_remainingTime never changes, so elapsedTime must be the total since construction
        // rather than a per-frame step for the display to count down.
        var remainingTime = this.m_remainingTime - elapsedTime;

        this.m_label.pos.x = this.m_positionX;
        this.m_label.pos.y = this.m_positionY;

        var time = this.ApplyEnableTime(remainingTime);
        this.m_update(time);

        Array.ForEach(this.m_animeObjects, _sprite => {_sprite.main(null);});
    }

    /// <summary>
    /// 経過時間を整える。
    /// </summary>
    /// <param name="remainingTime"></param>
    private int[] ApplyEnableTime(TimeSpan remainingTime) {
        int[] time = new int[3];
        // TotalHours is truncated and can pass 99, while Minutes and Seconds are the 0-59
        // components. Example: 1 day 2:03:04 gives [26, 3, 4]. A negative span gives negative
        // components, which are clamped to 0, so an expired timer reads [0, 0, 0].
        time[INDEX_HOUR] = Math.Max(0, (int)remainingTime.TotalHours);
        time[INDEX_MINUTES] = Math.Max(0, remainingTime.Minutes);
        time[INDEX_SECONDS] = Math.Max(0, remainingTime.Seconds);
        return time;
    }

    /// <summary>
    /// カウントダウンする。
    /// </summary>
    /// <param name="time">残り時間。</param>
    private void SetTimerToRemaining(int[] time) {
        this.SetTime(time);
    }

    /// <summary>
    /// カウントダウンし止まったら撃破済みか逃走済みにする。
    /// </summary>
    /// <param name="time">残り時間。</param>
    private void SetTimerToDisableAfterFleeing(int[] time) {
        // At zero, all six digit sprites switch to sequence 78 and SetTime is skipped, so the
        // digits are not redrawn over it; the label and colons keep their sequences.
        if(time.All(_time => _time == 0)){
            for (int i = 3; i < this.m_animeObjects.Length; ++i) {
                this.m_animeObjects[i].anim.ChangeSeq(78);
            }
            return;
        }
        this.SetTime(time);
    }

    private void SetTime(int[] time) {
        // Digits are listed from seconds ones up to hours tens, and % 100 keeps only two digits
        // per field. Example: 26:03:04 gives [4, 0, 3, 0, 6, 2], so the sprites take sequences 48,
        // 44, 47, 44, 50 and 46.
        int[] number = new int[] {
			Math.Max(0, time[INDEX_SECONDS] % 10),
			Math.Max(0, (time[INDEX_SECONDS] % 100) / 10),
			Math.Max(0, time[INDEX_MINUTES] % 10),
			Math.Max(0, (time[INDEX_MINUTES] % 100) / 10),
			Math.Max(0, time[INDEX_HOUR] % 10),
			Math.Max(0, (time[INDEX_HOUR] % 100) / 10),
		};
        for (int i = 3; i < this.m_animeObjects.Length; ++i){
            this.m_animeObjects[i].anim.ChangeSeq((short)(44 + number[i - 3]));
        }
    }

    /// <summary>
    /// 描画
    /// </summary>
	public void Draw() {
        Array.ForEach(this.m_animeObjects, _sprite => {_sprite.draw();});
	}
}
