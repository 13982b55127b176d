/*
 * Turns server present records into display objects for the present-history screen and answers
 * questions about them. A raw GameConnectProt.present_data first goes through
 * PresentData.createObject, which copies its fields and swaps capital gift values for fixed
 * amounts. PresentsObject.createObject then remaps some card-id ranges to ticket types and looks
 * up the name, level, rarity and sale price for each type. It also builds two touch buttons from a
 * lazily loaded shared animation, creates a thumbnail and precomputes four sort keys. Static
 * helpers check whether receiving a count of a kind would pass the player's storage or a fixed cap
 * in GlobalDatas.m_userdata, and count presents whose expiry, parsed from a ten-digit time string,
 * is under three days away or already past.
 */
using UnityEngine;
using PrilaLio;
using System;

/// <summary>
/// 労い(プレゼント)履歴シーンの処理内容
/// イベント系はChangeSceneContentの中でやる
/// </summary>
//-----中味始まり-----
public class PresentSceneContent_V3
{
	/// <summary>
	/// 持っている中身の和訳を返す
	/// </summary>
	public static string getPresentTypeName(GameConnectProt.present_data presentData)
	{
		// A full PresentsObject is built only to read its type, so this call also reads
		// SharedResource, creates both buttons and loads a thumbnail. createObject rewrites m_type
		// for the flea-market and platinum card ids, so the chain below tests the remapped type,
		// not the one the server sent.
		PresentData pD = PresentData.createObject(presentData);
		PresentsObject pO = PresentSceneContent_V3.PresentsObject.createObject(pD);

		// Codes 1 to 18 follow the PresentsType order. Any other code reaches the last branch,
		// where createObject's default case has left m_cardName empty, so an unknown type returns
		// an empty string.
		if(pO.getType() == 1)
		{
			return "MS";
		}
		else if(pO.getType() == 2)
		{
			return "戦艦";
		}
		else if(pO.getType() == 3)
		{
			return "キャラクター";
		}
		else if(pO.getType() == 4)
		{
			return "オプションパーツ";
		}
		else if(pO.getType() == 5)
		{
			return "アイテム";	
		}
		else if(pO.getType() == 6)
		{
			// Type 6 returns the literal "Capital" here, while createObject names the same type
			// キャピタル for display.
			return "Capital";
		}
		else if(pO.getType() == 7)
		{
			return "マネー";
		}
		else if(pO.getType() == 8)
		{
			return "Ｇコロシアムチケット";
		}
		else if(pO.getType() == 9)
		{
			return "フリーガシャ券";
		}
		else if(pO.getType() == 10)
		{
			return "ノーマルガシャチケット";	
		}
		else if(pO.getType() == 11)
		{
			return "ゴールドガシャ券";
		}
		else if(pO.getType() == 12)
		{
			return "設計図";		
		}
		else if(pO.getType() == 13)
		{
			return "クエストキー";
		}			
		else if(pO.getType() == 14)
		{
			return "リビルドガシャ券";
		}
		else if(pO.getType() == 15)
		{
			return "無料フリマチケット";
		}
		else if(pO.getType() == 16)
		{
			return "フリマチケット";
		}
		else if(pO.getType() == 17)
		{
			return "プラチナガシャ";
		}
		else if(pO.getType() == 18)
		{
			return "プレミアムポイント";
		}
		else
		{
			return pO.m_cardName;
		}
	}

