/*
 * Builds and runs one row of a design recipe list. Each row shows a target unit or ship in slot 0
 * and the two materials it is made from in slots 1 and 2. The list overload of AddDesignLabel
 * expands a recipe into one row per pair of material variants. The single-row overload fills IDs
 * and levels, counts the player's eligible materials through setMeetDesignUnit, lays out
 * animations, thumbnails and texts, and ends with init to link the animation parents. A caller
 * then runs ani_main, main and draw each frame; checkDesign and getDesignItemID apply the same
 * eligibility test to the player's inventory to decide buildability and pick the items to spend.
 */
using System;
using System.Collections.Generic;
using IRes;
using IRes.Math;
using UnityEngine;
using Vector3 = IRes.Math.Vector3;
using Vector2 = UnityEngine.Vector2;

public class DesignRecipesLabel
{
	public int m_design_id;
	public short m_designNum;
	/// <summary>
	/// How many times the recipe can be built right now: the smaller of the two eligible material
	/// counts, left at 0 unless both are at least 1. It drives the dimmed background, the
	/// practicable animation sequence, the design button in the detail view and whether touching
	/// the count area is acted on.
	/// </summary>
	public int m_practicable = 0;
	/// <summary>
	/// Set only by the detail view's selection callback when the recipe is buildable. Nothing in
	/// this class clears it, so once true, each later main call that isn't consumed by a thumbnail
	/// touch returns false.
	/// </summary>
	private bool m_go_design = false;
	/// <summary>
	/// Root of the row's animation tree; init parents m_base_anim to it and the other animations to
	/// m_base_anim.
	/// </summary>
	public IRes_Object design_label = new IRes_Object(new Vector3(0f, 0f, 0f), new Vector3(1f, 1f, 1f), 0f);
	/// <summary>
	/// The position given here is replaced with the row position by AddDesignLabel and SetPos.
	/// </summary>
	public IRes_AnimeObject m_base_anim = new IRes_AnimeObject(new Vector3(30f, 100f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 4, 1f, true);
	public IRes_AnimeObject m_arrow_anim = new IRes_AnimeObject(new Vector3(115f, 46.5f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 11, 1f, true);
	public IRes_AnimeObject m_label_anim = new IRes_AnimeObject(new Vector3(320f, 10f, 0), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 21, 1f, true);
	public IRes_AnimeObject m_new_anim = new IRes_AnimeObject(new Vector3(15f, 10f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 9, 1f, true);
	public IRes_AnimeObject m_add_anim = new IRes_AnimeObject(new Vector3(215f, 50f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 14, 1f, true);
	public IRes_AnimeObject m_practicable_anim = new IRes_AnimeObject(new Vector3(50f, 95f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 6, 1f, true);
	public IRes_AnimeObject m_numA_anim = new IRes_AnimeObject(new Vector3(160f, 95f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 8, 1f, true);
	public IRes_AnimeObject m_numB_anim = new IRes_AnimeObject(new Vector3(270f, 95f, 0f), new Vector3(1f, 1f, 1f), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 8, 1f, true);
	/// <summary>
	/// Touch area for the buildable count; init parents it to m_practicable_anim.
	/// </summary>
	public IRes_UnityTouchState m_practicable_touch = new IRes_UnityTouchState(new Vector3(-36f, -15f, 0f),new Vector3(1f, 1f, 1f), 0f, new Vector2(36, 15), -1, new Vector2[]{ new Vector2(0f, 2f), new Vector2(75f, 2f), new Vector2(75f, 28f), new Vector2(0f, 28f) });

	/// <summary>
	/// True when checkRecipesNew accepts the recipe's start time; draw then shows m_new_anim on top
	/// of everything else.
	/// </summary>
	public bool m_new_flag = false;
	public UnityEngine.Vector3 m_pos = new UnityEngine.Vector3(0, 0, 0);

	/// <summary>
	/// Slot 0 is the target, slots 1 and 2 the two materials. An ID whose decimal text starts with
	/// "2" is treated as a ship, any other as a unit.
	/// </summary>
	public long[] m_id = new long[3];
	/// <summary>
	/// Minimum level each material must reach; slot 0 is fixed at 1 and is never checked.
	/// </summary>
	public short[] m_lv = new short[3];
	public bool[] m_isShip = new bool[3];
	
	//サムネイル
	public List<ThumbnailObject> m_thumbnailObj = new List<ThumbnailObject>();

	//設計可能
	public int[] m_meetNum = new int[2];
	/// <summary>
	/// m_Num counts every owned copy of material A (index 0) or B (index 1), while m_meetNum above
	/// counts only copies passing the level, forceCheck, lock and item status tests.
	/// </summary>
	public int[] m_Num = new int[2];
	/// <summary>
	/// Server item IDs chosen by getDesignItemID, reset to "" on each of its calls.
	/// </summary>
	public string[] m_item_id = new string[2];
	
	//ラベル（テキスト）
	public string m_start_time = "";
	public string m_end_time = "";
	/// <summary>
	/// Filled in a fixed order that SetPos relies on by index: name, weapon name, period, design
	/// count, buildable count, A count, B count.
	/// </summary>
	public List<IRes_TextObject> m_textObj = new List<IRes_TextObject>();
	/// <summary>
	/// Not parented in init and not advanced in ani_main; it is positioned directly at the row
	/// position plus (550, 72).
	/// </summary>
	public IRes_AnimeObject m_designIcon = new IRes_AnimeObject(new Vector3(40f, 0f, 0f), new Vector3(1f, 1f, 1), 0f, "menu/data/anim/recipe.bytes", new Color(1f, 1f, 1f), 28, 1f, true);
	
	/// <summary>
	/// Creates one row. A unitID_A or unitID_B of 0 falls back to the recipe's own material ID;
	/// nonzero values replace it, which is how the list overload substitutes variants. The recipe's
	/// required levels apply unchanged to substitutes.
	/// </summary>
	public static DesignRecipesLabel AddDesignLabel(UnityEngine.Vector3 pos, int design_id, long unitID_A = 0, long unitID_B = 0)
	{
		DesignRecipesLabel designLabel = new DesignRecipesLabel();
		DataBaseDesign.DesignInfo info = DataBaseDesign.searchIDInfo(design_id);
		ThumbnailObject thumb = null;
		int i;

		// The recipe end time is converted once here and shown as the period text (index 2).
		DateTime dt = RecipesListObject.convertTime(info.m_end_time);
		
		//基盤のパラメータ設定
		designLabel.m_design_id = design_id;
		designLabel.m_pos.Set(pos.x, pos.y, pos.z);
		designLabel.m_base_anim.pos = new Vector3(pos.x, pos.y, pos.z);

		designLabel.m_id[0] = info.m_design_unit_id;
		designLabel.m_id[1] = (unitID_A == 0)? info.m_unit_id_1: unitID_A;
		designLabel.m_id[2] = (unitID_B == 0)? info.m_unit_id_2: unitID_B;

		designLabel.m_lv[0] = 1;
		designLabel.m_lv[1] = info.m_unit_lv_1;
		designLabel.m_lv[2] = info.m_unit_lv_2;

		// Must run after m_id and m_lv are filled, because it matches the inventory against them,
		// and before m_practicable is read below for the animation, the text and the dimming.
		designLabel.setMeetDesignUnit();

		designLabel.m_start_time = info.m_start_time;
		designLabel.m_end_time = info.m_end_time;

		designLabel.m_designNum = info.m_design_num;

		for(i=0; i<designLabel.m_id.Length; i++)
		{
			// A ship is recognised only by the leading digit: 200105 counts as a ship, 100105 as a
			// unit.
			designLabel.m_isShip[i] = (designLabel.m_id[i].ToString()).StartsWith("2");
		}
		// Stays 0 unless any of the three slots is a ship. It then becomes -17.5, lifting the
		// count animations and their texts.
		float adjust = 0f;
		for(i=0; i<designLabel.m_id.Length; i++)
		{
			if(designLabel.m_isShip[i])
			{
				thumb = ThumbnailObject.createObject(GameParameter.createShipThumbnailPath(designLabel.m_id[i]), true, 0);
				// Ship thumbnails are 35×35 at y+27.5, unit thumbnails 70×70 at y+10. Each slot is
				// 110 further right, so slot 2 starts at x+235.5.
				thumb.m_pos = new Vector2(pos.x+110*i+15.5f,pos.y+27.5f);
				thumb.setImageSize(35f, 35f);
				adjust = -17.5f;
				designLabel.m_practicable_anim.pos = new Vector3(50f, 95f+adjust, 0f);
				designLabel.m_numA_anim.pos = new Vector3(160f, 95f+adjust, 0f);
				designLabel.m_numB_anim.pos = new Vector3(270f, 95f+adjust, 0f);
			}else
			{
				thumb = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(designLabel.m_id[i]), false, 0);
				thumb.m_pos = new Vector2(pos.x+110*i+15.5f,pos.y+10);
				thumb.setImageSize(70f, 70f);
			}
			// Only the target decides the NEW badge; only materials get a level icon showing their
			// required level.
			if(i==0)
			{
				if(RecipesListObject.checkRecipesNew(info.m_start_time))designLabel.m_new_flag = true;
			}else
			{
				thumb.addLvIcon(designLabel.m_lv[i]);
			}
			designLabel.m_thumbnailObj.Add(thumb);
		}
		
		string nameA = "";
		string nameB = "";
		int labelNo = 0;
		if(designLabel.m_isShip[0])
		{
			// The label sequence follows the target's rarity: rarity 1 gives 21 and rarity 3 gives
			// 23, while rarity 8 jumps to 45.
			if(DataBaseWarShip.searchIDInfo(designLabel.m_id[0]).m_rarity==8)
			{
				labelNo = 45;
			}else
			{
				labelNo = (short)(21 + (DataBaseWarShip.searchIDInfo(designLabel.m_id[0]).m_rarity-1));
			}
			// The second text line shows the target's weapon name, not a second material name.
			nameA = DataBaseWarShip.searchIDInfo(designLabel.m_id[0]).m_name;
			nameB = DataBaseWarShip.searchIDInfo(designLabel.m_id[0]).m_weaponName;
		}else
		{
			if(DataBaseUnit.searchIDInfo(designLabel.m_id[0]).m_rarity==8)
			{
				labelNo = 45;
			}else
			{
				labelNo = (short)(21 + (DataBaseUnit.searchIDInfo(designLabel.m_id[0]).m_rarity-1));
			}
			nameA = DataBaseUnit.searchIDInfo(designLabel.m_id[0]).m_name;
			nameB = DataBaseUnit.searchIDInfo(designLabel.m_id[0]).m_weaponName;
		}
		//設計アニメーション
		designLabel.m_label_anim.anim.ChangeSeq((short)labelNo);
		// The alternate practicable sequence 7 marks a buildable recipe; otherwise the sequence
		// from the constructor stays.
		if(designLabel.m_practicable > 0)
		{
			designLabel.m_practicable_anim.anim.ChangeSeq(7);
		}
		
		// Only the two name texts pass through resizeTextObject; the period and count texts keep
		// their 9×9 size.
		designLabel.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new Vector3(pos.x+367f,pos.y+16f,0f), new Vector3(1f, 1f, 1f), 0f, nameA, new Color(1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft)));
		designLabel.m_textObj.Add(RecipesListObject.resizeTextObject(new IRes_TextObject(new Vector3(pos.x+367f,pos.y+40f,0f), new Vector3(1f, 1f, 1f), 0f, nameB, new Color(1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft)));
		designLabel.m_textObj.Add(new IRes_TextObject(new Vector3(pos.x+367f,pos.y+64f,0f), new Vector3(1f, 1f, 1f), 0f, RecipesListObject.getPeriod(dt.Year,dt.Month,dt.Day), new Color(1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft));
		// Text index 3 shows the recipe's design count as "×N".
		designLabel.m_textObj.Add(new IRes_TextObject(new Vector3(pos.x+555f,pos.y+64f,0f), new Vector3(1f, 1f, 1f), 0f, "×"+designLabel.m_designNum.ToString(), new Color(1f,1f,1f), new Vector2(9f,9f), TextAnchor.UpperLeft));
		//設計可能数、条件
		designLabel.m_textObj.Add(new IRes_TextObject(new Vector3(pos.x+50.5f,pos.y+89f+adjust,0f), new Vector3(1f, 1f, 1f), 0f, designLabel.m_practicable.ToString(), new Color(1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter));
		//条件A
		designLabel.m_textObj.Add(new IRes_TextObject(new Vector3(pos.x+160.5f,pos.y+89f+adjust,0f), new Vector3(1f, 1f, 1f), 0f, designLabel.m_meetNum[0].ToString()+"/"+designLabel.m_Num[0].ToString(), new Color(1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter));
		//条件B
		designLabel.m_textObj.Add(new IRes_TextObject(new Vector3(pos.x+270.5f,pos.y+89f+adjust,0f), new Vector3(1f, 1f, 1f), 0f, designLabel.m_meetNum[1].ToString()+"/"+designLabel.m_Num[1].ToString(), new Color(1f,1f,1f), new Vector2(8f,8f), TextAnchor.UpperCenter));
		//設計アニメーション
		designLabel.m_designIcon.pos = new Vector3(pos.x+550f, pos.y+72f, 0f);
		// An unbuildable row has its base animation darkened to 0.2 grey.
		if(designLabel.m_practicable<=0)
			designLabel.m_base_anim.setColor(0.2f,0.2f,0.2f,1f);
		// Parent links are set last, after every position is in place.
		designLabel.init();
		return designLabel;
	}

	/// <summary>
	/// Moves an existing row with the same offsets AddDesignLabel uses. It indexes m_textObj 0 to 6
	/// directly, so the row must come from AddDesignLabel. Here the vertical lift depends only on
	/// slot 0 being a ship, and the child animations aren't moved.
	/// </summary>
	public void SetPos(UnityEngine.Vector3 pos)
	{
		m_pos.Set(pos.x, pos.y, pos.z);
		m_base_anim.pos = new Vector3(pos.x, pos.y, pos.z);

		for(int i=0; i<m_thumbnailObj.Count; i++)
		{
			float tmpY = (m_isShip[i])? pos.y+27.5f: pos.y+10;
			m_thumbnailObj[i].m_pos = new Vector2(pos.x+110*i+15.5f,tmpY);
		}
		float adjust = 0f;
		if(m_isShip[0])
		{
			adjust = -17.5f;
		}
		
		m_textObj[0].pos = new Vector3(pos.x+367f,pos.y+16f,0f);
		m_textObj[1].pos = new Vector3(pos.x+367f,pos.y+40f,0f);
		m_textObj[2].pos = new Vector3(pos.x+367f,pos.y+64f,0f);
		m_textObj[3].pos = new Vector3(pos.x+555f,pos.y+64f,0f);
		m_textObj[4].pos = new Vector3(pos.x+50.5f,pos.y+89f+adjust,0f);
		m_textObj[5].pos = new Vector3(pos.x+160.5f,pos.y+89f+adjust,0f);
		m_textObj[6].pos = new Vector3(pos.x+270.5f,pos.y+89f+adjust,0f);
		//設計アニメーション
		m_designIcon.pos = new Vector3(pos.x+550f, pos.y+72f, 0f);
	}

	//デザインリストの追加
	public static int AddDesignLabel(UnityEngine.Vector3 pos, int design_id, List<DesignRecipesLabel> list)
	{
		// Returns the number of rows appended to list, and 0 without touching it when isBuild
		// rejects DevelopTopWindow.m_build_points.
		int sum = 0;
		List<long> unitID_A = new List<long>();
		List<long> unitID_B = new List<long>();
		DataBaseDesign.DesignInfo info = DataBaseDesign.searchIDInfo(design_id);
		
		if(!info.isBuild(DevelopTopWindow.m_build_points)){
			return sum;
		}
		
		// A database entry counts as a variant when its ID matches the material ID with the last
		// two digits dropped. For material 12345, IDs 12300 to 12399 match (12345/100 = 123). An
		// entry matching material A's group is never also added to B's list.
		foreach(DataBaseUnit.UnitInfo data in DataBaseUnit.m_unitInfoList)
		{
			if(info.m_unit_id_1/100 == data.m_id/100)
			{
				unitID_A.Add(data.m_id);
			}else if(info.m_unit_id_2/100 == data.m_id/100)
			{
				unitID_B.Add(data.m_id);
			}
		}

		// Ships are scanned after units, so unit variants come first in each list and in the row
		// order.
		foreach(DataBaseWarShip.WarShipInfo data in DataBaseWarShip.m_warshipInfoList)
		{
			if(info.m_unit_id_1/100 == data.m_id/100)
			{
				unitID_A.Add(data.m_id);
			}else if(info.m_unit_id_2/100 == data.m_id/100)
			{
				unitID_B.Add(data.m_id);
			}
		}

		// One row per A×B pair, each 130 below the previous. Three A variants and two B variants
		// give 6 rows and return 6; an empty list on either side gives 0. pos is a struct copy, so
		// the caller's value doesn't move.
		for(int indexA=0; indexA<unitID_A.Count; indexA++)
		{
			for(int indexB=0; indexB<unitID_B.Count; indexB++)
			{
				list.Add(AddDesignLabel(pos, design_id, unitID_A[indexA], unitID_B[indexB]));
				pos.y += 130f;
				sum++;
			}
		}

		return sum;
	}
	
	//画像の読み込みパスの設定、アニメーションの初期設定（初期表示をする）など
	public void init()
	{
		// The base hangs from design_label, the other animations from the base, and the touch area
		// from the practicable animation.
		m_base_anim.root = design_label;
		m_arrow_anim.root = m_base_anim;
		m_label_anim.root = m_base_anim;
		m_new_anim.root = m_base_anim;
		m_add_anim.root = m_base_anim;
		m_practicable_anim.root = m_base_anim;
		m_numA_anim.root = m_base_anim;
		m_numB_anim.root = m_base_anim;
		m_practicable_touch.root = m_practicable_anim;
	}


	//アニメーションのメイン
	public void ani_main()
	{
		// Calls each linked animation's main with no input; the design icon is left out.
		m_base_anim.main(null);
		m_label_anim.main(null);
		m_new_anim.main(null);
		m_arrow_anim.main(null);
		m_add_anim.main(null);
		m_practicable_anim.main(null);
		m_numA_anim.main(null);
		m_numB_anim.main(null);
	}
	
	//メインと判定
	public bool main (IResInput input)
	{
		// Material thumbnails (slots 1 and 2) are tested before the target, and the first touched
		// one wins. Their detail view always ends with END buttons, so it offers no design action.
		// The return value is false only when the row hands control to another list, and true
		// otherwise.
		for(int i=1; i<m_thumbnailObj.Count; i++)
		{
			if (m_thumbnailObj[i].isTouchUp(input) == true)
			{
				if(m_isShip[i])
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
						new UnityEngine.Vector3(0,0,0),
						DetaileObject3.START.SLIDE_RIGHT,
						DetaileObject3.DATATYPE.ID_WARSHIP,
						m_id[i].ToString(),
						DetaileObject3.UP_BUTTON.END,
						DetaileObject3.CENTER_BUTTON.END,
						null,
						null,
						null,
						0,
						1,
						0,
						0,
						false,
						true,
						true));
				}else
				{
					MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
						new UnityEngine.Vector3(0,0,0),
						DetaileObject3.START.SLIDE_RIGHT,
						DetaileObject3.DATATYPE.ID_UNIT,
						m_id[i].ToString(),
						DetaileObject3.UP_BUTTON.END,
						DetaileObject3.CENTER_BUTTON.END,
						null,
						null,
						null,
						0,
						1,
						0,
						0,
						false,
						true,
						true));
				}
				// Touch sound 1 plays and true returns, so the rest of the checks wait for a later
				// frame.
				IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
				return true;
			}
		}

		// Touching the target opens its detail view with a design button only when m_practicable
		// is positive.
		if(m_thumbnailObj[0].isTouchUp(input) == true)
		{
			if(m_isShip[0])
			{
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
					new UnityEngine.Vector3(0,0,0),
					DetaileObject3.START.SLIDE_RIGHT,
					DetaileObject3.DATATYPE.ID_WARSHIP,
					m_id[0].ToString(),
					DetaileObject3.UP_BUTTON.END,
					((m_practicable > 0)? DetaileObject3.CENTER_BUTTON.DESIGN: DetaileObject3.CENTER_BUTTON.END),
					null,
					delegate() {
						//選択時
						MenuScene.m_instance.setFlickFlag(true);//右フリックOK
						// Selecting in the detail view re-enables right flick and, for a buildable
						// recipe, marks the row to move to the design list on a later main call.
						if(m_practicable > 0)m_go_design = true;
					},
					null,
					0,
					1,
					0,
					0,
					false,
					true,
					true));
			}else
			{
				MenuScene.m_instance.addGGeneObject(new DetaileTest3_ID(
					new UnityEngine.Vector3(0,0,0),
					DetaileObject3.START.SLIDE_RIGHT,
					DetaileObject3.DATATYPE.ID_UNIT,
					m_id[0].ToString(),
					DetaileObject3.UP_BUTTON.END,
					((m_practicable > 0)? DetaileObject3.CENTER_BUTTON.DESIGN: DetaileObject3.CENTER_BUTTON.END),
					null,
					delegate() {
						//選択時
						MenuScene.m_instance.setFlickFlag(true);//右フリックOK
						if(m_practicable > 0)m_go_design = true;
					},
					null,
					0,
					1,
					0,
					0,
					false,
					true,
					true));
			}
			IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(1), 0);
			return true;
		}
		
