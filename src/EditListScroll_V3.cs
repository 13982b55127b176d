/*
 * Builds the scrolling icon grid of an edit screen from the player's owned units, characters,
 * ships, options, ace data and items. Each setScrollView overload turns one kind of data into
 * ListIconData_V3 records, deciding their Mask, Overlap and CostOver flags. It also builds a list
 * of ID strings in the same order, sets the grid cell size, then calls init. init stores viewName,
 * refreshes the information text, tabs and owned/capacity counter, and rewires the tap delegate on
 * existing icons. On a first call it starts the SpritCreate coroutine, which creates one icon per
 * record and then sets editIconController.isMakeFinished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// EditListIconViewの制御
/// </summary>
public class EditListScroll_V3 : MonoBehaviour
{
	/// <summary>
	/// 呼び出した側にどのリストで始めに表示するかを制限する(ここに定義したもの以外は使用不可)
	/// </summary>
	public enum ListMember
	{
		/// <summary>
		/// Besides choosing the list, the value drives tab visibility, information text, the
		/// counter source and whether in-use checks run.
		/// </summary>
		AceUnit,		//エース用ユニット
		AceChar,		//エース用キャラ
		Unit,			//ユニット
		Char,			//キャラ
		WarShip,		//戦艦
		OP,				//オプション
		V3ITEM			//アイテム
	}
	/// <summary>
	/// Small cells are used by every list except the ship list, which uses the wide BigIcon size.
	/// </summary>
	const float SmallIconCellWidth	 = 75f;
	const float SmallIconCellHeight	 = 75f;
	const float BigIconCellWidth	 = 123f;
	const float BigIconCellHeight	 = 56f;

	[SerializeField]
	private Transform content;
	[SerializeField]
	private GameObject popupPanel;            //ポップアップ画面
	[SerializeField]
	private GameObject forceErrorPopupPrefab; //編成エラー処理のポップアップ画面のプレハブ
	[SerializeField]
	private GameObject listIconObj;     //リストに表示するアイコンプレハブ
	[SerializeField]
	private GameObject listAceIconObj;     //リストに表示するアイコンプレハブ
	[SerializeField]
	private Image UnitListImage;      //ユニット一覧のImage
	[SerializeField]
	private Image CharListImage;      //キャラ一覧のImage
	[SerializeField]
	private Image ShipListImage;      //母艦一覧のImage
	[SerializeField]
	private Image OPListImage;      //OP一覧のImage
	[SerializeField]
	private GameObject UnitListTab;  //ユニットリストのメンバーの一つ
	[SerializeField]
	private GameObject CharListTab;  //キャラリストのメンバーの一つ
	[SerializeField]
	private GameObject ShipListTab;  //艦隊リストのメンバーの一つ
	[SerializeField]
	private GameObject OPListTab;    //OPのメンバーの一つ
	[SerializeField]
	private GameObject SortImage;    //ソートボタン(他の表示オンオフも管理している)
	[SerializeField]
	private EditListSortPopup_V3 sortComponent;  //リストソート用変数
	[SerializeField]
	private ListLimit_V3 listLimit;  //アイテムリミット用変数
	[SerializeField]
	public EditListScroll_V3.ListMember viewName;	//現在表示しているリストの名前格納用
	/// <summary>
	/// Looked up lazily by InfomationTextUpdate; InfomationSortText does nothing while it is still
	/// null.
	/// </summary>
	private InformationPanel_V3 informationPanel;	//インフォメーションクラス格納用
	/// <summary>
	/// Incremented once per item icon built by the V3ItemData overload and never reset in this
	/// class, so repeated calls keep adding to it.
	/// </summary>
	public int itemListNum; //アイテムがいくつあるか
	
	/// <summary>
	/// Any character whose id is in this list is always masked in the character list.
	/// </summary>
	private List<int> HaroList			  = new List< int >(){40031501, 40031502, 40031503, 40031504, 40044706, 40044708, 40044709, 40044710, 40044719}; // ハロ
	/// <summary>
	/// The character overload compares its index argument with this list and the next one to decide
	/// whether a sub-slot character may be chosen.
	/// </summary>
	private List<int> shipSubNumList	  = new List< int >(){14, 15, 16};	// 母艦のサブオプションの値
	private List<int> unitSubNumList	  = new List< int >(){8, 9, 10,11,12,13};	// ユニットのサブオプションの値
	private List<ListIconData_V3> iconDatasCopy = new List< ListIconData_V3 >();
	private List<string> itemIDDatasCopy = new List<string>();
	/// <summary>
	/// リストアイコンのオンオフを管理するクラス
	/// </summary>
	[SerializeField]
	EditIconController editIconController;

	/// <summary>
	/// リストスクロールの更新
	/// </summary>
	/// <param name="datas">アイコン用のデータ</param>
	/// <param name="closeDelegate">複製元のデリゲートを受け取る</param>
	public void setScrollView(List<UnitData> datas, EditIcon_V3.GetItemID closeDelegate, int charWake = 0,  string pairChar = "0", int cost = 0, bool isFirst = true)
	{
		// Both lists are passed to init empty, so the tabs, text and counter are refreshed but
		// SpritCreate creates no icons.
		List<ListIconData_V3> iconDatas		= new List< ListIconData_V3 >();
		List<string> itemIDDatas			= new List< string >();
		content.GetComponent<GridLayoutGroup>().cellSize	= new Vector2( SmallIconCellWidth, SmallIconCellHeight );
		init(iconDatas, itemIDDatas, closeDelegate, ListMember.Unit);
		iconDatasCopy	= iconDatas;
		itemIDDatasCopy	= itemIDDatas;
	}
	/// <summary>
	/// キャラ一覧のリストスクロールの更新
	/// </summary>
	/// <param name="datas">アイコン用のデータ</param>
	/// <param name="closeDelegate">複製元のデリゲートを受け取る</param>
	public void setScrollView(List<CharData> datas, EditIcon_V3.GetItemID closeDelegate, string itemID = "0", int unitWake = 0, string pairUnit = "0", int cost = 0, int offset = -1, int index = 0, bool subFlg = false, bool isFirst = true)
	{
		List<ListIconData_V3> iconDatas		= new List< ListIconData_V3 >();
		List<string> itemIDDatas			= new List< string >();
		// 強制解放キャラを取得する
		List<long> overlaps			= GlobalDatas_V3.m_userdata.forceAllCharacterCheck(-1);	
		// Looks up the character already assigned under itemID, so its own set is not treated as a
		// duplicate of itself.
		CharData checkData = GlobalDatas.m_userdata.searchItemIDCharaSaveData( itemID );
		if( checkData != null )
		{
			// Integer division drops the last two digits to get the set id, so an id of 12345
			// becomes 123 and is compared the same way as the data.id / 100 tests below.
			long setId = checkData.id / 100;
			if( overlaps.Contains( setId ) )
			{
				overlaps.Remove( setId );
			}
		}
		// iconDatas and itemIDDatas grow in step, so index i in one matches index i in the other
		// inside SpritCreate.
		foreach(CharData data in datas)
		{
			ListIconData_V3 iconData	= new ListIconData_V3();
			string path					= GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + data.id + ".png";
			Texture texture				= IResTextureManager.getTexture( path );
			iconData.texture			= texture;
			iconData.Level				= data.level;
			// Level is assigned again further down with the same value.
			if( data.lock_flag == 0 )	iconData.Lock = false;
			else						iconData.Lock = true;
			iconData.Status		= data.status;
			CharaObject charaObj		= CharaObject.createObject( data.item_id );
			MachineParameter_V3 machineParameter = MachineParameter_V3.createObject( index, offset );

			iconData.ID					= data.id;
			iconData.Level				= data.level;
			iconData.Cost				= charaObj.getCost();
			iconData.WeaponAttack		= (charaObj.getPower_Close() + charaObj.getPower_Middle() + charaObj.getPower_Far());
			iconData.Defense			= charaObj.getDefence();
			iconData.Avoid				= charaObj.getAbs();
			iconData.Wake				= charaObj.getArousal();
			iconData.Reality			= charaObj.getRarity();
			iconData.IconCaraData	= data;
			iconData.kind				= ListIconData_V3.Kind.Character;
			iconData.SeriesNum			= charaObj.getSeries();
			
			// Unmasked when the slot's wake requirement is met, when picking a sub slot, or when
			// there is no pair unit. For example, unitWake 5 with Wake 3 and an added wake of 1
			// gives 5 <= 4, which is false, so a character with pairUnit "12" outside a sub slot
			// is masked.
			iconData.Mask				= ( unitWake <= iconData.Wake + machineParameter.getAddChara_Wake() || subFlg || pairUnit == "0" )? false : true;
			// For a sub slot, a character with a sub ability starts masked and is freed only by a
			// matching slot. An index of 14 frees it when its sub skill type is not 1; an index of
			// 8 frees it when the type is not 2.
			if( charaObj.getSubAbility() != 0 && subFlg )
			{
				iconData.Mask = true;
				if( charaObj.getSubSkill().type != 1 && shipSubNumList.Contains( index ) )
				{
					iconData.Mask = false;
				}
				else if( charaObj.getSubSkill().type != 2 && unitSubNumList.Contains( index ) )
				{
					iconData.Mask = false;
				}
			}
			else if( subFlg )
			{
				iconData.Mask				= true;
			}

			// These three conditions mask the icon regardless of the wake and sub-slot checks
			// above.
			if( HaroList.Contains( data.id ) || overlaps.Contains( data.id / 100 ) || iconData.Cost <= 0 )
			{
				iconData.Mask				= true;
			}
			// Overlap lets SpritCreate route taps on these masked icons to OverlapError.
			iconData.Overlap				= ( overlaps.Contains( data.id / 100 ) )? true : false;
			iconData.Operator				= ( LocalSaveData.isOpratorCheck( data.item_id ) )? true : false;
			// A sub slot is compared against the sub cost instead of the normal cost.
			iconData.CostOver				= ( ((subFlg) ? charaObj.getSubCost() : iconData.Cost ) > cost )? true : false;
			iconDatas.Add(iconData);
			itemIDDatas.Add(data.item_id);
		}
		//リストのセルサイズをキャラのサイズにしかを格納
		content.GetComponent<GridLayoutGroup>().cellSize	= new Vector2( SmallIconCellWidth, SmallIconCellHeight );

		//キャラリストの更新
		if (isFirst)
		{
			// A call with isFirst false passes it through to init, which then only rewires
			// delegates and builds no new icons.
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.Char);	
		}
		else
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.Char, isFirst);	
		}
	}
	/// <summary>
	/// 母艦のデータを格納
	/// </summary>
	/// <param name="datas">ステータスを格納したクラス</param>
	/// <param name="closeDelegate">複製元のデリゲートを受け取る</param>
	public void setScrollView(List<ShipData> datas, EditIcon_V3.GetItemID closeDelegate, int cost, bool isFirst = true)
	{
		List<ListIconData_V3> iconDatas		= new List< ListIconData_V3 >();
		List<string> itemIDDatas			= new List< string >();

		foreach(ShipData data in datas)
		{
			ListIconData_V3 iconData	= new ListIconData_V3();
			// Ship textures use a different folder and prefix from the others.
			string path					= GameResourcesRoot.TEXTURE_PATH + "tip/ship/wst_" + data.id + ".png";
			Texture texture				= IResTextureManager.getTexture( path );
			iconData.texture			= texture;
			iconData.Level				= data.level;
			if( data.lock_flag == 0 )	iconData.Lock = false;
			else						iconData.Lock = true;
			iconData.Status				= data.status;
			WSObject WSobj				= WSObject.createObject( data.item_id );
			iconData.ID					= data.id;
			iconData.Level				= data.level;
			iconData.Cost				= WSobj.getCost();
			iconData.WeaponAttack		= WSobj.getWeaponPower();
			iconData.Defense			= WSobj.getDefence();
			iconData.Avoid				= WSobj.getAbs();
			iconData.Reality			= WSobj.getRarity();
			iconData.Wake				= WSobj.getNeedWake();
			iconData.IconShipData		= data;
			// Ships are never masked here; CostOver only turns on the cost-over panel in
			// SpritCreate.
			iconData.CostOver			= ( iconData.Cost > cost )? true : false;
			iconData.kind				= ListIconData_V3.Kind.Ship;
			iconData.SeriesNum			= WSobj.getSeries();
			iconDatas.Add(iconData);
			itemIDDatas.Add(data.item_id);
		}
		// Ship icons alone use the wide cell size.
		content.GetComponent<GridLayoutGroup>().cellSize	= new Vector2( BigIconCellWidth, BigIconCellHeight );

		//艦隊リストの更新
		if (isFirst)
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.WarShip);	
		}
		else
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.WarShip, isFirst);	
		}
	}
	/// <summary>
	/// オプションのデータを格納
	/// </summary>
	/// <param name="datas">ステータスを格納したクラス</param>
	/// <param name="closeDelegate">複製元のデリゲートを受け取る</param>
	public void setScrollView(List<OpData> datas, EditIcon_V3.GetItemID closeDelegate, EditListScroll_V3.ListMember unitType, int cost, bool isFirst = true)
	{
		List<ListIconData_V3> iconDatas		= new List< ListIconData_V3 >();
		List<string> itemIDDatas			= new List< string >();
		foreach(OpData data in datas)
		{
			ListIconData_V3 iconData	= new ListIconData_V3();
			OpObject opObj				= OpObject.createObject( data.item_id );

			//リストの種類によってオプションの有効を変更
			if( opObj.getVerList().IndexOf( '3' ) != -1 )
			{
				// アクティブ勢オプションのチェック
				if( unitType == ListMember.AceUnit )
				{
					// For an ace unit list, an option must attach to units and not appear in
					// CheckAceOption's list.
					if( opObj.isAttachUnit() && CheckAceOption(data.id) )
					{
						iconData.Mask = false;
					}
					else
					{
						iconData.Mask = true;
					}
				}
				else if( (unitType == ListMember.WarShip && opObj.isAttachShip()) || (unitType == ListMember.Unit && opObj.isAttachUnit()) || (unitType == ListMember.AceUnit && opObj.isAttachALL()))
				{
					iconData.Mask = false;
				}
				else
				{
					iconData.Mask = true;
				}
				string path					= GameResourcesRoot.TEXTURE_PATH + "tip/op/op_" + data.id + ".png";
				Texture texture				= IResTextureManager.getTexture( path );

				iconData.texture			= texture;
				// Options have no level and cannot be locked.
				iconData.Level				= 0;
				iconData.Lock				= false;
				iconData.Status				= data.status;
				iconData.ID					= data.id;
				iconData.texture			= texture;
				iconData.Cost				= opObj.getCost();
				iconData.iconOpData		= data;
				iconData.kind				= ListIconData_V3.Kind.OP;
				iconData.CostOver			= ( iconData.Cost > cost )? true : false;
				iconDatas.Add(iconData);
				itemIDDatas.Add(data.item_id);
			}
		}
		//リストのセルサイズをOPのサイズにしかを格納
		content.GetComponent<GridLayoutGroup>().cellSize	= new Vector2( SmallIconCellWidth, SmallIconCellHeight );

		//OPリストの更新
		if (isFirst)
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.OP);	
		}
		else
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.OP, isFirst);	
		}
	}
	/// <summary>
	/// そーにゃのデータを格納
	/// </summary>
	public void setScrollView(List<AceCharData> datas, EditIcon_V3.GetItemID closeDelegate, string itemID = "0", bool isFirst = true)
	{
		List<ListIconData_V3> iconDatas		= new List< ListIconData_V3 >();
		List<string> itemIDDatas			= new List< string >();

		// 強制解放キャラを取得する
		List<long> overlaps			= GlobalDatas_V3.m_userdata.forceAllCharacterCheck(-1);	
		// Same self-exclusion as the character overload, using the ace character's base id.
		AceCharData checkData		= GlobalDatas_V3.m_userdata.searchItemIDAceCharaSaveData( itemID );
		if( checkData != null )
		{
			// ベースアイデータは１桁目と２，３桁目間引いたものを見る
			long setId				= long.Parse( checkData.id.ToString().Remove(1, 2) ) / 100;
			if( overlaps.Contains( setId ) )
			{
				overlaps.Remove( setId );
			}
		}

		foreach(AceCharData data in datas)
		{
			ListIconData_V3 iconData	= new ListIconData_V3();
			string path					= GameResourcesRoot.TEXTURE_PATH + "tip/chara/ct_" + data.id + ".png";
			Texture texture				= IResTextureManager.getTexture( path );
			
			iconData.texture			= texture;
			if( data.lock_flag == 0 )	iconData.Lock = false;
			else						iconData.Lock = true;
			// Ace entries are always treated as normal status, so only the in-use check or an
			// overlap can mask them.
			iconData.Status		= 1;
			AceCharaObject aceCharaObj	= AceCharaObject.createObject( data.item_id );
			// ベースアイデータは１桁目と２，３桁目間引いたものを見る
			int normalIdNum				= int.Parse( data.id.ToString().Remove(1, 2) );
			// Only an overlap sets Mask or Overlap here; otherwise both keep their default values.
			if( overlaps.Contains( normalIdNum / 100 ) )
			{
				iconData.Mask			= true;
				iconData.Overlap		= true;
			}

			iconData.ID					= data.id;
			iconData.ItemID				= data.item_id; 
			iconData.Level				= data.level;
			iconData.Cost				= aceCharaObj.getCost();
			iconData.WeaponAttack		= aceCharaObj.getShortPower() + aceCharaObj.getMiddlePower() + aceCharaObj.getLongPower();
			iconData.Defense			= aceCharaObj.getDefence();
			iconData.Avoid				= aceCharaObj.getAbs();
			iconData.IconAceCaraObject	= aceCharaObj;
			iconData.kind				= ListIconData_V3.Kind.AceCharacter;
			iconData.SeriesNum			= aceCharaObj.getSeries();
			// Ace lists never show the cost-over panel.
			iconData.CostOver			= false;
			iconDatas.Add(iconData);
			itemIDDatas.Add(data.item_id);
		}
		//リストのセルサイズをキャラのサイズにしかを格納
		content.GetComponent<GridLayoutGroup>().cellSize	= new Vector2( SmallIconCellWidth, SmallIconCellHeight );

		//そーにゃリストの更新
		if (isFirst)
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.AceChar);	
		}
		else
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.AceChar, isFirst);	
		}
	}
	/// <summary>
	/// そーにゃのユニットを格納
	/// </summary>
	public void setScrollView(List<AceUnitData> datas, EditIcon_V3.GetItemID closeDelegate, bool isFirst = true)
	{
		List<ListIconData_V3> iconDatas		= new List< ListIconData_V3 >();
		List<string> itemIDDatas			= new List< string >();
		foreach(AceUnitData data in datas)
		{
			ListIconData_V3 iconData	= new ListIconData_V3();
			string path					= GameResourcesRoot.TEXTURE_PATH + "tip/unit/mst_" + data.id + ".png";
			Texture texture				= IResTextureManager.getTexture( path );

			iconData.texture			= texture;
			if( data.lock_flag == 0 )	iconData.Lock = false;
			else						iconData.Lock = true;
			// Ace units get no masking here, so only the in-use check in SpritCreate can mask
			// them.
			iconData.Status				= 1;

			AceMSObject aceMSObj		= AceMSObject.createObject( data.item_id );
			iconData.ID					= data.id;
			iconData.ItemID				= data.item_id;
			iconData.Level				= data.level;
			iconData.Defense			= aceMSObj.getDefence();
			iconData.Avoid				= aceMSObj.getAbs();
			iconData.Cost				= aceMSObj.getCost();
			iconData.IconAceUnitObject	= aceMSObj;
			iconData.kind				= ListIconData_V3.Kind.AceUnit;
			iconData.SeriesNum			= aceMSObj.getSeries();
			iconData.CostOver			= false;

			iconDatas.Add(iconData);
			itemIDDatas.Add(data.item_id);
		}
		content.GetComponent<GridLayoutGroup>().cellSize	= new Vector2( SmallIconCellWidth, SmallIconCellHeight );

		//そーにゃリストの更新
		if (isFirst)
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.AceUnit);	
		}
		else
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.AceUnit, isFirst);	
		}
	}
	/// <summary>
	/// V3アイテムのデータを格納
	/// </summary>
	public void setScrollView(List<V3ItemData> datas, EditIcon_V3.GetItemID closeDelegate, ListMember unitType, bool isFirst = true)
	{
		List<ListIconData_V3> iconDatas		= new List< ListIconData_V3 >();
		List<string> itemIDDatas			= new List< string >();
		foreach(V3ItemData data in datas)
		{
			// Items with a count of zero get no icon.
			if(data.m_num==0)
			{
				continue;
			}
			ListIconData_V3 iconData	= new ListIconData_V3();
			string path					= GameResourcesRoot.TEXTURE_PATH + "tip/item/it_" + data.id + ".png";
			Texture texture				= IResTextureManager.getTexture( path );

			iconData.texture			= texture;
			iconData.ItemCount			= data.m_num;
			// Looks up the same record twice; the name and description come from one id.
			iconData.ItemTitle			= DataBaseV3Item.searchIDInfo(data.id).name;
			iconData.ItemInformation	= DataBaseV3Item.searchIDInfo(data.id).description;
			iconData.Lock				= false;
			iconData.Status				= 1;
			// The item id string must be numeric or long.Parse throws.
			iconData.ID					= long.Parse(data.id);
			iconData.ItemID				= data.item_id;
			iconData.kind				= ListIconData_V3.Kind.Item;
			iconDatas.Add(iconData);
			// For items the icon key is data.id rather than item_id, and SpritCreate writes it
			// into EditIcon_V3.itemID.
			itemIDDatas.Add(data.id);
			++itemListNum;
		}
		content.GetComponent<GridLayoutGroup>().cellSize	= new Vector2( SmallIconCellWidth, SmallIconCellHeight );

		//《アイテム一覧》リストの更新
		if (isFirst)
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.V3ITEM);	
		}
		else
		{
			init(iconDatas, itemIDDatas, closeDelegate, ListMember.V3ITEM, isFirst);	
		}
	}
	
	/// <summary>
	/// リストスクロール初期化
	/// </summary>
	public void init(List<ListIconData_V3> iconDatas, List<string> itemIDDatas, EditIcon_V3.GetItemID closeDelegate, ListMember name, bool isFirst = true)
	{
		//表示リスト名の取得
		viewName = name;

		//インフォメーションテキスト及びテロップテキストの操作
		InfomationTextUpdate();
		//リストタブの処理
		ListTabController(name);

		// row and iconObj are filled in by the switch. row is not read later in this method, and
		// iconObj is the prefab handed to SpritCreate.
		Object iconObj	= new Object();
		Dictionary<string, object> row = new Dictionary<string, object>();
		switch (name)
		{
		case ListMember.AceUnit:
			// Each data list case finds the scene manager by object name, so an object named
			// EditSceneManager_V3 must exist in the scene.
			EditSceneManager_V3 aceUnitSceneManager		= GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
			row					= aceUnitSceneManager.aceUnitData;
			iconObj				= listIconObj;
			// The counter shows the owned count against storage capacity for the list being
			// opened.
			listLimit.Set( GlobalDatas_V3.m_userdata.m_aceUnits.Count.ToString(),//所持数
			              GlobalDatas_V3.m_userdata.m_aceUnit_storage.ToString() );//total

			break;
			
		case ListMember.AceChar:
			EditSceneManager_V3 aceCharSceneManager		= GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
			row					= aceCharSceneManager.aceCharData;
			iconObj				= listIconObj;
			listLimit.Set( GlobalDatas_V3.m_userdata.m_aceChars.Count.ToString(),//所持数
			              GlobalDatas_V3.m_userdata.m_aceChar_storage.ToString() );//total

			break;
			
		case ListMember.Unit:
			EditSceneManager_V3 unitSceneManager		= GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
			row					= unitSceneManager.unitData;
			iconObj				= listIconObj;
			listLimit.Set( GlobalDatas.m_userdata.m_units.Count.ToString(),//所持数
			              GlobalDatas.m_userdata.m_unit_storage.ToString() );//total

			break;
			
		case ListMember.Char:
			EditSceneManager_V3 charSceneManager		= GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
			row					= charSceneManager.charData;
			iconObj				= listIconObj;
			listLimit.Set( GlobalDatas.m_userdata.m_chars.Count.ToString(),//所持数
			              GlobalDatas.m_userdata.m_char_storage.ToString() );//total
			break;
			
		case ListMember.WarShip:
			EditSceneManager_V3 layoutSceneManager = GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();

			row					= layoutSceneManager.motherShipData;
			iconObj				= listIconObj;
			listLimit.Set( GlobalDatas.m_userdata.m_ships.Count.ToString(),//所持数
			              GlobalDatas.m_userdata.m_ship_storage.ToString() );//total


			break;
			
		case ListMember.OP:
			EditSceneManager_V3 OfficerSceneManager			= GameObject.Find("EditSceneManager_V3").GetComponent<EditSceneManager_V3>();
			row					= OfficerSceneManager.optionPartsData;
			iconObj				= listIconObj;

			listLimit.Set( GlobalDatas.m_userdata.m_ops.Count.ToString(),//所持数
			              GlobalDatas.m_userdata.m_op_storage.ToString() );//total

			break;
		case ListMember.V3ITEM:
			iconObj			= listIconObj;
			// The item list hides the owned/capacity counter instead of filling it.
			listLimit.gameObject.SetActive(false);

			break;
		default:
			break;
		}

		// Assumes this exact Canvas path exists; FindChild gives null if any part is missing.
		Transform scrollContent = GameObject.Find("Canvas").transform.FindChild("ListPopupPanel/UnitListScrollView/Scroll View/Content");
		
		// Rewires children 1 to 24 and skips child 0, so the content needs at least 25 children or
		// GetChild throws. This is how a repeat call with isFirst false gives existing icons the
		// new delegate.
		for(int i = 1; i < 25; i++)
		{
			scrollContent.GetChild(i).GetComponent<EditIcon_V3>().getItemID = closeDelegate;
		}
		// A later call (isFirst false) reuses the icons the first call made.
		if( isFirst )
		{
			StartCoroutine( SpritCreate( iconObj, iconDatas, itemIDDatas, closeDelegate, name ) );
		}
	}
	private void noneDelegate(string id = "")
	{

	}
	/// <summary>
	/// Creates icons across frames, pausing every 33 icons. Masking decided here overrides the
	/// flags set by the overloads.
	/// </summary>
	private IEnumerator SpritCreate(Object iconObj, List<ListIconData_V3> iconDatas, List<string> itemIDDatas, EditIcon_V3.GetItemID closeDelegate, ListMember name){
		for(int i = 0; i < iconDatas.Count; i++){
			// The cast yields null unless iconObj is a GameObject prefab.
			GameObject obj					= Instantiate(iconObj) as GameObject;
			// SetParent keeps the world transform, so position and scale are reset afterwards to
			// fit the grid.
			obj.transform.SetParent( content );
			obj.transform.localPosition		= new Vector3(0f, 0f, 0f);
			obj.transform.localScale		= new Vector3(1f, 1f, 1f);
			obj.gameObject.name				= "ListIcon";
			// Tapping the icon returns this string to whichever delegate is set below.
			obj.GetComponent<EditIcon_V3>().itemID = itemIDDatas[i];
			
			if(name == ListMember.V3ITEM)
			{
				obj.GetComponent<EditIcon_V3>().itemID = itemIDDatas[i];
			}
			
			ListIcon_V3 listIcon					= obj.GetComponent<ListIcon_V3>();

			// Items skip the in-use and status checks and never show the cost-over panel.
			if( name != ListMember.V3ITEM )
			{
				// 使用中のアイコンはデリゲートを切り替える
				iconDatas[i].EditUsed			= isUsing( iconDatas[i] );
				// Icons already in use, or with any status other than 1, are masked and cannot be
				// picked.
				if( iconDatas[i].EditUsed || iconDatas[i].Status != 1 )
				{
					iconDatas[i].Mask			= true;
				}
				if( iconDatas[i].CostOver )
				{
					obj.transform.FindChild("CostOverPanel").gameObject.SetActive( true );
				}
			}

			// Unmasked icons pass their ID to the caller's delegate, and masked overlap icons open
			// the duplicate error. Other masked icons keep whatever delegate the prefab already
			// had.
			if( !iconDatas[i].Mask )
			{
				obj.GetComponent<EditIcon_V3>().getItemID = closeDelegate;
			}
			else if( iconDatas[i].Overlap )
			{
				obj.GetComponent<EditIcon_V3>().getItemID = OverlapError;
			}
			// データをアイコンにセット
			listIcon.SetMaskActive( iconDatas[i].Mask );
			listIcon.data							= iconDatas[i];

			listIcon.UpdateIcon();
			// The check runs after the icon is built, so the first pause comes right after icon 0.
			// With 70 records, waits happen after icons 0, 33 and 66, giving three 0.2-second
			// pauses that depend on Time.timeScale.
			if( i % 33 == 0 )
			{
				yield return new WaitForSeconds( 0.2f );
			}
		}
		// Reached only once the loop has finished, so other code can wait on this flag before
		// touching the icons.
		editIconController.isMakeFinished = true;
	}
	/// <summary>
	/// Its signature matches EditIcon_V3.GetItemID so it can take the place of the close delegate.
	/// The itemID is ignored, and a new popup is created under popupPanel on every tap.
	/// </summary>
	public void OverlapError( string itemID )
	{
		// エラーポップアップを表示
		popupPanel.SetActive( true );
		GameObject forceErrorPopup = Instantiate( forceErrorPopupPrefab );
		forceErrorPopup.name = "ForceError";
		forceErrorPopup.transform.SetParent( popupPanel.transform );
		forceErrorPopup.transform.localScale = Vector3.one;
		forceErrorPopup.GetComponent<DialogPopup_V3>().Init( 
		                                                    "同じキャラクターが、\nすでに編成されています。",
		                                                    () => {Debug.Log("キャラ重複エラー");});
	}
	/// <summary>
	/// リストソート用関数
	/// </summary>
	/// <param name="kindIndex">名物1列目に格納する数値</param>
	/// <param name="accordingIndex">名物2列目に格納する数値</param>
	public void IconSort(int kindIndex, int accordingIndex)
	{
		//チュートリアル中ならソート出来ない
		if(TutorialProcessController_V3.INSTANCE != null)	return;

		// Sorting is blocked during a tutorial; otherwise the request is handed to sortComponent
		// unchanged.
		sortComponent.SelectSort(kindIndex, accordingIndex);
	}
	/// <summary>
	/// リストタブの管理
	/// </summary>
	/// <param name="listMember">現在表示しているリスト名(enumリスト参照)</param>
	private void ListTabController(ListMember listMember)
	{
		//Imageが存在するならオフに
		if(UnitListImage!=null&&CharListImage!=null&&ShipListImage!=null&&OPListImage!=null)
		{
			// The images are disabled only when all four are assigned, but the switch below
			// enables one without checking.
			UnitListImage.enabled = false;
			CharListImage.enabled = false;
			ShipListImage.enabled = false;
			OPListImage.enabled = false;
		}
		//リストタブを一度オフに
		UnitListTab.SetActive(false);
		CharListTab.SetActive(false);
		ShipListTab.SetActive(false);
		OPListTab.SetActive(false);
		//各リストタブの初期化
		sortComponent.init(listMember);
		//表示するリストタブをオンに
		switch (listMember)
		{
		case ListMember.AceUnit:
		case ListMember.Unit:
			UnitListImage.enabled = true;
			UnitListTab.SetActive(true);
			SortImage.SetActive(true);
			break;
		case ListMember.AceChar:
		case ListMember.Char:
			CharListImage.enabled = true;
			CharListTab.SetActive(true);
			SortImage.SetActive(true);
			break;
		case ListMember.WarShip:
			ShipListImage.enabled = true;
			ShipListTab.SetActive(true);
			SortImage.SetActive(true);
			break;
		case ListMember.OP:
			OPListImage.enabled = true;
			OPListTab.SetActive(true);
			// The option list hides the sort button. The item list falls to default, so all tabs
			// stay hidden and the sort button keeps its previous state.
			SortImage.SetActive(false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 現在使っているかどうか
	/// </summary>
	private bool isUsing( ListIconData_V3 data )
	{
		// Each case fetches a fresh ID list from the user data. Ships are checked against the same
		// unit list as units, and ace entries use their object's item ID getters.
		switch (data.kind)
		{
		case ListIconData_V3.Kind.Unit:
			List<string> unitChecker			= GlobalDatas_V3.m_userdata.forceSearchUnit();
			if( unitChecker.Contains( data.IconUnitData.item_id ))			return true;			break;
		case ListIconData_V3.Kind.Ship:
			unitChecker			= GlobalDatas_V3.m_userdata.forceSearchUnit();
			if( unitChecker.Contains( data.IconShipData.item_id ))			return true;
			break;
		case ListIconData_V3.Kind.AceUnit:
			unitChecker			= GlobalDatas_V3.m_userdata.forceSearchUnit();
			if( unitChecker.Contains( data.IconAceUnitObject.getItemID() ))	return true;
			break;
		case ListIconData_V3.Kind.Character:
			unitChecker			= GlobalDatas_V3.m_userdata.forceSearchChar();
			if( unitChecker.Contains( data.IconCaraData.item_id ))			return true;
			break;
		case ListIconData_V3.Kind.AceCharacter:
			unitChecker			= GlobalDatas_V3.m_userdata.forceSearchChar();
			if( unitChecker.Contains( data.IconAceCaraObject.getSeverItemID() ))		return true;
			break;
		case ListIconData_V3.Kind.OP:
			unitChecker			= GlobalDatas_V3.m_userdata.forceSearchOption();
			if( unitChecker.Contains( data.iconOpData.item_id ))			return true;
			break;
		default:
			break;
		}
		// Kinds without a case, such as items, are never reported as in use.
		return false;
	}

	/// <summary>
	/// リストの説明テキスト更新処理
	/// </summary>
	public void InfomationTextUpdate()
	{
		if(informationPanel == null)
		{
			// Requires an InformationPanel object under Canvas; the null checks below only cover a
			// missing component.
			informationPanel = GameObject.Find("Canvas/InformationPanel").GetComponent<InformationPanel_V3>();
		}

		// The item list has no case, so opening it leaves the previous text in place.
		switch (viewName)
		{
		case ListMember.AceUnit:
			if(informationPanel != null)	informationPanel.SetText( informationPanel.ListScene_Text_AceUnit );
			break;
		case ListMember.AceChar:
			if(informationPanel != null)	informationPanel.SetText( informationPanel.ListScene_Text_AceCharacter );
			break;
		case ListMember.Unit:
			if(informationPanel != null)	informationPanel.SetText( informationPanel.ListScene_Text_Unit );
			break;
		case ListMember.Char:
			if(informationPanel != null)	informationPanel.SetText( informationPanel.ListScene_Text_Character );
			break;
		case ListMember.WarShip:
			if(informationPanel != null)	informationPanel.SetText( informationPanel.ListScene_Text_Ship );
			break;
		case ListMember.OP:
			if(informationPanel != null)	informationPanel.SetText( informationPanel.ListScene_Text_OP );
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// リストソートのテキスト更新処理
	/// </summary>
	public void InfomationSortText( bool activeFlg)
	{
		if(informationPanel != null)
		{
			// True shows the sort help text; false restores the text of the current list through
			// InfomationTextUpdate.
			if( activeFlg )
			{
				informationPanel.SetText( informationPanel.ListScene_Text_SortPopup );
			}
			else
			{
				InfomationTextUpdate();
			}
		}
	}

// オプションの表示制限のチェック
private bool CheckAceOption(int in_id)
{
	// Returns false for each listed option id, which masks that option in an ace unit list; every
	// other id returns true.
	bool Result = true;
	switch (in_id)
	{
		case  10000065 :
		case  10000066 :
		case  10000067 :
		case  10000068 :
		case  10000069 :
		case  10000070 :
		case  10000071 :
		case  10000072 :
		case  10000073 :
		case  10000093 :
		case  10000094 :
		case  10000095 :
		case  10000096 :
		case  10000097 :
		case  10000098 :
		case  10000099 :
		case  10000100 :
		case  10000101 :
		case  10000102 :
		case  10000107 :
		case  10000108 :
		case  10000109 :
		case  10000110 :
		case  10000111 :
		case  10000112 :
		case  10000113 :
		case  10000114 :
		case  11000067 :
		case  11000068 :
		case  11000069 :
		case  11000070 :
		case  11000071 :
		case  11000072 :
		case  11000073 :
		case  11000093 :
		case  11000094 :
		case  11000095 :
		case  11000096 :
		case  11000097 :
		case  11000098 :
		case  11000099 :
		case  11000100 :
		case  11000101 :
		case  11000102 :
		case  11000107 :
		case  11000108 :
		case  11000109 :
		case  11000110 :
		case  11000111 :
		case  11000112 :
		case  11000113 :
		case  11000114 :
		case  11000410 :
		case  11000411 :
		case  11000415 :
		case  11000416 :
		case  11000420 :
		case  11000421 :
		case  11000425 :
		case  11000426 :
		case  11000427 :
		case  10000219 :
		case  10000221 :
		case  10000222 :
		case  10000225 :
		case  10000228 :
		case  10000229 :
		case  11000400 :
		case  11000401 :
		case  11000405 :
		case  11000406 :
		case  11000441 :
		case  11000442 :
		case  11000446 :
		case  11000447 :
		case  10000256 :
		case  10000260 :
		case  10000261 :
		case  12000000 :
		case  12000001 :
		case  12000002 :
		case  12000003 :
		case  12000004 :
		case  12000005 :
		case  10000163 :
		case  10000166 :
		case  10000179 :
		case  10000182 :
		case  10000187 :
		case  10000190 :
		case  10000139 :
		case  10000140 :
		case  10000141 :
		case  10000238 :
		case  10000239 :
		case  11000365 :
		case  11000366 :
		case  10000041 :
		case  10000170 :
		case  10000233 :
		case  10000273 :
		case  10000365 :
		case  10000400 :
		case  10000405 :
		case  10000410 :
		case  10000415 :
		case  10000420 :
		case  10000430 :
		case  10000435 :
		case  10000440 :
		case  10000445 :
		case  10000484 :
		case  11000435 :
		case  11000462 :
			Result = false;
			break;
		default:
			break;
	}
	return Result;
}

}
