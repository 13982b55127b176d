/*
 * Holds the data and list-row objects for the coliseum screens. ForceInfo keeps one force as
 * parallel arrays (unit slots 0–5, ship at 6, and sixteen character slots), filled from save data
 * or a server response. Its setup turns those arrays into MachineParameter objects, which every
 * total reads. UserInfo carries a player's summary and force; SimpleInfo and SimpleInfo2 draw a
 * tappable row for one UserInfo and report taps through a callback. rewardObject maps a present's
 * code ID to a thumbnail and name. The row and reward types create some sprites lazily, so update
 * (or, for SimpleInfo, the first draw) must run before they show.
 */
using UnityEngine;
using IRes;
using IRes.Math;
using System;
using Vector2 = IRes.Math.Vector2;
using Vector3 = UnityEngine.Vector3;


public class ColiseumObject {
	

	/// <summary>
	/// In m_chara, entries 0–6 are the per-slot characters and entries 7–15 are the extra
	/// characters that setup hands out.
	/// </summary>
	public class ForceInfo {

		public int m_offset;

		public long[] m_unit = new long[7];
		public long[] m_chara = new long[16];
		public int[] m_op = new int[7];
		public short[] m_unit_level = new short[7];
		public short[] m_chara_level = new short[16];
		public MachineParameter[] m_machine = new MachineParameter[7];


		/// <summary>
		/// m_machine stays null until setup or initSaveData runs, and every getter below treats a
		/// null slot as empty.
		/// </summary>
		public ForceInfo() {
			for (int i = 0; i < 7; ++i) {
				m_unit[i] = 0;
				m_chara[i] = 0;
				m_op[i] = 0;
				m_unit_level[i] = 1;
				m_chara_level[i] = 1;
			}
		}

		/// <summary>
		/// Builds all seven machines straight from local save data for the selected force offset.
		/// The id and level arrays are left as the constructor set them.
		/// </summary>
		public void initSaveData() {
			for (int i = 0; i < 7; ++i) {
				m_machine[i] = MachineParameter.createObject(i,LocalSaveData.m_selectForceOffset);
			}
		}

		/// <summary>
		/// Reads only the first entry of force_info_array. Slots 0–5 come from the per-slot arrays
		/// and the ship fields go to index 6. character_id_array entries 6–14 are then moved into
		/// m_chara 7–15, those levels are set to 1, and setup is called. character_id_array needs
		/// at least 15 entries.
		/// </summary>
		public void initSeverData(PrilaLio.GameConnectProt.get_matchup_force_R r) {
			for (int i = 0; i < 6; ++i) {
				m_unit[i] = r.force_info_array[0].unit_id_array[i];
				m_unit_level[i] = r.force_info_array[0].unit_level_array[i];
				m_chara[i] = r.force_info_array[0].character_id_array[i];
				m_chara_level[i] = r.force_info_array[0].character_exp_array[i];
				m_op[i] = r.force_info_array[0].unit_option_part_id_array[i];
			}

			m_unit[6] = r.force_info_array[0].ship_id;
			m_unit_level[6] = (short)r.force_info_array[0].ship_level;
			m_chara[6] = r.force_info_array[0].ship_character_id_array;
			m_chara_level[6] = (short)r.force_info_array[0].ship_character_exp_array;
			m_op[6] = r.force_info_array[0].ship_option_part_id;


			// Source 9–14 land in 7–12 and source 6–8 land in 13–15. Since setup passes
			// m_chara[7+i] to slot i, the ship slot receives m_chara[13] and, as its only extras,
			// m_chara[14] and m_chara[15].
			m_chara[7] = r.force_info_array[0].character_id_array[9];//ブリッジ
			m_chara[8] = r.force_info_array[0].character_id_array[10];//格納
			m_chara[9] = r.force_info_array[0].character_id_array[11];//武装
			m_chara[10] = r.force_info_array[0].character_id_array[12];//ペット
			m_chara[11] = r.force_info_array[0].character_id_array[13];//ペット
			m_chara[12] = r.force_info_array[0].character_id_array[14];//ペット
			m_chara[13] = r.force_info_array[0].character_id_array[6];//桟橋
			m_chara[14] = r.force_info_array[0].character_id_array[7];//ユニットセット
			m_chara[15] = r.force_info_array[0].character_id_array[8];//ショップ

			for (int i = 0; i < 9; ++i) {
				m_chara_level[7+i] = 1;
			}

			setup();
		}

