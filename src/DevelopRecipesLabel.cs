/*
 * Builds one row of a development recipe list, where a base unit or warship of a minimum level
 * becomes a target item, and runs that row's input and drawing. AddDevelopRecipesLabel reads the
 * recipe record, counts the player's matching base items through setMeetDevelop, then lays out two
 * thumbnails, several animations and five text objects from one screen position. It calls init
 * last, which parents every animation under develop_label. Each frame the owner calls ani_main,
 * main and draw, and SetPos moves the row using the same offsets as creation. m_tag (0 unit, 1
 * warship) picks the layout, the inventory list scanned and the values getDevelopServerItemID
 * returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DevelopRecipesLabel
{
	public DevelopRecipesLabel()
	{
	}

	/// <summary>
	/// The recipe record returned for develop_id is used without a null check, so the id must exist
	/// in DataBaseDevlop.
	/// </summary>
	public static DevelopRecipesLabel AddDevelopRecipesLabel(Vector3 pos, int develop_id, bool ship = false)
	{
		DevelopRecipesLabel developRecipesLabel = new DevelopRecipesLabel();
		DataBaseDevlop.DevlopInfo devlopInfo = DataBaseDevlop.searchIDInfo(develop_id);
		// The converted end time is only used later, for the period text at index 2.
		DateTime dateTime = RecipesListObject.convertTime(devlopInfo.m_end_time);
		developRecipesLabel.m_item_id = develop_id;
		developRecipesLabel.m_start_time = devlopInfo.m_start_time;
		developRecipesLabel.m_end_time = devlopInfo.m_end_time;
		developRecipesLabel.m_pos.Set(pos.x, pos.y, pos.z);
		developRecipesLabel.m_base_anim.pos = new IRes.Math.Vector3(pos.x, pos.y, pos.z);
		// The recipe's target id is the item produced, and its m_unit_id is the base item
		// consumed.
		developRecipesLabel.m_developID = devlopInfo.m_target_id;
		developRecipesLabel.m_developLevel = devlopInfo.m_lv;
		// Unit rows use 70x70 thumbnails at y+10, and ship rows use 35x35 thumbnails at y+27.5, so
		// both sit in the same slot.
		if (!ship)
		{
			DataBaseUnit.UnitInfo unitInfo = DataBaseUnit.searchIDInfo(developRecipesLabel.m_developID);
			developRecipesLabel.m_thumbnailObjDevelop = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(developRecipesLabel.m_developID, false), false, 0);
			developRecipesLabel.m_thumbnailObjDevelop.m_pos = new UnityEngine.Vector2(pos.x + 15.5f, pos.y + 10f);
			if (RecipesListObject.checkRecipesNew(devlopInfo.m_start_time))
			{
				developRecipesLabel.m_new_flag = true;
			}
			developRecipesLabel.m_thumbnailObjDevelop.setImageSize(70f, 70f);
			developRecipesLabel.m_baseID = devlopInfo.m_unit_id;
			developRecipesLabel.m_thumbnailObjBase = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(devlopInfo.m_unit_id, false), false, 0);
			developRecipesLabel.m_thumbnailObjBase.m_pos = new UnityEngine.Vector2(pos.x + 125.5f, pos.y + 10f);
			developRecipesLabel.m_thumbnailObjBase.addLvIcon((short)developRecipesLabel.m_developLevel);
			developRecipesLabel.m_thumbnailObjBase.setImageSize(70f, 70f);
			// m_tag and m_baseID must both be set before setMeetDevelop runs, because it returns
			// early when m_baseID is 0 and scans the list m_tag selects.
			developRecipesLabel.m_tag = 0;
			developRecipesLabel.setMeetDevelop(developRecipesLabel.m_tag);
			// Picks the label colour sequence from rarity: rarity 8 gives 45, otherwise 21 +
			// rarity - 1, so rarity 1 gives 21, the label's default, and rarity 3 gives 23.
			short seq = (DataBaseUnit.searchIDInfo(developRecipesLabel.m_developID).m_rarity == 8) ? (short)45 : (short)(21 + (DataBaseUnit.searchIDInfo(developRecipesLabel.m_developID).m_rarity - 1));
			developRecipesLabel.m_label_anim.anim.ChangeSeq(seq);
			// m_practicable was just filled by setMeetDevelop, and sequence 7 is shown only when
			// at least one owned base item qualifies.
			if (developRecipesLabel.m_practicable > 0)
			{
				developRecipesLabel.m_practicable_anim.anim.ChangeSeq(7);
			}
			// Text order matters, because SetPos addresses these by index: 0 is the name and 1 is
			// the weapon name.
			developRecipesLabel.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367f, pos.y + 16f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, unitInfo.m_name, new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), TextAnchor.UpperLeft)));
			developRecipesLabel.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367f, pos.y + 40f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, unitInfo.m_weaponName, new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), TextAnchor.UpperLeft)));
		}
		else
		{
			DataBaseWarShip.WarShipInfo warShipInfo = DataBaseWarShip.searchIDInfo(developRecipesLabel.m_developID);
			developRecipesLabel.m_thumbnailObjDevelop = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(developRecipesLabel.m_developID, false), true, 0);
			developRecipesLabel.m_thumbnailObjDevelop.m_pos = new UnityEngine.Vector2(pos.x + 15.5f, pos.y + 27.5f);
			if (RecipesListObject.checkRecipesNew(devlopInfo.m_start_time))
			{
				developRecipesLabel.m_new_flag = true;
			}
			developRecipesLabel.m_thumbnailObjDevelop.setImageSize(35f, 35f);
			developRecipesLabel.m_baseID = devlopInfo.m_unit_id;
			developRecipesLabel.m_thumbnailObjBase = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(devlopInfo.m_unit_id, false), true, 0);
			developRecipesLabel.m_thumbnailObjBase.m_pos = new UnityEngine.Vector2(pos.x + 125.5f, pos.y + 27.5f);
			developRecipesLabel.m_thumbnailObjBase.addLvIcon((short)developRecipesLabel.m_developLevel);
			developRecipesLabel.m_thumbnailObjBase.setImageSize(35f, 35f);
			// Setting 1 here makes SetPos, setMeetDevelop and getDevelopServerItemID take their
			// warship branches.
			developRecipesLabel.m_tag = 1;
			developRecipesLabel.setMeetDevelop(developRecipesLabel.m_tag);
			short seq2 = (DataBaseWarShip.searchIDInfo(developRecipesLabel.m_developID).m_rarity == 8) ? (short)45 : (short)(21 + (DataBaseWarShip.searchIDInfo(developRecipesLabel.m_developID).m_rarity - 1));
			developRecipesLabel.m_label_anim.anim.ChangeSeq(seq2);
			if (developRecipesLabel.m_practicable > 0)
			{
				developRecipesLabel.m_practicable_anim.anim.ChangeSeq(7);
			}
			developRecipesLabel.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367f, pos.y + 16f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, warShipInfo.m_name, new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), TextAnchor.UpperLeft)));
			developRecipesLabel.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367f, pos.y + 40f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, warShipInfo.m_weaponName, new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), TextAnchor.UpperLeft)));
		}
		float num = 0f;
		// Ship rows are shorter, so the bottom counters move up by 17.5.
		num = ((!ship) ? 0f : -17.5f);
		developRecipesLabel.m_textObj.Add(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 367f, pos.y + 64f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, RecipesListObject.getPeriod(dateTime.Year, dateTime.Month, dateTime.Day), new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(9f, 9f), TextAnchor.UpperLeft));
		// Index 3 shows the qualifying count, and index 4 shows qualifying over owned, for example
		// "2/5" when five copies are owned and two pass every filter.
		developRecipesLabel.m_textObj.Add(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 50.5f, pos.y + 89f + num, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, developRecipesLabel.m_practicable.ToString(), new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(8f, 8f), TextAnchor.UpperCenter));
		developRecipesLabel.m_textObj.Add(new IRes_TextObject(new IRes.Math.Vector3(pos.x + 160.5f, pos.y + 89f + num, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, developRecipesLabel.m_practicable.ToString() + "/" + developRecipesLabel.m_Num.ToString(), new Color(1f, 1f, 1f, 1f), new UnityEngine.Vector2(8f, 8f), TextAnchor.UpperCenter));
		// These two animations take offsets without pos because init roots them to m_base_anim,
		// while text objects take absolute positions.
		developRecipesLabel.m_practicable_anim.pos = new IRes.Math.Vector3(50f, 95f + num, 0f);
		developRecipesLabel.m_num_anim.pos = new IRes.Math.Vector3(160f, 95f + num, 0f);
		// Rows with no usable base item are dimmed.
		if (developRecipesLabel.m_practicable <= 0)
		{
			developRecipesLabel.m_base_anim.setColor(0.2f, 0.2f, 0.2f, 1f);
		}
		developRecipesLabel.init();
		return developRecipesLabel;
	}

	/// <summary>
	/// Repeats the offsets from AddDevelopRecipesLabel and assumes exactly five text objects in
	/// creation order, so a layout change must be made in both places.
	/// </summary>
	public void SetPos(Vector3 pos)
	{
		this.m_pos.Set(pos.x, pos.y, pos.z);
		this.m_base_anim.pos = new IRes.Math.Vector3(pos.x, pos.y, pos.z);
		if (this.m_tag == 0)
		{
			this.m_thumbnailObjDevelop.m_pos = new UnityEngine.Vector2(pos.x + 15.5f, pos.y + 10f);
			this.m_thumbnailObjBase.m_pos = new UnityEngine.Vector2(pos.x + 125.5f, pos.y + 10f);
			this.m_textObj[0].pos = new IRes.Math.Vector3(pos.x + 367f, pos.y + 16f, 0f);
			this.m_textObj[1].pos = new IRes.Math.Vector3(pos.x + 367f, pos.y + 40f, 0f);
		}
		else
		{
			this.m_thumbnailObjDevelop.m_pos = new UnityEngine.Vector2(pos.x + 15.5f, pos.y + 27.5f);
			this.m_thumbnailObjBase.m_pos = new UnityEngine.Vector2(pos.x + 125.5f, pos.y + 27.5f);
			this.m_textObj[0].pos = new IRes.Math.Vector3(pos.x + 367f, pos.y + 16f, 0f);
			this.m_textObj[1].pos = new IRes.Math.Vector3(pos.x + 367f, pos.y + 40f, 0f);
		}
		float num = 0f;
		// Same ship shift as at creation, so the counters stay aligned with their badges after a
		// move.
		num = ((this.m_tag != 0) ? -17.5f : 0f);
		this.m_textObj[2].pos = new IRes.Math.Vector3(pos.x + 367f, pos.y + 64f, 0f);
		this.m_textObj[3].pos = new IRes.Math.Vector3(pos.x + 50.5f, pos.y + 89f + num, 0f);
		this.m_textObj[4].pos = new IRes.Math.Vector3(pos.x + 160.5f, pos.y + 89f + num, 0f);
		// Relative to m_base_anim, so these do not add pos.
		this.m_practicable_anim.pos = new IRes.Math.Vector3(50f, 95f + num, 0f);
		this.m_num_anim.pos = new IRes.Math.Vector3(160f, 95f + num, 0f);
	}

	/// <summary>
	/// Builds the parent chain develop_label, then m_base_anim, then each child animation. The
	/// touch area hangs off m_practicable_anim, so its hit box follows the count badge.
	/// </summary>
	public void init()
	{
		this.m_base_anim.root = this.develop_label;
		this.m_arrow_anim.root = this.m_base_anim;
		this.m_label_anim.root = this.m_base_anim;
		this.m_new_anim.root = this.m_base_anim;
		this.m_practicable_anim.root = this.m_base_anim;
		this.m_num_anim.root = this.m_base_anim;
		this.m_practicable_touch.root = this.m_practicable_anim;
	}

	/// <summary>
	/// Advances every animation, including m_new_anim, even when it is not drawn.
	/// </summary>
	public void ani_main()
	{
		this.m_base_anim.main(null);
		this.m_arrow_anim.main(null);
		this.m_label_anim.main(null);
		this.m_new_anim.main(null);
		this.m_practicable_anim.main(null);
		this.m_num_anim.main(null);
	}

	/// <summary>
	/// Handles taps for this row. It returns false when development was chosen in the detail view,
	/// or for one frame when the qualifying count badge is tapped while usable items exist;
	/// otherwise it returns true.
	/// </summary>
	public bool main(IResInput input)
	{
		if (this.m_thumbnailObjBase.isTouchUp(input))
		{
			// IDs strictly between 30000000 and 40000000 open the unit detail view, and IDs
			// between 20000000 and 30000000 open the warship view; other IDs ignore the tap.
			if (this.m_baseID > 30000000 && this.m_baseID < 40000000)
			{
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_UNIT, this.m_baseID.ToString(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
			}
			else if (this.m_baseID > 20000000 && this.m_baseID < 30000000)
			{
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_WARSHIP, this.m_baseID.ToString(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, null, null, 0, 1, 0, 0, false, true, true));
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
			}
		}
		// The target thumbnail's detail view offers a DEVELOP button only while m_practicable is
		// positive, and DECIDE otherwise.
		if (this.m_thumbnailObjDevelop.isTouchUp(input))
		{
			if (this.m_developID > 30000000 && this.m_developID < 40000000)
			{
				// The callback runs in the detail view. It re-enables the menu flick flag and, if
				// usable base items still exist, sets m_go_develop so later main calls return
				// false.
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_UNIT, this.m_developID.ToString(), DetaileObject3.UP_BUTTON.END, (this.m_practicable <= 0) ? DetaileObject3.CENTER_BUTTON.DECIDE : DetaileObject3.CENTER_BUTTON.DEVELOP, null, delegate()
				{
					MenuScene.m_instance.setFlickFlag(true);
					if (this.m_practicable > 0)
					{
						this.m_go_develop = true;
					}
				}, null, 0, 1, 0, 0, false, true, true));
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
			}
			else if (this.m_developID > 20000000 && this.m_developID < 30000000)
			{
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_WARSHIP, this.m_developID.ToString(), DetaileObject3.UP_BUTTON.END, (this.m_practicable <= 0) ? DetaileObject3.CENTER_BUTTON.DECIDE : DetaileObject3.CENTER_BUTTON.DEVELOP, null, delegate()
				{
					MenuScene.m_instance.setFlickFlag(true);
					if (this.m_practicable > 0)
					{
						this.m_go_develop = true;
					}
				}, null, 0, 1, 0, 0, false, true, true));
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
			}
		}
		// Tapping the count badge plays the sound and returns false for this call only, without
		// setting m_go_develop.
		if (this.m_practicable_touch.isTouchUp(input) && this.m_practicable > 0)
		{
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
			return false;
		}
		// Stays false on every later call once m_go_develop is set, because this class does not
		// clear it.
		return !this.m_go_develop;
	}

	/// <summary>
	/// Thumbnails are drawn after the animations and before the texts, and the new badge is drawn
	/// last, only for recipes flagged new at creation.
	/// </summary>
	public void draw()
	{
		this.m_base_anim.draw();
		this.m_arrow_anim.draw();
		this.m_label_anim.draw();
		this.m_practicable_anim.draw();
		this.m_num_anim.draw();
		this.m_thumbnailObjBase.draw();
		this.m_thumbnailObjBase.drawIcon();
		this.m_thumbnailObjDevelop.draw();
		this.m_thumbnailObjDevelop.drawIcon();
		for (int i = 0; i < this.m_textObj.Count; i++)
		{
			this.m_textObj[i].draw();
		}
		if (this.m_new_flag)
		{
			this.m_new_anim.draw();
		}
	}

	/// <summary>
	/// Scans the player's units (tag 0) or ships (tag 1) for copies of m_baseID. m_Num counts every
	/// copy, and m_practicable counts copies that pass forceCheck, are not locked, fail
	/// isItemStatus and meet m_developLevel. Both counts only increase, so they are correct after
	/// one call per label.
	/// </summary>
	public void setMeetDevelop(int tag)
	{
		if (this.m_baseID == 0)
		{
			return;
		}
		if (tag == 0)
		{
			for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
			{
				if (GlobalDatas.m_userdata.m_units[i].id == this.m_baseID)
				{
					this.m_Num++;
					// The unit record's item_id goes to forceCheck and m_item_id goes to
					// isItemStatus; getDevelopServerItemID passes getSeverItemID to both.
					if (!GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_units[i].item_id, -1))
					{
						if (GlobalDatas.m_userdata.m_units[i].lock_flag != 1)
						{
							if (!GameParameter.isItemStatus(0, GlobalDatas.m_userdata.m_units[i].m_item_id))
							{
								if (GlobalDatas.m_userdata.m_units[i].level >= this.m_developLevel)
								{
									this.m_practicable++;
								}
							}
						}
					}
				}
			}
		}
		else
		{
			for (int j = 0; j < GlobalDatas.m_userdata.m_ships.Count; j++)
			{
				if (GlobalDatas.m_userdata.m_ships[j].id == this.m_baseID)
				{
					this.m_Num++;
					if (!GlobalDatas.m_userdata.forceCheck(GlobalDatas.m_userdata.m_ships[j].item_id, -1))
					{
						if (GlobalDatas.m_userdata.m_ships[j].lock_flag != 1)
						{
							if (!GameParameter.isItemStatus(2, GlobalDatas.m_userdata.m_ships[j].m_item_id))
							{
								if (GlobalDatas.m_userdata.m_ships[j].level >= this.m_developLevel)
								{
									this.m_practicable++;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns three strings: the server item id of the base copy to consume, the target id, and
	/// "1" for a unit or "3" for a ship. It returns three "0" strings when nothing qualifies.
	/// </summary>
	public List<string> getDevelopServerItemID()
	{
		// Tracks the smallest surplus of level over m_developLevel. Because the comparison is
		// strict, ties keep the earliest copy in the list. Example: with level 10 required and
		// copies at 12, 10 and 15, the copy at 10 (surplus 0) is chosen.
		int num = 999;
		List<string> list = new List<string>();
		if (this.m_practicable <= 0)
		{
			list.Add("0");
			list.Add("0");
			list.Add("0");
			return list;
		}
		// m_tag is set only to 0 or 1 in this class, and any other value returns an empty list.
		if (this.m_tag == 0)
		{
			MSObject msobject = null;
			for (int i = 0; i < GlobalDatas.m_userdata.m_units.Count; i++)
			{
				MSObject msobject2 = MSObject.createObject(GlobalDatas.m_userdata.m_units[i].m_item_id);
				if (msobject2.getID() == this.m_baseID)
				{
					if (!GlobalDatas.m_userdata.forceCheck(msobject2.getSeverItemID(), -1))
					{
						if (!msobject2.isLock())
						{
							if (!GameParameter.isItemStatus(0, msobject2.getSeverItemID()))
							{
								if (msobject2.getLevel() >= this.m_developLevel)
								{
									if (num > msobject2.getLevel() - this.m_developLevel)
									{
										num = msobject2.getLevel() - this.m_developLevel;
										msobject = msobject2;
									}
								}
							}
						}
					}
				}
			}
			// This relies on the same filters having found a copy, which the m_practicable check
			// above is taken to guarantee.
			list.Add(msobject.getSeverItemID());
			list.Add(this.m_developID.ToString());
			list.Add("1");
		}
		else if (this.m_tag == 1)
		{
			WSObject wsobject = null;
			for (int j = 0; j < GlobalDatas.m_userdata.m_ships.Count; j++)
			{
				WSObject wsobject2 = WSObject.createObject(GlobalDatas.m_userdata.m_ships[j].m_item_id);
				if (wsobject2.getID() == this.m_baseID)
				{
					if (!GlobalDatas.m_userdata.forceCheck(wsobject2.getSeverItemID(), -1))
					{
						if (!wsobject2.isLock())
						{
							if (!GameParameter.isItemStatus(2, wsobject2.getSeverItemID()))
							{
								if (wsobject2.getLevel() >= this.m_developLevel)
								{
									if (num > wsobject2.getLevel() - this.m_developLevel)
									{
										num = wsobject2.getLevel() - this.m_developLevel;
										wsobject = wsobject2;
									}
								}
							}
						}
					}
				}
			}
			list.Add(wsobject.getSeverItemID());
			list.Add(this.m_developID.ToString());
			list.Add("3");
		}
		return list;
	}

	/// <summary>
	/// Root of the row's animation hierarchy; m_base_anim hangs off it.
	/// </summary>
	public IRes_Object develop_label = new IRes_Object(new IRes.Math.Vector3(0f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f);

	/// <summary>
	/// The pos given here is replaced by the row position in AddDevelopRecipesLabel and SetPos.
	/// </summary>
	public IRes_AnimeObject m_base_anim = new IRes_AnimeObject(new IRes.Math.Vector3(30f, 100f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 4, 1f, true);

	public IRes_AnimeObject m_arrow_anim = new IRes_AnimeObject(new IRes.Math.Vector3(115f, 46.5f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 11, 1f, true);

	public IRes_AnimeObject m_label_anim = new IRes_AnimeObject(new IRes.Math.Vector3(320f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 21, 1f, true);

	public IRes_AnimeObject m_new_anim = new IRes_AnimeObject(new IRes.Math.Vector3(15f, 10f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 9, 1f, true);

	public IRes_AnimeObject m_practicable_anim = new IRes_AnimeObject(new IRes.Math.Vector3(50f, 95f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 6, 1f, true);

	public IRes_AnimeObject m_num_anim = new IRes_AnimeObject(new IRes.Math.Vector3(160f, 95f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f, 1f), 8, 1f, true);

	/// <summary>
	/// The hit polygon is in coordinates local to m_practicable_anim, its root.
	/// </summary>
	public IRes_UnityTouchState m_practicable_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(-36f, -15f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, new UnityEngine.Vector2(36f, 15f), -1, new UnityEngine.Vector2[]
	{
		new UnityEngine.Vector2(0f, 2f),
		new UnityEngine.Vector2(75f, 2f),
		new UnityEngine.Vector2(75f, 28f),
		new UnityEngine.Vector2(0f, 28f)
	});

	/// <summary>
	/// Base item consumed by the recipe. A value of 0 makes setMeetDevelop count nothing.
	/// </summary>
	public int m_baseID;

	public int m_developID;

	/// <summary>
	/// Holds the recipe id passed to AddDevelopRecipesLabel, not an inventory item.
	/// </summary>
	public int m_item_id;

	public Vector3 m_pos = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Minimum level a base copy needs in order to count as usable.
	/// </summary>
	public int m_developLevel;

	public ThumbnailObject m_thumbnailObjBase;

	public ThumbnailObject m_thumbnailObjDevelop;

	public List<IRes_TextObject> m_textObj = new List<IRes_TextObject>();

	/// <summary>
	/// 0 for a unit recipe, 1 for a warship recipe.
	/// </summary>
	public byte m_tag;

	/// <summary>
	/// Number of owned base copies that pass every filter in setMeetDevelop. It gates the DEVELOP
	/// button, the badge sequence, dimming and getDevelopServerItemID.
	/// </summary>
	public int m_practicable;

	/// <summary>
	/// Number of owned copies of the base item, whether or not they qualify.
	/// </summary>
	private int m_Num;

	private bool m_new_flag;

	public string m_start_time = string.Empty;

	public string m_end_time = string.Empty;

	/// <summary>
	/// Set by the detail view callback and read by main; this class does not reset it.
	/// </summary>
	public bool m_go_develop;
}
