/*
 * Type tabs for the present list. Init stores the loaded list, and a tab press stores the chosen
 * kind. Both then swap each button's sprite so only the current tab looks selected, and pass the
 * stored list and the kind to the scroll view's Init. TabButton reuses the list that Init stored.
 */
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 受け取りBOXの種別タブ(全て・MS・戦艦・キャラ・OP・アイテム・etc.)。選んだ種別でリストを出し直す。
/// </summary>
public class PresentTabView_V3 : MonoBehaviour
{
	[SerializeField]
	PresentScrollView_V3 presentScrollView;

	/// <summary>
	/// PresentBoxSceneManager_V3.ItemKind の順に並べたタブのボタン
	/// </summary>
	[SerializeField]
	Button[] tabButtons;

	/// <summary>
	/// [0] 選ばれていない見た目、[1] 選ばれている見た目
	/// </summary>
	[SerializeField]
	Sprite[] tabSp;

	PresentBoxSceneManager_V3.ItemKind current = PresentBoxSceneManager_V3.ItemKind.All;

	get_present_list_R dataList;

	public PresentBoxSceneManager_V3.ItemKind GetCurrent()
	{
		return current;
	}

	/// <summary>
	/// 読み込んだプレゼントを今のタブで出す
	/// </summary>
	public void Init(get_present_list_R data)
	{
		dataList = data;
		updateTabView();
		presentScrollView.Init(dataList, (int)current);
	}

	public void TabButton(int kind)
	{
		SoundManager_V3.Instance.PlaySE(SoundManager_V3.Instance.System_SE);
		current = (PresentBoxSceneManager_V3.ItemKind)kind;
		updateTabView();
		presentScrollView.Init(dataList, kind);
	}

	/// <summary>
	/// 一括受け取りの選択中はタブを切り替えられないようにする
	/// </summary>
	public void SetTabButtonEnabled(bool enabled)
	{
		foreach (Button button in tabButtons)
		{
			button.interactable = enabled;
		}
	}

	private void updateTabView()
	{
		for (int i = 0; i < tabButtons.Length; i++)
		{
			// The tab index is compared with current's integer value, so the button at index n
			// must be the tab whose ItemKind value is n, and tabSp needs at least two sprites.
			tabButtons[i].image.sprite = tabSp[i == (int)current ? 1 : 0];
		}
	}
}