		/// <summary>
		/// Same slot layout and character remapping as the matchup overload, read from the player's
		/// own force response.
		/// </summary>
		public void initSeverData(PrilaLio.GameConnectProt.get_force_R r) {
			for (int i = 0; i < 6; ++i) {
				m_unit[i] = r.unit_ids[i];
				m_unit_level[i] = r.unit_level[i];
				m_chara[i] = r.character_ids[i];
				m_chara_level[i] = r.character_level[i];
				m_op[i] = r.option_part_ids[i];
			}

			m_unit[6] = r.ship_id;
			m_unit_level[6] = r.ship_level;
			m_chara[6] = r.ship_character_id;
			m_chara_level[6] = r.ship_character_level;
			m_op[6] = r.ship_option_part_id;


			m_chara[7] = r.character_ids[9];//ブリッジ
			m_chara[8] = r.character_ids[10];//格納
			m_chara[9] = r.character_ids[11];//武装
			m_chara[10] = r.character_ids[12];//ペット
			m_chara[11] = r.character_ids[13];//ペット
			m_chara[12] = r.character_ids[14];//ペット
			m_chara[13] = r.character_ids[6];//桟橋
			m_chara[14] = r.character_ids[7];//ユニットセット
			m_chara[15] = r.character_ids[8];//ショップ

			for (int i = 0; i < 9; ++i) {
				m_chara_level[7+i] = 1;
			}

			setup();
		}

		/// <summary>
		/// Rebuilds all seven machines from the arrays, so it must be rerun after any array edit,
		/// because the getters read only m_machine. Slot i gets its unit, level, character, the
		/// extra character m_chara[7+i] and option part. Only i == 6 gets the ship flag plus
		/// m_chara[14] and m_chara[15].
		/// </summary>
		public void setup() {
			for (int i = 0; i < 7; ++i) {
				m_machine[i] = MachineParameter.createObjectNormal(
					m_unit[i],m_unit_level[i],(i == 6),
					m_chara[i],m_chara_level[i],m_chara[7+i],(i == 6 ? m_chara[14] : 0),(i == 6 ? m_chara[15] : 0),m_op[i],
					GameParameter.UNIT_TYPE.NORMAL_UNIT,0,0);
			}
		}

		/// <summary>
		/// Sums getPower over every non-null machine, ship slot included.
		/// </summary>
		public int getAttack() {
			int p = 0;
			for (int i = 0; i < m_machine.Length;++i) {
				if (m_machine[i] == null) {
					continue;
				}
				p += m_machine[i].getPower(null);
			}
			return p;
		}


		/// <summary>
		/// Returns 0 before setup or initSaveData has filled slot 0.
		/// </summary>
		public long getLeaderID() {
			if (m_machine[0] == null) {
				return 0;
			}

			return m_machine[0].m_unit.getID();
		}

		public int getLeaderIconID() {
			if (m_machine[0] == null) {
				return 0;
			}

			return m_machine[0].m_unit.getIcon();
		}

		public int getDefense() {
			int p = 0;
			for (int i = 0; i < m_machine.Length;++i) {
				if (m_machine[i] == null) {
					continue;
				}
				p += m_machine[i].getDefence(null);
			}
			return p;
		}

