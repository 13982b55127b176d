/*
 * Holds plain data classes, nested in ResultObject2, that carry battle-result values between
 * screens. They have no behaviour beyond storing fields. ResultObjectBase and LostOp are filled
 * field by field or from one argument, ResultObjectForce from explicit constructor arguments, and
 * ResultObjectFriend by copying from a FriendData_Quest instance.
 */
using UnityEngine;

/// <summary>
/// Result_info・・・受け渡し用共通データ
/// </summary>
public class ResultObject2
{
    /// <summary>
    /// Result_info・・・受け渡し用共通データ
    /// </summary>
    public class ResultObjectBase
    {
        /// <summary>ユニットレベル</summary>
        public short unit_lv = 0;
        /// <summary>キャラレベル</summary>
        public short chara_lv = 0;
        /// <summary>
        /// Like the other fields of this class, it starts at 0 unless set. The class has no
        /// constructor, so callers assign each field directly after creating it.
        /// </summary>
        public int op_id = 0;
        /// <summary>フレンドのユニットのID(orgユニットデータ)</summary>
        public int friend_unit_id = 0;
        /// <summary>フレンドのキャラのID(orgユニットデータ)</summary>
        public int friend_chara_id = 0;
        /// <summary>ユニットのitem_id(orgユニットデータ)</summary>
        public string unit_item_id = "0";
        /// <summary>キャラのitem_id(orgキャラデータ)</summary>
        public string chara_item_id = "0";
    }

	/// <summary>
    /// Result_info・・・「Auth_ResultForce」 と 「Auth_ResultSkip」
    /// Result_info・・・受け渡し用共通データ
    /// </summary>
    public class ResultObjectForce
	{
       /// <summary>ユニットレベル</summary>
       public short unit_lv;
       /// <summary>キャラレベル</summary>
       public short chara_lv;
       /// <summary>ユニットのレベルが上がったか</summary>
       public bool unit_lv_up;
       /// <summary>キャラクターのレベルが上がったか</summary>
       public bool chara_lv_up;
       /// <summary>MVP</summary>
       public bool mvp;
       /// <summary>隊長</summary>
       public bool leader;
       /// <summary>取得経験値（簡易リザルト用）</summary>
       public int exp;
       /// <summary>チュートリアルのリザルト用（リターンタイトル専用）</summary>
       public bool tutorial;
       /// <summary>ユニットのitem_id(orgユニットデータ)</summary>
       public string unit_item_id = "0";
       /// <summary>キャラのitem_id(orgキャラデータ)</summary>
       public string chara_item_id = "0";

       /// <summary>
       /// コンストラクタ
       /// </summary>
       /// <param name='u_id'>ユニットのitem_id(orgユニットデータ)</param>
       /// <param name='u_lv'>ユニットレベル</param>
       /// <param name='c_id'>キャラのitem_id(orgキャラデータ)</param>
       /// <param name='c_lv'>キャラレベル</param>
       /// <param name='u_lv_up'>ユニットのレベルが上がったか</param>
       /// <param name='c_lv_up'>　キャラクターのレベルが上がったか</param>
       /// <param name='mvp'>MVP</param>
       /// <param name='leader'>隊長</param>
       /// <param name='exp'>取得経験値（簡易リザルト用）</param>
       /// <param name='tutorial'>チュートリアルのリザルト用（リターンタイトル専用）</param>
       public ResultObjectForce(string u_id, short u_lv, 
								string c_id, short c_lv,
							    bool u_lv_up = false, bool c_lv_up = false,
							    bool mvp = false, bool leader = false,
								int exp = 0,
                                bool tutorial = false
								)
		{
			// Only the two item ids and the two levels are required. The "0" field initialisers
			// are always replaced here by whatever the caller passes, even null. For example, new
			// ResultObjectForce("12", 5, "7", 3) leaves both level-up flags, mvp, leader and
			// tutorial false, and exp 0.
			this.unit_item_id = u_id;
			this.unit_lv = u_lv;
			this.chara_item_id = c_id;
			this.chara_lv = c_lv;
			// The flags are copied as given. Nothing checks them against the levels, so a level-up
			// flag can be true even when the level passed in did not change.
			this.unit_lv_up = u_lv_up;
			this.chara_lv_up = c_lv_up;
			this.mvp = mvp;
			this.leader = leader;
			this.exp = exp;
            this.tutorial = tutorial;
		}

	}

	/// <summary>
    /// Result_info・・・「Auth_ResultFriend.cs」
    /// Result_info・・・受け渡し用共通データ
    /// </summary>
    public class ResultObjectFriend
	{
       /// <summary>ユニットのid(orgユニットデータ)</summary>
       public int unit_id;
       /// <summary>ユニットレベル</summary>
       public short unit_lv;
       /// <summary>キャラのid(orgキャラデータ)</summary>
       public int chara_id;
       /// <summary>キャラレベル</summary>
       public short chara_lv;
       /// <summary>サブシートのキャラのid</summary>
       public int subseat_chara_id;
       /// <summary>フレンド名</summary>
       public string name = string.Empty;
		/// <summary>ゲストフラグ</summary>
		public byte guest;
		/// <summary>ワカバフィルターフラグ(1:ワカバフィルターON 0:ワカバフィルターOFF)</summary>
		public byte wakaba;
		/// <summary>ユーザーIDの保持</summary>
		public int user_id;
		
		/// <summary>
		/// Copies a snapshot of the friend values at construction time. Later changes to the source
		/// object are not reflected here.
		/// </summary>
		public ResultObjectFriend(FriendData_Quest obj )
		{
            // The source's leader id and level are stored as this object's unit id and level.
            this.unit_id = obj.m_leader_id;
            this.unit_lv = obj.m_leader_level;
            this.chara_id = obj.m_chara_id;
            this.chara_lv = obj.m_chara_level;
            this.subseat_chara_id = obj.m_subseat_chara_id;
            this.name = obj.m_friend_name;
			// guest and wakaba stay bytes, copied unchanged. The field comment gives wakaba as 1
			// for on and 0 for off.
			this.guest = obj.m_guest;
			this.wakaba = obj.m_wakaba_flag;
			// The source's friend id becomes user_id.
			this.user_id = obj.m_friend_id;
		}
	}

	/// <summary>
    /// Result_info・・・「Auth_ResultLostOp.cs」
    /// Result_info・・・受け渡し用共通データ
    /// </summary>
    public class ResultObjectLostOp
	{
        /// <summary>
        /// op_id is the single value this result carries.
        /// </summary>
        public int op_id;

		public ResultObjectLostOp(int op_id )
		{
            // The parameter shares the field's name, so this. is needed to assign the field rather
            // than the parameter.
            this.op_id = op_id;
		}
	}
}
