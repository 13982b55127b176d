using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステップアップの対象リストのソートポップアップ。
/// currentSort は 種類 × 2 + 並び順(0 降順、1 昇順)で、種類はレベル・攻撃力・防御力・回避性能・リアリティ・コスト・覚醒ランクの順。
/// </summary>
public class StepUpSortPopup_V3 : MonoBehaviour
{
	//並べ替えるアイコンの親
	[SerializeField]
	private Transform content;

	//ソートボタン(currentSort の順)
	[SerializeField]
	private Toggle[] sortToggles;

	[SerializeField]
	private float disappearPosX = 800f;
	[SerializeField]
	private float appearSpeed = 0.5f;
	[SerializeField]
	private float disappearSpeed = 0.2f;

	//今のソート
	public int currentSort = 0;

	public void Init()
	{
		for (int i = 0; i < sortToggles.Length; i++)
		{
			sortToggles[i].isOn = (i == currentSort);
		}
	}

	public void Appear()
	{
		transform.localPosition = new Vector2(disappearPosX, 0f);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "isLocal", true, "time", appearSpeed));
	}

	public void Disappear()
	{
		// iTween calls onMoveComplete by name, so the method name must match this string.
		iTween.MoveTo(gameObject, iTween.Hash("x", disappearPosX, "isLocal", true, "time", disappearSpeed, "oncomplete", "onMoveComplete"));
	}

	void onMoveComplete()
	{
		transform.parent.gameObject.SetActive(false);
	}

	public void CloseButton()
	{
		SingletonMonoBehaviour<SoundManager_V3>.Instance.PlaySE(SingletonMonoBehaviour<SoundManager_V3>.Instance.System_Message_Off_SE);
		Disappear();
	}

	public void LevelSort(int according)
	{
		sortIcons(0, according, data => data.Level);
	}

	public void AttackSort(int according)
	{
		sortIcons(1, according, data => data.WeaponAttack);
	}

	public void DefenseSort(int according)
	{
		sortIcons(2, according, data => data.Defense);
	}

	public void AvoidSort(int according)
	{
		sortIcons(3, according, data => data.Avoid);
	}

	public void RealitySort(int according)
	{
		sortIcons(4, according, data => data.Reality);
	}

	public void CostSort(int according)
	{
		sortIcons(5, according, data => data.Cost);
	}

	public void WakeSort(int according)
	{
		sortIcons(6, according, data => data.WakeRank);
	}

	/// <summary>
	/// according 0 は大きい順、1 は小さい順。同じ値はIDの小さい順。
	/// </summary>
	private void sortIcons(int kind, int according, Func<ListIconData_V3, int> key)
	{
		// For example, attack from largest is 1 * 2 + 0 = 2, and cost from smallest is 5 * 2 + 1 =
		// 11. Init turns on the toggle at this index.
		currentSort = kind * 2 + according;

		List<StepUpIcon_V3> icons = new List<StepUpIcon_V3>();
		foreach (Transform child in content)
		{
			StepUpIcon_V3 icon = child.GetComponent<StepUpIcon_V3>();
			// Children without an icon or data are skipped. The sorted icons take indexes 0 to n-1
			// and push those children after them.
			if (icon != null && icon.iconData != null)
			{
				icons.Add(icon);
			}
		}

		IOrderedEnumerable<StepUpIcon_V3> sorted = according == 0
			? icons.OrderByDescending(icon => key(icon.iconData))
			: icons.OrderBy(icon => key(icon.iconData));
		// Breaking ties on ID makes the order the same every time for equal keys.
		List<StepUpIcon_V3> result = sorted.ThenBy(icon => icon.iconData.ID).ToList();

		for (int i = 0; i < result.Count; i++)
		{
			result[i].transform.SetSiblingIndex(i);
		}
	}
}