		/// <summary>
		/// Loops to Length-1, so the ship slot is not counted. For example, units in slots 0 and 2
		/// with the rest 0 give 2.
		/// </summary>
		public int getUnitNum() {
			int n = 0;
			for (int i = 0; i < m_machine.Length-1;++i) {
				if (m_machine[i] == null) {
					continue;
				}
				if (m_machine[i].m_unit.getID() == 0) {
					continue;
				}

				n++;
			}
			return n;
		}

		/// <summary>
		/// The ship's own cost, read through getShipCost. getCost below instead adds getCost of all
		/// seven machines.
		/// </summary>
		public int getShipCost() {
			if (m_machine[6] == null) {
				return 0;
			}
			return m_machine[6].getShipCost();
		}

		public int getCost() {
			int n = 0;
			for (int i = 0; i < m_machine.Length; ++i) {
				if (m_machine[i] == null) {
					continue;
				}
				n += m_machine[i].getCost();
			}
			return n;
		}


	}


	

	/// <summary>
	/// List summary for one player plus their force. m_class is passed to ColosseumParam for the
	/// class name and level shown in rows.
	/// </summary>
	public class UserInfo {

		public string m_name = string.Empty;
		public int m_id;

		public int m_class;
		public int m_win;
		public int m_attack;
		public int m_num;
		public long m_leader;
		public int m_rank;

		public ForceInfo m_force = new ForceInfo();


		public UserInfo() {
			
		}
		public SimpleInfo createSimpleInfo() {
			return new SimpleInfo(this);
		}

		/// <summary>
		/// Fills only the summary fields of a matchup entry. m_force stays as constructed, and
		/// m_class, m_win and m_rank stay 0.
		/// </summary>
		public static UserInfo createObject(PrilaLio.GameConnectProt.matchup_user_info p) {
			return new UserInfo(){
				m_id = p.user_id,
				m_name = p.name,
				m_attack = p.attack,
				m_num = p.unit_num,
				m_leader = p.leader_id
			};
		}
	}

	/// <summary>
	/// A 620x104 list row showing leader thumbnail, name, class, unit count and attack.
	/// </summary>
	public class SimpleInfo {
		
		public UserInfo m_info;
		public Vector2 m_pos = new Vector2(0,0);
		
		private SpriteAnimeObject m_window;
		private IResTouchButton m_button = new IResTouchButton();
		private string path = string.Empty;
		
		private float size;
		
		public SimpleInfo(UserInfo info) {
			
			m_info = info;

			m_button.Width = 620;
			m_button.Height = 104;
			m_button.EnableText = false;
			m_button.ImageColor = new Color(0.3f,0.3f,0.3f,1);

			// The thumbnail path and the name's text size (fitted to width 340 from size 12) are
			// computed once. Later changes to m_leader or m_name do not refresh them.
			path = GameParameter.createUnitThumbnailPath(m_info.m_leader,false);

			size = IRes2DManager.getStringSafeSize_Width(m_info.m_name,12,340);
			
		}
		/// <summary>
		/// Sets the button position to the center of the row rectangle whose top-left corner is
		/// m_pos. Call after moving m_pos so taps match the drawing.
		/// </summary>
		public void update() {
			m_button.Pos.Set(m_pos.x + m_button.Width*0.5f,m_pos.y + m_button.Height*0.5f,0);
		}
		
		public delegate void TouchCallBack(UserInfo info);

		/// <summary>
		/// Fires on touch release and passes this row's UserInfo. A null callback is ignored.
		/// </summary>
		public void main(IResInput input,TouchCallBack call) {

			if (m_button.isTouchUp(input)) {
				if (call != null) {
					call(m_info);
				}
			}
		}

		public bool isTouch(float x,float y) {
			return m_button.isTouch(x,y);
		}
		
