/// <summary>
/// Holds three string numbers for unit, character and op, each starting as "0", with static helpers
/// that test two instances for equality, copy one into another, or report which field first
/// differs.
/// </summary>
public class ForceInfo
{
	public const int SHIP_INDEX = 6;
	private string m_unitNumber = "0";
	private string m_charNumber = "0";
	private string m_opNumber = "0";

	public ForceInfo()
	{
	}

	public string UnitNumber
	{
		get {return this.m_unitNumber;}
		set {this.m_unitNumber = value;}
	}
	public string CharNumber
	{
		get {return this.m_charNumber;}
		set {this.m_charNumber = value;}
	}
	public string OpNumber
	{
		get {return this.m_opNumber;}
		set {this.m_opNumber = value;}
	}
	public static bool comparing(ref ForceInfo val1,ref ForceInfo val2)
	{
		if(val1.UnitNumber != val2.UnitNumber)
		{
			return false;
		}
		if(val1.CharNumber != val2.CharNumber)
		{
			return false;
		}
		if(val1.OpNumber != val2.OpNumber)
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// Copies in the direction val2 into val1, so the destination comes first, and only the fields
	/// change.
	/// </summary>
	public static void copy(ref ForceInfo val1,ref ForceInfo val2)
	{
		val1.m_unitNumber = val2.m_unitNumber;
		val1.m_charNumber = val2.m_charNumber;
		val1.m_opNumber = val2.m_opNumber;
	}
	/// <summary>
	/// Fields are checked in the order unit, character, op, and the result is 1, 2 or 3 for the
	/// first mismatch, or 0 when all three match.
	/// </summary>
	public static int check(ref ForceInfo val1,ref ForceInfo val2)
	{
		if(val1.UnitNumber != val2.UnitNumber)
		{
			return 1;
		}
		if(val1.CharNumber != val2.CharNumber)
		{
			return 2;
		}
		if(val1.OpNumber != val2.OpNumber)
		{
			return 3;
		}
		return 0;
	}
}
