/*
 * Runs a scripted tutorial version of the strengthen list popup as a per-frame state machine in
 * main, which moves m_mode from 0 to 10 as navigation text finishes, pointed-at buttons are
 * touched and button effects end. Each touch step shows a finger pointer, waits for one touch,
 * starts an effect with create_button_effect, and acts once that effect ends. Callbacks from the
 * overlap selection screen, the confirmation dialog and the detail view set m_mode to 3, 7 and 9
 * from outside the switch. init writes a unit and a fixed capital into the global user data so the
 * selection and cost display have data to show.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Color = UnityEngine.Color;

/// <summary>
/// Drives the inherited list with a fixed sequence; m_mode is the tutorial step and is kept
/// separate from the inherited m_step, which the sequence sets alongside it.
/// </summary>
public class NewTutorialStrengthenList : NewStrengthenList
{
	/// <summary>
	/// Text for the current step; set to null after the first run of text, then replaced when
	/// entering modes 3 and 5 and when the strengthen animation ends, so draw must check it for
	/// null.
	/// </summary>
	private TutorialNaviObject m_navi;

	/// <summary>
	/// Created lazily for each step and cleared on the touch that ends the step; advanced once per
	/// frame after the switch in main.
	/// </summary>
	private FingerAnimObject m_finger;

	/// <summary>
	/// Detail view opened by conform; while it is non-null, draw dims the screen beneath it.
	/// </summary>
	private DetaileObject3 detaile_MS;

	private int m_mode;

	/// <summary>
	/// The popup slides in from start and out left to right; init runs before Set_Object.
	/// </summary>
	public static NewTutorialStrengthenList createObject(DevelopTopWindow _paresent, NewStrengthenList.TYPE _type, GGenePopObject.SLIDETYPE start = GGenePopObject.SLIDETYPE.RtoL)
	{
		NewTutorialStrengthenList newTutorialStrengthenList = new NewTutorialStrengthenList();
		newTutorialStrengthenList.m_type = _type;
		newTutorialStrengthenList.m_paresent = _paresent;
		newTutorialStrengthenList.popup = GGenePopObject.createObject(start, GGenePopObject.SLIDETYPE.LtoR, 1.5f, null, null, null, null, null);
		newTutorialStrengthenList.init();
		newTutorialStrengthenList.Set_Object();
		// The popup is started here only when start is the enum's zero value.
		if (start == 0)
		{
			newTutorialStrengthenList.popup.startPopUP();
		}
		return newTutorialStrengthenList;
	}

	public override void init()
	{
		base.popup.Object_Pos = new List<Vector3>();
		// Slot 0 of m_deliveryCardList holds the base card and the rest hold materials, so a WS
		// list gets 9 slots and 9 zero positions, followed by 4 fixed positions (13 in all).
		if (this.m_type == NewStrengthenList.TYPE.WS)
		{
			this.ListViweMax = 8;
		}
		else
		{
			this.ListViweMax = 16;
		}
		for (int i = 0; i < this.ListViweMax + 1; i++)
		{
			this.m_deliveryCardList.Add("-1");
			base.popup.Object_Pos.Add(Vector3.zero);
		}
		base.popup.Object_Pos.Add(new Vector3(240f, 130f, 0f));
		base.popup.Object_Pos.Add(new Vector3(49f, 130f, 0f));
		base.popup.Object_Pos.Add(new Vector3(580f, 260f, 0f));
		base.popup.Object_Pos.Add(new Vector3(600f, 280f, 0f));
		// The list view sits at 240,130, the same as the first fixed position added above.
		this.m_materialView.addObject(new IResCallBackObject(new IResCallBackObject.MainCallBack(this.listMain), new IResCallBackObject.DrawCallBack(this.listDraw)));
		this.m_materialView.m_pos = new IRes.Math.Vector3(240f, 130f, 0f);
		this.m_materialView.WidthMax = 325f;
		this.m_materialView.HeightMax = 163f;
		this.m_materialView.Width = 325f;
		this.m_materialView.Height = 163f;
		this.m_materialView.drawScrollBerWidth = false;
		this.m_materialView.m_frameColor = new Color(0.5f, 0.5f, 0.5f, 0f);
		// This changes the shared global user data, not a tutorial copy.
		GlobalDatas.m_userdata.m_units.Add(UnitData.createObject(30000301, 1, 0, "1", 0, 0, 0));
		GlobalDatas.m_userdata.m_capital = 20000;
		this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]
		{
			1,
			2,
			3,
			4,
			5,
			7,
			8
		}), false, false);
	}

	public override void main(IResInput input)
	{
		// Until the popup's slide animation ends, no step runs and the finger is not advanced.
		if (!base.popup.isInOutEnd())
		{
			return;
		}
		switch (this.m_mode)
		{
		case 0:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
			}
			else
			{
				// Clearing the text hides it in draw, and the finger now points at the base card
				// button.
				this.m_navi = null;
				this.m_mode = 1;
				this.m_finger = new FingerAnimObject(130f, 160f, 45f);
			}
			break;
		case 1:
			if (this.m_basecardbutton.isTouchUp(input))
			{
				base.create_button_effect("kyouka2", 15, new Vector3(49f, 131f, 0f), 1f, 1f, 1f);
				this.m_finger = null;
				this.m_mode = 2;
			}
			break;
		case 2:
			if (this.button_effect != null)
			{
				if (this.button_effect.isEnd())
				{
					this.button_effect = null;
					// The selection screen is created with tutorial value 3, and its callback
					// drives the move to mode 3.
					NewTutorialStrengthenList.Tutorial_NEWStrengthenListObject_overlap @object = new NewTutorialStrengthenList.Tutorial_NEWStrengthenListObject_overlap(3);
					@object.setCBBaseCard(delegate(int tag, string id)
					{
						// A "-1" id means no card was chosen, so the step does not advance.
						if (id != "-1")
						{
							this.m_type = (NewStrengthenList.TYPE)tag;
							// The sprite sequence is the type offset by 3; tag 0 gives sequence 3.
							this.popup.sprites[2].sprites.ChangeSeq((short)(this.m_type + 3));
							this.popup.sprites[2].sprites.Update();
							this.m_step = NewStrengthenList.STEP.OBJECTSELECT;
							this.m_materialcardbutton.m_active = true;
							this.change_tag();
							// Slot 0 must be set before MSObject and createMaterialCard read it.
							this.m_deliveryCardList[0] = id;
							this.m_baseCardObj_MS = MSObject.createObject(this.m_deliveryCardList[0]);
							this.createMaterialCard();
							this.getNeedCapital();
							if (this.choiceCheck())
							{
								this.m_choiceFlag = true;
							}
							else
							{
								this.m_choiceFlag = false;
							}
							this.m_mode = 3;
							this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]
							{
								9
							}), false, false);
						}
					});
					MenuScene.m_instance.addGGeneObject(@object);
				}
			}
			break;
		case 3:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
			}
			else
			{
				if (this.m_finger == null)
				{
					this.m_finger = new FingerAnimObject(620f, 220f, 45f);
				}
				if (base.popup.buttons[1].button.isTouchUp(input))
				{
					this.m_mode = 4;
					base.create_button_effect("kyouka2", 19, base.popup.buttons[1].button.Pos, 1f, 1f, 1f);
					this.m_finger = null;
				}
			}
			break;
		case 4:
			if (this.button_effect.isEnd())
			{
				// Clears the stored touch so the button does not fire again when the normal flow
				// reads it.
				base.popup.buttons[1].istouchup = false;
				this.button_effect = null;
				// Picks four materials automatically, then recomputes the cost for the
				// confirmation text.
				this.choiceMaterialList(4, true);
				this.getNeedCapital();
				this.m_step = NewStrengthenList.STEP.FINAL;
				this.m_mode = 5;
				this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]
				{
					10,
					11
				}), false, false);
			}
			break;
		case 5:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
			}
			else
			{
				if (this.m_finger == null)
				{
					this.m_finger = new FingerAnimObject(340f, 390f, 45f);
				}
				if (base.popup.buttons[2].button.isTouchUp(input))
				{
					this.m_mode = 6;
					this.m_finger = null;
					base.create_button_effect("kyouka2", 22, base.popup.buttons[2].button.Pos, 1f, 1f, 1f);
				}
			}
			break;
		// kyouka opens a dialog whose accept callback sets mode 7; until then button_effect is
		// null and this case does nothing.
		case 6:
			if (this.button_effect != null)
			{
				if (this.button_effect.isEnd())
				{
					this.button_effect = null;
					this.kyouka();
				}
			}
			break;
		case 7:
			// endkyouka runs for exactly one frame before the animation phase.
			this.endkyouka();
			this.m_mode = 8;
			break;
		case 8:
			if (this.m_strengthen_animObj != null)
			{
				this.m_strengthen_animObj.main(input);
				if (this.m_strengthen_animObj.isEnd())
				{
					this.m_step = NewStrengthenList.STEP.OBJECTSELECT;
					this.m_strengthen_animObj = null;
					this.m_navi = new TutorialNaviObject(TutorialTextDataBase.createTutorialText2(new int[]
					{
						12,
						13,
						14,
						15
					}), false, false);
					// conform opens the detail view that the rest of this case steps through.
					this.conform();
				}
				// While the animation plays, the return skips the finger update at the bottom of
				// main.
				return;
			}
			else if (this.detaile_MS != null)
			{
				this.detaile_MS.exec(input, true);
				if (this.m_finger == null && this.detaile_MS.getInitMoveEnd())
				{
					this.m_finger = new FingerAnimObject(490f, 370f, 320f);
				}
			}
			break;
		case 9:
			// Mode 9 is set by the detail view's close callback.
			this.detaile_MS = null;
			this.m_finger = null;
			this.m_mode = 10;
			break;
		case 10:
			if (!this.m_navi.getEndCheck())
			{
				this.m_navi.main(input);
			}
			else if (this.m_finger == null)
			{
				this.m_finger = new FingerAnimObject(230f, 30f, 170f);
				TutorialNewKyoukaMainmenu.m_state = 1;
			}
			break;
		}
		if (this.m_finger != null)
		{
			this.m_finger.main();
		}
	}

	public override void draw()
	{
		// The order of calls sets the layering: list, then the dimmed detail view, then navigation
		// text, then the finger.
		base.draw();
		if (this.detaile_MS != null)
		{
			IRes2DManager.textBufferDraw();
			// The depth clear and the full-screen sprite place the detail view above everything
			// the list drew.
			IRes2DManager.clearDepth(0f, 0f, 720f, 480f, 100f);
			IRes2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, 0f, 0f, 0f, 0.75f, 0f, 0f, 1f, 1f);
			this.detaile_MS.draw(0);
		}
		if (this.m_navi != null && !this.m_navi.getEndCheck())
		{
			IRes2DManager.sendBuffer();
			this.m_navi.draw();
		}
		if (this.m_finger != null && base.popup.isInOutEnd())
		{
			this.m_finger.draw();
		}
	}

	/// <summary>
	/// Builds the confirmation text, showing capital before and after the cost; with 20000 held and
	/// m_capital 3000, it reads 20000 ⇒ 17000.
	/// </summary>
	private void kyouka()
	{
		IResFontSystem.IResStringData[] st = null;
		st = new IResFontSystem.IResStringData[]
		{
			GameParameter.T("強化素材はなくなります。", 1f, Color.red),
			GameParameter.T("\nＭＳを強化しますか？", 1f, Color.white),
			GameParameter.T("\n所持CAPITAL：", 1f, Color.white),
			GameParameter.T(GlobalDatas.m_userdata.m_capital.ToString(), 1f, Color.cyan),
			GameParameter.T(" ⇒ ", 1f, Color.white),
			GameParameter.T((GlobalDatas.m_userdata.m_capital - this.m_capital).ToString(), 1f, Color.red)
		};
		global::MissionListObjectTutorial.MissonDetailTutorial.CautionYN.createAddObject(delegate
		{
			this.createMaterialCard();
			// Takes a before snapshot of the base card so conform can show the change after the
			// experience is applied.
			this.m_baseCardObjBefore_MS = MSObject.createObject(this.m_baseCardObj_MS.getSeverItemID());
			this.m_baseCardObjBefore_MS.noLink();
			this.m_baseCardObj_MS.setNowExp(this.m_exp);
			this.m_deliveryCardList_cardId.Clear();
			// Starts at 1 to skip the base card in slot 0, and skips empty "-1" slots; an id not
			// found among units is looked up in op data.
			for (int i = 1; i < this.m_deliveryCardList.Count; i++)
			{
				if (!(this.m_deliveryCardList[i] == "-1"))
				{
					UnitData unitData = GlobalDatas.m_userdata.searchItemIDUnitSaveData(this.m_deliveryCardList[i]);
					if (unitData != null)
					{
						this.m_deliveryCardList_cardId.Add(unitData.id);
					}
					else
					{
						this.m_deliveryCardList_cardId.Add(GlobalDatas.m_userdata.searchItemIDOpSaveData(this.m_deliveryCardList[i]).id);
					}
				}
			}
			this.m_mode = 7;
		}, st);
	}

	private void conform()
	{
		// Resets every slot, including slot 0, to "-1", so the check below always takes the
		// MAINSELECT branch and dims all three buttons.
		this.m_deliveryCardList.Clear();
		for (int i = 0; i < this.ListViweMax + 1; i++)
		{
			this.m_deliveryCardList.Add("-1");
		}
		this.m_runFlag = false;
		this.m_limitFlag = false;
		this.m_choiceFlag = false;
		this.m_exp = 0;
		// -1 marks the cost as not yet calculated.
		this.m_capital = -1;
		this.createMaterialCard();
		int tag = 0;
		this.detaile_MS = DetaileObject3.createObject(new Vector3(0f, 0f, -5f), DetaileObject3.START.FADE, DetaileObject3.DATATYPE.INDEX_UNIT, this.m_baseCardObj_MS.getSeverItemID(), DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.TOP, null, delegate()
		{
			this.m_mode = 9;
		}, null, 1, 1, tag, 0, false, true, null);
		this.detaile_MS.m_close.m_active = false;
		// This must run before the snapshot is released below.
		this.detaile_MS.fluctuationMSObject(this.m_baseCardObjBefore_MS);
		if (this.m_deliveryCardList[0] == "-1")
		{
			this.m_step = NewStrengthenList.STEP.MAINSELECT;
			for (int j = 0; j < 3; j++)
			{
				this.popup.buttons[j].button.m_object.color = new SpriteAnimetion.Color(0.4f, 0.4f, 0.4f, 0.7f);
			}
			this.popup.sprites[3].sprites.m_pos = new Vector3(120f, 200f, 0f);
			this.popup.sprites[3].isInForm = false;
		}
		this.m_baseCardObjBefore_MS = null;
	}

	public class Tutorial_NEWStrengthenListObject_overlap : NEWStrengthenListObject_overlap
	{
		/// <summary>
		/// Modes 0 and 2 slide the panel in and out by m_speed within 0 to 720; mode 1 runs the
		/// list; mode 3 sends the chosen card to the callback and finishes.
		/// </summary>
		public override void _main(IResInput input)
		{
			if (this.m_end)
			{
				return;
			}
			if (base.isEnd())
			{
				this.m_end = true;
				if (this.g_menu)
				{
					MenuScene.m_instance.on_menu = false;
				}
				return;
			}
			if (this.m_push_anim != null)
			{
				if (this.m_push_anim.isEnd())
				{
					this.m_push_anim = null;
					this.m_mode = 2;
				}
				return;
			}
			if (this.m_mode == 0)
			{
				this.m_offset.x = Common.CLAMP(720f, 0f, this.m_offset.x - this.m_speed.x);
				this.m_offset.y = Common.CLAMP(100f, 0f, this.m_offset.y - this.m_speed.y);
				if (this.obj != null)
				{
					this.obj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_offset.x <= 0f)
				{
					this.m_mode = 1;
				}
				return;
			}
			else if (this.m_mode == 1)
			{
				this._startAnimeEndFunc();
				// hascreate_figer stops the finger from reappearing after the detail view clears
				// it.
				if (this.m_finger == null && !this.hascreate_figer)
				{
					this.hascreate_figer = true;
					this.m_finger = new FingerAnimObject(70f, 130f, 135f);
				}
				else if (this.m_finger != null)
				{
					this.m_finger.main();
					if (this.obj.m_detaileObj3 != null)
					{
						this.m_finger = null;
					}
				}
				this.obj.main(input);
				if (this.obj.m_isEnd)
				{
					this.m_mode = 2;
					return;
				}
			}
			else if (this.m_mode == 2)
			{
				this.m_offset.x = Common.CLAMP(720f, 0f, this.m_offset.x + this.m_speed.x);
				if (this.obj != null)
				{
					this.obj.m_anim_offset.x = this.m_offset.x;
				}
				if (this.m_offset.x >= 720f)
				{
					this.m_mode = 3;
				}
			}
			else if (this.m_mode == 3)
			{
				this.m_end = true;
				// An empty m_save_data means nothing was chosen, so the callback is skipped.
				if (this.m_save_data != string.Empty)
				{
					this.CBBaseCard(this.m_save_data);
				}
				this._returnAnimeEndFunc();
				return;
			}
			// Reached only in mode 1 while the list has not ended, and in mode 2, because the
			// other paths return earlier.
			if (this.LM_base != null)
			{
				this.LM_base.main(null);
			}
		}

		public override void _draw()
		{
			base._draw();
			if (this.m_finger != null && this.m_mode == 1)
			{
				this.m_finger.draw();
			}
		}

		public Tutorial_NEWStrengthenListObject_overlap(byte _tutorial) : base(MenuScene.m_instance, true, 0, new List<string>(), 0, _tutorial, false)
		{
			this.tutorial = _tutorial;
		}

		/// <summary>
		/// Set once the finger has been created, so it is shown only once for the lifetime of this
		/// screen.
		/// </summary>
		private bool hascreate_figer;

		private FingerAnimObject m_finger;
	}
}

internal class TutorialSaveData
{
	public int m_state;
}
