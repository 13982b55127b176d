using UnityEngine;

/// <summary>
/// Both fields are 0 by default, which is neither of the listed values.
/// </summary>
public class ListSortData_V3 
{
	// ソートの昇順（１）、降順（２）
	public int Ascending = 0;
	
	//　ソートする種類 1　登録順、　2　星、　3　レベル
	public int kind = 0;
}
