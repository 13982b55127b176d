/*
 * Runs the quest select header. It shows EN and GP text and an optional title sprite, and returns
 * home through the scene manager. It also toggles between Normal and Hard modes, swapping the
 * button sprite and asking the scroll view to rebuild.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestSelectHeaderPanel_V3 : MonoBehaviour
{
	[SerializeField]
	private QuestSelectSceneManager_V3 questSelectManager;

	[SerializeField]
	private QuestSelectScrollView_V3 questSelectScrollView;

	[SerializeField]
	private Text EN;

	[SerializeField]
	private Text GP;

    [SerializeField]
    private Image Title;

	[SerializeField]
	private Image modeButtonImage;

	[SerializeField]
	private Sprite[] modeSp;

	public enum Mode
	{
		/// <summary>
		/// Explicit values 1 and 2 are used for the two modes.
		/// </summary>
		Normal = 1,
		Hard = 2,
	};


	// 現在のモード
	private Mode currentMode = Mode.Normal;

	public Mode getCurrentMode()
	{
		return currentMode;
	}

	/// <summary>
	/// ホーム画面に戻るボタンを押した時
	/// </summary>
	public void HomeButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		questSelectManager.MoveSceneTo("HomeScene_V3");
	}

    /// <summary>
    /// ヘッダ情報を初期化
    /// </summary>
    /// <param name="en"></param>
    /// <param name="gp"></param>
    /// <param name="title"></param>
    public void Init(string en, string gp, Sprite title)
    {
        EN.text = en;
        GP.text = gp;
		// A null title keeps the sprite already set.
		if (title != null) {
			Title.sprite = title;
		}
    }

	/// <summary>
	/// モード切替ボタンを切り替える
	/// </summary>
	public void ModeSelectButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);

		// modeSp[0] is the Normal sprite and modeSp[1] the Hard one, so the array needs both
		// entries.
		if (currentMode == Mode.Normal)
		{
			modeButtonImage.sprite = modeSp[1];
			currentMode = Mode.Hard;
		}
		else
		{
			modeButtonImage.sprite = modeSp[0];
			currentMode = Mode.Normal;
		}
		questSelectScrollView.UpdateScrollView();
	}
}
