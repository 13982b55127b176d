/*
 * Builds and draws one row of a friend list. createObject wraps a friend record, loads a thumbnail
 * from the leader id, and picks an animation file and base sequence from a tag; setActivityColor
 * later shifts that sequence to highlight the row. upDate lays out the thumbnail, button and mail
 * icon from m_pos, and each draw variant repositions the button and thumbnail before rendering
 * name, last-login label, level and friend count. Each text is drawn as a dark copy offset down
 * and right, then as white text on top, which gives a shadow. isTouchUp reports a release as 1 or
 * 2 depending on the flag that setActivityColor stores.
 */
using UnityEngine;


class FriendListBaseObject
{
	/// <summary>
	/// Base animation sequence chosen from the tag in createObject. setActivityColor shows this
	/// value when inactive and this value minus 4 or minus 2 when active.
	/// </summary>
	public int sequence_no = 0;
	/// <summary>
	/// Set to 1 only for tag 10, which makes setActivityColor use the minus-2 offset instead of
	/// minus 4.
	/// </summary>
	byte m_friend_trade = 0;
	
	/// <summary>
	/// Holds the last value passed to setActivityColor. isTouchUp returns 2 instead of 1 while this
	/// is true.
	/// </summary>
	bool m_activity = false;
	
	public ThumbnailObject m_thumbnailObj = new ThumbnailObject();
	
	public IResTouchButton m_base = new IResTouchButton();
	public SpriteAnimeObject m_mail = new SpriteAnimeObject();
	
	public ALVEDEX_FriendInfo   m_friendData  = new ALVEDEX_FriendInfo();
	
	public Vector2 m_pos = new Vector2();
	
	
	
	public FriendListBaseObject ()
	{
		m_thumbnailObj = new ThumbnailObject();
	}

	/// <summary>
	/// Tags 0 and 5 use sequence 5, tags 1 and 2 use 6, and tag 3 uses 7, all from friend.bytes.
	/// Tag 10 uses sequence 3 from trade.bytes and marks the row as a trade row. Any other tag
	/// loads no file and leaves sequence_no at 0 before ChangeSeq.
	/// </summary>
	public static FriendListBaseObject createObject(ALVEDEX_FriendInfo friendata, byte tag)
	{
		FriendListBaseObject data = new FriendListBaseObject ();

		data.m_friendData = friendata;

		// A user_id of 0 skips the thumbnail load, leaving the empty ThumbnailObject created by
		// the constructor.
		if(friendata.user_id != 0)
			data.m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(data.m_friendData.leader_id, false), false, 0);
		
		data.m_friend_trade = 0;
	
		SpriteAnimeObject anime = new SpriteAnimeObject();
		if(tag == 0){
			anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
			data.sequence_no = 5;
		}
		if(tag == 1){
			anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
			data.sequence_no = 6;
		}
		if(tag == 2){
			anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
			data.sequence_no = 6;
		}
		if(tag == 3){
			anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
			data.sequence_no = 7;
		}
		if(tag == 5){
			anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
			data.sequence_no = 5;
		}
		if(tag == 10){
			anime.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/trade.bytes");
			data.sequence_no = 3;
			data.m_friend_trade = 1;
		}
		
		anime.ChangeSeq((short)data.sequence_no);
		// The button gets a 500 by 95 hit area at z -1 with touch sound index 1. draw later sets
		// its position from m_pos.
		data.m_base = new IResTouchButton ();
		data.m_base.Width = 500;
		data.m_base.Height = 95;
		data.m_base.setSpriteAnime (anime, 0, 0, false, false);
		data.m_base.Pos = new Vector3 (0f, 0f, -1.0f);
		data.m_base.m_touchSe = 1;

		// The mail icon uses sequence 25 of friend.bytes. It is positioned and advanced only in
		// upDate.
		data.m_mail = new SpriteAnimeObject();
		data.m_mail.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
		data.m_mail.ChangeSeq((short)25);

