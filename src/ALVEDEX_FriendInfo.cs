/*
 * Turns a friend record received through the connection protocol into a local object and derives a
 * short last-login label for display. createObject copies the received fields and clears time,
 * trade_num and comment_info. It then parses the login timestamp and compares it with the current
 * time held in the user data to pick the label.
 */
using System;
using UnityEngine;
using PrilaLio;

public class ALVEDEX_FriendInfo
{
	public int      user_id;
	public string   name;
	public int      level;
	public int      class_level;
	public int		friend_num;
	public int		friend_max;
	public int      leader_id;
	public string   login;
	public byte  	has_board_update;
	public string   board_url;
	public byte		gj_info;
	public string	time;
	public byte  	trade_num;
	public byte  	wakaba;
	public byte     comment_info;
    public DateTime login_time;
    public string 	end_login_time = string.Empty;
	
	public ALVEDEX_FriendInfo ()
	{

	}
	
	public static ALVEDEX_FriendInfo createObject(GameConnectProt.friend_info d)
	{
		ALVEDEX_FriendInfo data = new ALVEDEX_FriendInfo ();
		
		data.user_id = d.user_id;
		data.name = d.name;
		data.level = d.level;
		data.class_level = d.class_level;
		data.friend_num = d.friend_num;
		data.friend_max = d.friend_max;
		data.leader_id = d.leader_id;
 		data.has_board_update = d.has_board_update;
 		data.board_url = d.board_url;	
		data.gj_info = d.gj_info;		
		// time starts empty here, and draw_notice in FriendListBaseObject needs at least eight
		// digits in it, so it must be filled before that method draws this record.
		data.time = string.Empty;
		data.trade_num = 0;
		data.comment_info = 0;
        data.wakaba = d.wakaba_mark;
       
		// When the login string is null or empty, login_time falls back to the local clock, and
		// both login texts stay empty, so no label is drawn.
		if(d.login_time != null	&& d.login_time != string.Empty)
        {
            data.login_time = GameParameter.createTime(d.login_time);
            data.login = data.login_time.ToString();

            // The elapsed span is measured against the time in GlobalDatas user data, not the
            // local clock. For example, 3.7 days becomes "3" plus the day suffix because the cast
            // truncates. Up to 1.0 days gives the today label, and anything over 30.0 gives the
            // fixed month label.
            TimeSpan tslogin = GlobalDatas.m_userdata.getTimeDate() - data.login_time;
            
            if (tslogin.TotalDays > 30.0f)
            {
                data.end_login_time = "１ヶ月以上前";
            }
            else
            {
                if (tslogin.TotalDays <= 1f)
                    data.end_login_time = "今日";
                else
                {
                    data.end_login_time = ((int)tslogin.TotalDays).ToString() + "日前";
                }
            }
        }
        else
        {
            data.login_time = System.DateTime.Now;
            data.login = string.Empty;
            data.end_login_time = string.Empty;
        }
        
		return data;
	}
}
