/*
 * Shows one option part as a strengthen-menu row: a background animation, a 100x100 thumbnail, the
 * part's name and description, its cost with a drop shadow, and an invisible touch button. update
 * rebuilds the row's state from a part and a position. Passing null shows the ID 0 thumbnail and
 * clears both the part and the button, so nothing else is drawn and no input is taken. draw lays
 * every piece out from m_pos each time it runs, and isInput reports a release on the button.
 */
using IRes;
using IRes.Math;
internal class Strengthen_Op_obj
{
	private int m_now_num;
	private int m_use_num;
	private SpriteAnimeObject m_menu_anim = new SpriteAnimeObject();
	private ThumbnailObject m_thum = new ThumbnailObject();
	private IResTouchButton m_pull = new IResTouchButton();
	private OpObject m_op = new OpObject();
	private SpriteAnimeObject m_cost_anim = new SpriteAnimeObject();
	private UnityEngine.Vector2 m_pos = new UnityEngine.Vector2(0f, 0f);
	public Strengthen_Op_obj()
	{
		this.m_menu_anim = new SpriteAnimeObject();
		this.m_menu_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/kyouka.bytes");
		this.m_menu_anim.ChangeSeq(3);
		this.m_menu_anim.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
		this.m_menu_anim.m_pos = new UnityEngine.Vector3(0f, 0f, 0f);
		this.m_menu_anim.Update();
		this.m_cost_anim = new SpriteAnimeObject();
		this.m_cost_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/item.bytes");
		this.m_cost_anim.ChangeSeq(10);
	}
	public void update(OpObject obj, UnityEngine.Vector2 pos)
	{
		if (obj == null)
		{
			// With no part, m_op and m_pull are cleared, so draw later skips the text, cost and
			// button, and isInput returns false.
			this.m_thum = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(0L, false), false, 0);
			this.m_thum.setImageSize(100f, 100f);
			this.m_now_num = 0;
			this.m_use_num = 0;
			this.m_op = null;
			this.m_pos = pos;
			this.m_pull = null;
			return;
		}
		this.m_thum = ThumbnailObject.createObject(GameParameter.createOptionPartThumbnailPath(obj.getID(), false), false, 0);
		this.m_thum.setImageSize(100f, 100f);
		// The part that gets drawn is a new object built from the server item ID, not the obj that
		// was passed in.
		this.m_op = OpObject.createObject(obj.getSeverItemID());
		this.m_now_num = 0;
		this.m_use_num = 0;
		this.m_pos = pos;
		// The button has no text and no texture, so it works as a bare 50x50 hit area placed by
		// draw.
		this.m_pull = new IResTouchButton();
		this.m_pull.Text = string.Empty;
		this.m_pull.Height = 50f;
		this.m_pull.Width = 50f;
		this.m_pull.EnableTexture = false;
		this.m_pull.m_touchSe = 1;
	}
	public void main(IResInput input)
	{
	}
	public bool isInput(IResInput input)
	{
		// The null check is needed because update(null) leaves m_pull empty.
		return this.m_pull != null && this.m_pull.isTouchUp(input);
	}
	public void draw()
	{
		this.m_menu_anim.m_pos = new UnityEngine.Vector3(this.m_pos.x, this.m_pos.y, 0f);
		this.m_menu_anim.Update();
		this.m_menu_anim.Draw();
		this.m_thum.m_pos = new UnityEngine.Vector2(this.m_pos.x + 5f, this.m_pos.y + 5f);
		this.m_thum.draw();
		if (this.m_op != null)
		{
			// The name's width is capped at 290 and the description's below at 255, so both stay
			// in the space right of the thumbnail.
			float fontSize_x = IRes2DManager.getStringSafeSize_Width(this.m_op.getName(), 12f, 290f);
			IRes2DManager.drawText(this.m_op.getName(), this.m_pos.x + 110f, this.m_pos.y + 10f, 0f, new UnityEngine.Color(0f, 0f, 0f), fontSize_x, 12f, UnityEngine.TextAnchor.UpperLeft);
			fontSize_x = IRes2DManager.getStringSafeSize_Width(DataBaseOptionParts.searchIDInfo(this.m_op.getID()).Description, 12f, 255f);
			IRes2DManager.drawText(DataBaseOptionParts.searchIDInfo(this.m_op.getID()).Description, this.m_pos.x + 110f, this.m_pos.y + 50f, 0f, new UnityEngine.Color(0f, 0f, 0f), fontSize_x, 10f, UnityEngine.TextAnchor.UpperLeft);
			this.m_cost_anim.drawSetSequenceAndTime(10, 0f, Matrix44.createTranslate(this.m_pos.x + 110f + 302f, this.m_pos.y + 47f, 0f));
			// The cost is drawn twice: first in black one pixel down and right, then in white on
			// top, which gives a drop shadow.
			IRes2DManager.drawText(this.m_op.getCost().ToString(), this.m_pos.x + 110f + 339f + 1f, this.m_pos.y + 81f + 1f, 0f, new UnityEngine.Color(0f, 0f, 0f), 12f, 12f, UnityEngine.TextAnchor.MiddleCenter);
			IRes2DManager.drawText(this.m_op.getCost().ToString(), this.m_pos.x + 110f + 339f, this.m_pos.y + 81f, 0f, new UnityEngine.Color(1f, 1f, 1f), 12f, 12f, UnityEngine.TextAnchor.MiddleCenter);
		}
		if (this.m_pull != null)
		{
			// Pos is the button's centre, so half the size is added to put its top-left corner at
			// (m_pos.x+435, m_pos.y+50). For m_pos (0,0) the centre is (460,75).
			this.m_pull.Pos = new UnityEngine.Vector3(this.m_pull.Width / 2f + this.m_pos.x + 435f, this.m_pull.Height / 2f + this.m_pos.y + 50f, 0f);
			this.m_pull.draw();
		}
	}
}
