/*
 * Static helpers for coliseum missions check a deadline, a remaining time span or a retry count,
 * and when the limit is reached they show a single-message OK popup through
 * MissionCardCautionObjectOk and return true. Some of them also switch menu scenes, either from
 * the popup's OK action or at once when the limit has not been reached. A remaining TimeSpan
 * counts as used up when none of its day, hour, minute or second parts is positive.
 * createCampaignStateThread builds the network request for the G-point campaign, and its callbacks
 * write the three static fields that other code reads.
 */
using UnityEngine;
using PrilaLio;

public class ColiseumDefine
{
	/// <summary>
	/// Shared campaign state, written only by the callbacks of createCampaignStateThread; the error
	/// path resets it to no event and a multiplier of 1.
	/// </summary>
	public static bool m_gpointCampaignConnect = false;
	public static bool m_gpointEvent = false;
	public static float m_gpointEventParam = 1f;
	/// <summary>
	/// Shows the popup and returns true only when the current time is past the parsed date, status
	/// is not 2, and time_limit has no positive part.
	/// </summary>
	public static bool setCaution_validityTimeLimit(string time, byte status, System.TimeSpan time_limit, string text)
	{
		// An empty time, or the twelve zeros the mission lists store for one, becomes the earliest
		// valid date, year 1 January 1 00:00. Any string shorter than 12 characters throws.
		if (time == string.Empty || time == "000000000000") time = "000101010000";
		
		// Fixed layout: characters 0-3 are the year, 4-5 the month, 6-7 the day, 8-9 the hour and
		// 10-11 the minute.
		char[] timeC = time.ToCharArray();
		string year = "" + timeC[0] + timeC[1] + timeC[2] + timeC[3];
		string month = "" + timeC[4] + timeC[5];
		string day = "" + timeC[6] + timeC[7];
		string hour = "" + timeC[8] + timeC[9];
		string minutes = "" + timeC[10] + timeC[11];

		// int.Parse throws on non-digit characters, and the DateTime constructor throws on
		// out-of-range fields such as month 13.
		System.DateTime validityTimeLimit = new System.DateTime(int.Parse(year), int.Parse(month), int.Parse(day), int.Parse(hour), int.Parse(minutes), 0);

		// Only the sign matters because the units are mixed: a span of 0 d 0 h 0 min 30 s gives 30
		// and is not expired, while any negative span gives 0.
		int timel = (time_limit.Days <= 0 ? 0 : time_limit.Days) + (time_limit.Hours <= 0 ? 0 : time_limit.Hours) + (time_limit.Minutes <= 0 ? 0 : time_limit.Minutes) + (time_limit.Seconds <= 0 ? 0 : time_limit.Seconds);
		if (GlobalDatas.m_userdata.getTimeNow().CompareTo(validityTimeLimit) > 0 && status != 2 && timel <= 0)
		{
			
			IResFontSystem.IResStringData[] missionSelectError = new IResFontSystem.IResStringData[]{
				GameParameter.T(text, 1.0f, Color.white),
			};
			// The OK action is empty, so the popup only informs and is dismissed.
			MissionCardCautionObjectOk.createAddObject(() => {
				
			}, missionSelectError ,false,false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// ミッションの有効期限が切れているか
	/// TrueはポップアップがONになるためjudgementでTrueのみに制限する
	/// </summary>
	public static bool setCaution_validityTimeLimit(string time, string text, bool judgment = false)
	{
		if (time == string.Empty || time == "000000000000") time = "000101010000";
		
		char[] timeC = time.ToCharArray();
		string year = "" + timeC[0] + timeC[1] + timeC[2] + timeC[3];
		string month = "" + timeC[4] + timeC[5];
		string day = "" + timeC[6] + timeC[7];
		string hour = "" + timeC[8] + timeC[9];
		string minutes = "" + timeC[10] + timeC[11];
		
		System.DateTime validityTimeLimit = new System.DateTime(int.Parse(year), int.Parse(month), int.Parse(day), int.Parse(hour), int.Parse(minutes), 0);

		if (GlobalDatas.m_userdata.getTimeNow().CompareTo(validityTimeLimit) > 0)
		{
			if(judgment == false)
			{
				IResFontSystem.IResStringData[] missionSelectError = new IResFontSystem.IResStringData[]{
					GameParameter.T(text, 1.0f, Color.white),
			};
				MissionCardCautionObjectOk.createAddObject(() => {
					
				}, missionSelectError ,false,false);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// If the span is used up, the popup's OK action resets to a new ColiseumScene plus yes_scene
	/// when add_scene_flag is false, pushes yes_scene alone when it is true, and does nothing when
	/// yes_scene is null; otherwise no_scene, if given, is pushed at once without a popup.
	/// </summary>
	public static bool setCaution_timeLimit(System.TimeSpan time_limit, string text, MenuScene.MenuSubScene yes_scene = null, MenuScene.MenuSubScene no_scene = null, bool add_scene_flag = false)
	{
		int timel = (time_limit.Days <= 0 ? 0 : time_limit.Days) + (time_limit.Hours <= 0 ? 0 : time_limit.Hours) + (time_limit.Minutes <= 0 ? 0 : time_limit.Minutes) + (time_limit.Seconds <= 0 ? 0 : time_limit.Seconds);
		if (timel <= 0)
		{
			IResFontSystem.IResStringData[] missionSelectError = new IResFontSystem.IResStringData[]{
				GameParameter.T(text, 1.0f, Color.white),
			};
			
			MissionCardCautionObjectOk.createAddObject(() => {
				if (yes_scene != null && add_scene_flag == false)
				{
					
					MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] 
					{ 
						new ColiseumScene(MenuScene.m_instance, true, false),
						yes_scene,
					});
				}
				if (yes_scene != null && add_scene_flag == true)
				{
					
					MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] 
					{ 
						yes_scene,
					});
				}
			}, missionSelectError ,false,false);
			return true;
		}
		else
		{
			if (no_scene != null)
			{
				MenuScene.m_instance.addSubScene(new MenuScene.MenuSubScene[] 
				{ 
					no_scene,
				});
			}
		}
		return false;
	}
	/// <summary>
	/// Used up: the popup appears, and OK resets to ColiseumScene plus ChallengeListScene. Time
	/// left: the scene is reset to ColiseumScene plus ColiseumOpponentScene at once, and false is
	/// returned.
	/// </summary>
	public static bool setCaution_timeLimit_result(System.TimeSpan time_limit, string text)
	{
		int timel = (time_limit.Days <= 0 ? 0 : time_limit.Days) + (time_limit.Hours <= 0 ? 0 : time_limit.Hours) + (time_limit.Minutes <= 0 ? 0 : time_limit.Minutes) + (time_limit.Seconds <= 0 ? 0 : time_limit.Seconds);
		
		if (timel <= 0)
		{
			
			IResFontSystem.IResStringData[] missionSelectError = new IResFontSystem.IResStringData[]{
				GameParameter.T(text, 1.0f, Color.white),
			};
			
			MissionCardCautionObjectOk.createAddObject(() => {
				MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] 
				{ 
					new ColiseumScene(MenuScene.m_instance, true, false),
					new ChallengeListScene(MenuScene.m_instance),
				});
			}, missionSelectError ,false,false);
			return true;
		}
		else
		{
			MenuScene.m_instance.clearAddScene(new MenuScene.MenuSubScene[] 
				{ 
					new ColiseumScene(MenuScene.m_instance, true, false),
					new ColiseumOpponentScene(MenuScene.m_instance),
				});
		}
		return false;
	}

