/*
 * Shows a scrollable confirmation screen for selling a batch of cards in one request. init turns
 * the item list into thumbnails grouped into sections by m_type, adds up the sale price into
 * m_captal and builds the summary text and the two buttons. main, listMain and the callbacks move
 * through a shared dni step value: a button press plays a press animation, then opens a yes/no
 * caution, then sends the network request, then shows a result dialog, and finally reports through
 * m_call and pops the scene. A cancel press skips straight to m_call with 0 and pops the scene.
 */
using IRes;
using IRes.Math;
using System;
using System.Collections.Generic;
using UnityEngine;

public class BlockSale_present : MenuScene.MenuSubScene
{
	/// <summary>
	/// Scene stack owner, used to pop this sub-scene, start network threads and build success and
	/// error handlers.
	/// </summary>
	private MenuScene m_manager;

	/// <summary>
	/// Items offered for sale, taken by reference from the constructor. Their order sets the layout
	/// and their costs set the price.
	/// </summary>
	private List<BlockSale_present.BlockSale_present_data> m_item_list = new List<BlockSale_present.BlockSale_present_data>();



	/// <summary>
	/// One thumbnail per item of a recognised type, positioned in scroll-content coordinates by
	/// init and drawn by listDraw.
	/// </summary>
	private List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();

	/// <summary>
	/// Scrolling container whose content is drawn and updated through listDraw and listMain.
	/// </summary>
	private IResWindowFrame m_frame = new IResWindowFrame();

	private SpriteAnimeObject m_operator = new SpriteAnimeObject();

	/// <summary>
	/// Sum of m_cost over all items, shown in the prompt and added to the user's capital for the
	/// preview.
	/// </summary>
	private int m_captal;

	private IResFontSystem.IResStringData[] m_message;

	/// <summary>
	/// Set to 1 when any item has m_rare of 3 or more, which adds the rare bar and switches to the
	/// warning version of the caution text.
	/// </summary>
	private byte m_rarecheck;

	private SpriteAnimeObject m_rare_bar = new SpriteAnimeObject();

	/// <summary>
	/// Dialog that is currently open. While it is non-null, main does not update the frame, so the
	/// list and buttons take no input.
	/// </summary>
	private CautionObject m_caution;

	private IResTouchButton m_decision_button;

	private IResTouchButton m_cancel_button;

	private SpriteAnimeObject m_messageObj = new SpriteAnimeObject();

	/// <summary>
	/// Press animation for a button. While it is non-null, main ignores everything else until it
	/// ends.
	/// </summary>
	private SpriteAnimeObject m_push_anim;

	/// <summary>
	/// Which button started m_push_anim: 1 means decision, 2 means cancel. It is read when the
	/// animation ends.
	/// </summary>
	private byte m_push_no;

	/// <summary>
	/// Receives 1 after a completed sale or 0 on cancel, just before the scene pops.
	/// </summary>
	public BlockSale_present.Callback m_call;

	public BlockSale_present(MenuScene scene, List<BlockSale_present.BlockSale_present_data> itemlist)
	{
		m_manager = scene;
		m_item_list = itemlist;
		m_captal = 0;
	}

	public override bool isDrawGuide()
	{
		return false;
	}

