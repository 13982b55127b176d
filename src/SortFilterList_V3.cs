using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SortFilterList
/// コンテナのクラス
/// </summary>
public class SortFilterList_V3 : MonoBehaviour {
	/// <summary>
	/// SortFilter内のタイトルを格納しているリスト
	/// </summary>
	public List<ButtonList_V3> titles;

	void OnEnable()
	{
		// Puts y back to 0 each time the list is shown, keeping x and z.
		Vector3 localPos = this.gameObject.transform.localPosition;
		this.gameObject.transform.localPosition = new Vector3 ( localPos.x, 0, localPos.z );
	}

	/// <summary>
	/// Gets the button count.a
	/// </summary>
	/// <returns>The button count.</returns>
	public int getButtonCount(int index)
	{
		// Throws if index is outside titles.
		return titles[index].buttons.Count;
	}

	/// <summary>
	/// Sets the button action.
	/// </summary>
	/// <description>
	/// index:適応するソートフィルタリストのインデックス
	/// isActive:ソートフィルタリストを表示するかどうか
	/// action:ソートフィルタリスト内のボタンすべてに適応する動作
	/// on:ボタンの初期のONを決める
	/// onSE:Onになった時のSE
	/// offSE:Offになった時のSE
	/// </description>
	public void SetButtonAction(int index, bool isActive, ButtonList_V3.SetAction action, List<bool> on, int onSE, int offSE)
	{
		titles[index].gameObject.SetActive(isActive);
		titles[index].SetButtonAction(action, on, onSE, offSE);
	}

	/// <summary>
	/// Sets the button action.
	/// </summary>
	/// <description>
	/// index:適応するソートフィルタリストのインデックス
	/// isActive:ソートフィルタリストを表示するかどうか
	/// isActiveList:要素ごとの表示非表示
	/// action:ソートフィルタリスト内のボタンすべてに適応する動作
	/// on:ボタンの初期のONを決める
	/// onSE:Onになった時のSE
	/// offSE:Offになった時のSE
	/// </description>
	public void SetButtonAction(int index, bool isActive, List<bool> isActiveList, ButtonList_V3.SetAction action, List<bool> on, int onSE, int offSE)
	{
		// A hidden list gets no new action, so its buttons keep their earlier setup.
		titles[index].gameObject.SetActive(isActive);
		if (isActive)
		{
			titles[index].SetButtonAction(action, isActiveList, on, onSE, offSE);
		}
	}

	/// <summary>
	/// Alls the reset.
	/// </summary>
	/// <description>
	/// すべてのボタンリストをリセットする
	/// </description>
	public void AllReset()
	{
		foreach(ButtonList_V3 btnList in titles)
		{
			btnList.Reset();
		}
	}

	/// <summary>
	/// Reset the specified index.
	/// </summary>
	/// <description>
	/// 指定したボタンリストのみリセットする
	/// </description>
	public void Reset(int index)
	{
		titles[index].Reset();
	}

	/// <summary>
	/// Alls the clean.
	/// </summary>
	/// <description>
	/// IFilterContentから影響を受けないようにする
	/// </description>
	public void AllClean()
	{
		foreach(ButtonList_V3 btnList in titles)
		{
			btnList.Clean();
		}
	}
}
