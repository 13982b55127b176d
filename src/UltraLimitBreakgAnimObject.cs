/// <summary>
/// Result animation of a super limit break. It plays the strengthening animation for the used
/// materials; NewSuperLimitBreak switches on the super limit break label with setSuperLimitBreak.
/// </summary>
public class UltraLimitBreakgAnimObject : StrengtheningAnimObject
{
	public UltraLimitBreakgAnimObject(MSObject befor, MSObject after, params int[] ids) : base(befor, after, ids)
	{
	}

	public UltraLimitBreakgAnimObject(WSObject befor, WSObject after, params int[] ids) : base(befor, after, ids)
	{
	}

	public UltraLimitBreakgAnimObject(CharaObject befor, CharaObject after, params int[] ids) : base(befor, after, ids)
	{
	}
}
