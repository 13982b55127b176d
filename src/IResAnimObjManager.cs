/*
 * Steps a list of animation objects together: update advances each one, while linkUpdate passes on
 * current values without advancing.
 */
using System.Collections.Generic;

/// <summary>
/// IResAnimetionObjectをまとめて進める
/// </summary>
public class IResAnimObjManager
{
	/// <summary>
	/// 管理する1件。isDeleteなら終わったときに外す
	/// </summary>
	public class ListObject
	{
		public IResAnimetionObject m_object;
		public bool m_isDelete;

		public ListObject(IResAnimetionObject obj, bool isDelete) {
			m_object = obj;
			m_isDelete = isDelete;
		}
	}

	List<ListObject> m_list = new List<ListObject>();

	public void addObject(ListObject obj) {
		m_list.Add(obj);
	}

	/// <summary>
	/// 進めずに今の値を受け取り側へ渡す
	/// </summary>
	public void linkUpdate() {
		for (int i = 0; i < m_list.Count; i++) {
			m_list[i].m_object.link();
		}
	}

	public void update() {
		for (int i = 0; i < m_list.Count; i++) {
			m_list[i].m_object.update();
		}
		// Removal runs after the loop, so indices stay valid while updating; only flagged, ended
		// entries go, and unflagged ones still count for isAllEnd.
		m_list.RemoveAll(o => o.m_isDelete && o.m_object.isEnd());
	}

	public bool isAllEnd() {
		// An empty list counts as all ended.
		return m_list.TrueForAll(o => o.m_object.isEnd());
	}

	public void exit() {
		m_list.Clear();
	}
}
