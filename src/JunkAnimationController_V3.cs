/*
 * Plays a fixed chain of sprite-animation layers: two backgrounds and an opening clip start
 * together, then an optional bonus clip, up to four reward loop clips and a closing background,
 * each starting once an earlier clip passes a set frame. PlayAnimation builds the chain as a queue
 * of waiting entries, and Update checks that queue every frame and starts each clip whose trigger
 * has passed. When the closing background finishes, its end callback runs EndAnimation, which
 * stops and hides everything, clears the queue and removes the touch-blocking panel. Callers
 * choose which reward loops play by setting flags before PlayAnimation, and can also swap textures
 * and show or hide material objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class JunkAnimationController_V3 : MonoBehaviour
{
    #region private variables
    private const int START_ANIM_FRAME = 72;

    /// <summary>
    /// 背景1回目
    /// </summary>
    [SerializeField]
    private Script_SpriteStudio_Root bg1_Animaton;

    /// <summary>
    /// [ 左のアニメーション ]
    /// </summary>
    [SerializeField]
    private Script_SpriteStudio_Root junkStart_Animation;

    /// <summary>
    /// 背景2回目
    /// </summary>
    [SerializeField]
    private Script_SpriteStudio_Root bg2_Animaton;

    /// <summary>
    /// 背景3回目
    /// </summary>
    [SerializeField]
    private Script_SpriteStudio_Root bg3_Animaton;

    /// <summary>
    /// BONUSアニメーション
    /// </summary>
    [SerializeField]
    private Script_SpriteStudio_Root bonus_Animaton;

    /// <summary>
    /// ( NORMALではreward_Loop_Animaton[ 0 ]から )
    /// 46枚獲得,46枚確定は
    /// reward_Loop_Animaton[ 0 ]⇒reward_Loop_Animaton[ 1 ]⇒reward_Loop_Animaton[ 2 ]⇒reward_Loop_Animaton[ 3 ]⇒終わり
    /// 36枚獲得,36枚確定は
    /// reward_Loop_Animaton[ 0 ]⇒reward_Loop_Animaton[ 1 ]⇒reward_Loop_Animaton[ 2 ]⇒終わり
    /// 31枚獲得,31枚確定は
    /// reward_Loop_Animaton[ 0 ]⇒reward_Loop_Animaton[ 1 ]⇒終わり
    /// 6枚確定は
    /// reward_Loop_Animaton[ 0 ]⇒終わり
    /// 獲得無しは
    /// reward_Loop_Animaton[ 0 ]⇒ Script_SpriteStudio_Root bg3_Animaton;　で表示されているのが 獲得無しの表記に変わっている
    /// ( BONUSではreward_Loop_Animaton[ 1 ]から なぜならBONUSという文字が下からスクロールで入ってくるときにすでにループが回りだすため )
    /// 46×2枚なら
    /// reward_Loop_Animaton[ 1 ]⇒reward_Loop_Animaton[ 2 ]⇒reward_Loop_Animaton[ 3 ]⇒終わり
    /// 46×3枚なら
    /// reward_Loop_Animaton[ 1 ]⇒reward_Loop_Animaton[ 2 ]⇒reward_Loop_Animaton[ 3 ]⇒↑⇒終わり(reward_Loop_Animaton[ 0 ] ⇒終了)
    /// </summary>
    [SerializeField]
    private RewardLoopAnimation[] reward_Loop_Animaton;

    /// <summary>
    /// [ 最終的に使わないかもしれない ] 使う場合は切り替えのMat操作
    /// </summary>
    [SerializeField]
    public int[] materialNum;

    /// <summary>
    /// アニメーション再生中にボタンを押せないようにする用の黒い半透明のパネル
    /// </summary>
    [SerializeField]
    private GameObject touchPanel;

    /// <summary>
    /// Overwritten by every PlayAnimation call, so the Inspector value only matters until the first
    /// play.
    /// </summary>
    [SerializeField]
    private AnimationType runType;

    #endregion

    #region public enum
    public enum AnimationType
    {
        NORMAL,
        BONUS
    }
    #endregion


    #region [ Private Class ]
    /// <summary>
    /// Emissionを再生するか切り替える
    /// Texture2Dを切り替える
    /// ［ 最終的に使わないかも ］
    /// </summary>
    [System.Serializable]
    private class AnimationTableMaterialNum
    {
        public GameObject[] materialObj;

        /// <summary>
        /// [ 使用しない ]
        /// true : materialObj Active false : materialObj Deactive
        /// </summary>
        [System.NonSerialized]
        public bool[] activeCheck;
    }

    /// <summary>
    /// リワードループアニメーションの管理クラス
    /// </summary>
    [System.Serializable]
    private class RewardLoopAnimation
    {
        /// <summary>
        /// Loopアニメーション
        /// </summary>
        public Script_SpriteStudio_Root reward_Animaton;
        /// <summary>
        /// [ 使わないかも ]
        /// </summary>
        public AnimationTableMaterialNum materialNum;

        /// <summary>
        /// Not serialized, so it starts false and only RewardLoopActiveChange sets it;
        /// PlayAnimation reads it for indices 1 and up, while index 0 is always queued.
        /// </summary>
        [System.NonSerialized]
        public bool activeCheck;
    }

    /// <summary>
    /// 実行開始待ちの管理クラス
    /// (元アニメーションのフレーム数が指定のフレーム数を越えていたら次のアニメーションを表示し始める)
    /// </summary>
    private class ExecutionStartWaiting
    {
        /// <summary>
        /// Source clip whose current frame is watched; wait_Animation starts only while this one is
        /// playing and at or past waitFrame.
        /// </summary>
        public Script_SpriteStudio_Root frameCheck_Animation;
        public int waitFrame;
        public Script_SpriteStudio_Root wait_Animation;
        public AnimationTableMaterialNum materialNum;
    }
    #endregion
    /// <summary>
    /// 実行開始待ちリスト
    /// </summary>
    private List<ExecutionStartWaiting> checkFrameList = new List<ExecutionStartWaiting>();

    /// <summary>
    /// Stopping is delayed by 0.1 s rather than done at once, so it runs shortly after all objects
    /// have started.
    /// </summary>
    void Start()
    {
        Invoke("StopAllAnimation", 0.1f);
    }

    void Update()
    {
        // Drives the whole chain, since clips after the first three are started only from this
        // per-frame check.
        StartFrameRunCheck();
    }

    /// <summary>
    /// Only stops playback; unlike EndAnimation it leaves visibility, the queue and the touch panel
    /// untouched.
    /// </summary>
    public void StopAllAnimation()
    {
        bg1_Animaton.AnimationStop();
        bg2_Animaton.AnimationStop();
        bg3_Animaton.AnimationStop();
        bonus_Animaton.AnimationStop();
        junkStart_Animation.AnimationStop();

        foreach (var checkRewardAnimation in reward_Loop_Animaton)
        {
            checkRewardAnimation.reward_Animaton.AnimationStop();
        }
    }

    private bool isAnimStop;
    /// <summary>
    /// Asked once per EndAnimation; when it is unset, the bg1 group is hidden.
    /// </summary>
    private System.Func<bool> m_isLoopCallback;
    /// <summary>
    /// Animation End
    /// なんとなくこっちから止めるので あまり触らない予定
    /// </summary>
    public void EndAnimation()
    {
        // The callback is read before anything is stopped, and its answer decides whether the bg1
        // group stays visible after the end.
        var isLoop = m_isLoopCallback != null ? m_isLoopCallback() : false;

        StopAllAnimation();
        isAnimStop = true;
        bg1_Animaton.transform.parent.gameObject.SetActive(isLoop);
        bg2_Animaton.transform.parent.gameObject.SetActive(false);
        bg3_Animaton.transform.parent.gameObject.SetActive(false);
        bonus_Animaton.transform.parent.gameObject.SetActive(false);
        // The opening clip's own object is hidden, while the other layers hide their parent
        // objects.
        junkStart_Animation.gameObject.SetActive(false);

        foreach (var checkRewardAnimation in reward_Loop_Animaton)
        {
            checkRewardAnimation.reward_Animaton.transform.parent.gameObject.SetActive(false);
        }

        //外部(Typecast_Junk.cs)からも停止できるようにもしておく
        checkFrameList.Clear();
        // Clearing the queue here stops any entries still waiting from starting clips after the
        // end, including when EndAnimation is called from outside.
        touchPanel.SetActive(false);
    }

    /// <summary>
    /// アニメーション開始 typeをしていしてあげるだけ
    /// bonus でならBONUSが下から来ているときにLoopが回りだすため
    /// Rewardを表示している座標が変更する必要がある = 終了状態が違う
    /// </summary>
    /// <param name="type">Type.</param>
    public void PlayAnimation(AnimationType type)
    {
        // Resets the stop flag so the DelaySE started below can still play its sound.
        runType = type;
        isAnimStop = false;
        //全て表示
        bg1_Animaton.transform.parent.gameObject.SetActive(true);
        bg2_Animaton.transform.parent.gameObject.SetActive(true);
        //最初のアニメーション再生
        bg1_Animaton.AnimationPlay();
        bg2_Animaton.AnimationPlay();
        junkStart_Animation.gameObject.SetActive(true);
        junkStart_Animation.AnimationPlay();
        //bg2_Animatonを使ってリワードループ１回目
        //BONUSの場合はbonus_Animatonを使う
        if (runType == AnimationType.BONUS)
        {
            // Both the bonus and reward[0] wait on bg2, so in BONUS mode the bonus starts at frame
            // 82 and reward[0] at frame 112 of the same clip.
            ExecutionStartFrame(bg2_Animaton, 82, bonus_Animaton);
        }
        else//BONUSでなければ非表示に
        {
            bonus_Animaton.transform.parent.gameObject.SetActive(false);
        }
        // Queued in both modes, so the queue always holds at least one entry when the closing step
        // below reads its last index.
        ExecutionStartFrame(bg2_Animaton, 112, reward_Loop_Animaton[0].reward_Animaton, reward_Loop_Animaton[0].materialNum);

        // The sound coroutine runs on its own timer and is not tied to any clip's frame.
        StartCoroutine(DelaySE());

        //リワードループの2回目以降
        for (int i = 1; i < reward_Loop_Animaton.Length; i++)
        {
            // Each enabled loop waits on the loop just before it, reaching frame 10. For example,
            // flags [-, true, true, false] queue bg2@112→r0, r0@10→r1 and r1@10→r2, and hide r3.
            if (reward_Loop_Animaton[i].activeCheck)//今回は再生するか？
            {
                //(合計 41p計算なら)
                //reward_Animaton[0]から順になる
                //0 : 下ストック2枚のときに表示 15枚・20枚のときも表示 全て最後に表示
                //1 : 合計40p以上の場合 さらに下も2枚になった場合に表示
                //2 : 合計40p以上の場合 さらに下も2枚になった場合に表示
                //3 : 合計40p以上の場合 reward_Loop_Animaton[2]が終わったら表示
                //41Pのときに何回ループするかと、ストック枚数を考慮した場合は41Pのは45枚確定になる時があるので
                //リワードループの再生回数は２回に限らない。
                ExecutionStartFrame(reward_Loop_Animaton[i - 1].reward_Animaton, 10, reward_Loop_Animaton[i].reward_Animaton, reward_Loop_Animaton[i].materialNum);
            }
            else
            {
                // Hidden only at its parent object; its flag is kept and reused by later
                // PlayAnimation calls.
                reward_Loop_Animaton[i].reward_Animaton.transform.parent.gameObject.SetActive(false);

            }
        }

        //最後のアニメーションが再生されるまで待つ
        int lastIndex = checkFrameList.Count - 1;
        // bg3 follows whichever clip was queued last. In the example above that is r2, so bg3
        // starts at r2 frame 20; with no loops enabled after index 0 it follows reward[0].
        ExecutionStartFrame(checkFrameList[lastIndex].wait_Animation, 20, bg3_Animaton);

        // Hooks the end of bg3 to CallBackPlayEnd, so EndAnimation runs when the chain finishes.
        bg3_Animaton.FunctionPlayEnd = CallBackPlayEnd;
        touchPanel.SetActive(true);
    }

    /// <summary>
    /// アニメーション開始実行関数
    /// FrameCheck_Animaton : 状態を確認したいアニメーション <p />
    /// waitFrame : 次のアニメーションを再生するフレーム数 <p />
    /// wait_Animation : 次に再生するアニメーション <p /> 
    /// materialNum : 使ったか忘れた <p />
    /// </summary>
    private void ExecutionStartFrame
    (
        Script_SpriteStudio_Root frameCheckAnime,
        int waitFrame,
        Script_SpriteStudio_Root waitAnimation,
        AnimationTableMaterialNum materialNum = null
    )
    {
        // Only records the trigger; nothing plays until StartFrameRunCheck finds the condition
        // met.
        ExecutionStartWaiting check = new ExecutionStartWaiting();
        check.frameCheck_Animation = frameCheckAnime;
        check.waitFrame = waitFrame;
        check.wait_Animation = waitAnimation;
        check.materialNum = materialNum;
        checkFrameList.Add(check);
    }

    /// <summary>
    /// 本当は音を数種類使いたい音が同時再生されると空気感が悪くなる
    /// </summary>
    /// <returns>The se.</returns>
    private IEnumerator DelaySE()
    {
        // Fixed delay of 3.5 s after PlayAnimation. If EndAnimation runs first, isAnimStop blocks
        // the sound.
        yield return new WaitForSeconds(3.5f);
        // Skips the sound quietly when no SoundManager_V3 instance exists.
        if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null && !isAnimStop)
        {
            SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Get_Item_SE);
        }
    }

    /// <summary>
    /// 各スタート待ちリストから状態を確認し、指定のフレームを過ぎていたら次のアニメーションを表示
    /// </summary>
    private void StartFrameRunCheck()
    {
        //実行したらremoveしたいから一応Listを作る
        List<ExecutionStartWaiting> removeList = new List<ExecutionStartWaiting>();
        // Matches go into removeList and are removed after the loop, because removing from
        // checkFrameList while iterating over it would throw.
        foreach (var checkFrame in checkFrameList)
        {
            //再生中で
            //指定にもフレーム数を過ぎていたら
            //未だ再生中でなかったら再生してリストから
            //ループでやっちゃうとListの変更になるからflagにして一時リストに格納して外でやる
            if (checkFrame.frameCheck_Animation.AnimationCheckPlay() &&
                checkFrame.frameCheck_Animation.FrameNoNow >= checkFrame.waitFrame &&
                !checkFrame.wait_Animation.AnimationCheckPlay())
            {
                //Active
                checkFrame.wait_Animation.transform.parent.gameObject.SetActive(true);
                //リワードループしているため実行順に注意
                checkFrame.wait_Animation.AnimationPlay();
                // Entries whose source never plays, or whose target is already playing, stay
                // queued until EndAnimation clears them.
                removeList.Add(checkFrame);
            }
        }

        //実際に除外する処理を実行
        foreach (var checkFrame in removeList)
        {
            // Removes one matching occurrence per collected entry.
            if (checkFrameList.Contains(checkFrame))
            {
                checkFrameList.Remove(checkFrame);
            }
        }
    }

    /// <summary>
    /// リワードループの再生有無切り替え用
    /// </summary>
    /// <param name="rewardLoopNumber"> 何回目のループか</param>
    /// <param name="setActive"> 再生するか</param>
    public void RewardLoopActiveChange(int rewardLoopNumber, bool setActive)
    {
        // No bounds check; an index outside the array throws. The flag takes effect at the next
        // PlayAnimation, not on a chain already running.
        reward_Loop_Animaton[rewardLoopNumber].activeCheck = setActive;
    }

    public void MaterialTextureChange(int rewardLoopNumber, int materialNumber, Texture changeTexture)
    {
        // Indices above 3 wrap by modulo 4, so 5 becomes 1. Negative values are not wrapped.
        if (rewardLoopNumber > 3)
        {
            rewardLoopNumber %= 4;
        }

        // Indices above 7 wrap by modulo 8, so 9 becomes 1.
        if (materialNumber > 7)
        {
            materialNumber %= 8;
        }

        // The texture swap is passed to the reward loop's sprite root using the wrapped indices.
        reward_Loop_Animaton[rewardLoopNumber].reward_Animaton.TextureChangeTableMaterial(
            materialNumber,
            changeTexture);
    }

    public void MaterialActiveChange(int rewardLoopNumber, int materialNumber, bool setActive)
    {
        if (rewardLoopNumber > 3)
        {
            rewardLoopNumber %= 4;
        }

        if (materialNumber > 7)
        {
            materialNumber %= 8;
        }

        // Shows or hides by setting the scale to one or zero, not by changing the active state.
        reward_Loop_Animaton[rewardLoopNumber].
        materialNum.materialObj[materialNumber].transform.localScale = setActive ? Vector3.one : Vector3.zero;
    }
    
    /// <summary>
    /// 終了時
    /// </summary>
    /// <returns><c>true</c>, if play end was called, <c>false</c> otherwise.</returns>
    /// <param name="ssRoot">Ss root.</param>
    /// <param name="obj">Object.</param>
    public bool CallBackPlayEnd(Script_SpriteStudio_Root ssRoot, GameObject obj)
    {
        // Every end of bg3 leads to a full EndAnimation.
        EndAnimation();
        return true;
    }
    
    public void CardTextureChange(Texture changeTexture)
    {
        // Changes the main texture of material slot 4 on the opening clip.
        junkStart_Animation.TableMaterial[4].mainTexture = changeTexture;
    }

    public void SetLoopCallback(System.Func<bool> isLoopCallback)
    {
        // Replaces any earlier callback; only the last one set is asked in EndAnimation.
        m_isLoopCallback = isLoopCallback;
    }
}
