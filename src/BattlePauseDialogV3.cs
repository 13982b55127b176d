/*
 * Runs the battle pause window by drawing its UI Images by hand through IRes2DManager and
 * reporting the player's choice. Initialize turns each UI Image that has a sprite into a
 * BattleUI.Design. The Unity UI button handlers set the battle operation mode and a Result, which
 * the caller polls through CheckButton. After quit is pressed, a BattleContinueV3 confirmation
 * takes over input and drawing until it sets Result.Quit or clears itself. Clear resets the result
 * to None, and the button handlers ignore presses until it does.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using IRes;
using System;

public class BattlePauseDialogV3 : MonoBehaviour
{
	const float ButtonWidth = 224f;
	const float ButtonHeight = 56f;
	const float ButtonPosY = 400f;

    /// <summary>
    /// Cancel is set by the auto, manual, skill list and outside-click handlers, and Quit only by
    /// the quit confirmation's accept callback.
    /// </summary>
    public enum Result
    {
        None,
        Quit,
        Cancel,
    }
	
	[SerializeField]
	GameObject parentObjectSkillList;
	[SerializeField]
	UnityEngine.Object commonPopupPrefab;
	
	[SerializeField]
	Sprite skillListTitleSprite;
	
    Result result;
    BattleUIV3 manager;
    [SerializeField]
    BattleUI.Design[] designs;

    Transform autoButton;
    Transform manualButton;
	Transform quitButton;
    BattleUI.Design autoButtonDesign;
    BattleUI.Design manualButtonDesign;
	BattleUI.Design quitButtonDesign;
    UnityEngine.UI.Image autoButtonImage;
    UnityEngine.UI.Image manualButtonImage;
	UnityEngine.UI.Image quitButtonImage;

    BattleContinueV3 continueDialog = null;

    /// <summary>
    /// Any nonzero m_battle_operation counts as manual, though the handlers here only ever write 0
    /// for auto or 1 for manual.
    /// </summary>
    public bool IsManual
    {
        get { return GlobalDatas_V3.m_userdata.m_battle_operation != 0;}
    }

    public void Initialize(BattleUIV3 manager, Material material)
    {
        this.manager = manager;

        Rect r = new Rect(BattleSceneV3.v3_width / 2 - 112, ButtonPosY, ButtonWidth, ButtonHeight);
        autoButton = transform.FindChild("Window2/AutoButton");
        manualButton = transform.FindChild("Window2/ManualButton");
		quitButton = transform.FindChild("QuitButton");
        // The first child of each button is its highlight image, and its Transform is matched
        // below against each Design's Rect to find that button's Design.
        Transform at = autoButton.GetChild(0);
        Transform mt = manualButton.GetChild(0);
		Transform qt = quitButton.GetChild(0);
        var images = GetComponentsInChildren<UnityEngine.UI.Image>(true);

        var des = new List<BattleUI.Design>();
		
        foreach (var image in images)
        {
            // Images without a sprite are skipped because the texture coordinates below come from
            // the sprite's textureRect.
            if (!image.sprite) continue;
				// During the BATTLE_START tutorial step the quit button and its label get no
				// Design, so they are never drawn, and the hover image is hidden as well.
				if (TutorialProcessController_V3.INSTANCE != null &&
					TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.BATTLE_START) {
						if (image.gameObject.name == "QuitButton" || image.gameObject.name == "QuitLabel") continue;//戦闘接続チュートリアル消し
						else if (image.gameObject.name == "quit_all_btn_r_over") {
							image.enabled = false;
							continue;
						}
					}
			
            var d = new BattleUI.Design();
            des.Add(d);

            d.Rect = image.transform as RectTransform;
            d.Image = image.mainTexture;

            r = image.sprite.textureRect;
            float tw = d.Image.width;
            float th = d.Image.height;
            // Converts the sprite's pixel rectangle in its atlas to 0-1 UV coordinates; for
            // example, a 112x56 sprite at (224, 0) in a 448x256 texture gives (0.5, 0, 0.25,
            // 0.21875).
            d.TextureCord = new Rect(r.x / tw, r.y/th, r.width/tw, r.height/th);
            d.Initialize(material);

            if (at == d.Rect)
            {
                autoButtonDesign = d;
                autoButtonImage = image;
            }
            if (mt == d.Rect)
            {
                manualButtonDesign = d;
                manualButtonImage = image;
            }
			if (qt == d.Rect) {
				quitButtonDesign = d;
				quitButtonImage = image;
			}
        }
		
        designs = des.ToArray();

        // Highlight designs start fully transparent; the auto and manual ones must have been found
        // above, while the quit one may be null if its image was skipped.
        manualButtonDesign.Color.a = 0;
        autoButtonDesign.Color.a = 0;
		if (quitButtonDesign != null)
		quitButtonDesign.Color.a = 0;
		
		// Turning off the quit Button component during this tutorial step keeps OnQuitButton from
		// being reached through it.
		if (TutorialProcessController_V3.INSTANCE != null &&
			TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.BATTLE_START) {
			UnityEngine.UI.Button btn = quitButton.GetComponent<UnityEngine.UI.Button>();
			btn.enabled = false;
		}
		
		
		// The fifth child serves as the skill list button and is reset to its idle sprite;
		// ShowActiveSkillList and OnClickOutsideWindow swap between the same two sprites.
		UnityEngine.UI.Image skillListBtn = transform.GetChild(4).gameObject.GetComponent<UnityEngine.UI.Image>();
		skillListBtn.sprite = Resources.Load<Sprite>("Image/battleV3UI/skill_button_2");
    }

    public void Clear()
    {
        result = Result.None;
    }

    /// <summary>
    /// While the quit confirmation is open it receives the input, and otherwise the result changes
    /// only through the Unity button callbacks.
    /// </summary>
    public Result CheckButton(IResInput input)
    {
        if (continueDialog == null) {} else {
            continueDialog.main(input);
        }

        return result;
    }

    /// <summary>
    /// Draws either the pause window or, while the confirmation is open, only the confirmation,
    /// then flushes the IRes2D buffer once. result_flag and mission_text must each hold at least
    /// three entries.
    /// </summary>
    public void Draw(Vector2 bp, string win_text, string lose_text, bool[] result_flag, string[] mission_text)
    {
        var cameraPos = IResSceneManager.getCameraOffset();

        if (continueDialog == null)
        {
            if (gameObject.activeSelf)
            {
                foreach (var d in designs)
                {
                    if (d == null) continue;

                    d.Draw(bp.x, bp.y, 0);
                }
            }

            Color white = new Color(1f, 1f, 1f, 1f), gray = new Color(0.2f, 0.2f, 0.2f, 1.0f), color;
			float scale = 10.5f;
			// Null texts fall back to fixed strings, and positions are offset by the camera so the
			// text stays centred on the v3_width canvas.
			IRes2DManager.drawText(win_text != null? win_text : "敵の全滅", BattleSceneV3.v3_width/2+cameraPos.x, cameraPos.y+80, -51, white, scale, scale, TextAnchor.MiddleCenter);
			IRes2DManager.drawText( lose_text != null? lose_text : "戦艦の撃沈", BattleSceneV3.v3_width/2+cameraPos.x, cameraPos.y+155, -51, white, scale, scale, TextAnchor.MiddleCenter);
			for (int i = 0; i < 3; i++) {
				if (result_flag[i])
					color = white;
				else
					color = gray;
				scale = 10.5f;
				string mission = mission_text[i];
				IRes2DManager.drawText(mission, cameraPos.x+BattleSceneV3.v3_width/2, cameraPos.y+230 + 30 * i, -51, color, scale, scale, TextAnchor.MiddleCenter);
			}
        }
        else
        {
            continueDialog.draw(bp);
        }

        IRes2DManager.sendBuffer();
    }

    /// <summary>
    /// Keeps the highlights in step with the current operation mode each time the dialog becomes
    /// active.
    /// </summary>
    void OnEnable()
	{
		SetupOperationButton();
	}
    public void OnManualButton()
    {//マニュアルボタン
		// Manual mode is stored only while the ace unit is alive; otherwise the press still closes
		// the dialog but leaves the mode unchanged.
		if (continueDialog == null && result == Result.None) {
			if (BattleSceneV3._battleSceneV3Main.IsAliveAceUnit())
				GlobalDatas_V3.m_userdata.m_battle_operation = 1;
			result = Result.Cancel;
		}
    }
    public void OnAutoButton()
    {//オートボタン
		if (continueDialog == null && result == Result.None) {
			GlobalDatas_V3.m_userdata.m_battle_operation = 0;
			result = Result.Cancel;
		}
    }
    public void OnQuitButton() {
		if (continueDialog == null && result == Result.None) {
			// All three highlights are hidden while the confirmation is open, and the cancel
			// callback restores only the current mode's highlight plus the quit one.
			autoButton.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
			manualButton.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
			quitButton.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = false;
            continueDialog = BattleContinueV3.createObjectForQuit();
            continueDialog.OpenQuitDialog(
                delegate
                {
                    // Leaves continueDialog set, so every button here stays ignored after Quit.
                    result = Result.Quit;
                },
                delegate
                {
                    // Clearing continueDialog hands input and drawing back to this dialog.
                    this.continueDialog = null;
					if (!IsManual)
						autoButton.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
					else {
						manualButton.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
					}
					quitButton.GetChild(0).GetComponent<UnityEngine.UI.Image>().enabled = true;
                }
            );
        }
    }
	/// <summary>
	/// Closes the dialog even when a result is already pending, and also destroys an open skill
	/// list popup and restores the skill button's idle sprite.
	/// </summary>
	public void OnClickOutsideWindow() {
		if (continueDialog == null) {
			result = Result.Cancel;
			if (parentObjectSkillList.transform.childCount > 0) {
				UnityEngine.Object.Destroy (tempPopup);
				UnityEngine.UI.Image skillListBtn = transform.GetChild(4).gameObject.GetComponent<UnityEngine.UI.Image>();
				skillListBtn.sprite = Resources.Load<Sprite>("Image/battleV3UI/skill_button_2");
			}
		}
	}
	/// <summary>
	/// Behaves like the auto button, selecting auto mode and closing the dialog.
	/// </summary>
	public void OnSkillListButton() {//スキルボタン
		if (continueDialog == null && result == Result.None) {
			GlobalDatas_V3.m_userdata.m_battle_operation = 0;
			result = Result.Cancel;
		}
	}
	/// <summary>
	/// Lights the highlight and white tint of the button for the current mode and dims the other
	/// button.
	/// </summary>
	void SetupOperationButton()
    {
        SetupOperationButton(autoButton, !IsManual);
        SetupOperationButton(manualButton, IsManual);
		
		//手動のみ可能;
		bool flg = ( 
			TutorialProcessController_V3.INSTANCE != null && 
			TutorialProcessController_V3.INSTANCE.progress == TutorialProcessController_V3.TutorialProgress.BATTLE_START
		) ? false: true;
    }
    /// <summary>
    /// Shows or hides the button's highlight image and tints the button background's Design white
    /// or gray; a background with no matching Design is left as it is.
    /// </summary>
    void SetupOperationButton(Transform tr, bool flg)
    {
        Color color = Color.white;
        UnityEngine.UI.Image img = tr.GetChild(0).GetComponent<UnityEngine.UI.Image>();
        img.enabled = true;
        
        if (!flg)
        {
            color = Color.gray;
            img.enabled = false;
        }

        UnityEngine.UI.Image bg = tr.GetComponent<UnityEngine.UI.Image>();
        var d = designs.FirstOrDefault(f => f.Rect == bg.transform);
        if (d != null)
        {
            d.Color = color;
        }
    }
	
	private GameObject tempPopup;
	/// <summary>
	/// Toggles the skill list by creating the popup under parentObjectSkillList when that has no
	/// children, or otherwise asking the open popup to disappear; either popup close callback
	/// restores the idle sprite.
	/// </summary>
	public void ShowActiveSkillList(UnityEngine.UI.Image thisButton) {
		if (parentObjectSkillList.transform.childCount == 0) {
			tempPopup = EditGroupPanelController_V3.CreateShowSkillListPopup (parentObjectSkillList, commonPopupPrefab, skillListTitleSprite, BattleSceneV3._battleSceneV3Main.SKILL_TEMP);
			tempPopup.transform.localPosition = new Vector3 (0, -20f, 0f);
			thisButton.sprite = Resources.Load<Sprite>("Image/battleV3UI/skill_button_1");
			tempPopup.GetComponent<CommonPopup_V3>().Init(string.Empty, delegate() {
				thisButton.sprite = Resources.Load<Sprite>("Image/battleV3UI/skill_button_2");
			}, delegate() {
				thisButton.sprite = Resources.Load<Sprite>("Image/battleV3UI/skill_button_2");
			});
		} else {
			tempPopup.GetComponent<CommonPopup_V3>().Disappear();
			thisButton.sprite = Resources.Load<Sprite>("Image/battleV3UI/skill_button_2");
		}
	}
}
