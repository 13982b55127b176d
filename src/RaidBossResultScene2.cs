/*
 * Sends the raid boss battle result and shows what comes back on the quest result screen.
 * startConnect queues a ticket fetch ahead of the end request, and the end request's builder reads
 * that ticket id from LocalSaveData. On success, the reply's state, event id and points are
 * stored. Its three reward arrays are appended to the shared reward list, and m_connect_end is
 * set. m_connect_end is what lets PresentsDraw show the point line. On error, only the ticket and
 * the connecting flag are cleared.
 */
using System.Collections.Generic;
using PrilaLio.GameConnect;
using ZenleVo.Text;
using static PrilaLio.GameConnectProt;

/// <summary>
/// レイドボス戦の結果画面. 結果(raid_boss_end)を送り、返ってきたポイントと報酬をクエストの結果画面に出す.
/// </summary>
public class RaidBossResultScene2 : ResultScene2
{
	//終了通信の返答
	protected raid_boss_end_R m_raid_boss_end_info;
	//今回獲得したポイントの合計
	protected long m_total_point;
	protected short m_event_id;
	//終了通信が終わったら1
	protected byte m_connect_end;
	//イベントが終わっていたら1
	protected byte m_event_end;
	//結果の状態(raid_boss_end_R.state)
	protected byte m_raid_state;
	//救援を出せるなら1
	protected byte m_relief;
	//通信中なら1
	protected byte m_connection;

	public RaidBossResultScene2(MenuScene manager, NextParam param)
		: base(manager, param)
	{
	}

	public override NetworkThreadObject[] startConnect()
	{
		// Set here and cleared again by both the success callback and the error callback of the
		// end request.
		m_connection = 1;
		return new NetworkThreadObject[]{
			LocalSaveData.createGetTicketThread(m_manager, NetworkSetting.IS_DUMMY_CONNECT_QUEST, null, true, "※レイドボスの結果が反映されません。"),
			createRaidBossEndThread(NetworkSetting.IS_DUMMY_CONNECT_QUEST),
		};
	}

	/// <summary>
	/// 結果の送信. 返答の報酬(発見者、参加者、MVP)を報酬一覧の後ろに足す.
	/// </summary>
	protected NetworkThreadObject createRaidBossEndThread(bool dummy = true)
	{
		return new NetworkThreadObject(() => {
			// The request comes from the scene parameters; the user and ticket ids are filled in
			// just before sending.
			raid_boss_end_Q q = m_param.m_requestRaidBoss;
			q.user_id = LocalSaveData.getUserID();
			q.ticket_id = LocalSaveData.getTicketID();
			return q;
		}, m_manager.createSuccessCall((GssProtocolBase r) => {
			// The ticket id is deleted here on success and also in the error callback below.
			LocalSaveData.deleteTicketID();
			raid_boss_end_R res = (raid_boss_end_R)r;
			m_raid_boss_end_info = res;
			m_raid_state = res.state;
			m_event_id = res.event_id;
			m_get_point = res.get_point;
			// total_point arrives as text and is parsed with 0 passed as the fallback value.
			m_total_point = PsText.TryParseLong(res.total_point, 0);
			// The list is created only when absent; rewards already in it stay ahead of the
			// discoverer, participation and MVP rewards appended below.
			if (m_param.m_presentsList == null) {
				m_param.m_presentsList = new List<present_data>();
			}
			addPresents(res.discoverer_cord);
			addPresents(res.participation_cord);
			addPresents(res.mvp_cord);
			m_connect_end = 1;
			m_connection = 0;
		}), m_manager.createErrorCall(() => {
			LocalSaveData.deleteTicketID();
			m_connection = 0;
		}), dummy);
	}

	protected void addPresents(present_data[] cords)
	{
		// A missing array adds nothing, and null entries and card_id 0 entries are skipped. For
		// example, [null, card 0, card 12] adds only card 12.
		if (cords == null) {
			return;
		}
		foreach (present_data p in cords) {
			if (p != null && p.card_id != 0) {
				m_param.m_presentsList.Add(p);
			}
		}
	}

	public override void init()
	{
		base.init();
		// SetPresents runs after base.init and reads m_param.m_presentsList.Count, so the list
		// must exist by then.
		SetPresents();
	}

	public override void draw()
	{
		base.draw();
		PresentsDraw();
	}

	/// <summary>
	/// 報酬の並びを作る. 通常は報酬一覧の全部.
	/// </summary>
	protected virtual void SetPresents()
	{
		SetPresentsList(m_param.m_presentsList.Count);
	}

	/// <summary>
	/// 報酬一覧の先頭からcount個のサムネイルを並べる.
	/// </summary>
	protected void SetPresentsList(int count)
	{
		m_specialCord.Clear();
		// Stops at count or at the list length, whichever is smaller. A count of 10 with 3 rewards
		// shows 3 thumbnails.
		for (int i = 0; i < count && i < m_param.m_presentsList.Count; i++) {
			present_data p = m_param.m_presentsList[i];
			// type 2 entries get a 27.5 by 27.5 image; every other type gets 55 by 55.
			bool isShip = (p.type == 2);
			ThumbnailObject t = ThumbnailObject.createObject(GameParameter.getThumbnailPath(p.card_id), isShip);
			t.setImageSize(isShip ? 27.5f : 55f, isShip ? 27.5f : 55f);
			t.m_button.m_touchSe = 1;
			m_specialCord.Add(t);
		}
	}

	/// <summary>
	/// 報酬の並びの横に、今回と合計のポイントを出す. 並び自体はResultScene2が描く.
	/// </summary>
	protected virtual void PresentsDraw()
	{
		// Nothing is drawn until the end request has succeeded.
		if (m_connect_end == 0) {
			return;
		}
		// The text is placed 75 units below the first reward slot, measured from Re_Booty's
		// position.
		float x = Re_Booty.pos.x + reward_pos[0].x;
		float y = Re_Booty.pos.y + reward_pos[0].y + 75f;
		IRes2DManager.drawText("獲得ポイント " + m_get_point + " / 合計 " + m_total_point, x, y, 0f, UnityEngine.Color.white, 12f, 12f, UnityEngine.TextAnchor.UpperLeft);
	}
}
