using System.Collections.Generic;

/// <summary>
/// オプションパーツが持つ、戦闘中に自分で動く能力. 同じ種類は一つにまとめる(conbine).
/// </summary>
public class ActiveAbility
{
	/// <summary>
	/// trueの間、ユニットは攻撃しない.
	/// </summary>
	public virtual bool IsSkipAttack
	{
		get { return false; }
	}

	/// <summary>
	/// オプションパーツから能力を作る. 能力がなければ空.
	/// </summary>
	public static IEnumerable<ActiveAbility> createObject(BattleUnit unit, OpObject op)
	{
		List<ActiveAbility> ret = new List<ActiveAbility>();
		if (op == null)
		{
			return ret;
		}
		if (op.getFindContPlus() > 0 || op.getFindContMult() > 100)
		{
			ret.Add(new ContainerFinder(unit));
		}
		return ret;
	}

	/// <summary>
	/// 同じ種類の能力を取り込む.
	/// </summary>
	public virtual void conbine(ActiveAbility other)
	{
	}

	/// <summary>
	/// 移動を自分で行ったらtrue.
	/// </summary>
	public virtual bool moveUnit(BattleUnit unit)
	{
		return false;
	}

	public virtual void update(BattleUnit unit, ObjectManager manager)
	{
	}
}
