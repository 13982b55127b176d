/*
 * Shows a list of friends to pick as a trade partner, with a caution overlay before the first
 * pick. startConnect queues a friend-id request, and its success handler queues a friend-info
 * request. That handler fills m_friendInfoList and queues a trade-count request, whose handler
 * sets reset so the next _main rebuilds the row objects. The window frame routes the rows' input
 * and drawing through list_callMain and list_drawMain, while cautionstate and m_caution_flage
 * carry the overlay through its closing animation to Close. When _main sees Close it opens a
 * selection overlay and, on a chosen id, a TradeListDetail for the tapped friend, whose update
 * result goes to m_callFlag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrilaLio;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;

public class NewTradSelect : GGeneObjectInterface {

	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	//変数
	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-

	private List<ALVEDEX_FriendInfo> m_friendInfoList = new List<ALVEDEX_FriendInfo>();

	private IResWindowFrame frame;

	private SpriteAnimeObject title = null;
	private SpriteAnimeObject title2 = null;

	/// <summary>
	/// Row objects rebuilt from m_friendInfoList; a row's index matches its friend's index, and
	/// selectIndex refers to it.
	/// </summary>
	private List<NEWTradeListBaseObject> m_list = new List<NEWTradeListBaseObject>();
	
	private SpriteAnimeObject m_caution;
	/// <summary>
	/// True while the caution overlay is on screen; gates its drawing and the button check in
	/// _main, and blocks row taps in list_callMain.
	/// </summary>
	private bool m_caution_flage = false;
	/// <summary>
	/// Non-null only from a caution button tap until its animation ends, or until _main reaches the
	/// Close branch.
	/// </summary>
	private IRes_AnimeObject m_caution_button_effect;
	private IResTouchButton m_caution_button;
	
	/// <summary>
	/// Set on a row tap and read later by the overlay callback to pick the friend from m_list;
	/// stays -1 until a row is tapped.
	/// </summary>
	private int selectIndex = -1;
	
	public Callback m_callFlag = null;
	
	
	
	/// <summary>
	/// Moves from NotYet (caution shown) to Closeing, then Close, then Showed; once Showed, a row
	/// tap sets Close directly, so the caution is not shown again.
	/// </summary>
	private CautionState cautionstate = CautionState.NotYet;
	
	enum CautionState
	{
		NotYet = 0,
			Showed,
			Closeing,
			Close,
	}
	

	public void setCallBack(Callback call)
	{
		this.m_callFlag = call;
	}
	
	public delegate void Callback(bool update);

	/// <summary>
	/// Set by the trade-count success handler, the last link of the request chain, and consumed
	/// once by _main to rebuild the rows.
	/// </summary>
	private bool reset;
	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	//実装メソッド
	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	//初期化、解放
	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	public override void _init() {

		//ウィンドウ
		this.frame = new IResWindowFrame();
		this.frame.m_pos = new IRes.Math.Vector3(0, 60, 0);
		// The frame calls back into list_callMain for input and list_drawMain for drawing, so the
		// rows live inside the frame's scroll area.
		this.frame.addObject(new IResCallBackObject(this.list_callMain, this.list_drawMain));
		this.frame.WidthMax = 570;
		this.frame.Width = 570;
		this.frame.HeightMax = 380;
		this.frame.Height = 380;
		this.frame.drawScrollBerWidth = false;
		this.frame.drawScrollBerHeight = false;
		// A frame colour with alpha 0 leaves the frame itself invisible.
		this.frame.m_frameColor = new UnityEngine.Color(0f, 0f, 0f, 0f);

		//背景
		this.title = new SpriteAnimeObject();
		this.title.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
		this.title.ChangeSeq(3);
		this.title.m_scale = new Vector3(1, 1, 1);
		this.title.m_pos = new Vector3(0, 0, 0);
		this.title.Update();
		this.title2 = new SpriteAnimeObject();
		this.title2.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
		// Same animation file as title but sequence 0; _draw draws title2 first, so title is drawn
		// over it.
		this.title2.ChangeSeq(0);
		this.title2.m_scale = new Vector3(1, 1, 1);
		this.title2.m_pos = new Vector3(0, 0, 0);
		this.title2.Update();


		this.m_caution = new SpriteAnimeObject();
		this.m_caution.LoadFromFile(string.Format("{0}data/anim/{1}.bytes", GameResourcesRoot.MENU_PATH, "trade2"));
		// Sequence 27 of the same file is drawn only while m_caution_flage is true.
		this.m_caution.ChangeSeq(27);
		this.m_caution.m_scale = new Vector3(1, 1, 1);
		this.m_caution.m_pos = new Vector3(0, 0, 0);
		this.m_caution.Update();

		this.m_caution_button = new IResTouchButton();
		// Hit area of the caution close button; _main polls it only while the caution is showing.
		this.m_caution_button.Pos = new Vector3(355, 356, 0);
		this.m_caution_button.Width  = 80;
		this.m_caution_button.Height = 35;

		
		base._startAnimeEndFunc ();
	}


	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	//実行、描画
	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	public override void _main(IResInput input) {
		if (this.reset) {
			this.reset = false;
			// Rows are rebuilt from scratch, 110 apart: three friends give rows at y = 5, 115 and
			// 225.
			this.m_list.Clear();
			for (int i = 0; i < this.m_friendInfoList.Count; i++) {
				NEWTradeListBaseObject tmpObj = new NEWTradeListBaseObject();
				tmpObj = NEWTradeListBaseObject.createObject(this.m_friendInfoList[i],0,3,string.Empty,true);
				tmpObj.m_pos = new Vector2(5, 5 + i * 110);
				
				this.m_list.Add(tmpObj);
			}
			// Scroll height is the row total with a floor of the 380 window height: five rows give
			// 550, while three rows give 330, so 380 is kept.
			this.frame.HeightMax = this.m_list.Count*110 > 380 ? this.m_list.Count*110 : 380;
		}
		// Close comes either after the caution animation ends or from a later row tap; switching
		// to Showed at once makes this branch run once per tap.
		if ( cautionstate == CautionState.Close) {
			
			m_caution_button_effect = null;
			this.m_caution_flage = false;
			cautionstate = CautionState.Showed;
			
			ForceListObject_overlap obj2 = new ForceListObject_overlap(MenuScene.m_instance,1,1,1,1,1,5,-1,-1);
			
            obj2.obj.setCallBack(delegate(string id) {
				
				// An id of "-1" from the overlay opens no detail window.
				if (id != "-1") {
					// selectIndex is the row tapped before this overlay opened.
					TradeListDetail obj = new TradeListDetail(0,0, id,this.m_list[this.selectIndex].m_tradeData.m_friendInfo,true);
	        		obj.setCallBack(delegate(bool update) {
						
						if (update){
							// On an update the rows are dropped, the owner is told through
							// m_callFlag, and this screen starts its return animation.
							this.m_list.Clear();
							
							if(this.m_callFlag != null)
							{
								this.m_callFlag(update);
							}
							
							this._returnAnimeStartFunc();
						}
						
					});
	        		MenuScene.m_instance.addGGeneObject(obj);
				}
			});
			MenuScene.m_instance.addGGeneObject(obj2);
		}
			if (this.m_caution_flage) {

				// The closing animation advances here each frame; when it ends the overlay is
				// hidden and the state becomes Close, which the block above handles on the next
				// frame.
				if (this.cautionstate == CautionState.Closeing) {
					this.m_caution_button_effect.main (null);
					if (this.m_caution_button_effect.isEnd () == true) {
					
						this.m_caution_button_effect = null;
						this.m_caution_flage = false;
						cautionstate = CautionState.Close;
					}
				} 
				// A tap on the close button plays sequence 28 at (315, 336) and enters Closeing.
				if (this.m_caution_button.isTouchUp (input)) {
					cautionstate = CautionState.Closeing;
					this.m_caution_button_effect = new IRes_AnimeObject (new IRes.Math.Vector3 (315, 336, 0), new IRes.Math.Vector3 (1, 1, 1), 0, "menu/data/anim/trade2.bytes", new Color (1, 1, 1, 1), 28, 1, true);
				}

			} 
		// The frame runs after the state handling, so a row tap seen in list_callMain this frame
		// takes effect in _main on a later frame.
		this.frame.main (input);
	}

	public override void _draw() {
		if (title2 != null) {
			this.title2.Draw();
		}
		if (title != null) {
			this.title.Draw();
		}
		//トレード残回数表示
		IRes2DManager.drawText(TradeCommonData.m_tradeNum + "/" + TradeCommonData.m_tradeNumMax, 573, 10,
		                       0, Color.white,11, 11, UnityEngine.TextAnchor.UpperCenter);	
		// Second counter pair reads m_tradeSendNum and m_tradeSendNumMax, which this class never
		// sets.
		IRes2DManager.drawText(TradeCommonData.m_tradeSendNum + "/" + TradeCommonData.m_tradeSendNumMax, 466, 10,
		                       0, Color.white,11, 11, UnityEngine.TextAnchor.UpperCenter);	
         if (this.frame != null) {
            this.frame.draw();
        }
		if (this.m_caution_flage) {
			// Queued text is flushed and depth cleared before the dimming quad, so the overlay
			// draws on top of the list and counters.
			IRes2DManager.textBufferDraw();
			IRes2DManager.clearDepth(0, 0, 720, 480, 100);
			IRes2DManager.drawSprite(string.Empty, 0, 0, 720, 480, 0, IRes.Math.Matrix44.identity(), 0, 0, 0, 0.75f, 0, 0, 1, 1);
			// Update is called here in the draw pass because _main never updates m_caution.
			this.m_caution.Update();
			this.m_caution.Draw();

			if (m_caution_button_effect != null) {
				m_caution_button_effect.draw ();
			}
			// Fixed notice text drawn over the caution panel at (125, 140).
			IRes2DManager.drawText("●ゲーム内のアイテムなどを実際のお金で売買する\nＲＭＴ関連行為は、利用規約の禁止行為に該当します。\n●ＲＭＴ関連行為調査のため、一時的に利用制限\n処置をとる場合があります。\n●トラブル防止のため、金品や他のサービスのデータ\nなど、「ＧＧＥＮＥＲＡＴＩＯＮ ＦＲＯＮＴＩＥＲ」\n外のものをトレードの条件にすることは禁止します。 ", 125, 140,0, 
			Color.white,9, 9, UnityEngine.TextAnchor.UpperLeft);	
		}
	
    }



	/// <summary>
	/// Returns 0 on every path, so the frame never applies a position correction. A row tap is
	/// ignored while the caution is up; otherwise it records selectIndex and either shows the
	/// caution (first time) or sets Close to open the overlay directly.
	/// </summary>
	public int list_callMain(IResInput input) {
		//- フレームのオブジェクトコールバック -
		//return 0以下（座標補正なし、１以上はポジションを補正し、再度このコールバックメソッドが呼び出される
		
		for (int i = 0; i < this.m_list.Count; i++) {
			if (this.m_list[i].isbaseTouchup(input)) {
				if(!m_caution_flage){
				selectIndex = i;
				
				if (cautionstate == CautionState.NotYet) {
					this.m_caution_flage = true;
					return 0;

				} else {
					cautionstate = CautionState.Close;
					return 0;
				} 
			}
		}
	}
		
		return 0;
	}
	
	public void list_drawMain(IRes.Math.Vector3 scroll) {
		//- フレームのオブジェクト描画コールバック -

		foreach (NEWTradeListBaseObject obj in this.m_list) {
			// Rows draw in list order; the scroll argument is not used.
			obj.draw();
			
		}
		
    }

	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	//GGeneObjectInterface
	//-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-.-
	public override NetworkThreadObject[] startConnect() {
		// Starts only the first request; each success handler queues the next one in turn.
		return new NetworkThreadObject[] { this.createLoadFriendListThread(NetworkSetting.IS_DUMMY_CONNECT_FRIEND) };
	}


	public override string getGuidanceText() {
		return "トレード相手を選択してください｡";
	}



	public override int getDrawState() { return 1; }

	/// <summary>
	/// A null response or a success of 0 ends the chain quietly and leaves the list unchanged; the
	/// error callback does nothing.
	/// </summary>
	private NetworkThreadObject createLoadFriendListThread(bool dummy = true) {
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate() {
            return new get_friend_list_Q() {
                user_id = (int)GlobalDatas.m_userdata.m_userID,
            };
        }), MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r) {
            if(r == null) {
                return;
            }
            get_friend_list_R r_list = (get_friend_list_R)r;
            if(r_list.success == 0) {
                return;
            }
            List<int> m_friend_id_list = new List<int>();
            // Copies exactly num ids from friend_array into the next request.
            for(int i=0; i<r_list.num; i++)
            {
                m_friend_id_list.Add(r_list.friend_array[i]);
            }

            MenuScene.m_instance.addConnectObject(new NetworkThreadObject[] { createLoadFriendInfoThread(m_friend_id_list, dummy) });
        }), MenuScene.m_instance.createErrorCall(delegate() {
        }), dummy, 200, 0, false, string.Empty);
	}


	private NetworkThreadObject createLoadFriendInfoThread(List<int> m_friend_id_list, bool dummy = true) {
        return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate() {
            // The id count is sent as a short alongside the id array.
            return new get_friend_info_Q() {
                user_id = (int)GlobalDatas.m_userdata.m_userID, 
                num = (short)m_friend_id_list.Count, 
                friend_id_array = m_friend_id_list.ToArray(),
            };
        }), MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r) {
            if(r == null) {
                return;
            }
            get_friend_info_R r_info = (get_friend_info_R)r;
            if(r_info.success == 0) {
                return;
            }

            // The list is replaced, not appended, so a repeated load does not duplicate friends.
            m_friendInfoList.Clear();
            for(int i=0; i< r_info.num; i++) {
				ALVEDEX_FriendInfo m_friend = ALVEDEX_FriendInfo.createObject(r_info.friend_array[i]);
                m_friendInfoList.Add(m_friend);
            }

			// 所持トレード券更新
			MenuScene.m_instance.addConnectObject (new NetworkThreadObject[]{ this.createLoadTradeNumThread (dummy) }); 
        }), MenuScene.m_instance.createErrorCall(delegate() {
        }), dummy, 200, 0, false, string.Empty);
	}



	/// <summary>
	/// 所持トレード券を読み込みます。
	/// </summary>
	private NetworkThreadObject createLoadTradeNumThread(bool dummy=true) {
		// On success, stores the current and maximum trade counts for _draw and sets reset, so
		// rows are built only after all three responses have succeeded.
		return new NetworkThreadObject(new NetworkThreadObject.connectSetup(delegate() {
			return new get_trade_count_Q() {
				user_id = (int)GlobalDatas.m_userdata.m_userID,
			};
		}), MenuScene.m_instance.createSuccessCall(delegate(GssProtocolBase r) {
			if(r == null) {
				return;
			}
			get_trade_count_R countR = (get_trade_count_R)r;
			if(countR.success == 0) {
				return;
			}
			TradeCommonData.m_tradeNum = countR.now;
			TradeCommonData.m_tradeNumMax = countR.max;
			// Called only on a successful count response, before the rows are rebuilt.
			LocalSaveData.deleteTicketID();
			this.reset = true;
		}), MenuScene.m_instance.createErrorCall(delegate() {
		}), dummy, 200, 0, false, string.Empty);
	}

}