	/// <summary>
	/// 受け取り可能かどうかの判断処理
	/// </summary>
	public static bool canReceive(int kind, int count)
	{
		// キンドがユニットだった場合
		if(PresentNode_V3.Kind.Unit == (PresentNode_V3.Kind)kind)
		{
			// 今持っているユニットの数にさっきの数加えて、ユニットストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_units.Count + count > GlobalDatas.m_userdata.m_unit_storage)
			{
				// Each capped kind fails only when holdings plus count strictly exceed the limit,
				// so landing exactly on it passes. For example, 95 units held with storage 100
				// passes for count 5 (sum 100) and fails here for count 6 (sum 101). Limits are
				// read from GlobalDatas at call time. Kinds with empty branches, and any kind
				// value outside the listed ones, fall through to true.
				return false;
			}
		}
		// それが戦艦だった場合
		else if(PresentNode_V3.Kind.Ship == (PresentNode_V3.Kind)kind)
		{
			// 今持っている戦艦の数にさっきの数加えて、戦艦ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_ships.Count + count > GlobalDatas.m_userdata.m_ship_storage)
			{
				// Ships use the same strict-excess test against m_ship_storage.
				return false;
			}
		}
		// それがキャラクターだった場合
		else if(PresentNode_V3.Kind.Character == (PresentNode_V3.Kind)kind)
		{
			// 今持っているキャラの数にさっきの数加えて、キャラストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_chars.Count + count > GlobalDatas.m_userdata.m_char_storage)
			{
				// Characters use the same test against m_char_storage.
				return false;
			}
		}
		// それがオペレーターパーツだった場合
		else if(PresentNode_V3.Kind.Op == (PresentNode_V3.Kind)kind)
		{
			// 今持っているオペレーターパーツの数にさっきの数加えて、オペレーターパーツストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_ops.Count + count > GlobalDatas.m_userdata.m_op_storage)
			{
				// Option parts use the same test against m_op_storage.
				return false;
			}
		}
		// それがアイテムだった場合
		else if(PresentNode_V3.Kind.Item == (PresentNode_V3.Kind)kind)
		{
			// とりあえずアイテムだからそれはスルー
		}
		// それがキャピタルだった場合
		else if(PresentNode_V3.Kind.Capital == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってるキャピタルの数にさっきの数加えて、キャピタルストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_capital + count > 999999999)
			{
				// Capital has no storage field, so the sum is checked against a fixed ceiling of
				// 999999999.
				return false;
			}
		}
		// それがマネーだった場合
		else if(PresentNode_V3.Kind.Money == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってるキャピタルの数にさっきの数加えて、上限以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_capital + count > 999999999)
			{
				// Money is checked against the same fixed ceiling of 999999999.
				return false;
			}
		}
		// それがグランプリチケットだった場合
		else if(PresentNode_V3.Kind.GTicket == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってるグランプリチケットの数にさっきの数加えて、ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_coliseum + count > 9999)
			{
				// Coliseum tickets are capped at a fixed 9999. For example, holding 9990 with
				// count 10 gives 10000 and fails.
				return false;
			}
		}
		// それがフリーガシャ券だった場合
		else if(PresentNode_V3.Kind.FreeGashaTicket == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってるフリーガシャ券の数にさっきの数加えて、ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_free_ticket + count > 999)
			{
				// Free gasha tickets are capped at a fixed 999.
				return false;
			}
		}
		// それがノーマルガシャ券だった場合
		else if(PresentNode_V3.Kind.NormalGashaTicket == (PresentNode_V3.Kind)kind)
		{
			// スルー
		}
		// それがゴールドガシャ券だった場合
		else if(PresentNode_V3.Kind.GoldenGashaTicket == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってるゴールドガシャ券の数にさっきの数加えて、ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_gold_ticket + count > 999)
			{
				// Gold gasha tickets are capped at a fixed 999.
				return false;
			}
		}
		// それが設計図だった場合
		else if(PresentNode_V3.Kind.Plan == (PresentNode_V3.Kind)kind)
		{
			// 今持っている設計図の数にさっきの数加えて、ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_design_num + count > 9999)
			{
				// Design count is capped at a fixed 9999.
				return false;
			}
		}
		// それがクエストキーだった場合
		else if(PresentNode_V3.Kind.QuestTicket == (PresentNode_V3.Kind)kind)
		{
			// そもそもストレージがないのでスルー
		}
		// それがリビルド券だった場合
		else if(PresentNode_V3.Kind.Rebuild == (PresentNode_V3.Kind)kind)
		{
			// スルー
		}
		// それが設計図チケットだった場合
		else if(PresentNode_V3.Kind.PlanTicket == (PresentNode_V3.Kind)kind)
		{
			// スルー
		}
		// それが無料フリマチケットだった場合
		else if(PresentNode_V3.Kind.FreeMarketTicket == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってる無料フリマチケットの数にさっきの数加えて、ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_flea_market_free + count > 6)
			{
				// Free flea-market tickets have the smallest cap, 6. For example, holding 4 with
				// count 2 passes (sum 6), but count 3 gives 7 and fails.
				return false;
			}
		}
		// それが有料フリマだった場合
		else if(PresentNode_V3.Kind.PayMarketTicket == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってる有料フリマチケットの数にさっきの数加えて、ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_flea_market_pay + count > 100)
			{
				// Paid flea-market tickets are capped at a fixed 100.
				return false;
			}
		}
		// それがミッションカードチケットだった場合
		else if(PresentNode_V3.Kind.MissionCard == (PresentNode_V3.Kind)kind)
		{
			// そもそもストレージがないのでスルー
		}
		// それがプラチナチケットだった場合
		else if(PresentNode_V3.Kind.PlatinumTicket == (PresentNode_V3.Kind)kind)
		{
			// 今持っているとまってるプラチナの数にさっきの数加えて、ストレージ以上だったらあかんねん
			if(GlobalDatas.m_userdata.m_platinum_ticket + count > 999)
			{
				// Platinum tickets are capped at a fixed 999.
				return false;
			}
		}
		// それが短時間討伐券だった場合
		else if(PresentNode_V3.Kind.ShortTimeTicket == (PresentNode_V3.Kind)kind)
		{
		}
		// それがBPチケットだった場合
		else if(PresentNode_V3.Kind.BPTicket == (PresentNode_V3.Kind)kind)
		{
		}
		// その他はとりあえず大丈夫ぽ
		else
		{
			// 通せ
			return true;
		}

		// 通せ
		return true;
	}
	
	/// <summary>
	/// 期限間近のプレゼントの数取得関数
	/// </summary>
	public static int GetTimeLimitPresentCount(GameConnectProt.present_data[] presentList, DateTime nowTime)
	{
		// Counts every entry whose expiry is within three days or already past, so an empty array
		// yields 0. Each time string is parsed inside the loop, so one malformed entry throws and
		// ends the whole count.
		int count = 0;
		// その人のプレゼント情報の数だけ回して、その数を数える
		for(int i=0;i<presentList.Length;i++)
		{
			// 期限日付取得
			DateTime limit = PresentSceneContent_V3.getLimitTimeDateTime(presentList[i].time);
			// 期限の3日前を過ぎていればカウントアップ
			bool flag = PresentSceneContent_V3.checkTimeLimit(limit, nowTime);          
			if(flag)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// 期限日付をDateTimeに変換する
	/// </summary>
	public static DateTime getLimitTimeDateTime(string timeData)
	{
		// 今の労い情報の期限日付を取得
		string year = "20" + timeData[0].ToString() + timeData[1].ToString();
		// The string is read as fixed two-character fields in the order year, month, day, hour,
		// minute, with "20" prefixed to the year. Only the first ten characters are used: a
		// shorter string throws IndexOutOfRangeException, and non-digit characters make int.Parse
		// throw FormatException.
		string month = timeData[2].ToString() + timeData[3].ToString();
		string date = timeData[4].ToString() + timeData[5].ToString();
		string hour = timeData[6].ToString() + timeData[7].ToString();
		string minute = timeData[8].ToString() + timeData[9].ToString();
            
		// Seconds are always 0. A field out of range, such as month 13 or hour 24, makes the
		// DateTime constructor throw ArgumentOutOfRangeException. The result has no time zone
		// attached, so it is compared with nowTime as given.
		return new DateTime(int.Parse(year), int.Parse(month), int.Parse(date), int.Parse(hour), int.Parse(minute), 0);
	}

	/// <summary>
	/// 現在時刻が期限の3日前を過ぎていればtrue それ以外はfalse
	/// </summary>
	public static bool checkTimeLimit(DateTime presentTime, DateTime nowTime)
	{
		// The test is strictly greater. With an expiry at 12:00, a nowTime of exactly 12:00 three
		// days earlier returns false and one minute later returns true. Any nowTime past the
		// expiry itself is also later than that point, so expired presents count as well.
		if(nowTime.CompareTo(presentTime.AddDays(-3)) > 0)
		{
			return true;
		}
		return false;
	}

	//--------------------
	// プレゼント情報
	//--------------------
	public class PresentData
	{
		/// <summary>
		/// Kept as a string. The constructor's "0" is replaced by createObject with the server id.
		/// </summary>
		public string m_id;
		/// <summary>
		/// Type code in PresentsType numbering. PresentsObject.createObject may overwrite it for
		/// flea-market and platinum card ids, changing this same instance.
		/// </summary>
		public byte m_type;
		/// <summary>
		/// Server card id cast to int in createObject. Several ticket types later derive their
		/// count from its last four digits.
		/// </summary>
		public int m_cord_id;
		public short m_lv;
		public int m_exp; //ここだけ受け取りで使ってた初期化
		/// <summary>
		/// Amount or count. For capital gifts with card ids 90000101 to 90000128, createObject
		/// replaces it with a fixed amount. Coliseum, design, quest and flea-market types later
		/// overwrite it with the card id modulo 10000.
		/// </summary>
		public int m_value;
		/// <summary>
		/// Copied from the server's time field, the same field getLimitTimeDateTime parses as an
		/// expiry.
		/// </summary>
		public string m_time;	// 受取時刻(ビット)
		/// <summary>
		/// Comma-separated text. PresentsObject.createObject shows the first part as
		/// m_explanatoryText2 and the second as m_explanatoryText.
		/// </summary>
		public string m_text;	// プレゼント説明

		public byte m_level_cap; // 効果依存LvCap
			
		/// <summary>
		/// createObject never sets m_time_extra, m_time_limit or m_serialNumber, so they keep the
		/// constructor defaults; m_serialNumber stays 0 as an unassigned int field.
		/// </summary>
		public DateTime m_time_extra;	//FCメンシリアル
			
		public bool m_time_limit;//←常に入れとく
		public int m_serialNumber;

		public PresentData()
		{
			// Time and text start as empty strings rather than null, so an instance that was never
			// filled can still be read by the getters and split safely by length checks.
			this.m_id = "0";
			this.m_type = 0;
			this.m_cord_id = 0;
			this.m_lv = 0;
			this.m_exp = 0;
			this.m_value = 0;
			this.m_time = string.Empty;
			this.m_text = string.Empty;

			this.m_level_cap = 0; // 効果依存LvCap
			
			this.m_time_extra = new DateTime();	//FCメンシリアル
			
			this.m_time_limit = false;//常に入れとく
		}

		public static PresentData createObject(GameConnectProt.present_data d)
		{
			// Copies the server record field by field into a fresh instance. Only the capital
			// branch below changes a value on the way.
			PresentData obj = new PresentData();
			obj.m_id = d.id;
			obj.m_type = d.type;
			obj.m_cord_id = (int)d.card_id;
			obj.m_lv = d.lv;
			obj.m_exp = d.exp;
			obj.m_value = d.value;

			// キャピタルのギフトIDはIDごとの金額に置き換える
			if (obj.m_type == 6)
			{
				// Capital gift ids map to fixed amounts. Offsets 0 to 9 from 90000101 give 1000 to
				// 10000 in steps of 1000, and offsets 10 to 27 give 15000 to 100000 in steps of
				// 5000. For example, card id 90000115 is offset 14 and becomes 35000.
				long card_id = d.card_id;
				// The range check limits the int cast in the switch to 0 through 27. Every offset
				// therefore has a case, and no default branch is needed.
				if(card_id >= 90000101L && card_id <= 90000128L)
				{
					switch ((int)(card_id - 90000101L))
					{
					case 0:		obj.m_value = 1000; break;
					case 1:		obj.m_value = 2000; break;
					case 2:		obj.m_value = 3000; break;
					case 3:		obj.m_value = 4000; break;
					case 4:		obj.m_value = 5000; break;
					case 5:		obj.m_value = 6000; break;
					case 6:		obj.m_value = 7000; break;
					case 7:		obj.m_value = 8000; break;
					case 8:		obj.m_value = 9000; break;
					case 9:		obj.m_value = 10000; break;
					
					case 10:	obj.m_value = 15000; break;
					case 11:	obj.m_value = 20000; break;
					case 12:	obj.m_value = 25000; break;
					case 13:	obj.m_value = 30000; break;
					case 14:	obj.m_value = 35000; break;
					case 15:	obj.m_value = 40000; break;
					case 16:	obj.m_value = 45000; break;
					case 17:	obj.m_value = 50000; break;
					case 18:	obj.m_value = 55000; break;
					case 19:	obj.m_value = 60000; break;
					
					case 20:	obj.m_value = 65000; break;
					case 21:	obj.m_value = 70000; break;
					case 22:	obj.m_value = 75000; break;
					case 23:	obj.m_value = 80000; break;
					case 24:	obj.m_value = 85000; break;
					case 25:	obj.m_value = 90000; break;
					case 26:	obj.m_value = 95000; break;
					case 27:	obj.m_value = 100000; break;
					}
				} else {
					// Outside the range, the server value stands; it is the same value already
					// copied above.
					obj.m_value = d.value;
				}
			}

			obj.m_time = d.time;
			obj.m_text = d.text;
			obj.m_level_cap = d.level_cap;

			return obj;
		}
	}

	//--------------------
	// プレゼント情報一覧
	//--------------------
	public class PresentsObject
	{
		// プレゼント情報
		public PresentData m_presentData;

		// サムネ表示情報
		public ThumbnailObject m_thumbnailObj;
		
		// 受け取りボタン
		public IResTouchButton	m_receivebutton;
		/// <summary>
		/// Full-row select button, 620 by 140, beside the 95 by 50 receive button. Both play touch
		/// sound 4.
		/// </summary>
		public IResTouchButton	m_selectbutton;
		public SpriteAnimeObject m_touch_button_anim;
		/// <summary>
		/// Marker created and cleared by mult_sale when the row can't be chosen in multi-sale mode.
		/// </summary>
		public SpriteAnimeObject m_not_select;

		/// <summary>
		/// Row position. mult_sale places its marker at this position plus (20, 100), so it should
		/// be set before mult_sale runs.
		/// </summary>
		public Vector2 m_pos;
		public string m_texpath = string.Empty;
		public string m_cardName = string.Empty;
		public string m_weaponName = string.Empty;
		public short m_level;
		public byte m_rarity;
		/// <summary>
		/// Set only for ticket, capital, money and premium-point types. For units, ships,
		/// characters, options, items and the default case it stays 0, and the amount lives only in
		/// m_presentData.m_value.
		/// </summary>
		public int m_value;
		public string m_time = string.Empty;
		public string m_explanatoryText = string.Empty;
		public string m_explanatoryText2 = string.Empty;
		public DateTime m_time_extra;
		
		/// <summary>
		/// Disposal price from the looked-up card or item. It is 0 for every currency and ticket
		/// type, which leads mult_sale to mark those rows unselectable.
		/// </summary>
		public int m_sale_cost;
		/// <summary>
		/// 1 once mult_sale has marked the row unselectable; set back to 0 when leaving multi-sale
		/// mode.
		/// </summary>
		public int m_mult_sale_flag;
		public bool waitanime;
		
		/// <summary>
		/// Sort keys filled by createObject through the calc helpers below. Each helper places its
		/// leading field in higher decimal digits so the key sorts by it first.
		/// </summary>
		public long m_orderNormal;
		public long m_orderCost;
		public long m_orderRarity;
		public long m_orderRange;

		/// <summary>
		/// タイプを取得する。
		/// プレゼントの種類から、報酬のタイプに変換して返す。
		/// </summary>
		public static int getType(PresentData data)
		{
			// フリマチケット
			if(data.m_cord_id >= 50040001 && data.m_cord_id <= 50040010){
				// Must stay in step with the remap in createObject. Ids 50040001 to 50040010 count
				// as free flea-market tickets, 50050001 to 50050010 as paid ones, and 60000005 as
				// platinum gasha, whatever m_type holds. For example, card id 50050004 with m_type
				// 5 returns 16.
				return (int)PresentsType.FLEA_MARKET_FREE;
			}
			else if(data.m_cord_id >= 50050001 && data.m_cord_id <= 50050010){
				return (int)PresentsType.FLEA_MARKET_PAY;
			}
			else if(data.m_cord_id == 60000005){
				return (int)PresentsType.GASHA_PLATINUM;
			}
			// Other ids return the stored type unchanged. Unlike createObject, this method never
			// writes back into data.
			return (int)data.m_type;
		}

		/// <summary>
		/// Cache of the loaded animation shared by all PresentsObject instances. It is filled on
		/// the first read of SharedResource.
		/// </summary>
		static SpriteAnimeObject c_shared = null;
		/// <summary>
		/// 共通リソース
		/// </summary>
		public static SpriteAnimeObject SharedResource
		{
			// Assigning null makes the next read load the file again.
			set { c_shared = value; }
			get
			{
				// The file is loaded from MENU_PATH only while the cache is empty; later reads
				// reuse the cached object.
				if (c_shared == null)
				{
					c_shared = new SpriteAnimeObject();
					c_shared.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "uketori2"));
				}
				
				// Each read returns a newly created object filled by copy from the cache.
				// createObject reads it twice so the two buttons hold separate objects before each
				// gets its own ChangeSeq.
				SpriteAnimeObject copy = new SpriteAnimeObject();
				copy.copy(c_shared);
				return copy;
			}
		}

		/// <summary>
		/// 並び替えに使う処理
		/// </summary>
		private static long calcNormalOrder(int id, byte rarirty)
		{
			// Splits the id at its last two digits and inserts the rarity between them. For
			// example, id 12345 with rarity 3 gives 123*1000 + 300 + 45 = 123345, so ids that
			// differ only in their last two digits sort by rarity first.
			return (id / 100 * 1000L) + (rarirty * 100L) + (id % 100L);
		}

		/// <summary>
		/// 並び替えに使う処理
		/// </summary>
		private static long calcCostOrder(short cost, int id, byte rarity)
		{
			// Cost leads, then rarity, then id. For example, cost 12, rarity 3 and id 1234567 give
			// 12000000000 + 300000000 + 1234567 = 12301234567. The long multipliers keep the sum
			// from overflowing int.
			return ((int)cost * 1000000000L) + ((int)rarity * 100000000L)+ (long)id;
		}

		/// <summary>
		/// 並び替えに使う処理
		/// </summary>
		private static long calcRangeOrder(short type, int id, byte rarity)
		{
			// Same layout as the cost key, with the weapon type in the top place. Only units and
			// ships pass a real weapon type; every other caller passes 0.
			return((type) *1000000000L) + ((int)rarity * 100000000L) + (long)id;
		}

		/// <summary>
		/// 並び替えに使う処理
		/// </summary>
		private static long calcRarityOrder(int id, byte rarity)
		{
			// Rarity times 100000000 plus the id, so rarity leads. For example, rarity 2 and id
			// 1234 give 200001234.
			return((int)rarity * 100000000L) + (long)id;
		}

		/// <summary>
		/// PresentDataからPresentsObjectをを作成する
		/// </summary>
		public static PresentsObject createObject(PresentData presentData)
		{
			string path = null;
			PresentsObject obj = new PresentsObject();
			
			// Each read of SharedResource yields its own animation object. Sequence 5 is given to
			// the receive button and sequence 4, after the second read, to the select button.
			SpriteAnimeObject anim_btn = SharedResource;

			anim_btn.ChangeSeq(5);
			obj.m_receivebutton = new IResTouchButton();
			obj.m_receivebutton.setSpriteAnime(anim_btn, 0f, 0f, false, false);
			// Both indices are set to the same sequence here. Set_Button_Select later switches
			// both together between 5 and 6.
			obj.m_receivebutton.onTouchIndex = 5;
			obj.m_receivebutton.noTouchIndex = 5;
			obj.m_receivebutton.Width = 95f;
			obj.m_receivebutton.Height = 50f;
			obj.m_receivebutton.m_touchSe = 4;
			
			anim_btn = SharedResource;
			
			anim_btn.ChangeSeq(4);
			obj.m_selectbutton = new IResTouchButton();
			obj.m_selectbutton.setSpriteAnime(anim_btn, 0f, 0f, false, false);
			obj.m_selectbutton.onTouchIndex = obj.m_selectbutton.noTouchIndex = 4; //初期化
			obj.m_selectbutton.Width = 620f;
			obj.m_selectbutton.Height = 140f;
			obj.m_selectbutton.m_touchSe = 4;

			//種類で分岐

			// フリマチケット
			if(presentData.m_cord_id >= 50040001 && presentData.m_cord_id <= 50040010){
				// This remap writes into the caller's PresentData, so after createObject that
				// instance reads 15, 16 or 17 for these ids. getType(PresentData) applies the same
				// three tests without writing.
				presentData.m_type = (byte)PresentsType.FLEA_MARKET_FREE;
			}
			else if(presentData.m_cord_id >= 50050001 && presentData.m_cord_id <= 50050010){
				presentData.m_type = (byte)PresentsType.FLEA_MARKET_PAY;
			}
			else if(presentData.m_cord_id == 60000005){
				presentData.m_type = (byte)PresentsType.GASHA_PLATINUM;
			}
			
			// Cases 1 to 14 use literal codes that match PresentsType, cases 15 to 18 use the
			// enum, and any other code takes the default branch. Every branch stores presentData
			// in m_presentData, so the getters below never hit their null fallbacks for objects
			// built here.
			switch(presentData.m_type) 
			{
				//-------------------------------
				// MS
				//-------------------------------
				case 1:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					// MS詳細を読み込むためにダミーオブジェクト作成
					MSObject ms_dum = MSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					
					// 全部名前とした値をもつ
					obj.m_cardName = ms_dum.getName();
					// 武器があるなら武器名もつけておく
					obj.m_weaponName = ms_dum.getWeaponName();
					
					// Level and rarity come from the temporary unit made with createObjectNoSave,
					// not from the present's own fields.
					obj.m_level = ms_dum.getLevel();
					obj.m_rarity = ms_dum.getRarity();
					
					//時間もってくる
					obj.m_time = presentData.m_time; 
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						// Only the first two comma parts are used: "A,B,C" gives
						// m_explanatoryText2 "A" and m_explanatoryText "B". With no comma,
						// placeholder strings are shown. A null m_text skips this block and leaves
						// both texts at their empty initial values.
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1];
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)";
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					
					path = GameParameter.createUnitThumbnailPath(ms_dum.getID(), false);
					
					obj.m_texpath = path;	//パスをprejobに渡す
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					// Each typed branch calls addSell right after creating its thumbnail; the
					// default branch does not.
					obj.m_thumbnailObj.addSell(); //無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					// The unit's disposal price feeds mult_sale, where 0 marks the row
					// unselectable.
					obj.m_sale_cost = ms_dum.getDisposalCapital();
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(ms_dum.getCost(), presentData.m_cord_id,obj.m_rarity);
					// The range key gets the unit's weapon type; only this branch and the ship
					// branch pass a nonzero source for it.
					obj.m_orderRange = calcRangeOrder(ms_dum.getWeaponType(), presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
				//-------------------------------
				// 戦艦
				//-------------------------------
				
				case 2:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					// Ships use the same NoSave lookup and unit-type argument as units.
					WSObject ws_dum = WSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
					
					obj.m_cardName = ws_dum.getName();
					obj.m_weaponName = ws_dum.getWeaponName();
					obj.m_level = ws_dum.getLevel();
					obj.m_rarity = ws_dum.getRarity();
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if (presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if (text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1];
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//

					//path作るスタートおおおお
					path = GameParameter.createShipThumbnailPath(ws_dum.getID(), false);
					
					// The ship thumbnail below is created with arguments true and 1, while every
					// other branch passes false and 0.
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, true, 1);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = ws_dum.getDisposalCapital();
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(ws_dum.getCost(), presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(ws_dum.getWeaponType(), presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
				//-------------------------------
				// キャラクター
				//-------------------------------
				
				case 3:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					// The character lookup takes no unit type. m_weaponName is cleared and the
					// range key gets 0.
					CharaObject ch_dum = CharaObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0);
					
					obj.m_cardName = ch_dum.getName();
					obj.m_weaponName = string.Empty;
					obj.m_level = ch_dum.getLevel();
					obj.m_rarity = ch_dum.getRarity();
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1];
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくるスタートおおおお
					path = GameParameter.createCharaThumbnailPath(ch_dum.getID(), false, false);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = ch_dum.getDisposalCapital();
					
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(ch_dum.getCost(), presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
				//-------------------------------
				// オプション
				//-------------------------------
				
				case 4:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					OpObject op_dum = OpObject.createObjectNoSave(presentData.m_cord_id, 0);

					obj.m_cardName = op_dum.getName();
					obj.m_weaponName = string.Empty;
					obj.m_level = 0; //オペレーターパーツにレアリティ以下略はない
					// With level and rarity at 0, the normal and rarity keys depend on the id
					// alone, while the cost key still uses the part's cost.
					obj.m_rarity = 0;
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パス作成
					path = GameParameter.createOptionPartThumbnailPath(op_dum.getID(), false);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = op_dum.getDisposal();
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(op_dum.getCost(), presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				//-------------------------------
				// 素材アイテム(開発素材)
				//-------------------------------
				case 5:
					obj.m_presentData = presentData; //プレゼント情報取得
				
					//自分で定義した人から情報を引っ張てくる
					DataBaseItem.ItemInfo item_data;
					// The new ItemInfo is replaced at once by searchIDInfo. The name, thumbnail id
					// and disposal price all come from the looked-up entry.
					item_data = new DataBaseItem.ItemInfo();
					item_data = DataBaseItem.searchIDInfo(presentData.m_cord_id);
					
					obj.m_cardName = item_data.Name;
					obj.m_weaponName = string.Empty;
					obj.m_level = 0;
					obj.m_rarity = 0;
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
				
					//パス
					path = GameParameter.createItemThumbnailPath(item_data.ID);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = item_data.disaposal_price;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				//-------------------------------
				// キャピタル
				//-------------------------------
				case 6:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					obj.m_cardName = "キャピタル";
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					// The amount is copied after PresentData.createObject has rewritten it, so a
					// capital gift with card id 90000101 shows 1000.
					obj.m_value = presentData.m_value;
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パス
					path = GameParameter.createSpecialThumbnailPath(7L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;

				//-------------------------------
				// G-マネー
				//-------------------------------
				case 7:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					obj.m_cardName = "GP";
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					// Money shows the fixed name "GP" and copies the server amount unchanged.
					obj.m_value = presentData.m_value;
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(8L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;

				//-------------------------------
				// G-コロシアムチケット
				//-------------------------------
				case 8:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					// 1万以上の値を元の枚数に戻す(最大：9999)
					obj.m_value = (obj.getID() % 10000);
					// The count comes from the card id's last four digits and is written back into
					// the shared PresentData, so getValue returns it too and the server value is
					// dropped. For example, a card id ending in 0025 is shown as Gコロシアムチケット25枚.
					obj.m_presentData.m_value = obj.m_value;

					obj.m_cardName = "Gコロシアムチケット" + obj.m_value + "枚";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(2L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
				
				//-------------------------------
				// フリーガシャチケット
				//-------------------------------
				case 9:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					// Gasha-ticket types keep the server value as the count. Coliseum, design,
					// quest and flea-market types instead derive it from the card id.
					obj.m_value = presentData.m_value;
					obj.m_presentData.m_value = presentData.m_value;
					
					obj.m_cardName = "フリーガシャ券";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(3L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
				//-------------------------------
				// ノーマルガシャチケット
				//-------------------------------
				case 10:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					obj.m_value = presentData.m_value;
					obj.m_presentData.m_value = presentData.m_value;
					
					obj.m_cardName = "ノーマルガシャ券";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0;
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(0L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
				//-------------------------------
				// ゴールドガシャチケット
				//-------------------------------
				case 11:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					obj.m_value = presentData.m_value;
					obj.m_presentData.m_value = presentData.m_value;
					
					obj.m_cardName = "ゴールドガシャ券";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0;
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(4L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				//-------------------------------
				// 設計図
				//-------------------------------	
				case 12:
					obj.m_presentData = presentData; //プレゼント情報取得

					// 1万以上の値を元の枚数に戻す
					obj.m_value = (obj.getID() % 10000);
					// Design uses the same last-four-digit count, so a card id ending in 0003 is
					// shown as 設計図3枚.
					obj.m_presentData.m_value = obj.m_value;

					obj.m_cardName = "設計図" + obj.m_value + "枚";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(5L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;

				//-------------------------------
				// クエストチケット
				//-------------------------------	
				case 13:
					obj.m_presentData = presentData; //プレゼント情報取得
				
					// 1万以上の値を元の枚数に戻す
					obj.m_value = (obj.getID() % 10000);
					// Quest keys also take their count from the card id, counted with 個 rather
					// than 枚.
					obj.m_presentData.m_value = obj.m_value;

					obj.m_cardName = "クエストキー" + obj.m_value + "個";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(1L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				//-------------------------------
				// リビルドガシャチケット
				//-------------------------------
				case 14:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					obj.m_value = presentData.m_value;
					obj.m_presentData.m_value = presentData.m_value;
					
					obj.m_cardName = "リビルドガシャ券";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(6L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;		
				
				//-------------------------------
				// 無料フリマチケット
				//-------------------------------
				case (int)PresentsType.FLEA_MARKET_FREE:
					obj.m_presentData = presentData; //プレゼント情報取得

					// 1万以上の値を元の枚数に戻す
					obj.m_value = (obj.getID() % 10000);
					// Ids from the remap range 50040001 to 50040010 give counts 1 to 10. For
					// example, 50040003 gives 3, shown as 無料フリマチケット3枚.
					obj.m_presentData.m_value = obj.m_value;

					obj.m_cardName = "無料フリマチケット" + obj.m_value + "枚";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(9L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				case (int)PresentsType.FLEA_MARKET_PAY:
					obj.m_presentData = presentData; //プレゼント情報取得

					// 1万以上の値を元の枚数に戻す
					obj.m_value = (obj.getID() % 10000);
					// Ids from the remap range 50050001 to 50050010 give counts 1 to 10 in the
					// same way.
					obj.m_presentData.m_value = obj.m_value;

					obj.m_cardName = "フリマチケット" + obj.m_value + "枚";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0; 
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(10L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				case (int)PresentsType.GASHA_PLATINUM:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					// Reached for card id 60000005 through the remap, or for a server type of 17.
					// The count is the server value.
					obj.m_value = presentData.m_value;
					obj.m_presentData.m_value = presentData.m_value;
					
					obj.m_cardName = "プラチナガシャ券";
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0;
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createSpecialThumbnailPath(11L);
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				//-------------------------------
				// プレミアムポイント
				//-------------------------------
				case (int)PresentsType.PREMIUM_POINT:
					obj.m_presentData = presentData; //プレゼント情報取得
					
					obj.m_value = presentData.m_value;
					obj.m_presentData.m_value = presentData.m_value;
					
					// Name and thumbnail are looked up through GameParameter using the card id,
					// not a fixed string.
					obj.m_cardName = GameParameter.getItemName(obj.getID());
					
					obj.m_weaponName = string.Empty; 
					obj.m_level = 0;
					obj.m_rarity = 0; 
					
					//時間もってくる
					obj.m_time = presentData.m_time;
					
					//説明文、とってくる
					//-----ココから--//
					if(presentData.m_text != null)
					{
						string[] text_split = presentData.m_text.Split(',');
						if(text_split.Length >= 2)
						{
							obj.m_explanatoryText2 = text_split[0];
							obj.m_explanatoryText = text_split[1]; 
						}
						else
						{
							obj.m_explanatoryText2 = "運営より(ダミー)"; 
							obj.m_explanatoryText = "説明(ダミー)";
						}
					}
					//-----ココまで--//
					
					//パスつくる
					path = GameParameter.createPremiumPointItemThumbnailPath(obj.getID());
					
					obj.m_texpath = path;
					
					// サムネ生成
					obj.m_thumbnailObj = ThumbnailObject.createObject(path, false, 0);
					obj.m_thumbnailObj.addSell();//無理やり出す→フラッシュ、暗いで選択状態見たなもんだそう
					
					obj.m_sale_cost = 0;
					obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
					obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
					obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
					break;
					
				//-------------------------------
				// ダミー
				//-------------------------------
				default:
					{
						// Unknown types still get a complete object: empty name and texts, and a
						// thumbnail built from a throwaway unit for the card id. m_texpath is left
						// empty, addSell is not called, and m_value stays 0.
						obj.m_presentData = presentData; 
						MSObject ms_dummy1 = MSObject.createObjectNoSave(presentData.m_cord_id, presentData.m_lv, 0, GameParameter.UNIT_TYPE.NORMAL_UNIT, 0);
						
						obj.m_cardName = string.Empty;
						obj.m_weaponName = string.Empty;
						obj.m_level = 0;
						// Rarity is 1 here, not 0, so sort keys place unknown entries with
						// rarity-1 entries; for example, calcRarityOrder gives 100000000 plus the
						// id.
						obj.m_rarity = 1;
						obj.m_time = string.Empty;
						obj.m_explanatoryText = string.Empty;
						obj.m_explanatoryText2 = string.Empty;
						obj.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(ms_dummy1.getID(), false), false, 0);
						obj.m_texpath = string.Empty;
						
						obj.m_sale_cost = 0;
						obj.m_orderNormal = calcNormalOrder(presentData.m_cord_id,obj.m_rarity);
						obj.m_orderCost = calcCostOrder(0, presentData.m_cord_id,obj.m_rarity);
						obj.m_orderRange = calcRangeOrder(0, presentData.m_cord_id,obj.m_rarity);
						obj.m_orderRarity = calcRarityOrder(presentData.m_cord_id,obj.m_rarity);
						break;
					}
			}
			return obj;
		}
	
		public int getID()
		{
			// Each getter reads through m_presentData and falls back to 0 when it is unset;
			// getTime alone falls back to null.
			if (m_presentData == null)
			{
				return 0;
			}
			return m_presentData.m_cord_id;
		}
		
		public short getLevel()
		{
			if (m_presentData == null)
			{
				return 0;
			}
			return m_presentData.m_lv;
		}
		
		public byte getType()
		{
			// Returns the type after the remap done in createObject, so after construction it
			// agrees with the static getType(PresentData) for the same data.
			if (m_presentData == null)
			{
				return 0;
			}

			return m_presentData.m_type;
		}

		public int getExp()
		{
			if (m_presentData == null)
			{
				return 0;
			}
			return m_presentData.m_exp;
		}
		
		public int getValue()
		{
			if (m_presentData == null)
			{
				return 0;
			}
			// For coliseum, design, quest and flea-market types this is the count taken from the
			// card id, not the server value.
			return m_presentData.m_value;
		}
		
		public string getTime()
		{
			if (m_presentData == null)
			{
				return null;
			}
			return m_presentData.m_time;
		}
		
		public void Set_Button_Select(bool _switch, bool _setbutton)
		{
			// _setbutton decides whether the receive button changes at all; the thumbnail follows
			// _switch either way. Sequence 6 is the dark button and 5 the bright one, matching the
			// 5 set in createObject.
			if(_setbutton)
			{
				if(_switch){//switchがtrueならボタンを暗くしちゃぞい
					m_receivebutton.m_object.ChangeSeq(6);//暗いボタン
					m_receivebutton.onTouchIndex = 6;
					m_receivebutton.noTouchIndex = 6;
				}else{//falseならボタンを明るくしちゃぞい
					m_receivebutton.m_object.ChangeSeq(5);//明るいボタン
					m_receivebutton.onTouchIndex = 5;
					m_receivebutton.noTouchIndex = 5;
				}
			}
			m_thumbnailObj.setSell(_switch);//switchがtrueならサムネイルを暗くする、falseなら普通に表示する
		}
		
		public void mult_sale(int mult)
		{
			// Any mult of 1 enters multi-sale mode. The row is marked unselectable when its rarity
			// fails LocalSaveData.checkSaleRarity, when its sale price is 0, or when
			// PresentsList.search_not_selectid matches its card id. If none of these hold, the
			// flag and marker keep whatever they held before. Any other mult clears both.
			if(mult == 1) 
			{
				if(!LocalSaveData.checkSaleRarity(this.m_rarity)) {//売却不可レアリティを取得したらやちます
					this.m_mult_sale_flag = 1;
					this.m_not_select = new SpriteAnimeObject();
					// Each call loads the animation file again rather than using SharedResource,
					// then shows sequence 78 at m_pos plus (20, 100).
					this.m_not_select.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "uketori2"));
					this.m_not_select.ChangeSeq(78);
					this.m_not_select.m_pos = new Vector3(this.m_pos.x + 20, this.m_pos.y + 100, 0f);
				}else if(m_sale_cost == 0 || PresentsList.search_not_selectid(this.m_presentData.m_cord_id))
				{
					// Same marker as the rarity branch. The rarity test runs first, so the price
					// and the id list are checked only for rarities that pass it.
					this.m_mult_sale_flag = 1;
					this.m_not_select = new SpriteAnimeObject();
					this.m_not_select.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "uketori2"));
					this.m_not_select.ChangeSeq(78);
					this.m_not_select.m_pos = new Vector3(this.m_pos.x + 20, this.m_pos.y + 100, 0f);
				}
			}else{
				// Leaving the mode resets the flag and drops the marker object.
				this.m_mult_sale_flag = 0;
				this.m_not_select = null;
			}
		}
	}

	public enum PresentsType : int
	{
		/// <summary>
		/// Values run 0 to 18 in declaration order. getPresentTypeName and createObject's literal
		/// cases 1 to 14 depend on that order, and the byte casts in createObject need every value
		/// to stay below 256.
		/// </summary>
		DUMMY = 0,						// 全部表示
		UNIT,							// MS
		SHIP,							// 戦艦
		CHARA,							// キャラ
		OP,								// オペ
		ITEM,							// アイテム
		CAPITAL,						// キャピタル
		MONEY,							// マネー
		G_COLOSSEUM,					// コロッセオ
		GASHA_FREE,						// フリーガシャ券
		GASHA_NORMAL,					// ノーマルガシャチケット
		GASHA_GOLD,						// ゴールドガシャ券
		DESIGN,							// 設計図
		QUEST,							// クエスト
		REBUILD,						// リビルド
		/// <summary>
		/// FLEA_MARKET_FREE is 15, FLEA_MARKET_PAY 16, GASHA_PLATINUM 17 and PREMIUM_POINT 18;
		/// getPresentTypeName tests these same codes as literals.
		/// </summary>
		FLEA_MARKET_FREE,				// 無料フリマチケット
		FLEA_MARKET_PAY,				// フリマチケット
		GASHA_PLATINUM,					// プラチナガシャ券
		PREMIUM_POINT,					// プレミアムポイント
	};
	//-----中身終わり-----
}
