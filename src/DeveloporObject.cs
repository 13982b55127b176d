using UnityEngine;

/// <summary>
/// One candidate of the development list: the target's thumbnail and the level the source needs.
/// An id of 0 marks a target whose level is not reached yet; it shows the blank thumbnail and takes
/// no touch.
/// </summary>
public class DeveloporObject
{
	Vector3 m_pos;
	long m_id;
	string m_level;
	ThumbnailObject m_thumbnail;

	/// <summary>
	/// tag is the card kind as StrengthenList.TAG counts it; ships get the ship thumbnail.
	/// </summary>
	public DeveloporObject(Vector3 pos, int tag, long id, string level)
	{
		m_pos = pos;
		m_id = id;
		m_level = level;
		if (tag == (int)StrengthenList.TAG.WS)
		{
			m_thumbnail = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(id, false), true);
		}
		else
		{
			m_thumbnail = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(id, false));
		}
		m_thumbnail.setImageSize(60, 60);
		m_thumbnail.m_pos = new Vector2(pos.x, pos.y);
		m_thumbnail.m_button.m_touchSe = (int)FSUIManager.BUTTON_SE.DECIDE;
		m_thumbnail.m_button.m_active = (id != 0);
		// The selection mark starts hidden; the development screen lights it with setSell.
		m_thumbnail.addSell();
	}

	public bool isTouchUP(IResInput input)
	{
		return m_thumbnail.isTouchUp(input);
	}

	public long getID()
	{
		return m_id;
	}

	public void setSell(bool sell)
	{
		m_thumbnail.setSell(sell);
	}

	/// <summary>
	/// Drawn inside the list frame, which applies the scroll itself.
	/// </summary>
	public void draw()
	{
		m_thumbnail.draw();
		m_thumbnail.drawIcon();
		IRes2DManager.drawText("Lv." + m_level, m_pos.x + 70, m_pos.y + 30, 0, (m_id != 0) ? Color.white : Color.gray, 10, 10, TextAnchor.MiddleLeft);
	}
}
