/*
 * Drives two SpriteStudio animations on the development screen: a one-shot DEV sequence that hands
 * off to a LOOP sequence. PlayAnimation records the type in runType, shows the animation's parent
 * object, starts it and registers CallBackPlayEnd, which uses runType to decide what ended. Both
 * end paths hide the finished animation, refresh the scene manager's information and re-enable the
 * Android escape key that PlayAnimation disabled. CardTextureChange swaps the rough image shown in
 * either animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//開発アニメーションの制御
//アニメーションの再生・停止、終了後の処理等
public class DevelopAnimationController_V3 : MonoBehaviour
{
    public enum AnimationType
    {
        DEV,//開発アニメーション
        LOOP//ループアニメーション
    }

    [SerializeField] private Script_SpriteStudio_Root dev_Animaton;
    [SerializeField] private int cardNum;//開発アニメーションに表示されているラフのマテリアル番号
    [SerializeField] private Script_SpriteStudio_Root loop_Animaton;
    [SerializeField] private RawImage loop_Card;//ループアニメーションに表示されているラフのImage
    /// <summary>
    /// Shared by PlayAnimation and the end handlers; the callback never reads its ssRoot argument,
    /// so this field alone tells it which animation finished.
    /// </summary>
    [SerializeField] private AnimationType runType;//現在再生しているアニメーションの種類
    [SerializeField] private DevelopmentSceneManager_V3 sceneManager;

    /// <summary>
    /// Invoke finds the method by its string name, so renaming StopAllAnimation breaks this call
    /// without a compile error.
    /// </summary>
    private void Start()
    {
        //遅らせて
        Invoke("StopAllAnimation", 0.1f);
    }

    //全アニメーションを停止
    public void StopAllAnimation()
    {
        this.dev_Animaton.AnimationStop();
        this.loop_Animaton.AnimationStop();
    }

    //アニメーションの終了処理
    public void EndAnimation()
    {
        // Same steps as CallBackPlayEnd except the tutorial progress update; it ends whichever
        // animation runType currently names.
        switch (runType)
        {
            case AnimationType.DEV://開発アニメの終了時
                dev_Animaton.transform.parent.gameObject.SetActive(false);
                dev_Animaton.AnimationStop();
                PlayAnimation(AnimationType.LOOP);//ループを再生
                break;
            case AnimationType.LOOP://ループアニメの終了時
                loop_Animaton.transform.parent.gameObject.SetActive(false);
                loop_Animaton.AnimationStop();
                break;
        }

        //必要な情報(ゲージ等)を更新
        sceneManager.UpdateInformation(3);

        //エスケープキー有効
        //接続DevelopmentSceneManager_V3
        sceneManager.GetComponent<AndroidEscapeKey_V3>().enabled = true;
    }

    //アニメーション開始処理
    //引数：アニメーションの種類
    public void PlayAnimation(AnimationType type)
    {
        //エスケープキー無効
        //接続DevelopmentSceneManager_V3
        sceneManager.GetComponent<AndroidEscapeKey_V3>().enabled = false;

        // Set before playing so the end handlers know which animation finished; chaining DEV into
        // LOOP overwrites it with LOOP.
        runType = type;

        switch (runType)
        {
            case AnimationType.DEV://開発アニメ再生
                dev_Animaton.transform.parent.gameObject.SetActive(true);
                dev_Animaton.AnimationPlay();
                //終了コールバック登録
                dev_Animaton.FunctionPlayEnd = CallBackPlayEnd;
                break;
            case AnimationType.LOOP://ループアニメ再生
                loop_Animaton.transform.parent.gameObject.SetActive(true);
                loop_Animaton.AnimationPlay();
                //終了コールバック登録
                loop_Animaton.FunctionPlayEnd = CallBackPlayEnd;
                break;
        }
    }

    //表示ラフの変更
    //引数：変更するアニメーションの種類,ラフ画像
    public void CardTextureChange(AnimationType type, Texture changeTexture)
    {
        switch (type)
        {
            case AnimationType.DEV://開発アニメ
                // cardNum must be a valid index into the DEV animation's TableMaterial; the
                // texture goes onto that material rather than onto a UI image.
                dev_Animaton.TableMaterial[cardNum].mainTexture = changeTexture;
                break;
            case AnimationType.LOOP://ループアニメ
                loop_Card.texture = changeTexture;
                break;
        }
    }

    //アニメーションの終了コールバック
    public bool CallBackPlayEnd(Script_SpriteStudio_Root ssRoot, GameObject obj)
    {
        switch (runType)
        {
            case AnimationType.DEV://開発アニメ終了時
                dev_Animaton.transform.parent.gameObject.SetActive(false);
                dev_Animaton.AnimationStop();
                // PlayAnimation disables the escape key here, but the lines after this switch
                // re-enable it, so it is enabled while the chained loop plays.
                PlayAnimation(AnimationType.LOOP);//ループを再生
                break;
            case AnimationType.LOOP://ループアニメ終了時
                loop_Animaton.transform.parent.gameObject.SetActive(false);
                // Tutorial progress moves only from the two animation steps, to the next step; any
                // other progress value is left unchanged.
                loop_Animaton.AnimationStop();
                //チュートリアル中に終了したときの処理
                if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_MS_ANIME) {
                    TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_TAB;
                }
                if (TutorialProcessController_V3.INSTANCE != null && TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_CR_ANIME) {
                    TutorialProcessController_V3.INSTANCE.progress = TutorialProcessController_V3.TutorialProgress.DEVELOPMENT_BACK;
                }
                break;
        }

        //必要な情報(ゲージ等)を更新
        sceneManager.UpdateInformation(3);

        //エスケープキー有効
        //接続DevelopmentSceneManager_V3
        sceneManager.GetComponent<AndroidEscapeKey_V3>().enabled = true;

        return true;
    }
}