		/// <summary>
		/// The window sprite is loaded on the first draw. match picks sequence 26 instead of 25.
		/// Each text is drawn in black one pixel down-right, then in white, to form a shadow.
		/// </summary>
		public void draw(bool match = false) {

			if (m_window == null) {
				m_window = new SpriteAnimeObject();
				m_window.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
			}

			m_window.drawSetSequenceAndTime((short)(match ? 26 : 25),0,Matrix44.createTranslate(m_pos.x,m_pos.y,0));

			IRes2DManager.drawSprite(path,
			                         0,0,88,88,0,
			                         Matrix44.createTranslate(m_pos.x + 15,m_pos.y+8,0),0.5f,0.5f,0.5f,1,0,0,1,1);

			IRes2DManager.drawText(m_info.m_name,m_pos.x+131,m_pos.y+11,0,Color.black,size,size,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_info.m_name,m_pos.x+130,m_pos.y+10,0,Color.white,size,size,TextAnchor.UpperLeft);

			IRes2DManager.drawText(ColosseumParam.getClassName(m_info.m_class),m_pos.x+536,m_pos.y+21,0,Color.black,10,10,TextAnchor.UpperCenter);
			IRes2DManager.drawText(ColosseumParam.getClassName(m_info.m_class),m_pos.x+535,m_pos.y+20,0,Color.white,10,10,TextAnchor.UpperCenter);

			IRes2DManager.drawText("Lv" + ColosseumParam.getClassLevel(m_info.m_class).ToString(),m_pos.x+536,m_pos.y+66,0,Color.black,10,10,TextAnchor.UpperCenter);
			IRes2DManager.drawText("Lv" + ColosseumParam.getClassLevel(m_info.m_class).ToString(),m_pos.x+535,m_pos.y+65,0,Color.white,10,10,TextAnchor.UpperCenter);

			IRes2DManager.drawText(m_info.m_num.ToString(),m_pos.x+211,m_pos.y+66,0,Color.black,12,12,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_info.m_num.ToString(),m_pos.x+210,m_pos.y+65,0,Color.white,12,12,TextAnchor.UpperLeft);

			IRes2DManager.drawText(m_info.m_attack.ToString(),m_pos.x+371,m_pos.y+66,0,Color.black,12,12,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_info.m_attack.ToString(),m_pos.x+370,m_pos.y+65,0,Color.white,12,12,TextAnchor.UpperLeft);

			
			
		}

	}


	/// <summary>
	/// A ranking row whose button, rank sprite and thumbnail path are all made in the first update,
	/// using m_pos at that moment. Until then main, isTouch, isTouchUp and draw do nothing. Moving
	/// m_pos later does not move the button.
	/// </summary>
	public class SimpleInfo2 {

		public UserInfo m_info;
		public Vector2 m_pos = new Vector2(0,0);

		public int m_next_rank;
		
		private IResTouchButton m_button;
		private string path = string.Empty;
		private SpriteAnimeObject m_rank_anim;

		private bool m_isMydate;



		public SimpleInfo2(UserInfo info,bool mydata = false) {
			
			m_info = info;
			m_isMydate = mydata;

		}
		public void update() {
		
			if (m_button == null) {
				SpriteAnimeObject s = new SpriteAnimeObject();
				s.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
				s.ChangeSeq(27);

				m_button = new IResTouchButton();
				m_button.setSpriteAnime(s,0,0,false,false);
				
				m_button.Width = 580;
				m_button.Height = 100;
				
				// Sequence 27 is used for both the touched and untouched states.
				m_button.onTouchIndex = m_button.noTouchIndex = 27;
				m_button.Pos.Set(m_pos.x,m_pos.y,0);
				m_button.m_touchSe = 4;

				m_rank_anim = new SpriteAnimeObject();
				m_rank_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/gcolo.bytes");
				m_rank_anim.ChangeSeq(18);
				m_rank_anim.m_pos.Set(m_pos.x+480,m_pos.y+60,0);
				m_rank_anim.Update();

				path = GameParameter.createUnitThumbnailPath(m_info.m_leader,false);
			}

		}
		
		public delegate void TouchCallBack(UserInfo info);

