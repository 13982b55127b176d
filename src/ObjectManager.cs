/*
 * Keeps a list of battle objects that are updated, drawn in two layers split by isFirst, and
 * pruned of finished ones after each update. add skips null, so the later passes call members
 * without null checks.
 */
using System.Collections.Generic;

/// <summary>
/// 戦闘中の攻撃・エフェクトオブジェクトをまとめて更新、描画する.
/// 終わったもの(isEnd)はupdateの後で外す.
/// </summary>
public class ObjectManager
{
	protected List<BattleObject> m_objects = new List<BattleObject>();

	public void add(BattleObject obj)
	{
		if (obj == null)
		{
			return;
		}
		m_objects.Add(obj);
	}

	/// <summary>
	/// 開始待ち(update_wait)のものは待たせたまま、それ以外を一度ずつ更新する.
	/// 更新中に追加されたものは次のフレームから動く.
	/// </summary>
	public void update()
	{
		// Iterating over a copy lets objects call add during their own update without breaking the
		// enumeration.
		List<BattleObject> list = new List<BattleObject>(m_objects);
		foreach (BattleObject obj in list)
		{
			if (obj.update_wait())
			{
				continue;
			}
			obj.update();
		}
		m_objects.RemoveAll(v => v.isEnd());
	}

	/// <summary>
	/// ユニットより下に描くもの(isFirst).
	/// </summary>
	public void drawFirst()
	{
		m_objects.ForEach(v => {
			if (v.isFirst())
			{
				v.draw();
			}
		});
	}

	public void draw()
	{
		m_objects.ForEach(v => {
			if (!v.isFirst())
			{
				v.draw();
			}
		});
	}

	public void clear()
	{
		m_objects.Clear();
	}
}
