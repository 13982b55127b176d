/*
 * Builds the detail panel for one colosseum entry from a gcm_colosseum_data record, then updates
 * and draws it each frame. MissionInfo.create lays it out top to bottom: a reward header, one
 * reword row per reward, a mission header, then one param row per mission. As it goes it sums a
 * running vertical offset and stores the total in height_size. Each row sets its thumbnail paths,
 * sequences and text before its init links the child objects to the row background, and only then
 * joins its list. main advances animations and turns a thumbnail tap into a detail screen added to
 * MenuScene, while draw renders the same objects and hides the clear markers unless cleared.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// create fills the header objects and both row lists once; the instance constructor leaves every
/// field at its default.
/// </summary>
public class MissionInfo {

	/// <summary>
	/// True only when the record's state is 3; it gates the second reward header in draw and the
	/// get marker of every reward row.
	/// </summary>
	public bool clear;
	/// <summary>
	/// Mission rows in the record's order; main and draw walk it in that order.
	/// </summary>
	private List<param>param_list = new List<param>();
	private List<reword>reward_list = new List<reword>();
	/// <summary>
	/// create adds this to every mission row's y; reward rows and headers do not use it.
	/// </summary>
	Vector2 pos;
	/// <summary>
	/// The offset reached after the last mission row, as traced in create.
	/// </summary>
	public float height_size;

	/// <summary>
	/// Mission header; create moves it to the y just after the last reward row.
	/// </summary>
	public IRes_AnimeObject mission_detaile_top = new IRes_AnimeObject(new IRes.Math.Vector3 (  0f,  0f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 13, 1f, true);
	/// <summary>
	/// Reward header; create fixes it at y 10.
	/// </summary>
	public IRes_AnimeObject mission_detaile_reward_top = new IRes_AnimeObject(new IRes.Math.Vector3 (  0f,  0f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 15, 1f, true);
	/// <summary>
	/// Drawn only when clear; create does not change its x of 240.
	/// </summary>
	public IRes_AnimeObject mission_detaile_reward_top2 = new IRes_AnimeObject(new IRes.Math.Vector3 ( 240f,  0f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1f, 1f, 1f, 1f), 9, 1f, true);

	public MissionInfo()
	{

	}

	/// <summary>
	/// 作成
	/// </summary>
	public static MissionInfo create(PrilaLio.GameConnectProt.gcm_colosseum_data d)
	{
		MissionInfo info = new MissionInfo();

		// A state of 3 marks the whole entry, and so every reward row, as cleared.
		info.clear = (d.state == 3) ? true : false;
		// A state of 2 shifts every mission row's background sequence by 5, so the row shapes use
		// sequences 7 to 11 instead of 2 to 6.
		short k  =(short)((d.state == 2) ? 5 : 0);
		// Running y offset: 10 for the reward headers, 23 more before the first reward row, 74 per
		// reward, 23 for the mission header, then a height per mission. With two rewards the rows
		// sit at 33 and 107, the mission header at 181 and the first mission row at 204.
		int height_size = 0;
		height_size += 10;
		info.mission_detaile_reward_top.pos.y = height_size;
		info.mission_detaile_reward_top2.pos.y = height_size;
		height_size += 23;
		// reward_appli_item_id, reward_item_name and reward_item_num are indexed by the same i and
		// must hold at least r_num entries.
		for (int i = 0; i < d.r_num; i++)
		{
			reword param = new reword();
			param.mission_detaile_info_reward.pos.y = height_size;
			
			// Ids strictly between 20000000 and 30000000 get a 130-wide thumbnail. The bounds are
			// exclusive, so 20000000 itself takes the else branch with the 60-wide default.
			if(d.reward_appli_item_id[i] > 20000000 && d.reward_appli_item_id[i] < 30000000 )
			{
				param.mission_detaile_info_reward_tex_1.width=130f;
				param.mission_detaile_info_reward_tex_1.path = GameParameter.getThumbnailPath(d.reward_appli_item_id[i]);
				// Replaces the default 60 by 60 touch area with one matching the wide thumbnail:
				// 130 by 60, centred at (65, 30).
				param.mission_detaile_info_reward_tex_1_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, new Vector2(65f, 30f), -1, new Vector2[]{ new Vector2(0f, 0f), new Vector2(130f, 0f), new Vector2(130f, 60f), new Vector2(0f, 60f) });
				
				string item_name;
				// A null or empty name from the record falls back to the local item name for the
				// id.
				if(d.reward_item_name[i] == null || d.reward_item_name[i] == string.Empty || d.reward_item_name[i].Length == 0)
				{
					item_name = GameParameter.getItemName(d.reward_appli_item_id[i]);
				}
				else
				{
					item_name = d.reward_item_name[i];
				}
				// The width is measured from the same string set on the next line, so both
				// expressions have to change together.
				param.mission_detaile_info_reward_text.font.x = IRes2DManager.getStringSafeSize_Width(item_name + " × " + d.reward_item_num[i], 9f, 500f);
				param.mission_detaile_info_reward_text.text = item_name + " × " + d.reward_item_num[i];
				// Moves the label and the get marker from x 70 to 140 so they clear the wider
				// thumbnail.
				param.mission_detaile_info_reward_text.pos.x += 70f;
				param.mission_detaile_info_reward_get.pos.x+= 70f;

				// Kept for detaileSetting, which receives it when this row's thumbnail is tapped.
				param.tex_appid = d.reward_appli_item_id[i];
				
			}
			else
			{
				// Ordinary rewards keep the 60-wide sprite, its matching touch area and the label
				// at x 70.
				param.mission_detaile_info_reward_tex_1.path = GameParameter.getThumbnailPath(d.reward_appli_item_id[i]);

				
				string item_name;
				if(d.reward_item_name[i] == null || d.reward_item_name[i] == string.Empty || d.reward_item_name[i].Length == 0)
				{
					item_name = GameParameter.getItemName(d.reward_appli_item_id[i]);
				}
				else
				{
					item_name = d.reward_item_name[i];
				}
				param.mission_detaile_info_reward_text.font.x = IRes2DManager.getStringSafeSize_Width(item_name + " × " + d.reward_item_num[i], 9f, 500f);
				param.mission_detaile_info_reward_text.text = item_name + " × " + d.reward_item_num[i];
				param.tex_appid = d.reward_appli_item_id[i];
			}

			// Reward rows only inherit the entry's cleared state; they have no status of their
			// own.
			if(info.clear)
			{
				param.clear = true;
			}

			// init links whichever touch state exists at this moment to the sprite, so it must
			// come after the wide-thumbnail replacement above. A touch state replaced after init
			// would have no root.
			param.init();
			info.reward_list.Add(param);
			// Every reward row takes a fixed 74, whatever its thumbnail width.
			height_size += 74;
		}
		// With no rewards the mission header lands at y 33.
		info.mission_detaile_top.pos.y = height_size;
		height_size += 23;
		
		// text, win, max_win and designation_array are indexed by i up to d_num.
		for (int i = 0; i < d.d_num; i++)
		{
			param param = new param();
			// param.create copies the card ids into a new list and counts the newlines in the
			// mission text.
			param = param.create(d.text[i],d.win[i],d.max_win[i],d.designation_array[i].appli_item_id);
			
			// The row's y is pos.y plus the offset reached before this row's own height is added.
			param.mission_detaile_info.pos.y = info.pos.y + height_size;
			
			// A row with at least one card gets the card layout; otherwise the number of lines in
			// its text decides its height.
			if(param.card_id.Count > 0)
			{
				// Three or more cards, or a wide card with any other card, need the second thumbnail
				// line (slots 3 and 4), so the row grows to 157. Otherwise the row fits in 93.
				if(param.card_id.Count>2 || (param.card_id.Count>1 && param.card_id.Exists(id => id > 20000000 && id < 30000000)))
				{
					param.mission_detaile_info_1.anim.ChangeSeq( (short)(6 + k) );
					height_size += 157;
				}
				else
				{
					// One card, or two ordinary cards, fit on the upper thumbnail line at y 27:
					// sequence 5, or 10 when k is 5.
					param.mission_detaile_info_1.anim.ChangeSeq( (short)(5 + k) );
					height_size += 93;
				}
			
				param.mission_detaile_info_text.text = param.text;
				param.mission_detaile_info_text.font.x = IRes2DManager.getStringSafeSize_Width(param.text, 9f, 360f);
				// Card rows move the text to x 230 and pass 360 rather than 516 to the width call,
				// leaving the right side for thumbnails at x 425 and 495.
				param.mission_detaile_info_text.pos.x = 230f;
				bool f = false;
				// tp_card refers to the same list as param.card_id, so removing the wide card
				// below also removes it from param.card_id.
				List<int> tp_card = param.card_id;
				// Only the first wide card is found here; it always goes to slot 1, and any later
				// wide card is treated as an ordinary one in the next loop.
				for(int ii=0;ii<tp_card.Count;ii++)
				{
					if( tp_card[ii] > 20000000 && tp_card[ii] < 30000000)
					{
						param.tex_1_flag = true;
						param.tex_1_appid = tp_card[ii];

						param.mission_detaile_info_tex_1.path = GameParameter.getThumbnailPath(tp_card[ii]);
						// At width 130, slot 1 spans x 425 to 555 and covers slot 2 at x 495,
						// which is why the next loop skips slot 2 when f is set.
						param.mission_detaile_info_tex_1.width = 130f;
						param.mission_detaile_info_tex_1_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, new Vector2(65f, 30f), -1, new Vector2[]{ new Vector2(0f, 0f), new Vector2(130f, 0f), new Vector2(130f, 60f), new Vector2(0f, 60f) });
						
						// Sequence 30 when isCheckForce_app_id holds, else 31 when
						// isCheckPossession_app_id holds, else no marker; the force check wins
						// when both hold. Every slot below repeats this order.
						if( GlobalDatas.m_userdata.isCheckForce_app_id( param.tex_1_appid ) )
						{
							param.tex_1_status_flag = true;
							// Only a wide card moves its status marker, from x 433 to 470, to
							// follow the wider thumbnail.
							param.mission_detaile_info_tex_status_1.pos.x = 470f;
							param.mission_detaile_info_tex_status_1.anim.ChangeSeq(30);
						}
						else if( GlobalDatas.m_userdata.isCheckPossession_app_id( param.tex_1_appid ) )
						{
							param.tex_1_status_flag = true;
							param.mission_detaile_info_tex_status_1.pos.x = 470f;
							param.mission_detaile_info_tex_status_1.anim.ChangeSeq(31);
						}
						else
						{
							param.tex_1_status_flag = false;
						}
						
						
						// Removing the card and breaking at once keeps the index valid and leaves
						// only the other cards for the slot loop.
						tp_card.RemoveAt(ii);
						f = true;
						break;
					}
				}

				// Remaining cards fill free slots in order, and cards beyond the last free slot
				// are skipped. With one wide card and three others, slot 1 holds the wide card,
				// slots 3 and 4 take two of the others, and the third is not shown.
				for(int ii=0;ii<tp_card.Count;ii++)
				{
					if(f)
					{
						if(!param.tex_3_flag)
						{
							param.tex_3_flag = true;
							param.mission_detaile_info_tex_3.path = GameParameter.getThumbnailPath(tp_card[ii]);
							param.tex_3_appid = tp_card[ii];

							if( GlobalDatas.m_userdata.isCheckForce_app_id( param.tex_3_appid ) )
							{
								param.tex_3_status_flag = true;
								param.mission_detaile_info_tex_status_3.anim.ChangeSeq(30);
							}
							else if( GlobalDatas.m_userdata.isCheckPossession_app_id( param.tex_3_appid ) )
							{
								param.tex_3_status_flag = true;
								param.mission_detaile_info_tex_status_3.anim.ChangeSeq(31);
							}
							else
							{
								param.tex_3_status_flag = false;
							}
						}
						else if(!param.tex_4_flag)
						{
							param.tex_4_flag = true;
							param.mission_detaile_info_tex_4.path = GameParameter.getThumbnailPath(tp_card[ii]);
							param.tex_4_appid = tp_card[ii];
							
							if( GlobalDatas.m_userdata.isCheckForce_app_id( param.tex_4_appid ) )
							{
								param.tex_4_status_flag = true;
								param.mission_detaile_info_tex_status_4.anim.ChangeSeq(30);
							}
							else if( GlobalDatas.m_userdata.isCheckPossession_app_id( param.tex_4_appid ) )
							{
								param.tex_4_status_flag = true;
								param.mission_detaile_info_tex_status_4.anim.ChangeSeq(31);
							}
							else
							{
								param.tex_4_status_flag = false;
							}
						}
					}
					else
					{
						// Without a wide card the four 60-wide slots fill in order 1 to 4: two at
						// y 27, then two at y 92. A fifth and later cards are not shown.
						if(!param.tex_1_flag)
						{
							param.tex_1_flag = true;
							param.mission_detaile_info_tex_1.path = GameParameter.getThumbnailPath(tp_card[ii]);
							param.tex_1_appid = tp_card[ii];
							
							if( GlobalDatas.m_userdata.isCheckForce_app_id( param.tex_1_appid ) )
							{
								param.tex_1_status_flag = true;
								param.mission_detaile_info_tex_status_1.anim.ChangeSeq(30);
							}
							else if( GlobalDatas.m_userdata.isCheckPossession_app_id( param.tex_1_appid ) )
							{
								param.tex_1_status_flag = true;
								param.mission_detaile_info_tex_status_1.anim.ChangeSeq(31);
							}
							else
							{
								param.tex_1_status_flag = false;
							}
						}
						else if(!param.tex_2_flag)
						{
							param.tex_2_flag = true;
							param.mission_detaile_info_tex_2.path = GameParameter.getThumbnailPath(tp_card[ii]);
							param.tex_2_appid = tp_card[ii];
							
							if( GlobalDatas.m_userdata.isCheckForce_app_id( param.tex_2_appid ) )
							{
								param.tex_2_status_flag = true;
								param.mission_detaile_info_tex_status_2.anim.ChangeSeq(30);
							}
							else if( GlobalDatas.m_userdata.isCheckPossession_app_id( param.tex_2_appid ) )
							{
								param.tex_2_status_flag = true;
								param.mission_detaile_info_tex_status_2.anim.ChangeSeq(31);
							}
							else
							{
								param.tex_2_status_flag = false;
							}
						}
						else if(!param.tex_3_flag)
						{
							param.tex_3_flag = true;
							param.mission_detaile_info_tex_3.path = GameParameter.getThumbnailPath(tp_card[ii]);
							param.tex_3_appid = tp_card[ii];
							
							if( GlobalDatas.m_userdata.isCheckForce_app_id( param.tex_3_appid ) )
							{
								param.tex_3_status_flag = true;
								param.mission_detaile_info_tex_status_3.anim.ChangeSeq(30);
							}
							else if( GlobalDatas.m_userdata.isCheckPossession_app_id( param.tex_3_appid ) )
							{
								param.tex_3_status_flag = true;
								param.mission_detaile_info_tex_status_3.anim.ChangeSeq(31);
							}
							else
							{
								param.tex_3_status_flag = false;
							}
						}
						else if(!param.tex_4_flag)
						{
							param.tex_4_flag = true;
							param.mission_detaile_info_tex_4.path = GameParameter.getThumbnailPath(tp_card[ii]);
							param.tex_4_appid = tp_card[ii];
							
							if( GlobalDatas.m_userdata.isCheckForce_app_id( param.tex_4_appid ) )
							{
								param.tex_4_status_flag = true;
								param.mission_detaile_info_tex_status_4.anim.ChangeSeq(30);
							}
							else if( GlobalDatas.m_userdata.isCheckPossession_app_id( param.tex_4_appid ) )
							{
								param.tex_4_status_flag = true;
								param.mission_detaile_info_tex_status_4.anim.ChangeSeq(31);
							}
							else
							{
								param.tex_4_status_flag = false;
							}
						}
					}
				}
			}
			else
			{
				// split_num counts newlines: 0 gives a height of 50, 1 gives 71 and 2 gives 93. A
				// count of 3 or more matches no branch, so the row keeps its initial sequence 2
				// and adds nothing to height_size.
				if(param.split_num == 0)
				{
					param.mission_detaile_info_1.anim.ChangeSeq( (short)(2 + k) );
					height_size += 50;
				}
				else if(param.split_num <= 1)
				{
					param.mission_detaile_info_1.anim.ChangeSeq( (short)(3 + k) );
					height_size += 71;
				}
				else if(param.split_num <= 2)
				{
					param.mission_detaile_info_1.anim.ChangeSeq( (short)(4 + k) );
					height_size += 93;
				}
				
				// Text-only rows keep the text at its initial x of 308 and pass 516 where card
				// rows pass 360.
				param.mission_detaile_info_text.text = param.text;
				param.mission_detaile_info_text.font.x = IRes2DManager.getStringSafeSize_Width(param.text, 9f, 516f);
				param.mission_detaile_info_text.pos.x = 308f;
			}
			
			// The star and the count switch to the completed look only when win equals win_max
			// exactly; a win above win_max shows as incomplete.
			param.mission_detaile_info_star.anim.ChangeSeq(  (short)((param.win == param.win_max) ? 24 : 25)  );
			
			// Shows, for example, "2/3" in white or "3/3" in yellow.
			param.mission_detaile_info_clear_num.text = param.win + "/" + param.win_max.ToString();
			if(param.win == param.win_max)
			{
				param.mission_detaile_info_clear_num.setColor(1,1,0,1);
			}
			else
			{
				param.mission_detaile_info_clear_num.setColor(1,1,1,1);
			}
			
			// As with reward rows, init comes after every sprite, sequence and touch state is set.
			param.init();
			info.param_list.Add(param);
		}
		
		// This is the offset just past the last mission row.
		info.height_size = height_size;
		
		return info;
	}

	/// <summary>
	/// Advances header and row animations once per call; each row also tests its thumbnail touch
	/// states against input and opens a detail screen through detaileSetting.
	/// </summary>
	public void main(IResInput input)
	{
		mission_detaile_top.main();

		for(int i=0;i<param_list.Count;i++)
		{
			param_list[i].main(input);
		}

		mission_detaile_reward_top.main();
		mission_detaile_reward_top2.main();

		for(int i=0;i<reward_list.Count;i++)
		{
			reward_list[i].main(input);
		}
	}
	
	/// <summary>
	/// Draws the mission header and rows first, then the reward headers and rows, although the
	/// rewards sit above the missions in y.
	/// </summary>
	public void draw()
	{
		mission_detaile_top.draw();

		for(int i=0;i<param_list.Count;i++)
		{
			param_list[i].draw();
		}

		mission_detaile_reward_top.draw();
		// The second reward header appears only for a cleared entry.
		if(clear)
		{
			mission_detaile_reward_top2.draw();
		}
		
		for(int i=0;i<reward_list.Count;i++)
		{
			reward_list[i].draw();
		}
	}

	/// <summary>
	/// Formats a timestamp of at least 12 characters. Characters 0 and 1 are ignored, 2-3 become
	/// the year after "20", then 4-5 the month, 6-7 the day, 8-9 the hour and 10-11 the minute.
	/// Characters past 11 are ignored, and none are checked to be digits.
	/// </summary>
	public static string AnnoDomini(string time)
	{
		string result=string.Empty;
		// A null or short string yields an empty string rather than an exception.
		if(time == null || time.Length < 12)
		{
			return result;
		}
		string str = "20" + time[2].ToString()+time[3].ToString();
		string date_month = time[4].ToString()+time[5].ToString();
		string date_day = time[6].ToString()+time[7].ToString();
		
		string date_hour = time[8].ToString()+time[9].ToString();
		string date_min = time[10].ToString()+time[11].ToString();
		
		// The result follows the pattern "20YY年MM月DD日 HH時mm分", with a single space before the
		// hour.
		result = str + "年" + date_month + "月" + date_day + "日 " + date_hour + "時" + date_min  + "分";
		return result;
	}



	/// <summary>
	/// One reward line: a background animation, a thumbnail, a "name × count" label and a get
	/// marker shown only when cleared.
	/// </summary>
	private class reword
	{
		
		/// <summary>
		/// Copied from the entry's clear state by create; it only controls the get marker in draw.
		/// </summary>
		public bool clear;
		/// <summary>
		/// The reward's item id, passed to detaileSetting on a thumbnail tap.
		/// </summary>
		public int tex_appid;
		public IRes_TextObject mission_detaile_info_reward_text = new IRes_TextObject(  new IRes.Math.Vector3 ( 70f, 30f, 0 ), new IRes.Math.Vector3 (  1f, 1f, 1 ), 0.0f, "ああああああああああああああああああああ" , new Vector4(1, 1, 1, 1), new Vector2( 9f, 9f ) , TextAnchor.UpperLeft);
		public IRes_AnimeObject mission_detaile_info_reward = new IRes_AnimeObject(  new IRes.Math.Vector3 (  0f,  0f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 12, 1f, true);

		/// <summary>
		/// Default 60 by 60 thumbnail at (5, 6); create widens it to 130 for ids between 20000000
		/// and 30000000.
		/// </summary>
		public IRes_Sprite mission_detaile_info_reward_tex_1 = new IRes_Sprite(new IRes.Math.Vector3(5f, 6f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, string.Empty, 60f, 60f, new Vector4(1, 1, 1, 1), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_AnimeObject mission_detaile_info_reward_get = new IRes_AnimeObject(new IRes.Math.Vector3(70f, 5f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1f, 1f, 1f, 1f), 20, 1f, true);
		
		/// <summary>
		/// Default touch area matching the 60 by 60 thumbnail, centred at (30, 30); create replaces
		/// it before init for wide thumbnails.
		/// </summary>
		public IRes_UnityTouchState mission_detaile_info_reward_tex_1_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, new Vector2(30f, 30f), -1, new Vector2[]{ new Vector2(0f, 0f), new Vector2(60f, 0f), new Vector2(60f, 60f), new Vector2(0f, 60f) });
		
		public reword()
		{
		}
		
		/// <summary>
		/// Links the label, thumbnail and get marker to the row background, and the touch area to
		/// the thumbnail; it runs once, after create has set the final touch state.
		/// </summary>
		public void init()
		{
			
			mission_detaile_info_reward_text.root = mission_detaile_info_reward;
			mission_detaile_info_reward_tex_1.root = mission_detaile_info_reward;
			mission_detaile_info_reward_get.root = mission_detaile_info_reward;
			
			mission_detaile_info_reward_tex_1_touch.root = mission_detaile_info_reward_tex_1;
		}
		
		/// <summary>
		/// Only the background and the get marker advance here; the label, sprite and touch state
		/// get no main call.
		/// </summary>
		public void main(IResInput input)
		{
			mission_detaile_info_reward.main();
			mission_detaile_info_reward_get.main();
			
			
			//詳細パネル
			if(mission_detaile_info_reward_tex_1_touch.isTouchUp(input))
			{
				detaileSetting(tex_appid);
			}
			
		}
		
		/// <summary>
		/// The label is drawn before the background, and the get marker last, only when clear.
		/// </summary>
		public void draw()
		{
			
			mission_detaile_info_reward_text.draw();
			mission_detaile_info_reward.draw();
			mission_detaile_info_reward_tex_1.draw();
			if(clear)
			{
				mission_detaile_info_reward_get.draw();
			}
		}
		
		/// <summary>
		/// Adds a detail screen to MenuScene.m_instance, picking the screen and data type by the
		/// range the id falls in. Bounds are exclusive at both ends, and an id in no range, such as
		/// 0 or 60000000, does nothing.
		/// </summary>
		public void detaileSetting(int appid)
		{
			//擬似ID
			if(appid > 10000000 && appid < 20000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest4(new Vector3(0, 0, 0), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_OP, appid.ToString(), DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END) );
			}
			//艦ID
			else if(appid > 20000000 && appid < 30000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_WARSHIP, appid.ToString(),DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END) );
			}
			//兵ID
			else if(appid > 30000000 && appid < 40000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_UNIT, appid.ToString(),DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END) );
			}
			//隊員ID
			else if(appid > 40000000 && appid < 50000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_CHARA, appid.ToString(),DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END) );
			}
			//ｱｲﾃﾑ
			else if(appid > 80000000 && appid < 90000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest4(new Vector3(0, 0, 0), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_ITEM_NO_NUM, appid.ToString(), DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END) );
			}
		}
	}

	/// <summary>
	/// One mission line: text, a win count, a star and up to four card thumbnails, each with its
	/// own touch area and status marker. All sit on a background whose sequence create picks.
	/// </summary>
	private class param
	{	
		/// <summary>
		/// Set by create when a slot holds a card; main and draw skip any slot whose flag is false.
		/// </summary>
		public bool tex_1_flag = false;
		public bool tex_2_flag = false;
		public bool tex_3_flag = false;
		public bool tex_4_flag = false;

		/// <summary>
		/// The card id in each slot, passed to detaileSetting on a tap.
		/// </summary>
		public int tex_1_appid =0;
		public int tex_2_appid =0;
		public int tex_3_appid =0;
		public int tex_4_appid =0;

		/// <summary>
		/// Set when the slot's card passes the force or possession check; only then is its status
		/// marker drawn.
		/// </summary>
		public bool tex_1_status_flag = false;
		public bool tex_2_status_flag = false;
		public bool tex_3_status_flag = false;
		public bool tex_4_status_flag = false;

		public bool star;
		public string text;
		public int win;
		public int win_max;
		/// <summary>
		/// The number of '\n' characters in text, from create; it picks the row height for rows
		/// without cards.
		/// </summary>
		public int split_num;
		/// <summary>
		/// Row root that create places in y; after init, mission_detaile_info_1 hangs from it and
		/// every other object hangs from mission_detaile_info_1.
		/// </summary>
		public IRes_Object mission_detaile_info = new IRes_Object(new IRes.Math.Vector3(0, 0, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f);
		public IRes_TextObject mission_detaile_info_clear_num = new IRes_TextObject(  new IRes.Math.Vector3 ( 603f, 27f, 0 ), new IRes.Math.Vector3 (  1f, 1f, 1 ), 0.0f, "0/3" , new Vector4(1, 1, 1, 1), new Vector2( 9f, 9f ) , TextAnchor.UpperCenter);
		public IRes_TextObject mission_detaile_info_text = new IRes_TextObject(  new IRes.Math.Vector3 ( 308f, 27f, 0 ), new IRes.Math.Vector3 (  1f, 1f, 1 ), 0.0f, "ああああああああああああああああああああ" , new Vector4(1, 1, 1, 1), new Vector2( 9f, 9f ) , TextAnchor.UpperCenter);
		
		/// <summary>
		/// Row background; create changes its sequence to match the row height.
		/// </summary>
		public IRes_AnimeObject mission_detaile_info_1 = new IRes_AnimeObject(  new IRes.Math.Vector3 (  0f,  0f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 2, 1f, true);
		public IRes_AnimeObject mission_detaile_info_star = new IRes_AnimeObject(  new IRes.Math.Vector3 ( 23f,  23f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo3.bytes", new Color(1f, 1f, 1f, 1f), 25, 1f, true);
		
		/// <summary>
		/// Slots 1 and 2 form the upper line at y 27 and slots 3 and 4 the lower line at y 92, 70
		/// apart in x.
		/// </summary>
		public IRes_Sprite mission_detaile_info_tex_1 = new IRes_Sprite(new IRes.Math.Vector3(425f, 27f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, string.Empty, 60f, 60f, new Vector4(1, 1, 1, 1), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite mission_detaile_info_tex_2 = new IRes_Sprite(new IRes.Math.Vector3(495f, 27f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, string.Empty, 60f, 60f, new Vector4(1, 1, 1, 1), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite mission_detaile_info_tex_3 = new IRes_Sprite(new IRes.Math.Vector3(425f, 92f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, string.Empty, 60f, 60f, new Vector4(1, 1, 1, 1), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		public IRes_Sprite mission_detaile_info_tex_4 = new IRes_Sprite(new IRes.Math.Vector3(495f, 92f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, string.Empty, 60f, 60f, new Vector4(1, 1, 1, 1), new Vector2(0f, 0f), new Vector2(0f, 0f), new Vector2(1f, 1f), true);
		
		/// <summary>
		/// 60 by 60 touch areas centred at (30, 30); create replaces only slot 1's, for a wide
		/// card.
		/// </summary>
		public IRes_UnityTouchState mission_detaile_info_tex_1_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, new Vector2(30f, 30f), -1, new Vector2[]{ new Vector2(0f, 0f), new Vector2(60f, 0f), new Vector2(60f, 60f), new Vector2(0f, 60f) });
		public IRes_UnityTouchState mission_detaile_info_tex_2_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, new Vector2(30f, 30f), -1, new Vector2[]{ new Vector2(0f, 0f), new Vector2(60f, 0f), new Vector2(60f, 60f), new Vector2(0f, 60f) });
		public IRes_UnityTouchState mission_detaile_info_tex_3_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, new Vector2(30f, 30f), -1, new Vector2[]{ new Vector2(0f, 0f), new Vector2(60f, 0f), new Vector2(60f, 60f), new Vector2(0f, 60f) });
		public IRes_UnityTouchState mission_detaile_info_tex_4_touch = new IRes_UnityTouchState(new IRes.Math.Vector3(0f, 0f, 0), new IRes.Math.Vector3(1f, 1f, 1), 0.0f, new Vector2(30f, 30f), -1, new Vector2[]{ new Vector2(0f, 0f), new Vector2(60f, 0f), new Vector2(60f, 60f), new Vector2(0f, 60f) });
		
		/// <summary>
		/// Each status marker is offset by (8, 40) from its thumbnail's position, except slot 1
		/// with a wide card, which create moves to x 470.
		/// </summary>
		public IRes_AnimeObject mission_detaile_info_tex_status_1 = new IRes_AnimeObject(  new IRes.Math.Vector3 ( 433f,  67f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1f, 1f, 1f, 1f), 30, 1f, true);
		public IRes_AnimeObject mission_detaile_info_tex_status_2 = new IRes_AnimeObject(  new IRes.Math.Vector3 ( 503f,  67f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1f, 1f, 1f, 1f), 30, 1f, true);
		public IRes_AnimeObject mission_detaile_info_tex_status_3 = new IRes_AnimeObject(  new IRes.Math.Vector3 ( 433f,  132f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1f, 1f, 1f, 1f), 30, 1f, true);
		public IRes_AnimeObject mission_detaile_info_tex_status_4 = new IRes_AnimeObject(  new IRes.Math.Vector3 ( 503f,  132f, 0), new IRes.Math.Vector3 ( 1f, 1f, 1), 0.0f, "menu/data/anim/gcolo4.bytes", new Color(1f, 1f, 1f, 1f), 30, 1f, true);
		

		/// <summary>
		/// create fills this list, and MissionInfo.create then removes the first wide card from it.
		/// </summary>
		public List<int> card_id = new List<int>();
		public param()
		{
		}

		/// <summary>
		/// Reading card_id.Length throws NullReferenceException when card_id is null; a null text
		/// is accepted.
		/// </summary>
		public static param create(string text, int win,int win_max, int[] card_id)
		{
			param info = new param();

			info.star = (win >= win_max) ? true : false;
			info.win = win;
			info.win_max = win_max;
			info.text = text;
			info.card_id = new List<int>();

			for(int i=0;i<card_id.Length;i++)
			{
				info.card_id.Add(card_id[i]);
			}
			
			// Null or empty text counts as zero newlines.
			if(text == null || text.Length == 0 || text == string.Empty)
			{
				info.split_num = 0;
			}
			else
			{
				// Counts newlines as the length lost when they are removed: "a\nb\nc" has length
				// 5, or 3 without newlines, so split_num is 2.
				info.split_num = text.Length - text.Replace("\n", string.Empty).Length;
			}

			return info;
		}

		/// <summary>
		/// Sets the root links; it must run after create so that a touch state replaced there is
		/// the one that gets linked.
		/// </summary>
		public void init()
		{
			mission_detaile_info_clear_num.root = mission_detaile_info_1;
			mission_detaile_info_text.root = mission_detaile_info_1;
			mission_detaile_info_1.root = mission_detaile_info;
			mission_detaile_info_star.root = mission_detaile_info_1;
			mission_detaile_info_tex_1.root = mission_detaile_info_1;
			mission_detaile_info_tex_2.root = mission_detaile_info_1;
			mission_detaile_info_tex_3.root = mission_detaile_info_1;
			mission_detaile_info_tex_4.root = mission_detaile_info_1;

			mission_detaile_info_tex_1_touch.root = mission_detaile_info_tex_1;
			mission_detaile_info_tex_2_touch.root = mission_detaile_info_tex_2;
			mission_detaile_info_tex_3_touch.root = mission_detaile_info_tex_3;
			mission_detaile_info_tex_4_touch.root = mission_detaile_info_tex_4;

			mission_detaile_info_tex_status_1.root = mission_detaile_info_1;
			mission_detaile_info_tex_status_2.root = mission_detaile_info_1;
			mission_detaile_info_tex_status_3.root = mission_detaile_info_1;
			mission_detaile_info_tex_status_4.root = mission_detaile_info_1;
		}

		/// <summary>
		/// Only the background and the star advance; then each flagged slot's touch state is
		/// tested, and a tap opens that card's detail screen.
		/// </summary>
		public void main(IResInput input)
		{
			mission_detaile_info_1.main();
			mission_detaile_info_star.main();

			if(tex_1_flag && mission_detaile_info_tex_1_touch.isTouchUp(input))
			{
				detaileSetting(tex_1_appid);
			}
			if(tex_2_flag && mission_detaile_info_tex_2_touch.isTouchUp(input))
			{
				detaileSetting(tex_2_appid);
			}

			if(tex_3_flag && mission_detaile_info_tex_3_touch.isTouchUp(input))
			{
				detaileSetting(tex_3_appid);
			}

			if(tex_4_flag && mission_detaile_info_tex_4_touch.isTouchUp(input))
			{
				detaileSetting(tex_4_appid);
			}

		}


		/// <summary>
		/// Uses the same range-to-screen mapping as the reward row's detaileSetting.
		/// </summary>
		public void detaileSetting(int appid)
		{
			//擬似ID
			if(appid > 10000000 && appid < 20000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest4(new Vector3(0, 0, 0), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_OP, appid.ToString(), DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END) );
			}
			//艦ID
			else if(appid > 20000000 && appid < 30000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_WARSHIP, appid.ToString(),DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END) );
			}
			//兵ID
			else if(appid > 30000000 && appid < 40000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_UNIT, appid.ToString(),DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END) );
			}
			//隊員ID
			else if(appid > 40000000 && appid < 50000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest3_ID(new Vector3(0, 0, 0), DetaileObject3.START.SLIDE_RIGHT, DetaileObject3.DATATYPE.ID_CHARA, appid.ToString(),DetaileObject3.UP_BUTTON.END, DetaileObject3.CENTER_BUTTON.END) );
			}
			//ｱｲﾃﾑ
			else if(appid > 80000000 && appid < 90000000)
			{
				MenuScene.m_instance.addGGeneObject(  new DetaileTest4(new Vector3(0, 0, 0), DetaileObject4.START.SLIDE_RIGHT, DetaileObject4.DATATYPE.INDEX_ITEM_NO_NUM, appid.ToString(), DetaileObject4.LEFT_BUTTON.END, DetaileObject4.CENTER_BUTTON.END, DetaileObject4.RIGHT_BUTTON.END) );
			}
		}


		/// <summary>
		/// All thumbnails are drawn before any status marker, and both only for flagged slots.
		/// </summary>
		public void draw()
		{
			mission_detaile_info_clear_num.draw();
			mission_detaile_info_text.draw();
			mission_detaile_info_1.draw();
			mission_detaile_info_star.draw();
			if(tex_1_flag)
			{
				mission_detaile_info_tex_1.draw();
			}
			if(tex_2_flag)
			{
				mission_detaile_info_tex_2.draw();
			}
			if(tex_3_flag)
			{
				mission_detaile_info_tex_3.draw();
			}
			
			if(tex_4_flag)
			{
				mission_detaile_info_tex_4.draw();
			}

			if(tex_1_status_flag)
			{
				mission_detaile_info_tex_status_1.draw();
			}
			if(tex_2_status_flag)
			{
				mission_detaile_info_tex_status_2.draw();
			}
			if(tex_3_status_flag)
			{
				mission_detaile_info_tex_status_3.draw();
			}
			if(tex_4_status_flag)
			{
				mission_detaile_info_tex_status_4.draw();
			}
		}
	}
}
