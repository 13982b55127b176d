/*
 * A scrollable window that lists one RaidBossInfomationObject per boss entry and draws 22 icon
 * animation frames below them. createObject spaces the entries 240 apart and init sizes the frame
 * from the resulting height. main keeps the frame pinned relative to the node's root position, and
 * the frame calls back into frame_main and frame_draw.
 */
using UnityEngine;
using System.Collections.Generic;
using IRes;
using ZenleVo;
using IRes.Math;
using static PrilaLio.GameConnectProt;

public class RaidBossInfoWindow
{


	public IRes_Object node = new IRes_Object (new IRes.Math.Vector3 (0, 0, 0),new IRes.Math.Vector3 (1, 1, 1),0);
	IResWindowFrame frame = new IResWindowFrame ();

	List<RaidBossInfomationObject> list = new List<RaidBossInfomationObject> ();
	public float m_offset_y=0;

	public IRes_AnimeObject m_icon_anim =new IRes_AnimeObject(
		new IRes.Math.Vector3(0,0,0),
		new IRes.Math.Vector3(1,1,1),  
		0.0f,  
		"menu/data/anim/enemy_info.bytes",
		new Color(1, 1, 1, 1),
		0,
		1.0f);
 
	public static RaidBossInfoWindow createObject(List<QuestInfoObject> info,RaidBossInfomationObject.gettimeCall span ,get_raid_boss_detail_R detail)
	{
		RaidBossInfoWindow r = new RaidBossInfoWindow ();

		// With three entries, they sit at y 20, 260 and 500, and m_offset_y ends at 740.
		// detail.option_part_id needs at least info.Count entries.
		int offset = 20;
		for (int i =0; i!=info.Count; ++i)
		{
			r.list.Add( RaidBossInfomationObject.createObject(
				info [i].m_name,
				info [i].m_hp_now,
				info [i].m_hp_max,
				info [i].m_info.m_id,
				info [i].m_info.chara_id,
				info[i].m_level,span,detail.option_part_id[i]));

			r.list [i].RaidBossInfoObject.pos.set (-60, offset, 0);

			offset += 240;
		}
		r.m_offset_y=offset;
		r.init ();
		return r;
	}

	public void init()
	{
		frame.drawScrollBerHeight = true;
		frame.drawBackSprite = false;
		frame.drawScrollBerWidth = false;
		// The scroll content height is the list height plus 990, which leaves room for the icon
		// rows.
		frame.setWindowSize (590, 230, 590, m_offset_y+990);
		frame.addObject (new IResCallBackObject (frame_main,frame_draw));
		frame.m_pos.set (node.pos.x + 50, node.pos.y + 150, 0);
	}
	public void main(IResInput input)
	{
		IRes.Math.Vector3 nom = node.root.getPos ();
		frame.m_pos.set (nom.x + 50, nom.y + 150, 0);

		frame.main (input);
	}
	public void draw()
	{
		frame.draw ();
	}

	int frame_main(IResInput input)
	{
		for (int i =0; i!=list.Count; ++i)
		{
			list [i].main (input);
		}
		return 0;
	}
	void frame_draw(IRes.Math.Vector3 s)
	{
		for (int i =0; i!=list.Count; ++i)
		{
			list [i].draw ();
		}
        
		int j = 0;
		// j stays 0, so sequences 0 to 21 are drawn 45 apart, starting at the bottom of the list.
		for (int i =0; i!=22; ++i)
		{
			m_icon_anim.pos =new IRes.Math.Vector3(100, m_offset_y+  i *45, 0);

			m_icon_anim.anim.ChangeSeq((short)(j + i));
			m_icon_anim.main (null);
			m_icon_anim.draw ();
		}
	}
 
}
