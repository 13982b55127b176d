/*
 * Runs the sort popup for the present list. A toggle press turns its index into a sort key (expiry
 * time or type) and a direction, re-sorts the list the scroll view is showing, and slides the
 * popup out. The choice is kept in static fields, and Init turns on the matching toggle. Appear
 * and Disappear slide the panel along x with iTween and swap the info panel text, and the parent
 * object is deactivated once the slide-out ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static PrilaLio.GameConnectProt;

/// <summary>
/// 受け取りBOXのソートポップアップ。受け取り期限か種別で並べ替えて、リストを出し直す。
/// </summary>
public class PresentSortPopup_V3 : MonoBehaviour
{
	public enum SortKind
	{
		Time = 0,   // 受け取り期限
		Kind = 1,   // 種別
	}

	[SerializeField]
	private PresentScrollView_V3 presentScrollView;

	[SerializeField]
	private InformationPanel_V3 informationPanel;

	//[種類 × 2 + 並び順] の順に並べたボタン
	[SerializeField]
	private Toggle[] sortToggles;

	[SerializeField]
	private float disappearPosX = 800f;
	[SerializeField]
	private float appearSpeed = 0.5f;
	[SerializeField]
	private float disappearSpeed = 0.2f;

	//ページを読み直しても選んだソートが残るように持っておく
	private static SortKind currentKind = SortKind.Time;
	//0 期限の近い順・種別の小さい順、1 その逆
	private static int currentAccording = 0;

	public void Init()
	{
		for (int i = 0; i < sortToggles.Length; i++)
		{
			// Example: kind Kind (1) with direction 1 gives index 1 × 2 + 1 = 3, so only toggle 3
			// is on.
			sortToggles[i].isOn = (i == (int)currentKind * 2 + currentAccording);
		}
	}

	public void Appear()
	{
		informationPanel.SetText(informationPanel.PresentBoxScene_Text_Sort);
		transform.localPosition = new Vector2(disappearPosX, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}

	public void Disappear()
	{
		informationPanel.SetText(informationPanel.PresentBoxScene_Text_Normal);
		// The oncomplete callback calls onMoveComplete on this object, so the parent is hidden
		// only after the slide-out finishes.
		iTween.MoveTo(gameObject, iTween.Hash("x", disappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "onMoveComplete"));
	}

	void onMoveComplete()
	{
		transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// sort は 種類 × 2 + 並び順
	/// </summary>
	public void SortButton(int sort)
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.Confirm_SE);
		// Example: sort 3 gives kind 3 / 2 = 1 (Kind) and direction 3 % 2 = 1.
		currentKind = (SortKind)(sort / 2);
		currentAccording = sort % 2;
		showSortedData();
		Disappear();
	}

	public void CloseButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		Disappear();
	}

	/// <summary>
	/// 表示中のリストを今のソートで並べ替えて出し直す
	/// </summary>
	public void showSortedData()
	{
		presentScrollView.ShowScrollView(Sort(presentScrollView.getShowDataList(), currentKind, currentAccording));
	}

	/// <summary>
	/// 同じ値は元の順のまま
	/// </summary>
	public static List<present_data> Sort(List<present_data> dataList, SortKind kind, int according)
	{
		IOrderedEnumerable<present_data> sorted;
		// Any kind other than Kind, including Time, sorts by the expiry value that
		// getLimitTimeDateTime converts.
		if (kind == SortKind.Kind)
		{
			// Any according value other than 0 sorts in descending order.
			sorted = according == 0 ? dataList.OrderBy(data => data.type) : dataList.OrderByDescending(data => data.type);
		}
		else
		{
			sorted = according == 0
				? dataList.OrderBy(data => PresentSceneContent_V3.getLimitTimeDateTime(data.time))
				: dataList.OrderByDescending(data => PresentSceneContent_V3.getLimitTimeDateTime(data.time));
		}
		// ToList builds a new list, and dataList itself keeps its order.
		return sorted.ToList();
	}
}
