/*
 * Holds one posted comment (author name, post time, user id and friend data) and draws it as a
 * sprite panel with a unit thumbnail and shadowed text. createObject fills in the data. updete
 * must run before draw shows anything, because it creates the panel sprite and the thumbnail on
 * first call. setPos places the panel at x 10 for the local user's own posts and at x 60 for
 * everyone else's.
 */
using UnityEngine;

/// <summary>
/// 各コメントのデータ
/// </summary>
public class CommentObject
{
	private SpriteAnimeObject m_base			= null;

	private string m_name;				//名前
	private string m_time;				//投稿時間
	/// <summary>
	/// Holds only the digits of the post time, in order. It stays null if the time contains no
	/// digits.
	/// </summary>
	public string m_sort_time;			//ソート用
	private string m_comment;			//コメント
	private int m_id;					//ユーザID
	public Vector2 m_pos = new Vector2(0, 0);

	private ThumbnailObject m_thumbnailObj = new ThumbnailObject();	//代表ユニット
	
	private ALVEDEX_FriendInfo m_friendata = new ALVEDEX_FriendInfo();
	
	public CommentObject()
	{
		m_thumbnailObj = new ThumbnailObject();
	}
	
	/// <summary>
	/// 値をセット
	/// </summary>
	/// <returns>The object.</returns>
	public static CommentObject createObject(ALVEDEX_FriendInfo friendata, string time, string comment)
	{		
		CommentObject o = new CommentObject();
	
		o.m_friendata = friendata;
		
		o.m_name = friendata.name;
		o.m_time = time;
		// Keeps each character from '0' to '9' and drops the rest, so a time of "12:34" gives
		// "1234".
		foreach (char c in o.m_time)
		{
			if (0 <= c.CompareTo('0') && c.CompareTo('9') <= 0)
			{
				o.m_sort_time += char.ToString(c);
			}
		}
		o.m_comment = comment;
		o.m_id = friendata.user_id;
		o.m_pos = new Vector2(0, 0);
		o.m_base		= null;


		return o;
	}
	
	public void updete()
	{
		// Creates the sprite and thumbnail only once; later calls do nothing.
		if(m_base == null)
		{
			m_base = new SpriteAnimeObject();
			m_base.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/friend.bytes");
			m_base.ChangeSeq( 8 );

			// Without friend data, the thumbnail path is built from leader id 0.
			if(m_friendata != null)
			{
				//ユニットサムネイル
				m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(m_friendata.leader_id,false), false, 0);
			}
			else
			{
				//ユニットサムネイル
				m_thumbnailObj = ThumbnailObject.createObject(GameParameter.createUnitThumbnailPath(0,false), false, 0);
			}
		}
	}

	public void setPos(Vector2 pos)
	{
		//コメントの位置を設定
		//自分の書き込みなら
		if(m_id == GlobalDatas.m_userdata.m_userID)
		{
			m_pos.x = 10;
			m_pos.y= pos.y;
		}
		//他フレの書き込みなら
		else
		{
			m_pos.x = 60;
			m_pos.y = pos.y;
		}
	}

	public void main()
	{

	}

	public void draw ()
	{
		// Nothing is drawn until updete has created the panel sprite.
		if(m_base == null)
		{return;}
		m_base.m_pos = new Vector3( m_pos.x, m_pos.y, 0 );
		m_base.Update();
		m_base.Draw ();

		//ユニットサムネイル
		m_thumbnailObj.m_pos = new Vector2(m_pos.x + 17, m_pos.y + 10);
		m_thumbnailObj.draw ();

		// Each text is drawn twice: first in gray one pixel right and down, then in black, which
		// gives a drop shadow.
		IRes2DManager.drawText(m_name, m_pos.x + 116, m_pos.y + 19, 0f, new Color(0.3f, 0.3f, 0.3f, 1f), 13, 13, TextAnchor.UpperLeft);
		IRes2DManager.drawText(m_name, m_pos.x + 115, m_pos.y + 18, 0f, Color.black, 13, 13, TextAnchor.UpperLeft);
		//時間
		IRes2DManager.drawText(m_time, m_pos.x + 111, m_pos.y + 59, 0f, new Color(0.3f, 0.3f, 0.3f, 1f), 12, 12, TextAnchor.UpperLeft);
		IRes2DManager.drawText(m_time, m_pos.x + 110, m_pos.y + 58, 0f, Color.black, 12, 12, TextAnchor.UpperLeft);
		//コメント
		float comment_size = IRes2DManager.getStringSafeSize_Width(m_comment, 12f, 380f);	
		IRes2DManager.drawText(m_comment, m_pos.x + 111, m_pos.y + 91, 0f, new Color(0.3f, 0.3f, 0.3f, 1f), comment_size, 12, TextAnchor.UpperLeft);
		IRes2DManager.drawText(m_comment, m_pos.x + 110, m_pos.y + 90, 0f, Color.black, comment_size, 12, TextAnchor.UpperLeft);
	}
}
