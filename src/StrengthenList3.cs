using System.Collections.Generic;

/// <summary>
/// Source list of the development selection (DevelopSelect). It is StrengthenList2 with only the
/// owned cards of the tab's kind that have at least one development target: units and ships that
/// can be developed, characters that can be promoted.
/// </summary>
public class StrengthenList3 : StrengthenList2
{
	public StrengthenList3(MenuScene manager, bool selectable, byte cardType, TAG tag, List<string> selectCardList, byte tutorial = 0)
		: base(manager, selectable, cardType, tag, selectCardList, tutorial)
	{
	}

	public override void init()
	{
		base.init();
		m_unitListBase.RemoveAll(delegate(MSObject ms)
		{
			DataBaseUnit.UnitInfo info = DataBaseUnit.searchIDInfo(ms.getID());
			return !isDevelop(info.DevlopId1, info.DevlopId2, info.DevlopId3);
		});
		m_charaListBase.RemoveAll(delegate(CharaObject chara)
		{
			DataBaseChara.CharaInfo info = DataBaseChara.searchIDInfo(chara.getID());
			return !isDevelop(info.DevlopId1, info.DevlopId2, info.DevlopId3);
		});
		m_shipListBase.RemoveAll(delegate(WSObject ws)
		{
			DataBaseWarShip.WarShipInfo info = DataBaseWarShip.searchIDInfo(ws.getID());
			return !isDevelop(info.DevlopId1, info.DevlopId2, info.DevlopId3);
		});
		// The visible list and its thumbnails are rebuilt from the narrowed base lists.
		SortManager();
	}

	/// <summary>
	/// A card can be a development source when any of its three target slots is set.
	/// </summary>
	private static bool isDevelop(long id1, long id2, long id3)
	{
		return id1 != 0 || id2 != 0 || id3 != 0;
	}
}