		return data;
	}
	
	/// <summary>
	/// Places the thumbnail at +5,+5, while every draw method moves it to +18,+5 before drawing.
	/// The mail icon sits at +438,+65 and is animated once per call.
	/// </summary>
	public void upDate()
	{
		m_thumbnailObj.m_pos = new Vector2 (m_pos.x + 5f, m_pos.y + 5f);
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, 0);
		
		m_mail.m_pos = new Vector3(m_pos.x + 438f, m_pos.y + 65f,0);
		m_mail.Update();
	}
	
	/// <summary>
	/// Returns 0 when the button was not released, 1 for a release while inactive, and 2 for a
	/// release while active.
	/// </summary>
	public byte isTouchUp(IResInput input)
	{
		if(m_base.isTouchUp(input))
		{
			if(m_activity)
				return 2;
			else
				return 1;
		}
		return 0;
	}
	
	public bool isTouch(float x, float y)
	{
		return m_base.isTouch(x, y);
	}
	
	/// <summary>
	/// Always resets to the base sequence first, so turning activity off restores it. Active rows
	/// then step back: tag 3 (sequence 7) shows 3, and tag 10 (sequence 3) shows 1. Setting
	/// noTouchIndex and onTouchIndex to the same value keeps the frame unchanged whether or not the
	/// button is pressed.
	/// </summary>
	public void setActivityColor(bool activity)
	{
		m_base.m_object.ChangeSeq((short)sequence_no );
		m_base.m_object.Update();
		m_base.noTouchIndex = m_base.onTouchIndex = (short)sequence_no;
		
		if(activity)
		{
			if(m_friend_trade == 0)
            {
				m_base.m_object.ChangeSeq((short)(sequence_no-4));
				m_base.m_object.Update();
				m_base.noTouchIndex = m_base.onTouchIndex = (short)(sequence_no-4);
			} else {
				m_base.m_object.ChangeSeq((short)(sequence_no-2));
				m_base.m_object.Update();
				m_base.noTouchIndex = m_base.onTouchIndex = (short)(sequence_no-2);
			}
			
		}
		m_activity = activity;
	}
	
	public void main(IResInput input)
	{
	}
	
	/// <summary>
	/// Standard row layout. The name is at +110,+12 and the login label is right-aligned at +490.
	/// The dark shadow copies are offset by 2 pixels, or by 2 and 1 for the login label.
	/// </summary>
	public void draw()
	{   
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1);
		m_base.draw();
		
		m_thumbnailObj.m_pos = new Vector2 (m_pos.x + 18f, m_pos.y + 5f);
		m_thumbnailObj.draw();

		// The width returned for the name at size 12, with 385 as the limit argument, is passed to
		// both name drawText calls in place of a fixed size.
		float fSise = IRes2DManager.getStringSafeSize_Width(m_friendData.name, 12f, 385f);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 112f, m_pos.y + 14f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), fSise, 12f, TextAnchor.UpperLeft);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 110f, m_pos.y + 12f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), fSise, 12f, TextAnchor.UpperLeft);

		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 492f, m_pos.y + 35f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), 10, 10, TextAnchor.MiddleRight);
		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 490f, m_pos.y + 34f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), 10, 10, TextAnchor.MiddleRight);
		
		// Pass 0 draws the level centred at x+198. Pass 1 draws friend_num/friend_max 107 pixels
		// further right, for example "12/30" for 12 of 30.
		for(int i = 0; i < 2; i++)
		{
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+200f + i*107, m_pos.y + 67f, 0f, 
									new Color((0 / 255f), (0 / 255f), ( 0/ 255f)), 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+198f + i*107, m_pos.y + 65f, 0f, 
									new Color((255 / 255f), (255 / 255f), (255 / 255f)), 12f, 12f, TextAnchor.MiddleCenter);
		}
	}
	
	/// <summary>
	/// Uses the same layout and offsets as draw.
	/// </summary>
	public void draw_search()
	{   
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1);
		m_base.draw();
		
		m_thumbnailObj.m_pos = new Vector2 (m_pos.x + 18f, m_pos.y + 5f);
		m_thumbnailObj.draw();

		float fSise = IRes2DManager.getStringSafeSize_Width(m_friendData.name, 12f, 385f);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 112f, m_pos.y + 14f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), fSise, 12f, TextAnchor.UpperLeft);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 110f, m_pos.y + 12f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), fSise, 12f, TextAnchor.UpperLeft);

		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 492f, m_pos.y + 35f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), 10, 10, TextAnchor.MiddleRight);
		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 490f, m_pos.y + 34f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), 10, 10, TextAnchor.MiddleRight);
		
		for(int i = 0; i < 2; i++)
		{
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+200f + i*107, m_pos.y + 67f, 0f, 
									new Color((0 / 255f), (0 / 255f), ( 0/ 255f)), 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+198f + i*107, m_pos.y + 65f, 0f, 
									new Color((255 / 255f), (255 / 255f), (255 / 255f)), 12f, 12f, TextAnchor.MiddleCenter);
		}
	}
	
	/// <summary>
	/// Same as draw, except that the name is skipped when it is null and a two-part date taken from
	/// time is drawn at the right of the bottom line.
	/// </summary>
	public void draw_notice()
	{   
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1);
		m_base.draw();
		
		m_thumbnailObj.m_pos = new Vector2 (m_pos.x + 18f, m_pos.y + 5f);
		m_thumbnailObj.draw();
		
		if(m_friendData.name != null)
		{
			float fSise = IRes2DManager.getStringSafeSize_Width(m_friendData.name, 12f, 385f);
			IRes2DManager.drawText (m_friendData.name, m_pos.x + 112f, m_pos.y + 14f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), fSise, 12f, TextAnchor.UpperLeft);
			IRes2DManager.drawText (m_friendData.name, m_pos.x + 110f, m_pos.y + 12f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), fSise, 12f, TextAnchor.UpperLeft);
		}
		
		
		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 492f, m_pos.y + 35f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), 10, 10, TextAnchor.MiddleRight);
		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 490f, m_pos.y + 34f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), 10, 10, TextAnchor.MiddleRight);
		
		for(int i = 0; i < 2; i++)
		{
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+200f + i*107, m_pos.y + 67f, 0f, 
									new Color((0 / 255f), (0 / 255f), ( 0/ 255f)), 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+198f + i*107, m_pos.y + 65f, 0f, 
									new Color((255 / 255f), (255 / 255f), (255 / 255f)), 12f, 12f, TextAnchor.MiddleCenter);
		}
		
		// Keeps only the characters '0' to '9' from time. Digits at positions 4–5 become day and
		// 6–7 become month, so a digit string "abcd1234…" shows "12/34". time needs at least eight
		// digits, or the indexing throws.
		string date = string.Empty;
		foreach(var str in m_friendData.time){
			if((0 <= str.CompareTo('0')) && (str.CompareTo('9') <= 0))
				date += System.Char.ToString(str);
		}
		string day   = System.Convert.ToString(date[4]) + System.Convert.ToString(date[5]);
		string month = System.Convert.ToString(date[6]) + System.Convert.ToString(date[7]);
		
		// The date is centred at x+450 on the same line as the level and friend count, with its
		// shadow at +452,+67.
		IRes2DManager.drawText (day + "/" + month, m_pos.x+452f, m_pos.y + 67f, 0f, 
								new Color((0 / 255f), (0 / 255f), ( 0/ 255f)), 12f, 12f, TextAnchor.MiddleCenter);
		IRes2DManager.drawText (day + "/" + month, m_pos.x+450f, m_pos.y + 65f, 0f, 
								new Color((255 / 255f), (255 / 255f), (255 / 255f)), 12f, 12f, TextAnchor.MiddleCenter);
	}

	/// <summary>
	/// Uses the same layout and offsets as draw.
	/// </summary>
	public void draw_black()
	{   
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1);
		m_base.draw();
		
		m_thumbnailObj.m_pos = new Vector2 (m_pos.x + 18f, m_pos.y + 5f);
		m_thumbnailObj.draw();

		float fSise = IRes2DManager.getStringSafeSize_Width(m_friendData.name, 12f, 385f);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 112f, m_pos.y + 14f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), fSise, 12f, TextAnchor.UpperLeft);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 110f, m_pos.y + 12f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), fSise, 12f, TextAnchor.UpperLeft);
		
		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 492f, m_pos.y + 35f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), 10, 10, TextAnchor.MiddleRight);
		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 490f, m_pos.y + 34f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), 10, 10, TextAnchor.MiddleRight);
		
		for(int i = 0; i < 2; i++)
		{
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+200f + i*107, m_pos.y + 67f, 0f, 
									new Color((0 / 255f), (0 / 255f), ( 0/ 255f)), 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+198f + i*107, m_pos.y + 65f, 0f, 
									new Color((255 / 255f), (255 / 255f), (255 / 255f)), 12f, 12f, TextAnchor.MiddleCenter);
		}
	}

	/// <summary>
	/// Uses the same layout and offsets as draw. The trade look comes only from the tag-10
	/// animation chosen in createObject.
	/// </summary>
	public void draw_trade()
	{   
		m_base.Pos = new Vector3(m_pos.x, m_pos.y, -1);
		m_base.draw();
		
		m_thumbnailObj.m_pos = new Vector2 (m_pos.x + 18f, m_pos.y + 5f);
		m_thumbnailObj.draw();

		float fSise = IRes2DManager.getStringSafeSize_Width(m_friendData.name, 12f, 385f);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 112f, m_pos.y + 14f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), fSise, 12f, TextAnchor.UpperLeft);
		IRes2DManager.drawText (m_friendData.name, m_pos.x + 110f, m_pos.y + 12f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), fSise, 12f, TextAnchor.UpperLeft);

		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 492f, m_pos.y + 35f, 0f, new Color((0 / 255f), (0 / 255f), (0 / 255f)), 10, 10, TextAnchor.MiddleRight);
		IRes2DManager.drawText (m_friendData.end_login_time, m_pos.x + 490f, m_pos.y + 34f, 0f, new Color((255 / 255f), (255 / 255f), (255 / 255f)), 10, 10, TextAnchor.MiddleRight);
		
		for(int i = 0; i < 2; i++)
		{
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+200f + i*107, m_pos.y + 67f, 0f, 
									new Color((0 / 255f), (0 / 255f), ( 0/ 255f)), 12f, 12f, TextAnchor.MiddleCenter);
			IRes2DManager.drawText (i == 0 ? m_friendData.level.ToString(): m_friendData.friend_num.ToString()+"/"+m_friendData.friend_max.ToString(), m_pos.x+198f + i*107, m_pos.y + 65f, 0f, 
									new Color((255 / 255f), (255 / 255f), (255 / 255f)), 12f, 12f, TextAnchor.MiddleCenter);
		}
	}

}