	/// <summary>
	/// Zeroes m_captal so that the price is recomputed rather than added twice. The thumbnail list
	/// is not cleared here.
	/// </summary>
	public override void init()
	{
		m_rarecheck = 0;
		m_captal = 0;
		// num is the current section's type (99 stands for all special types), num2 is the y
		// offset where that section starts, and num3 counts items placed in it. array counts items
		// per category: unit, ship, character, option part, item, special.
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		int[] array = new int[6];
		if (m_item_list != null)
		{
			for (int i = 0; i < m_item_list.Count; i++)
			{
				if (m_item_list[i].m_rare >= 3)
				{
					m_rarecheck = 1;
				}
				int type = m_item_list[i].m_type;
				switch (type)
				{
				// A section change moves num2 past the previous section. The height is 10 +
				// 110*((num3-1)/cols) + 110, with cols 2 when the previous section was ships and 4
				// otherwise, or 120 if the section was empty. For example, after five characters
				// num2 goes from 95 to 95 + 10 + 110 + 110 = 325, so the next section's first row
				// sits at y 335, 20 below the 100-high second row that ends at 315.
				case 1:
					if (num == 0)
					{
						num = m_item_list[i].m_type;
						array[0] = 0;
						num3 = 0;
						num2 = 95;
					}
					break;
				// When entering a ship section, the previous section's height is always measured
				// at four per row.
				case 2:
					if (num == 0)
					{
						num = m_item_list[i].m_type;
						array[1] = 0;
						num3 = 0;
						num2 = 95;
					}
					if (num != m_item_list[i].m_type)
					{
						num = m_item_list[i].m_type;
						num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 4) + 110) : 120);
						array[1] = 0;
						num3 = 0;
					}
					break;
				case 3:
					if (num == 0)
					{
						num = m_item_list[i].m_type;
						array[2] = 0;
						num3 = 0;
						num2 = 95;
					}
					if (num != m_item_list[i].m_type)
					{
						if (num == 2)
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 2) + 110) : 120);
						}
						else
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 4) + 110) : 120);
						}
						num = m_item_list[i].m_type;
						array[2] = 0;
						num3 = 0;
					}
					break;
				case 4:
					if (num == 0)
					{
						num = m_item_list[i].m_type;
						array[3] = 0;
						num3 = 0;
						num2 = 95;
					}
					if (num != m_item_list[i].m_type)
					{
						if (num == 2)
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 2) + 110) : 120);
						}
						else
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 4) + 110) : 120);
						}
						num = m_item_list[i].m_type;
						array[3] = 0;
						num3 = 0;
					}
					break;
				case 5:
					if (num == 0)
					{
						num = m_item_list[i].m_type;
						array[4] = 0;
						num3 = 0;
						num2 = 95;
					}
					if (num != m_item_list[i].m_type)
					{
						if (num == 2)
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 2) + 110) : 120);
						}
						else
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 4) + 110) : 120);
						}
						num = m_item_list[i].m_type;
						array[4] = 0;
						num3 = 0;
					}
					break;
				case 6:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
					if (num == 0)
					{
						num = 99;
						array[5] = 0;
						num3 = 0;
						num2 = 95;
					}
					if (num != 99)
					{
						if (num == 2)
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 2) + 110) : 120);
						}
						else
						{
							num2 += ((num3 - 1 >= 0) ? (10 + 110 * ((num3 - 1) / 4) + 110) : 120);
						}
						num = 99;
						array[5] = 0;
						num3 = 0;
					}
					break;
				}
				// Units, characters, option parts, items and specials are 100x100 tiles laid out
				// four per row with a 110 pitch. Ships are 200x100 tiles laid out two per row with
				// a 210 pitch. The row y is 10 + 110*row + num2. Units use the list index i for
				// the column and row instead of num3.
				if (m_item_list[i].m_type == 1)
				{
					ThumbnailObject thumbnailObject = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_item_list[i].m_card_id, false), false, 0);
					thumbnailObject.addLvIcon(m_item_list[i].m_level);
					thumbnailObject.setImageSize(100f, 100f);
					thumbnailObject.m_pos = new UnityEngine.Vector2((float)(10 + 110 * (i % 4)), (float)(10 + 110 * (i / 4) + num2));
					// The thumbnail's button is turned off, so the thumbnails are for display
					// only.
					thumbnailObject.m_button.m_active = false;
					array[0]++;
					num3++;
					this.m_thumbnailObj.Add(thumbnailObject);
				}
				else if (m_item_list[i].m_type == 2)
				{
					ThumbnailObject thumbnailObject2 = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(m_item_list[i].m_card_id, false), false, 0);
					thumbnailObject2.addLvIcon(m_item_list[i].m_level);
					thumbnailObject2.setImageSize(200f, 100f);
					thumbnailObject2.m_pos = new UnityEngine.Vector2((float)(10 + 210 * (num3 % 2)), (float)(10 + 110 * (num3 / 2) + num2));
					thumbnailObject2.m_button.m_active = false;
					array[1]++;
					num3++;
					this.m_thumbnailObj.Add(thumbnailObject2);
				}
				else if (m_item_list[i].m_type == 3)
				{
					ThumbnailObject thumbnailObject3 = ThumbnailObject.createObject(GameParameter.createCharaThumbnailPath(m_item_list[i].m_card_id, false, false), false, 0);
					thumbnailObject3.addLvIcon(m_item_list[i].m_level);
					thumbnailObject3.setImageSize(100f, 100f);
					thumbnailObject3.m_pos = new UnityEngine.Vector2((float)(10 + 110 * (num3 % 4)), (float)(10 + 110 * (num3 / 4) + num2));
					thumbnailObject3.m_button.m_active = false;
					array[2]++;
					num3++;
					this.m_thumbnailObj.Add(thumbnailObject3);
				}
				else if (m_item_list[i].m_type == 4)
				{
					ThumbnailObject thumbnailObject4 = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(m_item_list[i].m_card_id, false), false, 0);
					thumbnailObject4.setImageSize(100f, 100f);
					thumbnailObject4.m_pos = new UnityEngine.Vector2((float)(10 + 110 * (num3 % 4)), (float)(10 + 110 * (num3 / 4) + num2));
					thumbnailObject4.m_button.m_active = false;
					array[3]++;
					num3++;
					this.m_thumbnailObj.Add(thumbnailObject4);
				}
				else if (m_item_list[i].m_type == 5)
				{
					ThumbnailObject thumbnailObject5 = ThumbnailObject.createObject(GameParameter.createItemThumbnailPath(m_item_list[i].m_card_id), false, 0);
					thumbnailObject5.setImageSize(100f, 100f);
					thumbnailObject5.m_pos = new UnityEngine.Vector2((float)(10 + 110 * (num3 % 4)), (float)(10 + 110 * (num3 / 4) + num2));
					thumbnailObject5.m_button.m_active = false;
					array[4]++;
					num3++;
					this.m_thumbnailObj.Add(thumbnailObject5);
				}
				else if (m_item_list[i].m_type == 6 || m_item_list[i].m_type == 8 || m_item_list[i].m_type == 9 || m_item_list[i].m_type == 10 || m_item_list[i].m_type == 11 || m_item_list[i].m_type == 12 || m_item_list[i].m_type == 13 || m_item_list[i].m_type == 14 || m_item_list[i].m_type == 15 || m_item_list[i].m_type == 16)
				{
					ThumbnailObject thumbnailObject6 = ThumbnailObject.createObject(GameParameter.createSpecialThumbnailPath(m_item_list[i].m_card_id), false, 0);
					thumbnailObject6.setImageSize(100f, 100f);
					thumbnailObject6.m_pos = new UnityEngine.Vector2((float)(10 + 110 * (num3 % 4)), (float)(10 + 110 * (num3 / 4) + num2));
					thumbnailObject6.m_button.m_active = false;
					array[5]++;
					num3++;
					this.m_thumbnailObj.Add(thumbnailObject6);
				}
				this.m_captal += this.m_item_list[i].m_cost;
			}
			// The summary text reads: price in capital, the item count, the user's current
			// capital, and that capital plus the price passed through Common.CLAMP with 0 and
			// 999999999.
			this.m_message = new IResFontSystem.IResStringData[]
			{
				GameParameter.T(this.m_captal + "CAPITALで、", 1f, Color.black),
				GameParameter.T("\n以下の" + this.m_item_list.Count, 1f, Color.black),
				GameParameter.T("枚のカードを売却しますか？", 1f, Color.black),
				GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital, 1f, Color.blue),
				GameParameter.T("CAPITAL → ", 1f, Color.black),
				GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + this.m_captal).ToString(), 1f, Color.red),
				GameParameter.T("CAPITAL", 1f, Color.black)
			};
		}
		// num4 totals the content rows (ships use ceil(count/2), other groups use ceil(count/4))
		// and num5 counts the non-empty groups. Both feed the scroll height.
		int num4 = 0;
		int num5 = 0;
		for (int j = 0; j < array.Length; j++)
		{
			if (array[j] > 0)
			{
				if (j != 1)
				{
					if (Mathf.CeilToInt((float)array[j] / 4f) == 0)
					{
						num4++;
					}
					else
					{
						num4 += Mathf.CeilToInt((float)array[j] / 4f);
					}
				}
				else if (Mathf.CeilToInt((float)array[j] / 2f) == 0)
				{
					num4++;
				}
				else
				{
					num4 += Mathf.CeilToInt((float)array[j] / 2f);
				}
				num5++;
			}
		}
		this.m_frame.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.listMain), new IResCallBackObject.DrawCallBack(this.listDraw)));
		this.m_frame.m_pos = new IRes.Math.Vector3(200f, 30f, 0f);
		this.m_frame.WidthMax = 460f;
		// The content height is rows*110 + 10 + 100 + 95 plus 10 per group, with a minimum of 420.
		// For example, nine characters give 3 rows in one group, so HeightMax = 330 + 205 + 10 =
		// 545.
		if (110 * num4 + 10 + 100 + 95 + num4 * 10 > 420)
		{
			this.m_frame.HeightMax = (float)(110 * num4 + 10 + 100 + 95 + num5 * 10);
		}
		else
		{
			this.m_frame.HeightMax = 420f;
		}
		this.m_frame.Width = 460f;
		this.m_frame.Height = 420f;
		this.m_frame.drawScrollBerWidth = false;
		this.m_frame.drawScrollBerHeight = true;
		this.m_frame.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		// The buttons, rare bar, message panel and press animation all come from the same
		// animation file and differ only by sequence: 2 decision, 3 cancel, 0 rare bar, 1 message
		// panel, 4 press.
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
		spriteAnimeObject.ChangeSeq(2);
		this.m_decision_button = new IResTouchButton();
		this.m_decision_button.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		this.m_decision_button.Height = 40f;
		this.m_decision_button.Width = 110f;
		this.m_decision_button.noTouchIndex = 2;
		this.m_decision_button.onTouchIndex = 2;
		// Both buttons sit 80 above the bottom of the scroll content, so they appear below the
		// last thumbnails.
		this.m_decision_button.Pos = new UnityEngine.Vector3(80f, this.m_frame.HeightMax - 80f, 0f);
		this.m_decision_button.m_touchSe = 4;
		spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
		spriteAnimeObject.ChangeSeq(3);
		this.m_cancel_button = new IResTouchButton();
		this.m_cancel_button.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		this.m_cancel_button.Height = 40f;
		this.m_cancel_button.Width = 110f;
		this.m_cancel_button.noTouchIndex = 3;
		this.m_cancel_button.onTouchIndex = 3;
		this.m_cancel_button.Pos = new UnityEngine.Vector3(280f, this.m_frame.HeightMax - 80f, 0f);
		this.m_cancel_button.m_touchSe = 3;
		// When no item is rare, m_rare_bar keeps the empty object from its field initialiser, so
		// draw still calls Update and Draw on it.
		if (this.m_rarecheck == 1)
		{
			this.m_rare_bar = new SpriteAnimeObject();
			this.m_rare_bar.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
			this.m_rare_bar.ChangeSeq(0);
			this.m_rare_bar.m_pos.Set(0f, 0f, 0f);
		}
		this.m_messageObj = new SpriteAnimeObject();
		this.m_messageObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
		this.m_messageObj.ChangeSeq(1);
		this.m_messageObj.m_pos.Set(124f, 40f, 0f);
	}

	/// <summary>
	/// Runs once per frame. A pending press animation takes priority. When it ends, the matching
	/// action runs, and nothing else happens that frame.
	/// </summary>
	public override void main(IResInput input)
	{
		if (this.m_push_anim != null)
		{
			if (this.m_push_anim.isEnd())
			{
				this.m_push_anim = null;
				if (this.m_push_no == 1)
				{
					// A decision press moves to step 20 and opens a yes/no dialog. The rare case
					// adds a red warning header before the same price and capital preview.
					this.dni = 20;
					if (this.m_rarecheck == 1)
					{
						IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[]
						{
							GameParameter.T("※※注意※※", 1f, Color.red),
							GameParameter.T("\nRARE以上のカードを選択中です。", 1f, Color.red),
							GameParameter.T("\n" + this.m_captal + "CAPITALで売却しますか？", 1f, Color.black),
							GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital, 1f, Color.blue),
							GameParameter.T("CAPITAL → ", 1f, Color.black),
							GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + this.m_captal).ToString(), 1f, Color.red),
							GameParameter.T("CAPITAL", 1f, Color.black)
						};
						this.setCaution_sell(message, string.Empty);
					}
					else
					{
						IResFontSystem.IResStringData[] message2 = new IResFontSystem.IResStringData[]
						{
							GameParameter.T(this.m_captal + "CAPITALで売却しますか？", 1f, Color.black),
							GameParameter.T("\n" + GlobalDatas.m_userdata.m_capital, 1f, Color.blue),
							GameParameter.T("CAPITAL → ", 1f, Color.black),
							GameParameter.T(Common.CLAMP(999999999, 0, GlobalDatas.m_userdata.m_capital + this.m_captal).ToString(), 1f, Color.red),
							GameParameter.T("CAPITAL", 1f, Color.black)
						};
						this.setCaution_sell(message2, string.Empty);
					}
				}
				else if (this.m_push_no == 2)
				{
					this.callset(0);
					this.m_manager.popScene(1);
				}
			}
			return;
		}
		// Step 20 forwards input to the open dialog. Step 30 is set by the dialog's yes and starts
		// the network sale once, moving on to 99. Step 40 is set by a successful response and
		// opens the result dialog. Step 41 is set when that dialog is closed, and it reports 1 and
		// leaves.
		switch (this.dni)
		{
		case 20:
			if (this.m_caution != null)
			{
				this.m_caution.main(input);
			}
			break;
		case 30:
			this.dni = 99;
			this.Disposel();
			break;
		case 40:
			this.setCautionSingleCapital();
			this.dni = 20;
			break;
		case 41:
			this.callset(1);
			this.m_manager.popScene(1);
			break;
		}
		if (this.m_caution == null)
		{
			this.m_frame.main(input);
		}
	}

	public override void draw()
	{
		IRes2DManager.drawSprite(GameResourcesRoot.TEXTURE_PATH + "bg/bg_kyouka.png", 0f, 0f, 720f, 480f, 1f, Matrix44.createTranslate(0f, 0f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
		// Operator 19 is drawn with its own x offset of -4.8 instead of -44.8. The image size and
		// scale are the same for both.
		if (LocalSaveData.getOperator() == 19)
		{
			IRes2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0f, -272f, 256f, 0f, 0f, Matrix44.createScale(1.35f, 1.35f, 1f) * Matrix44.createTranslate(-4.8f, 480f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
		}
		else
		{
			IRes2DManager.drawSprite(GameParameter.createOperatorPath(LocalSaveData.getOperator()), 0f, -272f, 256f, 0f, 0f, Matrix44.createScale(1.35f, 1.35f, 1f) * Matrix44.createTranslate(-44.8f, 480f, 0f), 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
		}
		this.m_frame.draw();
		if (this.m_messageObj != null)
		{
			this.m_messageObj.Update();
			this.m_messageObj.Draw();
		}
		if (this.m_message != null)
		{
			IRes2DManager.drawText(364f, 50f, 0f, TextAnchor.UpperCenter, this.m_message);
		}
		if (this.m_rare_bar != null)
		{
			this.m_rare_bar.Update();
			this.m_rare_bar.Draw();
		}
		if (this.m_caution != null)
		{
			this.m_caution.draw();
		}
	}

	/// <summary>
	/// Called by the frame's update. It acts only while dni is 0, so button presses are ignored
	/// during dialogs and network steps. Cancel is checked before decision. Each press only starts
	/// the press animation at the button's position and records m_push_no. main performs the action
	/// later. It always returns 0.
	/// </summary>
	public int listMain(IResInput input)
	{
		if (this.dni != 0)
		{
			return 0;
		}
		if (this.m_cancel_button.isTouchUp(input))
		{
			if (this.m_push_anim == null)
			{
				this.m_push_anim = new SpriteAnimeObject();
				this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
				this.m_push_anim.ChangeSeq(4);
				this.m_push_anim.m_pos.Set(280f, this.m_frame.HeightMax - 80f, 0f);
			}
			this.m_push_no = 2;
			return 0;
		}
		if (this.m_decision_button.isTouchUp(input))
		{
			if (this.m_push_anim == null)
			{
				this.m_push_anim = new SpriteAnimeObject();
				this.m_push_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/rare.bytes");
				this.m_push_anim.ChangeSeq(4);
				this.m_push_anim.m_pos.Set(80f, this.m_frame.HeightMax - 80f, 0f);
			}
			this.m_push_no = 1;
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// Called by the frame with its scroll offset. Thumbnails outside the visible range are
	/// skipped, using an 80-unit height from each thumbnail's y for the test.
	/// </summary>
	public void listDraw(IRes.Math.Vector3 scroll)
	{
		for (int i = 0; i < this.m_thumbnailObj.Count; i++)
		{
			if (this.m_frame.drawScope(this.m_thumbnailObj[i].m_pos.y, this.m_thumbnailObj[i].m_pos.y + 80f))
			{
				this.m_thumbnailObj[i].draw();
				this.m_thumbnailObj[i].drawIcon();
			}
		}
		if (this.m_decision_button != null)
		{
			this.m_decision_button.draw();
		}
		if (this.m_cancel_button != null)
		{
			this.m_cancel_button.draw();
		}
		if (this.m_push_anim != null)
		{
			this.m_push_anim.Update();
			this.m_push_anim.Draw();
		}
	}

	/// <summary>
	/// The yes button clears the dialog and sets step 30 to start the sale. The no button returns
	/// to step 0 so the buttons respond again. The capital argument is not used.
	/// </summary>
	public void setCaution_sell(IResFontSystem.IResStringData[] message, string capital = "")
	{
		this.m_caution = CautionObject.createYesNoObject(delegate
		{
			this.m_caution = null;
			this.dni = 30;
		}, delegate
		{
			this.dni = 0;
			this.m_caution = null;
		}, message);
	}

	/// <summary>
	/// Shows the updated capital after a sale. Closing it moves to step 41, where main reports
	/// success and pops the scene.
	/// </summary>
	public void setCautionSingleCapital()
	{
		IResFontSystem.IResStringData[] message = new IResFontSystem.IResStringData[]
		{
			GameParameter.T("売却しました。\n", 1f, Color.black),
			GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.red),
			GameParameter.T("CAPITAL", 1f, Color.black)
		};
		this.m_caution = CautionObject.createCheckBoxObject(delegate
		{
			this.dni = 41;
		}, message);
	}

	public void setCallBack(BlockSale_present.Callback call)
	{
		this.m_call = call;
	}

	/// <summary>
	/// Does nothing if no callback has been set.
	/// </summary>
	public void callset(byte yes_no)
	{
		if (this.m_call != null)
		{
			this.m_call(yes_no);
		}
	}

	/// <summary>
	/// Starts the ticket request thread and the disposal thread together in one connectStart call.
	/// The delegate given to the ticket thread sets dni back to 0.
	/// </summary>
	private void Disposel()
	{
		this.m_manager.connectStart(new NetworkThreadObject[]
		{
			LocalSaveData.createGetTicketThread(this.m_manager, NetworkSetting.IS_DUMMY_CONNECT_PRESENTS, delegate
			{
				this.dni = 0;
			}, false, string.Empty),
			this.createDisposelThread(NetworkSetting.IS_DUMMY_CONNECT_PRESENTS)
		});
	}

	/// <summary>
	/// Collects every item's m_id and re-sums m_cost, independent of m_captal. getTicketID is read
	/// inside the request lambda, so its value is taken when the request is built, not when this
	/// method runs.
	/// </summary>
	private NetworkThreadObject createDisposelThread(bool dummy = true)
	{
		List<string> ids = new List<string>();
		int capital = 0;
		for (int i = 0; i < this.m_item_list.Count; i++)
		{
			ids.Add(this.m_item_list[i].m_id);
			capital += this.m_item_list[i].m_cost;
		}
		return new NetworkThreadObject(() => new PrilaLio.GameConnectProt.disposal_present_Q
		{
			user_id = (int)GlobalDatas.m_userdata.m_userID,
			ticket_id = LocalSaveData.getTicketID(),
			num = (short)ids.Count,
			disposal_list = ids.ToArray(),
			capital = capital
		}, this.m_manager.createSuccessCall(delegate(PrilaLio.GameConnect.GssProtocolBase r)
		{
			// A null response, or a success value other than 1, returns without changing capital,
			// the ticket or dni.
			if (r == null)
			{
				return;
			}
			PrilaLio.GameConnectProt.disposal_present_R result = (PrilaLio.GameConnectProt.disposal_present_R)r;
			if (result.success != 1)
			{
				return;
			}
			// On success the server's capital total replaces the local one, and the used ticket ID
			// is deleted before moving to step 40.
			GlobalDatas.m_userdata.m_capital = result.capital;
			LocalSaveData.deleteTicketID();
			this.dni = 40;
		}), this.m_manager.createErrorCall(delegate
		{
			this.dni = 0;
		}), dummy, 200, 0, false, string.Empty);
	}

	/// <summary>
	/// Plain record for one sale entry. m_type picks the thumbnail source and the layout section,
	/// m_rare of 3 or more triggers the rare warning, m_cost adds to the price, and m_id is sent in
	/// the disposal list.
	/// </summary>
	public class BlockSale_present_data
	{
		public BlockSale_present_data()
		{
		}

		public static BlockSale_present.BlockSale_present_data create(string id, int card_id, short level, byte rare, int cost, int type)
		{
			return new BlockSale_present.BlockSale_present_data
			{
				m_id = id,
				m_card_id = card_id,
				m_level = level,
				m_rare = rare,
				m_cost = cost,
				m_type = type
			};
		}

		public string m_id;

		public int m_card_id;

		public short m_level;

		public byte m_rare;

		public int m_cost;

		public int m_type;
	}

	/// <summary>
	/// Signature of the result handler. It receives 1 when the sale completed or 0 when the screen
	/// was cancelled.
	/// </summary>
	public delegate void Callback(byte yes_no);
}
