using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vertical list of VerticalSlideContent rows made from one row prefab. A tap on a row selects it
/// (it slides out); a tap on the selected row runs its ClickAction.
/// </summary>
public class VerticalSlideController : MonoBehaviour
{
	/// <summary>
	/// 行のプレハブ
	/// </summary>
	[SerializeField]
	VerticalSlideContent m_contentPrefab;

	/// <summary>
	/// 行を並べる親
	/// </summary>
	[SerializeField]
	RectTransform m_contentRoot;

	/// <summary>
	/// 行の高さ
	/// </summary>
	[SerializeField]
	float m_contentHeight = 120f;

	List<VerticalSlideContent> m_contents = new List<VerticalSlideContent>();
	int m_selectIndex = -1;

	/// <summary>
	/// Rebuilds the list with the first num entries of datas. start selects that row; -1 keeps the
	/// current selection when it is still in the list. isSkip places the selection without its
	/// slide animation.
	/// </summary>
	public void CreateList(int num, int start, List<object> datas, bool isSkip = false)
	{
		foreach (VerticalSlideContent content in m_contents)
		{
			content.OnDelete();
			GameObject.Destroy(content.gameObject);
		}
		m_contents.Clear();

		for (int i = 0; i < num && i < datas.Count; i++)
		{
			GameObject obj = GameObject.Instantiate(m_contentPrefab.gameObject) as GameObject;
			obj.transform.SetParent(m_contentRoot, false);
			VerticalSlideContent content = obj.GetComponent<VerticalSlideContent>();
			content.Setup(i, OnClick, datas[i]);
			// Setup puts the row at the origin, so the row offset is set afterwards.
			obj.transform.localPosition = new Vector3(0f, -m_contentHeight * i, 0f);
			m_contents.Add(content);
		}

		int select = (start >= 0) ? start : m_selectIndex;
		m_selectIndex = -1;
		if (select >= 0 && select < m_contents.Count)
		{
			Select(select, isSkip);
		}
	}

	void OnClick(int index)
	{
		if (index == m_selectIndex)
		{
			m_contents[index].ClickAction();
			return;
		}
		Select(index, false);
	}

	void Select(int index, bool isSkip)
	{
		if (m_selectIndex >= 0 && m_selectIndex < m_contents.Count)
		{
			m_contents[m_selectIndex].UnselectAction(isSkip);
		}
		m_selectIndex = index;
		m_contents[index].SelectAction(isSkip);
	}

	/// <summary>
	/// Selects the row at once and opens it without waiting for a tap.
	/// </summary>
	public void ForcedSelect(int index)
	{
		if (index < 0 || index >= m_contents.Count)
		{
			return;
		}
		Select(index, true);
		m_contents[index].ForceClickAction();
	}

	public void ClickActionEnable(bool isEnable)
	{
		foreach (VerticalSlideContent content in m_contents)
		{
			content.ClickActionEnable(isEnable);
		}
	}

	public List<VerticalSlideContent> GetContentList()
	{
		return m_contents;
	}

	/// <summary>
	/// Runs the action a row deferred until the scene's finish animation ended.
	/// </summary>
	public void SceneFinish()
	{
		foreach (VerticalSlideContent content in m_contents)
		{
			content.SceneFinish();
		}
	}
}
