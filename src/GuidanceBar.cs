/*
 * Shows a bar with text that scrolls right to left, sliding the bar in when text is set and out
 * when it is cleared. createObject builds two animations, with the bar parented to its base, and a
 * transform animation that moves the base between y=50 and y=0 across key times 0 to 20. main runs
 * the animations and, once the slide has finished, scrolls the text.
 */
using System;
using UnityEngine;
using IRes;
using IRes.Math;
using Vector3 = IRes.Math.Vector3;

public class GuidanceBar
{
	public IRes_AnimeObject mw_CommentBer;
	public IRes_AnimeObject mw_CommentBase;
	
	private string text;
	
	/// <summary>
	/// Static, so every bar shares one scroll position.
	/// </summary>
	public static float commentOffset = 0;
	
	public IRes_TransAnimeObject mm_Anime;

	public bool isActive()
	{
		// Inactive only once the slide has finished in mode 1, the mode setComment chooses for a
		// null text.
		if((mm_Anime.isEnd() == true)
			&& (mm_Anime.mode == 1))
		{
			return false;
		}
		return true;
	}
	
	public void main()
	{
		mw_CommentBer.main();
		mw_CommentBase.main();
		if(mm_Anime.isEnd() == false)
		{
			mm_Anime.update();
		}
		else
		{
			commentUpdate();
		}
	}
	
	public void draw()
	{
		if(isActive() == false)
		{
			return ;
		}
		mw_CommentBer.draw();
		
		if(text != null)
		{
			IRes2DManager.drawText(
				text,
				commentOffset, 463.0f,
				0.0f,
				Color.white,
				10,
				10,
				TextAnchor.MiddleRight);
			IRes2DManager.textBufferDraw();
		}

		mw_CommentBase.draw();
	}
	
	private void commentUpdate()
	{
		if(text == null)
		{
			return ;
		}
		// Moves 2 units per call. The text is right-anchored at this x, so once x drops below 0 it
		// restarts at 720 plus the text width. A text 300 wide restarts at 1020 and takes 510
		// calls to cross.
		commentOffset -= 2.0f;
		if(commentOffset < 0.0f)
		{
			commentOffset = 720.0f + IRes2DManager.getStringWidth(text, 10.0f);
		}
	}
	
	public void setComment(string str)
	{
		// Only a changed text resets the scroll and restarts the slide. Setting end to false lets
		// main run the slide again.
		if(text != str)
		{
			text = str;
			if(text != null)
			{
				commentOffset = 720.0f + IRes2DManager.getStringWidth(text, 10.0f);
			}
			if(text == null) {
				mm_Anime.mode = 1;
				mm_Anime.end = false;
			} else {
				mm_Anime.mode = 0;
				mm_Anime.end = false;
			}
		}
	}
	
	public void reset()
	{
		//テクスチャの再読込
		mw_CommentBer.anim.m_player.reloadTexture();
		mw_CommentBase.anim.m_player.reloadTexture();
	}
	public static GuidanceBar createObject()
	{
		GuidanceBar obj = new GuidanceBar();
		
		//コメントバー表示
		obj.mw_CommentBer = new IRes_AnimeObject(
			new Vector3(0.0f, 0,0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f,
			"menu/data/anim/main2.bytes",
			new Color(1.0f,1.0f,1.0f,1.0f),
			14,
			1.0f, true);
		//コメントバー表示
		obj.mw_CommentBase = new IRes_AnimeObject(
			new Vector3(0.0f, 50,0.0f),
			new Vector3(1.0f, 1.0f, 1.0f),
			0.0f,
			"menu/data/anim/main2.bytes",
			new Color(1.0f,1.0f,1.0f,1.0f),
			13,
			1.0f, true);
		obj.mw_CommentBer.root = obj.mw_CommentBase;
		obj.mm_Anime = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal,1, 
			obj.mw_CommentBase, 
			0,//begin
			new float[] {
				0,
				20
			},
			new UnityEngine.Vector3[] {
				new UnityEngine.Vector3(0, 50,0.0f),
				new UnityEngine.Vector3(0,0,0.0f)	
			}
		);
		// Marked as finished at time 20, so main scrolls rather than slides until setComment
		// restarts it.
		obj.mm_Anime.end = true;
		obj.mm_Anime.now_time = 20f;
		
		return obj;
	}
}