		// A touch on the count area plays the sound and returns false only when the recipe is
		// buildable; with a count of 0 the touch falls through.
		if (m_practicable_touch.isTouchUp(input) == true && m_practicable > 0) {
			IResSceneManager.m_soundManager.playSe (GameParameter.createSePath(1), 0);
			return false;
		}

		if(m_go_design == true)//別リストへ移動
		{
			return false;
		}

		// True keeps this row in control of the current list.
		return true;
	}
	
	
	public void draw (){
		// Order sets layering: the base first, then its overlays, thumbnails with their icons,
		// texts, the design icon, and the NEW badge last.
		m_base_anim.draw();
		m_arrow_anim.draw();
		m_label_anim.draw();
		m_add_anim.draw();
		m_practicable_anim.draw();
		m_numA_anim.draw();
		m_numB_anim.draw();

		for(int i=0; i<m_thumbnailObj.Count; i++)
		{
			m_thumbnailObj[i].draw();
			m_thumbnailObj[i].drawIcon();
		}
		for(int i=0; i<m_textObj.Count; i++)
		{
			m_textObj[i].draw();
		}
		m_designIcon.draw();
		if(m_new_flag) m_new_anim.draw();
	}

	//レシピ条件チェック
	public void setMeetDesignUnit()
	{
		// Counts add onto m_Num and m_meetNum without resetting them; AddDesignLabel calls this
		// once per new row. If either material ID is 0, nothing is counted and m_practicable stays
		// 0.
		UnitObject unit = null;
		if(m_id[1]==0 || m_id[2]==0)return;
		// A copy is eligible when its level reaches the required level, forceCheck is false for
		// its server item ID, it isn't locked, and isItemStatus(0, ...) is false. A copy matching
		// material A is never also counted for B.
		foreach(UnitData unitData in GlobalDatas.m_userdata.m_units)
		{
			unit = MSObject.createObject(unitData.item_id);
			if(unit.getID() == m_id[1])
			{
				m_Num[0]++;
				if(unit.getLevel() >= m_lv[1] && 
				    !GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
					!((MSObject)unit).isLock() && 
				    !GameParameter.isItemStatus(0,unit.getSeverItemID()) )
				{
					m_meetNum[0]++;
				}
			}
			else if(unit.getID() == m_id[2])
			{
				m_Num[1]++;
				if(unit.getLevel() >= m_lv[2] && 
				   !GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
				   !((MSObject)unit).isLock() && 
				   !GameParameter.isItemStatus(0,unit.getSeverItemID()) )
				{
					m_meetNum[1]++;
				}
			}
		}
		// Ships go through the same test as units, using WSObject for the lock check.
		foreach(ShipData shipData in GlobalDatas.m_userdata.m_ships)
		{
			unit = WSObject.createObject(shipData.item_id);
			if(unit.getID() == m_id[1])
			{
				m_Num[0]++;
				if(unit.getLevel() >= m_lv[1] && 
				   !GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
				   !((WSObject)unit).isLock() && 
				   !GameParameter.isItemStatus(0,unit.getSeverItemID()) )
				{
					m_meetNum[0]++;
				}
			}
			else if(unit.getID() == m_id[2])
			{
				m_Num[1]++;
				if(unit.getLevel() >= m_lv[2] && 
				   !GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
				   !((WSObject)unit).isLock() && 
				   !GameParameter.isItemStatus(0,unit.getSeverItemID()) )
				{
					m_meetNum[1]++;
				}
			}
		}
		// Example: 3 eligible A copies and 1 eligible B copy give m_practicable 1; 0 eligible
		// copies of either side leave it 0.
		if(m_meetNum[0] >= 1 && m_meetNum[1] >= 1)
		{
			m_practicable = (m_meetNum[0] > m_meetNum[1])? m_meetNum[1]: m_meetNum[0];
		}
	}

	//デザイン出来るか
	public static int checkDesign(int design_id)
	{
		// Returns 1 as soon as at least one eligible copy of each material is found, and 0
		// otherwise. It uses the recipe's own material IDs, not variant substitutes. Indices below
		// m_units.Count read units; the rest read ships at i - m_units.Count.
		UnitObject unit;
		DataBaseDesign.DesignInfo info = DataBaseDesign.searchIDInfo(design_id);
		long unit_id_1 = info.m_unit_id_1;
		int unit_id_2 = info.m_unit_id_2;
		
		bool isClearA = false;
		bool isClearB = false;
		for(int i=0; i<GlobalDatas.m_userdata.m_units.Count + GlobalDatas.m_userdata.m_ships.Count; i++)
		{
			// For ship indices unit is null, which routes to the else branch.
			unit = (i < GlobalDatas.m_userdata.m_units.Count)? MSObject.createObject(GlobalDatas.m_userdata.m_units[i].item_id): null;
			if(unit != null && unit.getID() > 0)
			{
				if(unit.getID() == unit_id_1)
				{
					if(unit.getLevel() >= info.m_unit_lv_1 && 
						!GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
						!((MSObject)unit).isLock() && 
						!GameParameter.isItemStatus(0,unit.getSeverItemID()) )
					{
						isClearA = true;
					}
				}
				else if(unit.getID() == unit_id_2)
				{
					if(unit.getLevel() >= info.m_unit_lv_2 && 
						!GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
						!((MSObject)unit).isLock() && 
						!GameParameter.isItemStatus(0,unit.getSeverItemID()) )
					{
						isClearB = true;
					}
				}
			}else
			{
				// A unit whose ID is 0 or below also reaches the else branch; this skips it
				// instead of reading a ship.
				if(i < GlobalDatas.m_userdata.m_units.Count)continue;
				unit = WSObject.createObject(GlobalDatas.m_userdata.m_ships[i - GlobalDatas.m_userdata.m_units.Count].item_id);
				if(unit.getID() == unit_id_1)
				{
					if(unit.getLevel() >= info.m_unit_lv_1 && 
						!GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
						!((WSObject)unit).isLock() && 
						!GameParameter.isItemStatus(0,unit.getSeverItemID())  )
					{
						isClearA = true;
					}
				}
				else if(unit.getID() == unit_id_2)
				{
					if(unit.getLevel() >= info.m_unit_lv_2 && 
						!GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()) && 
						!((WSObject)unit).isLock() && 
						!GameParameter.isItemStatus(0,unit.getSeverItemID()) )
					{
						isClearB = true;
					}
				}
			}
			if(isClearA && isClearB)
			{
				return 1;
			}
		}
		return 0;
	}
	
	public List<string> getDesignItemID()
	{
		// Smallest level surplus found so far for each material; starting at 999 lets the first
		// qualifying copy under that surplus win.
		short designLevelA = 999;
		short designLevelB = 999;
		UnitObject unit;
		List<string> ret = new List<string>();
		
		m_item_id[0] = "";
		m_item_id[1] = "";

		if(m_id[1]==0 || m_id[2]==0)return ret;
		foreach(UnitData unitData in GlobalDatas.m_userdata.m_units)
		{
			unit = MSObject.createObject(unitData.item_id);
			if(GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()))continue;
			if(((MSObject)unit).isLock())continue;
			if(GameParameter.isItemStatus(0,unit.getSeverItemID()))continue;
			// Picks the eligible copy whose level is closest above the requirement. With required
			// level 10, copies at 12 and then 11 give surplus 2 and then 1, so the level 11 copy
			// is chosen. On equal surplus the earlier copy stays.
			if(unit.getID() == m_id[1] && unit.getLevel() >= m_lv[1])
			{
				if(designLevelA > unit.getLevel() - m_lv[1])
				{
					m_item_id[0] = unit.getSeverItemID();
					designLevelA = (short)(unit.getLevel() - m_lv[1]);
				}
			}else if(unit.getID() == m_id[2] && unit.getLevel() >= m_lv[2])
			{
				if(designLevelB > unit.getLevel() - m_lv[2])
				{
					m_item_id[1] = unit.getSeverItemID();
					designLevelB =  (short)(unit.getLevel() - m_lv[2]);
				}
			}
		}
		// If units alone cover both materials, the ship pass is skipped and the list ends with
		// "unit".
		if(!string.IsNullOrEmpty(m_item_id[0]) && !string.IsNullOrEmpty(m_item_id[1]))
		{
			ret.Add(m_item_id[0]);
			ret.Add(m_item_id[1]);
			ret.Add("unit");
			return ret;
		}
		// The ship pass keeps the unit pass's picks and surpluses, so a ship replaces a unit only
		// with a strictly smaller surplus.
		foreach(ShipData shipData in GlobalDatas.m_userdata.m_ships)
		{
			unit = WSObject.createObject(shipData.item_id);
			if(GlobalDatas.m_userdata.forceCheck(unit.getSeverItemID()))continue;
			if(((WSObject)unit).isLock())continue;
			if(GameParameter.isItemStatus(0,unit.getSeverItemID()))continue;
			if(unit.getID() == m_id[1] && unit.getLevel() >= m_lv[1])
			{
				if(designLevelA > unit.getLevel() - m_lv[1])
				{
					m_item_id[0] = unit.getSeverItemID();
					designLevelA = (short)(unit.getLevel() - m_lv[1]);
				}
			}else if(unit.getID() == m_id[2] && unit.getLevel() >= m_lv[2])
			{
				if(designLevelB > unit.getLevel() - m_lv[2])
				{
					m_item_id[1] = unit.getSeverItemID();
					designLevelB =  (short)(unit.getLevel() - m_lv[2]);
				}
			}
		}
		if(!string.IsNullOrEmpty(m_item_id[0]) && !string.IsNullOrEmpty(m_item_id[1]))
		{
			ret.Add(m_item_id[0]);
			ret.Add(m_item_id[1]);
			// The tag names the pass that completed the pair, so one of the two IDs may still be a
			// unit. If either material has no pick, the list comes back empty.
			ret.Add("ship");
		}
		return ret;
	}
}
