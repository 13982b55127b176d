/// <summary>
/// IResのサウンド番号
/// </summary>
public static class IResSoundManager
{
	/// <summary>
	/// ボタンに設定するSE番号（GameParameter.createSePathに渡す番号）
	/// </summary>
	public enum SE
	{
		OP_DETAILE = 4,
	}
}
