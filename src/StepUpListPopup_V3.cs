/*
 * Slides a step-up selection window in from the right and fills its scroll view with one icon per
 * ace unit or ace character the user owns. Appear calls Init, which builds the Character list:
 * SetScrollViewTo clears the content, sets the title, and copies stats from the global user data
 * into ListIconData_V3 entries. ShowNodes then creates an icon for each entry under content and
 * hides those that fail the series filter. The content children and setiesFilter.m_FilterNumber
 * are shared across these calls, and Disappear slides the window back out and deactivates its
 * parent.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StepUpListPopup_V3 : MonoBehaviour {
	// スレートアップリストウィンドウの消えた時の位置
	[SerializeField] const float DisappearPosX = 800f;
	// ユニットアイコンオブジェクト
	[SerializeField] GameObject stepUpUnitIcon;
	// キャラクターアイコンオブジェクト
	[SerializeField] GameObject stepUpCharacterIcon;
	// スレートアップリストポップアップのタブ表示クラスのパブリック指定
	[SerializeField] StepUpListPopupTabView_V3 stepUpListPopupTabView;
	// スレートアップソートポップアップのクラスのパブリック指定
	[SerializeField] StepUpSortPopup_V3 stepUpSortPopup;
	// ソートパネル
	[SerializeField] Transform stepUpSortPanel;
	// スクロールビューのコンテンツ
	[SerializeField] Transform content;
	[SerializeField] ListLimit_V3 listLimit;
	// スレートアップリストタイトル画像
	[SerializeField] Image titleImage;
	// スレートアップリストタイトル画像配列
	[SerializeField] Sprite[]titleSprites;
	// シリーズフィルタークラスのパブリック指定
	[SerializeField] ListSeriesFilter_V3 setiesFilter;
	// スレートアップのパネルクラスのパブリック指定
	[SerializeField] StepUpPanel_V3 stepUpPanel;
	// 消す時の移動速度
	[SerializeField] float disappearSpeed = 0.2f;
	// 出現時の移動速度
	[SerializeField] float appearSpeed = 0.5f;

	// ウィンドウを出現させる
	public void Appear() {
		Init();
		// Puts the window at the off-screen x before the tween starts, so each Appear slides in
		// from the same point rather than from where the last tween left it.
		transform.localPosition = new Vector2(DisappearPosX, 0f);
		StartMove();
	}

	// ウィンドウを消す
	public void Disappear() {
		// iTween calls onMoveComplete by its string name on this object when the move ends, so
		// renaming that method stops the parent from being hidden.
		iTween.MoveTo(gameObject, iTween.Hash("x", DisappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "onMoveComplete"));
	}

	// MoveToの移動が完了したら、親であるパネルを消す
	void onMoveComplete() {
		// Deactivates the parent, not this object, so the whole enclosing panel is hidden once the
		// slide-out ends.
		transform.parent.gameObject.SetActive(false);
	}

	// 移動を始める
	void StartMove() {
		// Local x 0 is the shown position, and this move has no completion callback.
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}

	// 初期化
	public void Init() {
		// Needs an object at exactly this hierarchy path with an InformationPanel_V3; otherwise
		// Find returns null and the GetComponent call throws.
		InformationPanel_V3 informationObject = GameObject.Find("View/Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
		informationObject.SetText(informationObject.StepUpScene_Target_Select);
		// Init resets to the Character list and selects tab 0 through the silent variant,
		// whichever tab was open before.
		stepUpListPopupTabView.updateTabView(StepUpSceneManager_V3.StepUpType.Character);
		SetScrollViewTo(StepUpSceneManager_V3.StepUpType.Character);
		stepUpListPopupTabView.TabButtonNoSound(0);
	}

	// 現在のソートを取ってくる
	// パブリックなのはOnClickに関数を登録出来ないため
	public void CurrentSort() {
		// Even indexes pass 0 and odd indexes pass 1, and each pair maps to one stat in the order
		// level, attack, defense, avoid, reality, cost, wake; for example 5 gives DefenseSort(1).
		// Values outside 0 to 13 match no case, so nothing is sorted.
		switch (stepUpSortPopup.currentSort) {
			// レベル（降順）
		case 0:
			stepUpSortPopup.LevelSort(0);
			break;
			// レベル（昇順）
		case 1:
			stepUpSortPopup.LevelSort(1);
			break;
			// 攻撃力（降順）
		case 2:
			stepUpSortPopup.AttackSort(0);
			break;
			// 攻撃力（昇順）
		case 3:
			stepUpSortPopup.AttackSort(1);
			break;
			// 防御力（降順）
		case 4:
			stepUpSortPopup.DefenseSort(0);
			break;
			// 防御力（昇順）
		case 5:
			stepUpSortPopup.DefenseSort(1);
			break;
			// 回避性能（降順）
		case 6:
			stepUpSortPopup.AvoidSort(0);
			break;
			// 回避性能（昇順）
		case 7:
			stepUpSortPopup.AvoidSort(1);
			break;
			// リアリティ（降順）
		case 8:
			stepUpSortPopup.RealitySort(0);
			break;
			// リアリティ（昇順）
		case 9:
			stepUpSortPopup.RealitySort(1);
			break;
			// コスト（降順）
		case 10:
			stepUpSortPopup.CostSort(0);
			break;
			// コスト（昇順）
		case 11:
			stepUpSortPopup.CostSort(1);
			break;
			// 覚醒ランク（降順）
		case 12:
			stepUpSortPopup.WakeSort(0);
			break;
			// 覚醒ランク（昇順）
		case 13:
			stepUpSortPopup.WakeSort(1);
			break;
		}
	}

	// タブ切り替えで、どっちをスクロールさせるか
	public void SetScrollViewTo(StepUpSceneManager_V3.StepUpType type) {
		clearContent();
        setTitle(type);
		// The Unit and Character cases build their icon lists from different user-data lists; any
		// other type value only clears the content and sets the title.
		switch (type) {
		case StepUpSceneManager_V3.StepUpType.Unit:
			setScrollViewToAceUnit();
			break;
		case StepUpSceneManager_V3.StepUpType.Character:
			setScrollViewToAceCharacter();
			break;
		}
	}

	// 一個ずつのオブジェクトを作って表示
	public void ShowNodes(List<ListIconData_V3> dataList, StepUpSceneManager_V3.StepUpType type) {
		clearContent();
		// 位置を初期位置に戻す
		content.localPosition = new Vector3(content.localPosition.x, 0f, 0f);
		if (type == StepUpSceneManager_V3.StepUpType.Unit) {
			// ユニットの場合のアイコン表示
			foreach (ListIconData_V3 data in dataList) {
				GameObject iconObject = Instantiate(stepUpUnitIcon);
				iconObject.transform.SetParent(content);
				// SetParent keeps the world transform by default, so the local scale and position
				// are reset afterwards to fit the content layout.
				iconObject.transform.localScale = new Vector3(1f, 1f, 1f);
				iconObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				iconObject.GetComponent<StepUpUnitIcon_V3>().Set(data.ItemID ,data);
				// Icons that fail the filter are still created but left inactive.
				iconObject.SetActive(isPassFilter(data)); // アイコンがシリーズフィルターの条件を満たしているかどうか判定
			}
		}else if (type == StepUpSceneManager_V3.StepUpType.Character) {
            // キャラクターの場合のアイコン表示
            foreach ( ListIconData_V3 data in dataList ) {
				GameObject iconObject = Instantiate(stepUpCharacterIcon);
				iconObject.transform.SetParent(content);
				iconObject.transform.localScale = new Vector3(1f, 1f, 1f);
				iconObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				iconObject.GetComponent<StepUpCharacterIcon_V3>().Set(data.ItemID ,data);
                iconObject.SetActive(isPassFilter(data));   // リストアイコンがシリーズフィルターの条件を満たしているかどうか判定する
            }
        }
    }
	
    // 渡されてきたListIcondata_V3がシリーズフィルターの条件を満たしているかどうか判定
    // 条件を満たしてたら true , 満たしてなかったら false
    private bool isPassFilter(ListIconData_V3 data) {
        // A filter number of 0 lets every entry through. Otherwise an entry with series 0 never
        // passes, and other entries must match exactly: with filter 3, series 3 passes while
        // series 0 and 5 fail.
        if(setiesFilter.m_FilterNumber == 0) {
            return true;
        }
        if(data.SeriesNum == 0) {
            return false;
        }
        return (data.SeriesNum == setiesFilter.m_FilterNumber);
    }

	// ソートボタンを押したらソートポップアップがでる
	public void SortButton() {
		// The confirm sound plays only when a SoundManager_V3 instance exists, and the popup opens
		// either way.
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
		{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		}
		// Activates the sort panel before Init and Appear, so the popup is active when its tween
		// starts.
		stepUpSortPanel.gameObject.SetActive(true);
		stepUpSortPopup.Init();
		stepUpSortPopup.Appear();
	}

	// スレートアップリストウィンドウのBackボタン
	public void BackButton() {
		if (SingletonMonoBehaviour<SoundManager_V3>.Instance != null)
		{
			SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
        }

		// The information text is reset only when the back target is Home.
		if (stepUpPanel.backButtonType == StepUpPanel_V3.BackButtonType.Home) {
			InformationPanel_V3 informationObject = GameObject.Find("View/Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
			informationObject.SetText(informationObject.StepUpScene_None_Target_Select);
		}
		Disappear();
	}

	// ScrollViewにユニットの一覧を表示
	void setScrollViewToAceUnit() {
		List<AceUnitData> aceUnitsData = GlobalDatas_V3.m_userdata.m_aceUnits;	// ユーザーデータのエースユニットのデータリスト
		List<ListIconData_V3> aceUnitsIcon = new List<ListIconData_V3>();       // エースユニットデータの情報をそのまま表示するのではなく 、 リスト表示するアイコンに必要な情報のみを
                                                                                // 抜き出したリストを格納するもの
		listLimit.Set(GlobalDatas_V3.m_userdata.m_aceUnits.Count.ToString(), GlobalDatas_V3.m_userdata.m_aceUnit_storage.ToString());
		foreach (AceUnitData aceunit in aceUnitsData) {
            ListIconData_V3 data = new ListIconData_V3();   // リスト表示するアイコンに必要な情報のみを抜き出したリスト
            AceMSObject unit = AceMSObject.createObject(aceunit.item_id);   // アイテムIDのユニットオブジェクトエース
            data.ID = unit.getID();
            data.ItemID = aceunit.item_id;
            data.Level = unit.getLevel();
            // A unit's attack value is the power of weapon index 0 alone.
            data.WeaponAttack = unit.getWeaponPower(0);            
            data.Defense = unit.getDefence();
            data.Avoid = unit.getAbs();
            data.Cost = unit.getCost();
            data.SeriesNum = unit.getSeries();

            // Any nonzero lock_flag counts as locked.
            if (aceunit.lock_flag == 0){
				data.Lock = false;
			} else {
				data.Lock = true;
			}
			data.kind = ListIconData_V3.Kind.Unit;
			data.EditUsed = StepUpContent_V3.isUsing(data);
			// An entry is selectable and unmasked only when IsMaxLevel is true for its wake rank
			// and level; every other entry gets CanStepUp 0 and is shown masked.
			if (StepUpContent_V3.IsMaxLevel(unit.getWakeRank(), unit.getLevel())) {
				data.CanStepUp = 1;	// レベルMaxの時可
				data.isMasking = false;
			} else {
				data.CanStepUp = 0;	// レベルMax出ない時不可
				data.isMasking = true;
			}
            
            aceUnitsIcon.Add(data);
		}
		ShowNodes(aceUnitsIcon, StepUpSceneManager_V3.StepUpType.Unit);	// リストをスクロールビューにセット
	}

	// ScrollViewにキャラクターの一覧を表示
	void setScrollViewToAceCharacter() {
		List<AceCharData> aceUnitsData = GlobalDatas_V3.m_userdata.m_aceChars;
		List<ListIconData_V3> aceUnitsIcon = new List<ListIconData_V3>();
		listLimit.Set(GlobalDatas_V3.m_userdata.m_aceChars.Count.ToString(), GlobalDatas_V3.m_userdata.m_aceChar_storage.ToString());
		foreach (AceCharData aceunit in aceUnitsData) {
            ListIconData_V3 data = new ListIconData_V3();
            AceCharaObject unit = AceCharaObject.createObject(aceunit.item_id);
            data.ID = unit.getID();
            data.ItemID = aceunit.item_id;
            data.ItemID = aceunit.item_id;
            data.Level = unit.getLevel();
			// A character's attack is the sum of its three range powers; short 10, middle 20 and
			// long 30 give 60.
			data.WeaponAttack = unit.getShortPower() + unit.getMiddlePower() + unit.getLongPower();
			data.Defense = unit.getDefence();
            data.Avoid = unit.getAbs();
            data.Cost = unit.getCost();
            data.SeriesNum = unit.getSeries();

            if (aceunit.lock_flag == 0){
				data.Lock = false;
			} else {
				data.Lock = true;
			}
			data.EditUsed = StepUpContent_V3.isUsing(data);
			if (StepUpContent_V3.IsMaxLevel(unit.getWakeRank(), unit.getLevel())) {
				data.CanStepUp = 1;	// レベルMaxの時可
				data.isMasking = false;
			} else {
				data.CanStepUp = 0;	// レベルMax出ない時不可
				data.isMasking = true;
			}
			aceUnitsIcon.Add(data);
		}
		ShowNodes(aceUnitsIcon, StepUpSceneManager_V3.StepUpType.Character);
	}

    public void clearContent() {
        // 子を後ろから削除する
        for (int i = content.childCount - 1; i >= 0; i--) {
            DestroyImmediate(content.GetChild(i).gameObject);
        }
    }

    // タイトル表示
    void setTitle(StepUpSceneManager_V3.StepUpType type) {
        // The enum's integer value indexes titleSprites, so the array needs a sprite at every
        // StepUpType value that is passed here.
        int index = (int)type;  // Unit や Character を 数値に変換
        titleImage.sprite = titleSprites[index];    // タイトル画像リストのインデックス番目からスプライトを取得
        // SetNativeSize resizes the image rect to the pixel size of the new sprite, so titles of
        // different widths are not stretched.
        titleImage.SetNativeSize(); // 画像をイメージコンポーネントの解像度にあねせる
    }
}
