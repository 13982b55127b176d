/*
 * Forwards an item id to QuestInformationButton_V3.SetDropType and returns the drop type.
 */
using UnityEngine;

/// <summary>
/// リザルトの戦利品ボタン。戦利品のIDから表示するポップアップの種類を決める。
/// </summary>
public class ChanceRewardControlle_V3 : MonoBehaviour
{
	public QuestInformationButton_V3.DROPTYPE SetDropType(string itemID)
	{
		return QuestInformationButton_V3.SetDropType(itemID);
	}
}