		public void main(IResInput input,TouchCallBack call) {
			if (m_button == null) {
				return;
			}
			if (m_button.isTouchUp(input)) {
				if (call != null) {
					call(m_info);
				}
				return;
			}
		}

		public bool isTouch(float x,float y) {
			if (m_button == null) {
				return false;
			}
			return m_button.isTouch(x,y);
		}

		public bool isTouchUp(IResInput input) {
			if (m_button == null) {
				return false;
			}

			return m_button.isTouchUp(input);
		}

		public void draw() {
			
			if (m_button == null) {
				return;
			}

			m_button.draw();
			
			IRes2DManager.drawSprite(path,
			                         0,0,88,88,0,
			                         Matrix44.createTranslate(m_pos.x + 10,m_pos.y+6,0),0.5f,0.5f,0.5f,1,0,0,1,1);
			
			IRes2DManager.drawText(m_info.m_name,m_pos.x+120,m_pos.y+15,0,Color.white,12,12,TextAnchor.UpperLeft);
			
			IRes2DManager.drawText(m_info.m_win.ToString(),m_pos.x+240,m_pos.y+65,0,Color.yellow,12,12,TextAnchor.UpperLeft);
			
			// For other players the rank sprite stays where update placed it and the number is
			// centered at x+565. For the player's own row the number is right-aligned at x+600
			// instead.
			if (!m_isMydate) {
				m_rank_anim.Draw();
				IRes2DManager.drawText(m_info.m_rank.ToString(),m_pos.x+565+2,m_pos.y+58+2,0,Color.black,18,18,TextAnchor.UpperCenter);
				IRes2DManager.drawText(m_info.m_rank.ToString(),m_pos.x+565,m_pos.y+58,0,Color.yellow,18,18,TextAnchor.UpperCenter);
			}
			else {
				// n is 6 minus the digit count, so the sprite moves 20 px right for each digit
				// under six. For example, rank 123 gives n = 3 and x+470, while rank 123456 gives
				// n = 0 and x+410.
				int n = m_info.m_rank.ToString().ToCharArray().Length-6;
				n = -n;
				m_rank_anim.m_pos.Set(m_pos.x+(410+n*20),m_pos.y+60,0);
				m_rank_anim.Update();
				m_rank_anim.Draw();
				IRes2DManager.drawText(m_info.m_rank.ToString(),m_pos.x+600+2,m_pos.y+58+2,0,Color.black,18,18,TextAnchor.UpperRight);
				IRes2DManager.drawText(m_info.m_rank.ToString(),m_pos.x+600,m_pos.y+58,0,Color.yellow,18,18,TextAnchor.UpperRight);
			}
			
			
		}
		
	}


	/// <summary>
	/// Pairs a UserInfo with a ForceBrigade.ForceDrawObject built from it when constructed.
	/// </summary>
	public class ForceDetail {
		
		public UserInfo m_info;
		private ForceBrigade.ForceDrawObject m_object;
		
		public ForceDetail(UserInfo info) {
			
			m_info = info;
			
			m_object = ForceBrigade.ForceDrawObject.createObject(info);
			
		}
	}



	/// <summary>
	/// A present list entry whose thumbnail and name are resolved once, from m_cord_id, in the
	/// constructor.
	/// </summary>
	public class rewardObject {
		
		public PresentsList.PresentData m_presentdata;
		public SpriteAnimeObject m_base;
		public Vector2 m_pos = new Vector2(0,0);
		
		public string m_name = string.Empty;
		public string path = string.Empty;
		
