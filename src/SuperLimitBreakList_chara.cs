/*
 * Builds and runs a character-card picker used for limit breaking, with two modes chosen by
 * m_cardType. Mode 0 lists the user's characters that have limit-break data and lets one be chosen
 * as the base card. Mode 1 lists only copies of m_targetId and lets up to m_must_num be toggled as
 * material. The flow is: initFunc fills m_charaListBase and calls SortManager, which narrows by
 * series, sorts into m_charaList and calls pageReset to rebuild the thumbnails. listMain handles
 * taps on those thumbnails, and main plus drawFunc run each frame. Selections live in
 * m_selectCardList, and m_comparisonList keeps the starting picks so main can tell whether
 * anything changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IRes;
using IRes.Math;
using UnityEngine;

public class SuperLimitBreakList_chara : SuperLimitBreakList_unit
{
	/// <summary>
	/// The base constructor receives the same arguments, and the assignments below set the same
	/// base fields again. Mode 0 sizes the selection from the incoming list. Other modes size it
	/// with cleanSelectCard(m_must_num). Both loops read selectCardList at every index of the
	/// resized m_selectCardList, so the passed list must be at least that long. Both lists start as
	/// identical copies.
	/// </summary>
	public SuperLimitBreakList_chara(MenuScene manager, byte cardType, int targetId, string mainCardId, List<string> selectCardList, int must_level = 0, int must_num = 0) : base(manager, cardType, targetId, mainCardId, selectCardList, must_level, must_num)
	{
		base.m_manager = manager;
		base.m_cardType = cardType;
		base.m_targetId = targetId;
		base.m_must_level = must_level;
		base.m_must_num = must_num;
		base.m_mainCardId = mainCardId;
		if (base.m_cardType == 0)
		{
			this.cleanSelectCard(selectCardList.Count);
			for (int i = 0; i < base.m_selectCardList.Count; i++)
			{
				base.m_selectCardList[i] = selectCardList[i];
				base.m_comparisonList[i] = selectCardList[i];
			}
		}
		else
		{
			this.cleanSelectCard(base.m_must_num);
			for (int j = 0; j < base.m_selectCardList.Count; j++)
			{
				base.m_selectCardList[j] = selectCardList[j];
				base.m_comparisonList[j] = selectCardList[j];
			}
		}
	}

	/// <summary>
	/// Appends to m_charaListBase without clearing it first, so each call adds the cards again.
	/// Slots with id 0 are skipped, and nothing is added while the character limit-break table is
	/// empty.
	/// </summary>
	public void createList()
	{
		for (int i = 0; i < GlobalDatas.m_userdata.m_chars.Count; i++)
		{
			if (base.m_cardType == 0)
			{
				if (GlobalDatas.m_userdata.m_chars[i].id != 0)
				{
					if (DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count != 0)
					{
						CharaObject characterObject = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
						// Mode 0 keeps only characters for which searchInfo(1, id) finds a
						// limit-break entry.
						if (DataBaseLimitBreak.searchInfo(1, characterObject.getID()) == null)
						{
							continue;
						}
						this.m_charaListBase.Add(characterObject);
						continue;
					}
				}
			}
			else if (base.m_cardType == 1)
			{
				if (GlobalDatas.m_userdata.m_chars[i].id != 0)
				{
					if (DataBaseLimitBreak.m_limitBreakInfoListCHAR.Count != 0)
					{
						CharaObject characterObject2 = CharaObject.createObject(GlobalDatas.m_userdata.m_chars[i].item_id);
						// Mode 1 keeps only copies of the target character, which are the
						// candidate materials.
						if (this.m_targetId == characterObject2.getID())
						{
							this.m_charaListBase.Add(characterObject2);
							continue;
						}
					}
				}
			}
		}
	}

	public void init()
	{
		this.initFunc();
	}

	/// <summary>
	/// The order matters: createList must fill the base list before SortManager runs, and
	/// SortManager ends in pageReset, so m_thumbnailObj is already built when the row count below
	/// is taken.
	/// </summary>
	private void initFunc()
	{
		this.m_manager.test = "強化画面";
		this.m_mode = (byte)0;
		this.createList();
		this.m_sortNo = LocalSaveData.charaListSortNo;

		// A saved sort number that belongs to the raid-boss sorts is reset to 0, both here and in
		// the saved data.
		if (SortMenuObject2.checkRaidBossSort(this.m_sortNo) || m_sortNo < 0)
		{
			this.m_sortNo = 0;
			LocalSaveData.charaListSortNo = 0;
		}
		this.SortManager();
		// Only material mode gets m_botton_3, the confirm button. main greys it out until the
		// selection differs from the starting one.
		if (this.m_cardType == 1)
		{
			SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
			spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
			spriteAnimeObject.ChangeSeq(59);
			this.m_botton_3 = new IResTouchButton();
			this.m_botton_3.Width = 90f;
			this.m_botton_3.Height = 40f;
			this.m_botton_3.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
			this.m_botton_3.onTouchIndex = 59;
			this.m_botton_3.noTouchIndex = 59;
			this.m_botton_3.Pos = new UnityEngine.Vector3(585f, 390f, 0f);
			this.m_botton_3.m_touchSe = 1;
		}
		SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
		spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2plus.bytes");
		spriteAnimeObject2.ChangeSeq(9);
		this.m_botton_sort = new IResTouchButton();
		this.m_botton_sort.Width = 90f;
		this.m_botton_sort.Height = 40f;
		this.m_botton_sort.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
		this.m_botton_sort.noTouchIndex = 9;
		this.m_botton_sort.onTouchIndex = 9;
		this.m_botton_sort.Pos = new UnityEngine.Vector3(45f, 390f, 0f);
		this.m_botton_sort.m_touchSe = 1;
		this.m_title_sort = new SpriteAnimeObject();
		this.m_title_sort.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// A saved sort number at or above m_unit_sort_tag falls back to row 0 of the title
		// animation table.
		this.m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[(LocalSaveData.charaListSortNo >= SortMenuObject2.m_unit_sort_tag) ? 0 : ((int)LocalSaveData.charaListSortNo), 0]);
		this.m_title_sort.m_pos.Set(140f, 380f, 0f);
		this.m_seriesNo = 0;
		this.m_seriesName = null;
		this.m_title = new SpriteAnimeObject();
		this.m_title.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		this.m_title.ChangeSeq(20);
		this.m_title.m_pos.Set(40f, 55f, 0f);
		this.m_storage_num = new SpriteAnimeObject();
		this.m_storage_num.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/list2.bytes");
		// Rows of eight, rounded up: 17 thumbnails give 17/8 = 2 plus 1 for the remainder, so 3
		// rows.
		int num2 = (this.m_thumbnailObj.Count % 8 == 0) ? (this.m_thumbnailObj.Count / 8) : (this.m_thumbnailObj.Count / 8 + 1);
		this.m_listFrame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.listMain), new IResCallBackObject.DrawCallBack(this.listDraw)));
		this.m_listFrame.m_pos = new IRes.Math.Vector3(30f + this.m_anim_offset.x, 100f + this.m_anim_offset.y, this.m_pos.z);
		this.m_listFrame.WidthMax = 650f;
		// Scroll height is rows × 75 plus 5.5 between rows, which matches the 80.5 pitch in
		// pageReset, with a minimum of 316.5. For example, 5 rows give 375 + 22 = 397, while 4
		// rows give exactly 316.5.
		this.m_listFrame.HeightMax = ((float)num2 * 75f + (float)(num2 - 1) * 5.5f > 316.5f) ? ((float)num2 * 75f + (float)(num2 - 1) * 5.5f) : 316.5f;
		this.m_listFrame.Width = 650f;
		this.m_listFrame.Height = 270f;
		this.m_listFrame.drawScrollBerWidth = false;
		this.m_listFrame.drawScrollBerHeight = true;
		this.m_listFrame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		// On its first call, m_main only replaces itself with mainFunc, so mainFunc first runs on
		// the following frame.
		this.m_main = delegate
		{
			this.m_main = new SuperLimitBreakList_unit.CallMain(this.mainFunc);
		};
		this.m_draw = new SuperLimitBreakList_unit.CallMain(this.drawFunc);
	}

	/// <summary>
	/// Builds one thumbnail for each storage slot (m_char_storage), not one per card. Slots past
	/// the end of m_charaList become placeholders. When a series filter is active those slots are
	/// left out, so the grid then holds only the matching cards.
	/// </summary>
	public void pageReset()
	{
		this.m_thumbnailObj.Clear();
		ThumbnailObject.setAnimetionTime();
		for (int i = GlobalDatas.m_userdata.m_char_storage, j = 0; j < i; j++)
		{
			ThumbnailObject thumbnailObject = new ThumbnailObject();
			if (this.m_charaList.Count == 0 || j >= this.m_charaList.Count)
			{
				if (this.m_seriesNo != 0)
				{
					continue;
				}
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(0L, false, false), false, 0);
				thumbnailObject.setImageSize(75f, 75f);
				// Grid of 8 columns with an 80.5 pitch: slot 10 sits in column 2, row 1, that is,
				// offset by (161, 80.5).
				thumbnailObject.m_pos = new UnityEngine.Vector3(0f + this.m_pos.x + this.m_anim_offset.x + 80.5f * (float)(j % 8), 0f + this.m_pos.y + this.m_anim_offset.y + 80.5f * (float)(j / 8), this.m_pos.z);
				thumbnailObject.m_button.m_active = false;
			}
			else
			{
				thumbnailObject = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(this.m_charaList[j].getID(), false, false), false, 0);
				thumbnailObject.m_pos = new UnityEngine.Vector3(0f + this.m_pos.x + this.m_anim_offset.x + 80.5f * (float)(j % 8), 0f + this.m_pos.y + this.m_anim_offset.y + 80.5f * (float)(j / 8), this.m_pos.z);
				thumbnailObject.setImageSize(75f, 75f);
				thumbnailObject.m_button.m_touchSe = 1;
				thumbnailObject.addLvIcon(this.m_charaList[j].getLevel());
				// A card in use gets an icon in either mode, but only material mode dims it. Its
				// button stays active there, and listMain rejects the tap instead.
				if (GlobalDatas.m_userdata.forceCheck(this.m_charaList[j].getSeverItemID(), -1))
				{
					if (this.m_cardType == 1)
					{
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = true;
					}
					thumbnailObject.addUseIcon();
				}
				if (GlobalDatas_V3.m_userdata.forceCheck(this.m_charaList[j].getSeverItemID(), -1))
				{
					if (this.m_cardType == 1)
					{
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = true;
					}
					thumbnailObject.addUseV3Icon();
				}
				if (GlobalDatas.m_userdata.forceLeaderCheck(this.m_charaList[j].getSeverItemID(), 1, -1))
				{
					thumbnailObject.addLeaderIcon();
				}
				// In base-card mode, dimming alone is only visual. Halo, special and not-ready
				// cards stay tappable. Only already-selected cards and cards with an item status
				// get their button turned off.
				if (this.m_cardType == 0)
				{
					if (this.checkSelectCard(this.m_charaList[j].getSeverItemID()))
					{
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = false;
					}
					if (GameParameter.haloCheck(this.m_charaList[j].getID()))
					{
						thumbnailObject.setDim(true);
					}
					if (GameParameter.specialCardCheck((int)this.m_charaList[j].getID()))
					{
						thumbnailObject.setDim(true);
					}
					if (this.m_charaList[j].isLock())
					{
						thumbnailObject.addMyFavoritesIcon();
					}
					if (LocalSaveData.isOpratorCheck(this.m_charaList[j].getSeverItemID()))
					{
						thumbnailObject.addOperator();
					}
					if (GameParameter.isItemStatus(1, this.m_charaList[j].getSeverItemID()))
					{
						thumbnailObject.addStatusIcon(GameParameter.getItemStatus(1, this.m_charaList[j].getSeverItemID()));
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = false;
					}
					// Dims unless the limit-break status is 3, or the status is 2 and the level
					// has reached getLimitLevel for that rarity and level cap.
					if (GameParameter.getLimitBreakStatus(this.m_charaList[j].getRarity(), this.m_charaList[j].getLevelcap()) != 3 && (GameParameter.getLimitBreakStatus(this.m_charaList[j].getRarity(), this.m_charaList[j].getLevelcap()) != 2 || this.m_charaList[j].getLevel() < GameParameter.getLimitLevel(this.m_charaList[j].getRarity(), this.m_charaList[j].getLevelcap())))
					{
						thumbnailObject.setDim(true);
					}
				}
				else
				{
					// In material mode the base card itself, locked cards, operator cards, cards
					// with an item status and cards below m_must_level are all dimmed and
					// disabled. Each thumbnail gets a sell mark that shows whether the card is
					// picked.
					if (this.m_mainCardId == this.m_charaList[j].getSeverItemID())
					{
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = false;
					}
					thumbnailObject.addSell();
					if (this.checkSelectCard_material(this.m_charaList[j].getSeverItemID()))
					{
						thumbnailObject.setSell(true);
					}
					if (this.m_charaList[j].isLock())
					{
						thumbnailObject.addMyFavoritesIcon();
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = false;
					}
					if (LocalSaveData.isOpratorCheck(this.m_charaList[j].getSeverItemID()))
					{
						thumbnailObject.addOperator();
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = false;
					}
					if (GameParameter.isItemStatus(1, this.m_charaList[j].getSeverItemID()))
					{
						thumbnailObject.addStatusIcon(GameParameter.getItemStatus(1, this.m_charaList[j].getSeverItemID()));
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = false;
					}
					if (this.m_charaList[j].getLevel() < this.m_must_level)
					{
						thumbnailObject.setDim(true);
						thumbnailObject.m_button.m_active = false;
					}
				}
			}
			this.m_thumbnailObj.Add(thumbnailObject);
		}
	}

	/// <summary>
	/// Returns early until initFunc has set m_main. While m_sortMenu is open, it takes all input
	/// and the list itself is not updated.
	/// </summary>
	public void main(IResInput input)
	{
		this.m_input = input;
		if (this.m_main == null)
		{
			return;
		}
		// Actions wait for the push animation to finish, and m_mode2 then selects the action: 1
		// opens the sort/filter menu, 2 confirms the materials.
		if (this.m_push_anim != null && this.m_push_anim.isEnd())
		{
			this.m_push_anim = null;
			switch (this.m_mode2)
			{
			case 1:
				MenuScene.m_instance.addGGeneObject(new SortMenuObject2_overlap((int)this.m_sortNo, (int)this.m_seriesNo, delegate(int no, int series, IFilterContent filter)
				{
					this.m_sortNo = (byte)no;
					this.m_seriesNo = (byte)series;
					this.m_filter = filter;
					// An unknown series number is reset to 0, which brings back the unfiltered
					// list.
					if (this.m_seriesNo != 0)
					{
						string seriesName = SortMenuObject2.getSeriesName(this.m_seriesNo);
						if (seriesName != null)
						{
							this.m_seriesName = SeriesNameScroll.createSeriesNameScroll(new IRes.Math.Vector3(0f, 0f, 0f), seriesName);
						}
						else
						{
							this.m_seriesNo = 0;
							this.m_seriesName = null;
						}
					}
					LocalSaveData.charaListSortNo = this.m_sortNo;
					LocalSaveData.save_file();
					this.m_title_sort.ChangeSeq(SortMenuObject2.sortType1animNo[this.m_sortNo, 0]);
					// The filter must run after the sort, because SortManager rebuilds m_charaList
					// from m_charaListBase and drops any earlier filtering.
					this.SortManager();
					this.FilterManager();
				}, 0, 2, false, this.m_filter));
				this.m_mode2 = 0;
				break;
			case 2:
				if (this.m_cardType == 1)
				{
					// Hands the picked materials back through CBMaterialCard and ends the list, in
					// material mode only.
					this.CBMaterialCard(this.m_selectCardList);
					this.m_mode2 = 0;
					this.m_isEnd = true;
				}
				break;
			}
		}
		if (this.m_sortMenu != null)
		{
			this.m_sortMenu.main(input);
			if (this.m_sortMenu.isEnd())
			{
				this.m_sortMenu = null;
			}
			return;
		}
		this.m_main();
		List<string> selectList = new List<string>();
		List<string> comparisonList = new List<string>();
		for (int i = 0; i < this.m_selectCardList.Count; i++)
		{
			selectList.Add(this.m_selectCardList[i]);
		}
		for (int j = 0; j < this.m_comparisonList.Count; j++)
		{
			comparisonList.Add(this.m_comparisonList[j]);
		}
		// Both copies are sorted by numeric value, largest first, so the check ignores the order
		// of picks. Every entry must parse as a long, or long.Parse throws.
		selectList.Sort((string x, string y) => long.Parse(x).CompareTo(long.Parse(y)) * -1);
		comparisonList.Sort((string x, string y) => long.Parse(x).CompareTo(long.Parse(y)) * -1);
		// Confirm is disabled while the current picks equal the starting picks, so confirming
		// always means some change was made.
		if (selectList.SequenceEqual(comparisonList))
		{
			if (this.m_botton_3 != null)
			{
				this.m_botton_3.m_object.color = new SpriteAnimetion.Color(64f, 64f, 64f, 255f);
				this.m_botton_3.m_active = false;
			}
		}
		else if (this.m_botton_3 != null)
		{
			this.m_botton_3.m_object.color = new SpriteAnimetion.Color(128f, 128f, 128f, 255f);
			this.m_botton_3.m_active = true;
		}
		if (this.m_seriesNo != 0 && this.m_seriesName != null)
		{
			this.m_seriesName.main(input);
		}
	}

	protected void drawFunc()
	{
		if (this.m_cardType == 1)
		{
			// The same text is drawn twice, in black offset by 2 and then in white, which gives a
			// drop shadow.
			IRes2DManager.drawText("選択数 " + base.getSelectCardNum().ToString() + "／" + base.m_must_num.ToString(), 272f + this.m_pos.x + this.m_anim_offset.x, 62f, 0f, new Color(0f, 0f, 0f), 12f, 12f, TextAnchor.UpperLeft);
			IRes2DManager.drawText("選択数 " + base.getSelectCardNum().ToString() + "／" + base.m_must_num.ToString(), 270f + this.m_pos.x + this.m_anim_offset.x, 60f, 0f, new Color(1f, 1f, 1f), 12f, 12f, TextAnchor.UpperLeft);
		}
		this.m_listFrame.m_pos.set(30f + this.m_anim_offset.x, 100f + this.m_anim_offset.y, 0f);
		this.m_listFrame.draw();
		if (this.m_botton_3 != null)
		{
			this.m_botton_3.Pos.Set(585f + this.m_anim_offset.x, 390f, 0f);
			this.m_botton_3.draw();
		}
		if (this.m_botton_sort != null)
		{
			this.m_botton_sort.Pos.Set(45f + this.m_anim_offset.x, 390f, 0f);
			this.m_botton_sort.draw();
		}
		if (this.m_storage_num != null)
		{
			// Draws "owned / capacity" from sprite sequences, where a digit d uses sequence d + 9.
			// For example, 123 owned draws sequences 10, 11 and 12 at x 510, 525 and 540. Only
			// three digits per number are drawn.
			this.m_storage_num.drawSetSequenceAndTime(8, 0f, Matrix44.createTranslate(555f + this.m_anim_offset.x, 65f, 0f));
			int num = GlobalDatas.m_userdata.m_chars.Count;
			this.m_storage_num.drawSetSequenceAndTime((short)(num / 100 + 9), 0f, Matrix44.createTranslate(510f + this.m_anim_offset.x, 65f, 0f));
			num %= 100;
			this.m_storage_num.drawSetSequenceAndTime((short)(num / 10 + 9), 0f, Matrix44.createTranslate(525f + this.m_anim_offset.x, 65f, 0f));
			num %= 10;
			this.m_storage_num.drawSetSequenceAndTime((short)(num + 9), 0f, Matrix44.createTranslate(540f + this.m_anim_offset.x, 65f, 0f));
			short num2 = GlobalDatas.m_userdata.m_char_storage;
			this.m_storage_num.drawSetSequenceAndTime((short)(num2 / 100 + 9), 0f, Matrix44.createTranslate(570f + this.m_anim_offset.x, 65f, 0f));
			num2 %= 100;
			this.m_storage_num.drawSetSequenceAndTime((short)(num2 / 10 + 9), 0f, Matrix44.createTranslate(585f + this.m_anim_offset.x, 65f, 0f));
			num2 %= 10;
			this.m_storage_num.drawSetSequenceAndTime((short)(num2 + 9), 0f, Matrix44.createTranslate(600f + this.m_anim_offset.x, 65f, 0f));
		}
		if (this.m_push_anim != null)
		{
			this.m_push_anim.Update();
			this.m_push_anim.Draw();
		}
		if (this.m_title != null)
		{
			this.m_title.m_pos.Set(40f + this.m_anim_offset.x, 55f, 0f);
			this.m_title.Update();
			this.m_title.Draw();
		}
		if (this.m_title_sort != null)
		{
			this.m_title_sort.m_pos.Set(140f + this.m_anim_offset.x, 380f, 0f);
			this.m_title_sort.Update();
			this.m_title_sort.Draw();
		}
		if (this.m_sortMenu != null)
		{
			this.m_sortMenu.draw();
		}
		// Before the detail object is drawn, text queued so far is flushed, depth is cleared over
		// the 720×480 screen and a full-screen sprite is drawn, so the detail appears above the
		// list.
		if (this.m_detaileObj != null)
		{
			IRes2DManager.textBufferDraw();
			IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			IRes2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, 0f, 0f, 0f, 0.75f, 0f, 0f, 1f, 1f);
			this.m_detaileObj.draw(0);
		}
		if (this.m_seriesNo != 0 && this.m_seriesName != null)
		{
			this.m_seriesName.m_frame.m_pos.set(144f + this.m_anim_offset.x, 415f, 0f);
			this.m_seriesName.draw();
		}
	}

	/// <summary>
	/// Acts on the first released thumbnail only, since every path breaks out of the loop, and
	/// always returns 0. Thumbnails use index i, while m_charaList is read at i + m_listStartNum.
	/// Taps on placeholder slots past the list end are ignored.
	/// </summary>
	public int listMain(IResInput input)
	{
		for (int i = 0; i < this.m_thumbnailObj.Count; i++)
		{
			if (this.m_thumbnailObj[i].isTouchUp(input))
			{
				if (i >= this.m_charaList.Count)
				{
					break;
				}
				this.m_listSelectNoNow = i + this.m_listStartNum;
				// In base-card mode, an already-selected card is ignored. Otherwise a detail view
				// opens, and its decide callback passes the card to CBBaseCard with 1, restores
				// flicking and ends the list. Both branches build the same view.
				if (this.m_cardType == 0)
				{
					if (this.checkSelectCard(this.m_charaList[this.m_listSelectNoNow].getSeverItemID()))
					{
						break;
					}
					if (GlobalDatas.m_userdata.forceCheck(this.m_charaList[this.m_listSelectNoNow].getSeverItemID(), -1))
					{
						MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new UnityEngine.Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA, this.m_charaList[this.m_listSelectNoNow].getSeverItemID(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate
						{
							this.CBBaseCard(1, this.m_charaList[this.m_listSelectNoNow].getSeverItemID());
							MenuScene.m_instance.setFlickFlag(true);
							this.m_isEnd = true;
						}, null, 0, 1, 0, 0, false, true, true));
					}
					else
					{
						MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(new UnityEngine.Vector3(0f, 0f, 0f), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.INDEX_CHARA, this.m_charaList[this.m_listSelectNoNow].getSeverItemID(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.DECIDE, null, delegate
						{
							this.CBBaseCard(1, this.m_charaList[this.m_listSelectNoNow].getSeverItemID());
							MenuScene.m_instance.setFlickFlag(true);
							this.m_isEnd = true;
						}, null, 0, 1, 0, 0, false, true, true));
					}
					break;
				}
				// In material mode, taps on the base card or on a card in use in either dataset do
				// nothing, even though the thumbnail may still be active.
				if (this.m_mainCardId == this.m_charaList[this.m_listSelectNoNow].getSeverItemID())
				{
					break;
				}
				string severItemID = this.m_charaList[this.m_listSelectNoNow].getSeverItemID();
				if (GlobalDatas.m_userdata.forceCheck(severItemID, -1) || GlobalDatas_V3.m_userdata.forceCheck(severItemID, -1))
				{
					break;
				}
				// Tapping toggles the pick. Removing is always allowed, but adding is refused once
				// getMaterialCardNum has reached m_must_num.
				if (this.checkSelectCard_material(this.m_charaList[this.m_listSelectNoNow].getSeverItemID()))
				{
					this.m_thumbnailObj[i].setSell(false);
					this.deleteSelectCard(this.m_charaList[this.m_listSelectNoNow].getSeverItemID());
				}
				else
				{
					if (base.getMaterialCardNum() >= this.m_must_num)
					{
						break;
					}
					this.m_thumbnailObj[i].setSell(true);
					this.addSelectCard(this.m_charaList[this.m_listSelectNoNow].getSeverItemID());
					break;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// With no series filter, m_charaList is the same list object as m_charaListBase, so the sorts
	/// below also reorder the base list. With a filter, a copy is narrowed instead.
	/// </summary>
	public void SortManager()
	{
		if (this.m_seriesNo == 0)
		{
			this.m_charaList = this.m_charaListBase;
		}
		else
		{
			this.m_charaList = new List<CharaObject>(this.m_charaListBase);
			// The loop runs backwards so that removing an element does not skip the next one.
			for (int i = this.m_charaList.Count - 1; i >= 0; i--)
			{
				if (DataBaseChara.searchIDInfo(this.m_charaList[i].getID()).series != this.m_seriesNo)
				{
					this.m_charaList.Remove(this.m_charaList[i]);
				}
			}
		}
		// An empty list skips sorting but still rebuilds the page, so every slot becomes a
		// placeholder or is omitted.
		if (this.m_charaList.Count == 0)
		{
			this.pageReset();
			return;
		}
		// Even numbers use direction 1 and odd numbers direction 0 of the same key. 12, 13 and any
		// other value fall through with no key sort.
		switch (this.m_sortNo)
		{
		case 0:
			SortObject.SortLv(this.m_charaList, 1);
			break;
		case 1:
			SortObject.SortLv(this.m_charaList, 0);
			break;
		case 2:
			SortObject.SortAttack(this.m_charaList, 1);
			break;
		case 3:
			SortObject.SortAttack(this.m_charaList, 0);
			break;
		case 4:
			SortObject.SortDefense(this.m_charaList, 1);
			break;
		case 5:
			SortObject.SortDefense(this.m_charaList, 0);
			break;
		case 6:
			SortObject.SortAbs(this.m_charaList, 1);
			break;
		case 7:
			SortObject.SortAbs(this.m_charaList, 0);
			break;
		case 8:
			SortObject.SortRarity(this.m_charaList, 1);
			break;
		case 9:
			SortObject.SortRarity(this.m_charaList, 0);
			break;
		case 10:
			SortObject.SortCost(this.m_charaList, 1);
			break;
		case 11:
			SortObject.SortCost(this.m_charaList, 0);
			break;
		case 14:
			SortObject.SortArousal(this.m_charaList, 1);
			break;
		case 15:
			SortObject.SortArousal(this.m_charaList, 0);
			break;
		}
		// These three sorts run after the selected sort on every call, whatever sort number is
		// chosen.
		SortObject.SortForce(this.m_charaList, 0, true);
		SortObject.SortIchioshi(this.m_charaList, 0);
		SortObject.SortLeader(this.m_charaList, 0);
		this.pageReset();
	}

	/// <summary>
	/// Filters the already sorted m_charaList in place of itself and rebuilds the page. A filter
	/// that is not a CharaFilterContent is passed on as null by the as-cast.
	/// </summary>
	public void FilterManager()
	{
		CharaFilterMenu.CharaFilterContent charaFilterContent = this.m_filter as CharaFilterMenu.CharaFilterContent;
		if (this.m_charaList.Count == 0)
		{
			this.pageReset();
			return;
		}
		this.m_charaList = FilterObject.Filter(this.m_charaList, charaFilterContent);
		this.pageReset();
	}
}
