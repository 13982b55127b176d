/*
 * Sort and filter panel that slides in, lets the user flip sort direction, pick a sort type from a
 * checkbox window and toggle rarity filters held as a bit mask, then slides out. m_mode steps 0 to
 * 3: slide-in, interactive, slide-out, finished, with endCheck reporting the last. Slide
 * animations write an offset into m_basePos through TransObject, and draw adds that offset to
 * every element each frame. While a select window or the direction change animation is active,
 * main handles only that. setButtonChange compares the panel's choices with passed values and
 * swaps the return button's look when they differ.
 */
using IRes;
using IRes.Math;
using System;
using System.Collections.Generic;
using UnityEngine;
public class sort_button_obj
{
	/// <summary>
	/// Sort kinds in the same order as the full m_sortname list.
	/// </summary>
	private enum SORT
	{
		TIME,
		ID,
		COST,
		RARITY,
		RANGE,
		MAX
	}
	/// <summary>
	/// Receives the animation's current translation on each update so draw can offset the whole
	/// panel by it.
	/// </summary>
	private class TransObject : IResAnimetionObject.IResAnimObjLinkInterface
	{
		public IRes.Math.Vector3 m_pos = new IRes.Math.Vector3();
		public void updateAnim(IResAnimetionObject obj)
		{
			this.m_pos = obj.getIResVector3(0);
		}
	}
	private SelectWindowObject m_selectWindowObj;
	private IResTouchButton m_sortWindow = new IResTouchButton();
	private IResTouchButton m_button_sort = new IResTouchButton();
	private List<IResTouchButton> m_button_rare = new List<IResTouchButton>();
	private IResTouchButton m_return = new IResTouchButton();
	private SpriteAnimeObject m_anim = new SpriteAnimeObject();
	private UnityEngine.Vector3 m_pos;
	/// <summary>
	/// Sort direction: 0 shows sort.bytes sequence 1, 1 shows sequence 3.
	/// </summary>
	private int m_sort_ud;
	/// <summary>
	/// 1 while the direction button plays its transition sequence (2 or 4); main then flips
	/// m_sort_ud and sets this back to 0.
	/// </summary>
	private byte m_sort_change;
	/// <summary>
	/// Index into m_sortname, used by draw to show the current sort name.
	/// </summary>
	private int m_sort_type;
	/// <summary>
	/// Rarity filter bit mask: rarity button n (1 to 7) owns bit value 1 &lt;&lt; (n - 1); 127 has
	/// all seven set.
	/// </summary>
	private int m_rare;
	/// <summary>
	/// Return button look state for setButtonChange: 10 normal, 1 pending swap to the changed look,
	/// 11 changed look, 0 pending restore.
	/// </summary>
	private byte m_change;
	/// <summary>
	/// Panel phase: 0 sliding in, 1 interactive, 2 sliding out, 3 finished.
	/// </summary>
	private byte m_mode;
	/// <summary>
	/// Default full list; create replaces it according to category.
	/// </summary>
	private string[] m_sortname = new string[]
	{
		"期限",
		"標準",
		"コスト",
		"レアリティ",
		"武装距離"
	};
	private IResAnimObjManager m_animManager = new IResAnimObjManager();
	private sort_button_obj.TransObject m_basePos = new sort_button_obj.TransObject();
	/// <summary>
	/// Queues a one-shot translation from (px, py, pz) to (ex, ey, ez) reaching its key at the
	/// given frame, linked to m_basePos so each manager update moves the panel offset. main waits
	/// on the manager's isAllEnd to leave modes 0 and 2.
	/// </summary>
	public void setAnimetionObject_pos(float px, float py, float pz, int frame, float ex, float ey, float ez)
	{
		IResAnimetionObject iResAnimetionObject = new IResAnimetionObject(new IRes.Math.Vector4(px, py, pz, 1f), new IRes.Math.Vector4(0f, 0f, 0f, 0f), new IRes.Math.Vector4(1f, 1f, 1f, 1f), new IRes.Math.Vector4(0.5f, 0.5f, 0.5f, 1f));
		iResAnimetionObject.addTransAnim(new IResAnimetionObject.KeyState(frame, new IRes.Math.Vector4(ex, ey, ez, 0f)));
		iResAnimetionObject.m_linkObject = this.m_basePos;
		iResAnimetionObject.isLoop = false;
		this.m_animManager.addObject(new IResAnimObjManager.ListObject(iResAnimetionObject, true));
		this.m_animManager.linkUpdate();
	}
	/// <summary>
	/// Builds a panel at pos with the given initial direction, sort type and rarity mask; category
	/// decides whether rarity buttons are usable and which sort names are offered. The panel starts
	/// in mode 0 with its slide-in queued.
	/// </summary>
	public static sort_button_obj create(UnityEngine.Vector3 pos, int category, int sort_ud, int sort_tyep, int sort_rare)
	{
		sort_button_obj sort_button_obj = new sort_button_obj();
		sort_button_obj.m_pos = pos;
		sort_button_obj.m_sortWindow = new IResTouchButton();
		sort_button_obj.m_sortWindow.Width = 45f;
		sort_button_obj.m_sortWindow.Height = 45f;
		sort_button_obj.m_sortWindow.Pos.Set(492f, 135f, 0f);
		sort_button_obj.m_sortWindow.m_touchSe = 1;
		SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
		spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
		// Direction 0 shows sequence 1, otherwise 3; touch indexes match, so pressing doesn't
		// change the frame.
		spriteAnimeObject.ChangeSeq((short)((sort_ud == 0) ? 1 : 3));
		sort_button_obj.m_button_sort = new IResTouchButton();
		sort_button_obj.m_button_sort.Width = 135f;
		sort_button_obj.m_button_sort.Height = 47f;
		sort_button_obj.m_button_sort.Pos.Set(400f, 60f, 0f);
		sort_button_obj.m_button_sort.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
		sort_button_obj.m_button_sort.noTouchIndex = (short)((sort_ud == 0) ? 1 : 3);
		sort_button_obj.m_button_sort.onTouchIndex = (short)((sort_ud == 0) ? 1 : 3);
		sort_button_obj.m_button_sort.m_touchSe = 1;
		sort_button_obj.m_sort_change = 0;
		// Eight rarity buttons on sort.bytes sequences 5 to 12; the first five are 107 wide, the
		// last three 147.
		for (int i = 0; i < 8; i++)
		{
			SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
			spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
			spriteAnimeObject2.ChangeSeq((short)(5 + i));
			IResTouchButton iResTouchButton = new IResTouchButton();
			iResTouchButton.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
			iResTouchButton.noTouchIndex = (short)(5 + i);
			iResTouchButton.onTouchIndex = (short)(5 + i);
			// draw sets the real position every frame.
			iResTouchButton.Pos.Set(0f, 0f, 0f);
			iResTouchButton.m_touchSe = 1;
			if (i < 5)
			{
				iResTouchButton.Width = 107f;
				iResTouchButton.Height = 47f;
			}
			else
			{
				iResTouchButton.Width = 147f;
				iResTouchButton.Height = 47f;
			}
			sort_button_obj.m_button_rare.Add(iResTouchButton);
		}
		sort_button_obj.m_anim = new SpriteAnimeObject();
		sort_button_obj.m_anim.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
		sort_button_obj.m_anim.m_scale = new UnityEngine.Vector3(1f, 1f, 1f);
		sort_button_obj.m_anim.ChangeSeq(0);
		sort_button_obj.m_anim.m_pos.Set(48f, 40f, 0f);
		sort_button_obj.m_anim.Update();
		SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
		spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
		spriteAnimeObject3.ChangeSeq(4);
		sort_button_obj.m_return = new IResTouchButton();
		sort_button_obj.m_return.Height = 80f;
		sort_button_obj.m_return.Width = 80f;
		sort_button_obj.m_return.setSpriteAnime(spriteAnimeObject3, 0f, 0f, false, false);
		sort_button_obj.m_return.noTouchIndex = 4;
		sort_button_obj.m_return.onTouchIndex = 5;
		sort_button_obj.m_return.Pos = new UnityEngine.Vector3(500f, 300f, 0f);
		sort_button_obj.m_return.m_touchSe = 3;
		sort_button_obj.m_change = 10;
		// These categories grey out and deactivate every rarity button; draw keeps them grey
		// because it checks m_active.
		if (category == 0 || category == 4 || category == 5 || category == 6)
		{
			for (int j = 0; j < sort_button_obj.m_button_rare.Count; j++)
			{
				sort_button_obj.m_button_rare[j].m_object.color.set(64f, 64f, 64f, 255f);
				sort_button_obj.m_button_rare[j].m_active = false;
			}
		}
		sort_button_obj.m_sort_ud = sort_ud;
		sort_button_obj.m_sort_type = sort_tyep;
		sort_button_obj.m_rare = sort_rare;
		sort_button_obj.m_mode = 0;
		// Slide-in: the offset starts at y -500 and reaches 0 at frame 10.
		sort_button_obj.setAnimetionObject_pos(0f, -500f, 0f, 10, 0f, 0f, 0f);
		// Category picks the sort names offered: 0, 5, 6 and 7 get only the first; 1 and 2 all
		// five; 3 four; any other, such as 4, three.
		if (category == 0 || category == 5 || category == 6 || category == 7)
		{
			sort_button_obj.m_sortname = new string[]
			{
				"期限"
			};
		}
		else if (category == 1 || category == 2)
		{
			sort_button_obj.m_sortname = new string[]
			{
				"期限",
				"標準",
				"コスト",
				"レアリティ",
				"武装距離"
			};
		}
		else if (category == 3)
		{
			sort_button_obj.m_sortname = new string[]
			{
				"期限",
				"標準",
				"コスト",
				"レアリティ"
			};
		}
		else
		{
			sort_button_obj.m_sortname = new string[]
			{
				"期限",
				"標準",
				"コスト"
			};
		}
		return sort_button_obj;
	}
	public int getSortUD()
	{
		return this.m_sort_ud;
	}
	public int getSortType()
	{
		return this.m_sort_type;
	}
	public int getSortRare()
	{
		return this.m_rare;
	}
	public void main(IResInput input)
	{
		// An open select window takes all input until it reports end, then is dropped.
		if (this.m_selectWindowObj != null)
		{
			this.m_selectWindowObj.main(input);
			if (this.m_selectWindowObj.isEnd())
			{
				this.m_selectWindowObj = null;
			}
		}
		else
		{
			// While the direction transition plays, the mode switch is skipped, so no other button
			// reacts.
			if (this.m_button_sort != null && this.m_sort_change == 1)
			{
				if (this.m_button_sort.m_object.isEnd())
				{
					this.m_sort_change = 0;
					// After the transition ends the direction flips, 0 to 1 or 1 to 0, and the
					// button shows the settled sequence for the new direction and is active again.
					this.m_sort_ud = ((this.m_sort_ud == 0) ? 1 : 0);
					int num = 0;
					num = ((this.m_sort_ud == 0) ? 1 : 3);
					SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
					spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
					spriteAnimeObject.ChangeSeq((short)num);
					this.m_button_sort.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
					this.m_button_sort.noTouchIndex = (short)num;
					this.m_button_sort.onTouchIndex = (short)num;
					this.m_button_sort.m_touchSe = 1;
					this.m_button_sort.m_object.Update();
					this.m_button_sort.m_active = true;
				}
			}
			else
			{
				switch (this.m_mode)
				{
				case 0:
					this.m_animManager.update();
					// Input is read only in mode 1, once the slide-in has finished.
					if (this.m_animManager.isAllEnd())
					{
						this.m_mode = 1;
					}
					break;
				case 1:
				{
					for (int i = 0; i < this.m_button_rare.Count; i++)
					{
						if (this.m_button_rare[i].isTouchUp(input))
						{
							// Button 0 selects every rarity (mask 127); buttons 1 to 7 each toggle
							// their own bit: with m_rare 5, button 2 sets value 2 giving 7, while
							// button 3 clears value 4 giving 1.
							if (i == 0)
							{
								this.m_rare = 127;
							}
							if (i == 1)
							{
								if ((this.m_rare & 1) != 0)
								{
									this.m_rare ^= 1;
								}
								else
								{
									this.m_rare |= 1;
								}
							}
							if (i == 2)
							{
								if ((this.m_rare & 2) != 0)
								{
									this.m_rare ^= 2;
								}
								else
								{
									this.m_rare |= 2;
								}
							}
							if (i == 3)
							{
								if ((this.m_rare & 4) != 0)
								{
									this.m_rare ^= 4;
								}
								else
								{
									this.m_rare |= 4;
								}
							}
							if (i == 4)
							{
								if ((this.m_rare & 8) != 0)
								{
									this.m_rare ^= 8;
								}
								else
								{
									this.m_rare |= 8;
								}
							}
							if (i == 5)
							{
								if ((this.m_rare & 16) != 0)
								{
									this.m_rare ^= 16;
								}
								else
								{
									this.m_rare |= 16;
								}
							}
							if (i == 6)
							{
								if ((this.m_rare & 32) != 0)
								{
									this.m_rare ^= 32;
								}
								else
								{
									this.m_rare |= 32;
								}
							}
							if (i == 7)
							{
								if ((this.m_rare & 64) != 0)
								{
									this.m_rare ^= 64;
								}
								else
								{
									this.m_rare |= 64;
								}
							}
							IResDebugLogSystem.debugLog("m_rare :" + this.m_rare);
							// Returns after a rarity tap, so no other button is checked in the
							// same frame.
							return;
						}
					}
					if (this.m_button_sort.isTouchUp(input))
					{
						// Starts the transition: sequence 2 from direction 0, sequence 4 from
						// direction 1, with the button inactive until main completes the flip.
						if (this.m_sort_ud == 0 && this.m_sort_change == 0)
						{
							this.m_sort_change = 1;
							SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
							spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
							spriteAnimeObject2.ChangeSeq(2);
							this.m_button_sort.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
							this.m_button_sort.noTouchIndex = 2;
							this.m_button_sort.onTouchIndex = 2;
							this.m_button_sort.m_touchSe = 1;
							this.m_button_sort.m_object.Update();
							this.m_button_sort.m_active = false;
						}
						else if (this.m_sort_ud == 1 && this.m_sort_change == 0)
						{
							this.m_sort_change = 1;
							SpriteAnimeObject spriteAnimeObject3 = new SpriteAnimeObject();
							spriteAnimeObject3.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/sort.bytes");
							spriteAnimeObject3.ChangeSeq(4);
							this.m_button_sort.setSpriteAnime(spriteAnimeObject3, 0f, 0f, false, false);
							this.m_button_sort.noTouchIndex = 4;
							this.m_button_sort.onTouchIndex = 4;
							this.m_button_sort.m_touchSe = 1;
							this.m_button_sort.m_object.Update();
							this.m_button_sort.m_active = false;
						}
					}
					else
					{
						if (this.m_sortWindow.isTouchUp(input))
						{
							// The checkbox window opens on the current sort type; its callback
							// copies the chosen index back into m_sort_type.
							this.m_selectWindowObj = SelectWindowObject.createCheckBoxObject(this.m_sort_type, delegate
							{
								this.m_sort_type = this.m_selectWindowObj.m_index;
							}, this.m_sortname);
						}
						if (this.m_return.isTouchUp(input))
						{
							// Slide-out: the offset goes from 0 to y -500 over 10 frames, and mode
							// 2 waits for it before reporting end.
							this.setAnimetionObject_pos(0f, 0f, 0f, 10, 0f, -500f, 0f);
							this.m_mode = 2;
						}
					}
					break;
				}
				case 2:
					this.m_animManager.update();
					if (this.m_animManager.isAllEnd())
					{
						this.m_mode = 3;
					}
					break;
				}
			}
		}
	}
	public bool endCheck()
	{
		return this.m_mode == 3;
	}
	/// <summary>
	/// The first mismatch against the passed values while in state 10 moves to 1; once all three
	/// match again in state 11 it moves to 0. States 1 and 0 are applied at once below by reloading
	/// the return button, leaving it at 11 or 10.
	/// </summary>
	public void setButtonChange(int sort_ud, int sort_type, int sort_rare)
	{
		if (this.m_change == 10)
		{
			if (this.m_sort_ud != sort_ud || this.m_sort_type != sort_type || this.m_rare != sort_rare)
			{
				this.m_change = 1;
			}
		}
		else if (this.m_change == 11 && this.m_sort_ud == sort_ud && this.m_sort_type == sort_type && this.m_rare == sort_rare)
		{
			this.m_change = 0;
		}
		if (this.m_return != null)
		{
			if (this.m_change == 1)
			{
				// Changed look: halo.bytes sequence 80 idle, 81 touched, touch sound 4.
				SpriteAnimeObject spriteAnimeObject = new SpriteAnimeObject();
				spriteAnimeObject.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo.bytes");
				spriteAnimeObject.ChangeSeq(80);
				this.m_return.setSpriteAnime(spriteAnimeObject, 0f, 0f, false, false);
				this.m_return.noTouchIndex = 80;
				this.m_return.onTouchIndex = 81;
				this.m_return.m_touchSe = 4;
				this.m_return.m_object.Update();
				this.m_change = 11;
			}
			else if (this.m_change == 0)
			{
				// Normal look, as set in create: halo2.bytes 4 idle, 5 touched, touch sound 3.
				SpriteAnimeObject spriteAnimeObject2 = new SpriteAnimeObject();
				spriteAnimeObject2.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/halo2.bytes");
				spriteAnimeObject2.ChangeSeq(4);
				this.m_return.setSpriteAnime(spriteAnimeObject2, 0f, 0f, false, false);
				this.m_return.noTouchIndex = 4;
				this.m_return.onTouchIndex = 5;
				this.m_return.m_touchSe = 3;
				this.m_return.m_object.Update();
				this.m_change = 10;
			}
		}
	}
	public void draw()
	{
		// Drawn first with an empty texture path across the full 720x480 area, beneath every panel
		// element.
		IRes2DManager.drawSprite(string.Empty, 0f, 0f, 720f, 480f, 0f, IRes.Math.Matrix44.createTranslate(0f, 0f, this.m_pos.z), 0f, 0f, 0f, 0.25f, 0f, 0f, 1f, 1f, false, false);
		if (this.m_anim != null)
		{
			// Every element adds pos and the slide offset m_basePos, so the whole panel moves
			// together.
			this.m_anim.m_pos.Set(this.m_pos.x + this.m_basePos.m_pos.x, this.m_pos.y + this.m_basePos.m_pos.y, this.m_pos.z + this.m_basePos.m_pos.z);
			this.m_anim.Update();
			this.m_anim.Draw();
		}
		this.m_button_sort.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 400f, this.m_pos.y + this.m_basePos.m_pos.y + 60f, this.m_pos.z + this.m_basePos.m_pos.z);
		this.m_button_sort.draw();
		// Rarity buttons are bright only when active and, for buttons 1 to 7, when their bit is
		// set in m_rare; otherwise grey 64.
		if (this.m_button_rare[0].m_active)
		{
			this.m_button_rare[0].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[0].m_object.color.set(64f, 64f, 64f, 255f);
		}
		if ((this.m_rare & 1) != 0 && this.m_button_rare[1].m_active)
		{
			this.m_button_rare[1].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[1].m_object.color.set(64f, 64f, 64f, 255f);
		}
		if ((this.m_rare & 2) != 0 && this.m_button_rare[2].m_active)
		{
			this.m_button_rare[2].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[2].m_object.color.set(64f, 64f, 64f, 255f);
		}
		if ((this.m_rare & 4) != 0 && this.m_button_rare[3].m_active)
		{
			this.m_button_rare[3].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[3].m_object.color.set(64f, 64f, 64f, 255f);
		}
		if ((this.m_rare & 8) != 0 && this.m_button_rare[4].m_active)
		{
			this.m_button_rare[4].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[4].m_object.color.set(64f, 64f, 64f, 255f);
		}
		if ((this.m_rare & 16) != 0 && this.m_button_rare[5].m_active)
		{
			this.m_button_rare[5].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[5].m_object.color.set(64f, 64f, 64f, 255f);
		}
		if ((this.m_rare & 32) != 0 && this.m_button_rare[6].m_active)
		{
			this.m_button_rare[6].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[6].m_object.color.set(64f, 64f, 64f, 255f);
		}
		if ((this.m_rare & 64) != 0 && this.m_button_rare[7].m_active)
		{
			this.m_button_rare[7].m_object.color.set(255f, 255f, 255f, 255f);
		}
		else
		{
			this.m_button_rare[7].m_object.color.set(64f, 64f, 64f, 255f);
		}
		// Button 0 sits alone; 1 to 4 form a row at y + 305 spaced 120 (button 3 at x + 310), 5 to
		// 7 a row at y + 365 spaced 158 (button 6 at x + 228).
		for (int i = 0; i < this.m_button_rare.Count; i++)
		{
			if (i == 0)
			{
				this.m_button_rare[i].Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 430f, this.m_pos.y + this.m_basePos.m_pos.y + 225f, this.m_pos.z + this.m_basePos.m_pos.z);
			}
			else if (i < 5)
			{
				this.m_button_rare[i].Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 70f + (float)((i - 1) * 120), this.m_pos.y + this.m_basePos.m_pos.y + 305f, this.m_pos.z + this.m_basePos.m_pos.z);
			}
			else
			{
				this.m_button_rare[i].Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 70f + (float)((i - 5) * 158), this.m_pos.y + this.m_basePos.m_pos.y + 365f, this.m_pos.z + this.m_basePos.m_pos.z);
			}
			this.m_button_rare[i].draw();
		}
		// Shows the name for the current sort type from the category's list.
		IRes2DManager.drawText(this.m_sortname[this.m_sort_type], this.m_pos.x + this.m_basePos.m_pos.x + 287f, this.m_pos.y + this.m_basePos.m_pos.y + 158f, -10f, new UnityEngine.Color(0f, 0f, 0f), 13f, 13f, TextAnchor.MiddleCenter);
		this.m_return.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + 560f, this.m_pos.y + this.m_basePos.m_pos.y + 330f, this.m_pos.z);
		this.m_return.m_object.Update();
		this.m_return.draw();
		if (this.m_sortWindow != null)
		{
			// Half the size is added, so the 45x45 button lands at 514.5, 157.5 from the panel
			// origin, overriding the position given in create.
			this.m_sortWindow.Pos.Set(this.m_pos.x + this.m_basePos.m_pos.x + this.m_sortWindow.Width / 2f + 492f, this.m_pos.y + this.m_basePos.m_pos.y + this.m_sortWindow.Height / 2f + 135f, 0f);
			this.m_sortWindow.draw();
		}
		if (this.m_selectWindowObj != null)
		{
			// Select window drawn last so it lies on top.
			this.m_selectWindowObj.draw();
		}
	}
}