		public rewardObject(PresentsList.PresentData info) {
			
			m_presentdata = info;
			
			// Integer division by 10,000,000 gives the category. For example, 30001234 gives 3, so
			// case 2 applies and the name comes from DataBaseUnit.
			long type = m_presentdata.m_cord_id / 10000000;

			if (type >= 1||type <= 13) {
				// Cases 0–3 look up the name in a database by the full code ID (case 0 casts it to
				// int). Cases 4–12 use a fixed special thumbnail and name.
				switch (type-1) {
				case 0:
					path = GameParameter.createOptionPartThumbnailPath(m_presentdata.m_cord_id,false);
					m_name = DataBaseOptionParts.searchIDInfo((int)m_presentdata.m_cord_id).Name;
					break;
				case 1:
					path = GameParameter.createShipThumbnailPath(m_presentdata.m_cord_id,false);
					m_name = DataBaseWarShip.searchIDInfo(m_presentdata.m_cord_id).Name;
					break;
				case 2:
					path = GameParameter.createUnitThumbnailPath(m_presentdata.m_cord_id,false);
					m_name = DataBaseUnit.searchIDInfo(m_presentdata.m_cord_id).Name;
					break;
				case 3:
					path = GameParameter.createCharaThumbnailPath(m_presentdata.m_cord_id,false,false);
					m_name = DataBaseChara.searchIDInfo(m_presentdata.m_cord_id).Name;
					break;
				case 4:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_CAPITAL);
					m_name = "キャピタル";
					break;
				case 5:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_MONEY);
					m_name = "マネー";
					break;
				case 6:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_COLOSSEUM_TICKET);
					m_name = "Gコロシアムチケット";
					break;
				case 7:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_FREE_POINTLOTTERY_TICKET);
					m_name = "タダガシャ";
					break;
				case 8:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_NORMAL_LOTTERY_TICKET);
					m_name = "ノーマルガシャ";
					break;
				case 9:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_GOLD_LOTTERY_TICKET);
					m_name = "ゴールドガシャ";
					break;
				case 10:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_SHIP_TICKET);
					m_name = "設計図";
					break;
				case 11:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_QUEST_KEY);
					m_name = "クエストキー";
					break;
				case 12:
					path = GameParameter.createSpecialThumbnailPath((long)SPECIAL_REWARD_TYPE.SPECIAL_REWARD_TYPE_REBUILD_LOTTERY_TICKET);
					m_name = "リビルドガシャ";
					break;
				// Reached when the category is 0 or above 13.
				default:
					path = GameParameter.createUnitThumbnailPath(0,false);
					m_name = "ダミー";
					break;
				}
				
			}
			
			
		}
		
		/// <summary>
		/// Loads the ticket base sprite once at the current m_pos. draw returns early until this
		/// has run.
		/// </summary>
		public void update() {

			if (m_base == null) {

				m_base = new SpriteAnimeObject();
				m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/ticket.bytes");
				m_base.ChangeSeq(1);
				
				m_base.m_pos = new Vector3(m_pos.x,m_pos.y,0);
				m_base.Update();
			}
		}
		
		public void draw() {
			
			if (m_base == null) {
				return;
			}

			m_base.Draw();
			
			IRes2DManager.drawSprite(path,
			                         0,0,88,88,0,
			                         Matrix44.createTranslate(m_pos.x + 5,m_pos.y+5,0),0.5f,0.5f,0.5f,1,0,0,1,1);

			// Both text sizes are recomputed on every draw to fit width 350. Each string gets a
			// black copy offset by 2 px as a shadow.
			float s = IRes2DManager.getStringSafeSize_Width(m_name,12,350);
			
			IRes2DManager.drawText(m_name,m_pos.x+112,m_pos.y+17,0,Color.black,s,12,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_name,m_pos.x+110,m_pos.y+15,0,Color.white,s,12,TextAnchor.UpperLeft);

			float s2 = IRes2DManager.getStringSafeSize_Width(m_presentdata.m_text,12,350);
			
			IRes2DManager.drawText(m_presentdata.m_text,m_pos.x+172,m_pos.y+53,0,Color.black,s2,12,TextAnchor.UpperLeft);
			IRes2DManager.drawText(m_presentdata.m_text,m_pos.x+170,m_pos.y+51,0,Color.white,s2,12,TextAnchor.UpperLeft);
		
		}
	}


}