	public static bool setCaution_retryOver(int retry_num, System.TimeSpan time_limit, string text)
	{
		int timel = (time_limit.Days <= 0 ? 0 : time_limit.Days) + (time_limit.Hours <= 0 ? 0 : time_limit.Hours) + (time_limit.Minutes <= 0 ? 0 : time_limit.Minutes) + (time_limit.Seconds <= 0 ? 0 : time_limit.Seconds);

		// Both limits must be reached; for example, 0 retries with one minute left returns false
		// and shows nothing.
		if (retry_num <= 0 && timel <= 0)
		{
			IResFontSystem.IResStringData[] missionSelectError = new IResFontSystem.IResStringData[]{
				GameParameter.T(text, 1.0f, Color.white),
			};
			
			MissionCardCautionObjectOk.createAddObject(() => {
				
			}, missionSelectError ,false,false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// ＧＰｏｉｎｔキャンペーの取得
	/// </summary>
	/// <returns>The campaign state thread.</returns>
	public static NetworkThreadObject createCampaignStateThread(bool dummy = true)
	{
		// The first lambda builds the request when the thread runs, and dummy is passed through to
		// NetworkThreadObject unchanged.
		return (new NetworkThreadObject(() =>
	                                 	{
											GameConnectProt.get_campaign_state_Q q = new GameConnectProt.get_campaign_state_Q();
			                           		q.user_id = LocalSaveData.getUserID();
											q.flag = Define.CampaignRatio_T.gpoint;
											q.ticket_id = LocalSaveData.getTicketID();
											return q;
			                           	}, 
			MenuScene.m_instance.createSuccessCall((r) =>
			                                       	{
														// A null response leaves all three static fields and
														// the stored ticket ID untouched, unlike the error
														// path.
														if (null == r)
			                                       		{
			                                       			return;
															
			                                       		}
														
														// チケットIDをクリア
														LocalSaveData.deleteTicketID();
														
			                                       		GameConnectProt.get_campaign_state_R data = (GameConnectProt.get_campaign_state_R)r;

														// 取り出し
														GameEventObject gameEventObject = new GameEventObject(data);

														// The event flag and the multiplier both come from
														// the same GameEventObject built from this response.
														m_gpointEvent = gameEventObject.isGpointCampaign();
														m_gpointEventParam = gameEventObject.getGpointParam();

														m_gpointCampaignConnect = false;
														
			                                       	}),
			MenuScene.m_instance.createErrorCall(() => {
				
				// On error the state falls back to no campaign and a multiplier of 1, so later
				// reads see neutral values.
				m_gpointCampaignConnect = false;
				m_gpointEvent = false;
				m_gpointEventParam = 1;
				
				// チケットIDをクリア
				LocalSaveData.deleteTicketID();
				
			}), dummy));
	}
	
}
