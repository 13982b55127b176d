/*
 * Runs a horizontally flickable banner carousel: a touch button over the banner area, three banner
 * slots for the previous, current and next entries, page dots and two arrow sprites, all drawn
 * with an entry offset that MoveBaseAnim slides from x -720 to 0. create stores the sequence,
 * event id and option lists and calls reset, which rotates them into change lists and binds them
 * to the slots. Each frame the caller runs main for touch input, main2 to step a slide or the
 * auto-advance timer, and draw. A completed slide rebinds the slots through SetBanner and snaps
 * them back with SetPosition, and the query methods read the centre slot.
 */
using System.Collections.Generic;

internal class FlickObject2
{
	/// <summary>
	/// One carousel slot: a base banner sprite, a second sprite using the next sequence that is
	/// drawn over event banners, and an exclamation sprite, all moved together.
	/// </summary>
	private class BannerAnim
	{
		/// <summary>
		/// Zero means no event overlay; draw only looks up the tip texture when this is nonzero.
		/// </summary>
		public short m_event_id;

		public OptionType m_optionType;

		public SpriteAnimeObject m_bannerAnimObj = new SpriteAnimeObject();

		public SpriteAnimeObject m_bannerAnimObj2 = new SpriteAnimeObject();

		public SpriteAnimeObject m_exclamationAnimObj = new SpriteAnimeObject();

		public void pos_set(UnityEngine.Vector3 pos)
		{
			if (m_bannerAnimObj != null)
			{
				m_bannerAnimObj.m_pos = pos;
			}
			if (m_bannerAnimObj2 != null)
			{
				m_bannerAnimObj2.m_pos = pos;
			}
			if (m_exclamationAnimObj != null)
			{
				m_exclamationAnimObj.m_pos = pos;
			}
		}

		public void update()
		{
			if (m_bannerAnimObj != null)
			{
				m_bannerAnimObj.Update();
			}
			if (m_bannerAnimObj2 != null)
			{
				m_bannerAnimObj2.Update();
			}
			if (m_exclamationAnimObj != null)
			{
				m_exclamationAnimObj.Update();
			}
		}

		public void draw()
		{
			if (m_bannerAnimObj != null)
			{
				m_bannerAnimObj.Draw();
			}
			// The overlay needs both a nonzero event id and a base sequence of 11, 13, 15 or 17;
			// the texture is skipped when the archive lacks it, but the second sprite is still
			// drawn.
			if (m_event_id != 0 && IsEvent((short)m_bannerAnimObj.GetSeqIndex()))
			{
				string texturePath = GameResourcesRoot.TEXTURE_PATH + "tip/bms/bms_" + m_event_id.ToString() + ".png";
				if (FileLoader.isFileInArchive(texturePath))
				{
					IRes.Math.Matrix44 matrix = IRes.Math.Matrix44.createTranslate(m_bannerAnimObj.m_pos.x, m_bannerAnimObj.m_pos.y, m_bannerAnimObj.m_pos.z);
					IRes2DManager.drawSprite(texturePath, 0f, 0f, 232f, 72f, 0f, matrix, 0.5f, 0.5f, 0.5f, 1f, 0f, 0f, 1f, 1f);
				}
				if (m_bannerAnimObj2 != null && IsTextAnimationEnabled())
				{
					m_bannerAnimObj2.Draw();
				}
			}
			if (m_optionType == OptionType.Exclamation && m_exclamationAnimObj != null)
			{
				m_exclamationAnimObj.Draw();
			}
		}

		/// <summary>
		/// Campaign, Progressive, Random, Building and Develop slots hide the second sprite.
		/// </summary>
		public bool IsTextAnimationEnabled()
		{
			return m_optionType == OptionType.Non || m_optionType == OptionType.Exclamation;
		}
	}

	private enum MoveMode
	{
		Stop,
		Prev,
		Next
	}

	public enum OptionType : byte
	{
		Non,
		Exclamation,
		Progressive,
		Campaign,
		Random,
		Building,
		Develop
	}

	/// <summary>
	/// Progressive, Random, Building, Develop and Campaign share sequence 15 and are told apart
	/// only by the centre slot's option type; the query methods below compare against these same
	/// literal values.
	/// </summary>
	public const short SPECIAL_QUEST_ID = 7;

	public const short GUERRILLA_QUEST_ID = 10;

	public const short G_COLOSSEUM_QUEST_ID = 19;

	public const short PROGRESSIVE_QUEST_ID = 15;

	public const short RANDOM_QUEST_ID = 15;

	public const short BUILDING_QUEST_ID = 15;

	public const short DEVELOP_QUEST_ID = 15;

	public const short CAMPAIGN_BANNER_ID = 15;

	/// <summary>
	/// Frames main2 waits while stopped before auto-advancing to the next banner.
	/// </summary>
	private const int BANNER_SWITCH_TIME = 300;

	public IResTouchButton m_bannerTouch = new IResTouchButton();

	/// <summary>
	/// Three slots in left, centre, right order; InitBanner adds the same instances to
	/// m_bannerAnimObj_temp, so index 1 of either list is the centre slot.
	/// </summary>
	private List<BannerAnim> m_bannerAnimObj = new List<BannerAnim>();

	private List<BannerAnim> m_bannerAnimObj_temp = new List<BannerAnim>();

	private List<SpriteAnimeObject> m_sphereAnimObj = new List<SpriteAnimeObject>();

	/// <summary>
	/// With three or more entries this is the change-list index of the centre entry; it starts at 1
	/// because the change list is rotated by one, so index 1 holds the first sequence.
	/// </summary>
	public int bannerIndex;

	public int m_sizeX;

	public int m_sizeY;

	/// <summary>
	/// Frames a slide takes: each frame moves m_sizeX / m_speed.
	/// </summary>
	public int m_speed = 10;

	public UnityEngine.Vector3 m_pos = new UnityEngine.Vector3(0f, 0f, 0f);

	private IRes_AnimeObject MoveBase;

	private IRes_TransAnimeObject MoveBaseAnim;

	private SpriteAnimeObject m_slideAnimObjL;

	private SpriteAnimeObject m_slideAnimObjR;

	private MoveMode m_bannerMove;

	private float bannerMoveAdd;

	private float bannerMoveMax;

	private bool fasetTouch;

	private float lastTouchX;

	private float currentX;

	private List<short> m_seqlist = new List<short>();

	private int m_group_num;

	private string m_path = string.Empty;

	private int type;

	private List<short> m_raidboss_event_id = new List<short>();

	private List<OptionType> m_exclamation_flag = new List<OptionType>();

	/// <summary>
	/// Rotated copies of the input lists used to fill the slots; the event id and flag change lists
	/// follow the same order.
	/// </summary>
	private List<short> m_changelist = new List<short>();

	private List<short> m_changelist_raidboss_event_id = new List<short>();

	private List<OptionType> m_changelist_exclamation_flag = new List<OptionType>();

	/// <summary>
	/// Completed slides modulo 10; with fewer than three entries its parity selects the row of
	/// testList, testList2 and testList3.
	/// </summary>
	private long count;

	/// <summary>
	/// For one or two entries, row 0 and row 1 give the three slots' values for alternating
	/// positions, as there is no third entry to wrap to.
	/// </summary>
	private short[,] testList = new short[2, 3];

	private short[,] testList2 = new short[2, 3];

	private OptionType[,] testList3 = new OptionType[2, 3];

	/// <summary>
	/// X offsets of the page dots from the banner, indexed first by dot count and then by dot
	/// index.
	/// </summary>
	private float[,] sphere_posX = new float[11, 10]
	{
		{
			0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
		},
		{
			0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
		},
		{
			95f, 127f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
		},
		{
			79f, 111f, 143f, 0f, 0f, 0f, 0f, 0f, 0f, 0f
		},
		{
			63f, 95f, 127f, 159f, 0f, 0f, 0f, 0f, 0f, 0f
		},
		{
			47f, 79f, 111f, 143f, 175f, 0f, 0f, 0f, 0f, 0f
		},
		{
			31f, 63f, 95f, 127f, 159f, 191f, 0f, 0f, 0f, 0f
		},
		{
			15f, 47f, 79f, 111f, 143f, 175f, 207f, 0f, 0f, 0f
		},
		{
			15f, 43f, 71f, 99f, 127f, 155f, 183f, 211f, 0f, 0f
		},
		{
			10f, 36f, 62f, 88f, 114f, 140f, 166f, 192f, 218f, 0f
		},
		{
			7f, 31f, 55f, 79f, 103f, 127f, 151f, 175f, 199f, 223f
		}
	};

	private int m_selectNo;

	private bool m_not_draw;

	private int m_time_count = BANNER_SWITCH_TIME;

	public int getSelect()
	{
		return m_selectNo;
	}

	/// <summary>
	/// True when the centre slot's base sequence is one of the listed values and its option type
	/// lets the second sprite draw.
	/// </summary>
	public bool isRaidBoss()
	{
		short[] ary = new short[9] { 4, 5, 6, 8, 9, 11, 13, 15, 17 };
		return System.Linq.Enumerable.Any(ary, (short _index) => _index == (short)m_bannerAnimObj_temp[1].m_bannerAnimObj.GetSeqIndex() && m_bannerAnimObj_temp[1].IsTextAnimationEnabled());
	}

	public int getEventId()
	{
		return m_bannerAnimObj_temp[1].m_event_id;
	}

	public bool isSpQuest()
	{
		return m_bannerAnimObj_temp[1].m_bannerAnimObj.GetSeqIndex() == 7;
	}

	public bool isGuerrillaQuest()
	{
		return m_bannerAnimObj_temp[1].m_bannerAnimObj.GetSeqIndex() == 10;
	}

	/// <summary>
	/// Reads m_bannerAnimObj instead of m_bannerAnimObj_temp; both hold the same three instances,
	/// so the result is the same.
	/// </summary>
	public bool isGcoloMission()
	{
		return m_bannerAnimObj[1].m_bannerAnimObj.GetSeqIndex() == 19;
	}

	/// <summary>
	/// Matches on both base sequence and option type because several banner kinds share one
	/// sequence number.
	/// </summary>
	private bool IsTargetQuesBanner(short questId, OptionType type)
	{
		BannerAnim bannerAnim = m_bannerAnimObj_temp[1];
		return bannerAnim.m_bannerAnimObj.GetSeqIndex() == questId && bannerAnim.m_optionType == type;
	}

	public bool isProgressiveEvent()
	{
		return IsTargetQuesBanner(15, OptionType.Progressive);
	}

	public bool isRandomEvent()
	{
		return IsTargetQuesBanner(15, OptionType.Random);
	}

	public bool isBuildingEvent()
	{
		return IsTargetQuesBanner(15, OptionType.Building);
	}

	public bool isDevelopEvent()
	{
		return IsTargetQuesBanner(15, OptionType.Develop);
	}

	public bool isCampaignWevViewEvent()
	{
		if (m_bannerAnimObj[1].m_bannerAnimObj.GetSeqIndex() == 15 && m_bannerAnimObj_temp[1].m_optionType == OptionType.Campaign)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when no slide is in progress.
	/// </summary>
	public bool idEnd()
	{
		return m_bannerMove == MoveMode.Stop;
	}

	/// <summary>
	/// seq, event_id and receive_flag are kept by reference and read in parallel by index; each
	/// must hold at least one entry because index 0 is read unconditionally. With three or more
	/// entries bannerIndex starts at 1, otherwise at 0.
	/// </summary>
	public void create(UnityEngine.Vector3 pos, int sX, int sY, string path, List<short> seq, List<short> event_id, List<OptionType> receive_flag)
	{
		m_pos = pos;
		m_sizeX = sX;
		m_sizeY = sY;
		m_path = path;
		m_group_num = seq.Count;
		bannerIndex = ((m_group_num >= 3) ? 1 : 0);
		m_seqlist = seq;
		m_raidboss_event_id = event_id;
		m_exclamation_flag = receive_flag;
		// The touch button carries its own sprite on the first sequence and is sized to one
		// banner.
		SpriteAnimeObject main_anime = new SpriteAnimeObject();
		main_anime.LoadFromFile(m_path);
		main_anime.ChangeSeq(m_seqlist[0]);
		m_bannerTouch.Width = m_sizeX;
		m_bannerTouch.Height = m_sizeY;
		m_bannerTouch.m_textScale.copy(1f, 1f);
		m_bannerTouch.Pos.Set(pos.x, pos.y, 0f);
		m_bannerTouch.m_touchSe = 4;
		m_bannerTouch.base_x = 0f;
		m_bannerTouch.base_y = 0f;
		m_bannerTouch.noTouchIndex = m_seqlist[0];
		m_bannerTouch.onTouchIndex = m_seqlist[0];
		m_bannerTouch.setSpriteAnime(main_anime, 0f, 0f, false, false);
		m_time_count = BANNER_SWITCH_TIME;
		// MoveBase is the entry offset: MoveBaseAnim moves it from x -720 to 0 over keyframes 0 to
		// 30, and draw adds its x to every element.
		MoveBase = new IRes_AnimeObject(new IRes.Math.Vector3(-720f, 0f, 0f), new IRes.Math.Vector3(1f, 1f, 1f), 0f, string.Empty, new UnityEngine.Color(1f, 1f, 1f, 1f), 0, 1f, true);
		MoveBaseAnim = new IRes_TransAnimeObject(IRes_Animetion.PlayType.Normal, GameParameter.move_speed, MoveBase, 0, new float[2] { 0f, 30f }, new UnityEngine.Vector3[2]
		{
			new UnityEngine.Vector3(-720f, 0f, 0f),
			new UnityEngine.Vector3(0f, 0f, 0f)
		});
		reset();
	}

	/// <summary>
	/// Rebuilds the slots, change lists, dots and arrows from the stored lists;
	/// m_bannerAnimObj_temp is emptied here before InitBanner refills it.
	/// </summary>
	public void reset()
	{
		m_not_draw = false;
		m_bannerAnimObj.Clear();
		m_bannerAnimObj_temp.Clear();
		m_sphereAnimObj.Clear();
		for (int i = 0; i < 3; i++)
		{
			BannerAnim bannerAnim = new BannerAnim();
			bannerAnim.m_bannerAnimObj.LoadFromFile(m_path);
			bannerAnim.m_bannerAnimObj.ChangeSeq(m_seqlist[0]);
			bannerAnim.m_bannerAnimObj2.LoadFromFile(m_path);
			bannerAnim.m_bannerAnimObj2.ChangeSeq((short)(m_seqlist[0] + 1));
			bannerAnim.m_event_id = 0;
			bannerAnim.m_exclamationAnimObj.LoadFromFile(GameResourcesRoot.MENU_PATH + "data/anim/main2.bytes");
			bannerAnim.m_exclamationAnimObj.ChangeSeq(16);
			bannerAnim.m_optionType = OptionType.Non;
			m_bannerAnimObj.Add(bannerAnim);
		}
		m_changelist.Clear();
		m_changelist_raidboss_event_id.Clear();
		m_changelist_exclamation_flag.Clear();
		// With a single entry, all three slots show it.
		if (m_seqlist.Count <= 1)
		{
			for (int j = 0; j < 3; j++)
			{
				m_changelist.Add(m_seqlist[0]);
				m_changelist_raidboss_event_id.Add(m_raidboss_event_id[0]);
				m_changelist_exclamation_flag.Add(m_exclamation_flag[0]);
			}
			InitBanner();
			float half_touch_x_size = m_bannerTouch.Width / 2f;
			float half_touch_y_size = m_bannerTouch.Height / 2f;
			m_bannerAnimObj_temp[0].pos_set(new UnityEngine.Vector3(0f, 1000f, 0f));
			m_bannerAnimObj_temp[1].pos_set(new UnityEngine.Vector3(m_pos.x - m_sizeX / 2 + half_touch_x_size, m_pos.y - m_sizeY / 2 + half_touch_y_size, 0f));
			m_bannerAnimObj_temp[2].pos_set(new UnityEngine.Vector3(0f, 1000f, 0f));
		}
		else
		{
			// The last entry goes first so that the left slot wraps around: [A, B] becomes [B, A,
			// B], and [A, B, C, D] becomes [D, A, B, C].
			if (m_seqlist.Count <= 2)
			{
				m_changelist.Add(m_seqlist[m_seqlist.Count - 1]);
				for (int i3 = 0; i3 < m_seqlist.Count; i3++)
				{
					m_changelist.Add(m_seqlist[i3]);
				}
			}
			else
			{
				m_changelist.Add(m_seqlist[m_seqlist.Count - 1]);
				for (int i4 = 0; i4 < m_seqlist.Count - 1; i4++)
				{
					m_changelist.Add(m_seqlist[i4]);
				}
			}
			// Event ids and flags are rotated the same way, using their own counts.
			if (m_raidboss_event_id.Count <= 2)
			{
				m_changelist_raidboss_event_id.Add(m_raidboss_event_id[m_raidboss_event_id.Count - 1]);
				m_changelist_exclamation_flag.Add(m_exclamation_flag[m_exclamation_flag.Count - 1]);
				for (int i5 = 0; i5 < m_raidboss_event_id.Count; i5++)
				{
					m_changelist_raidboss_event_id.Add(m_raidboss_event_id[i5]);
					m_changelist_exclamation_flag.Add(m_exclamation_flag[i5]);
				}
			}
			else
			{
				m_changelist_raidboss_event_id.Add(m_raidboss_event_id[m_raidboss_event_id.Count - 1]);
				m_changelist_exclamation_flag.Add(m_exclamation_flag[m_exclamation_flag.Count - 1]);
				for (int i6 = 0; i6 < m_raidboss_event_id.Count - 1; i6++)
				{
					m_changelist_raidboss_event_id.Add(m_raidboss_event_id[i6]);
					m_changelist_exclamation_flag.Add(m_exclamation_flag[i6]);
				}
			}
			InitBanner();
			SetPosition();
		}
		// Three or more: SetId binds around bannerIndex, e.g. change list [D, A, B, C] with
		// bannerIndex 1 gives slots D, A, B, so A is centred. Otherwise the two-row tables
		// alternate: from [B, A, B], row 0 is B, A, B and row 1 is A, B, A.
		if (m_group_num >= 3)
		{
			SetId();
		}
		else
		{
			count = 0L;
			testList = new short[2, 3]
			{
				{
					m_changelist[0],
					m_changelist[1],
					m_changelist[0]
				},
				{
					m_changelist[1],
					m_changelist[0],
					m_changelist[1]
				}
			};
			testList2 = new short[2, 3]
			{
				{
					m_changelist_raidboss_event_id[0],
					m_changelist_raidboss_event_id[1],
					m_changelist_raidboss_event_id[0]
				},
				{
					m_changelist_raidboss_event_id[1],
					m_changelist_raidboss_event_id[0],
					m_changelist_raidboss_event_id[1]
				}
			};
			testList3 = new OptionType[2, 3]
			{
				{
					m_changelist_exclamation_flag[0],
					m_changelist_exclamation_flag[1],
					m_changelist_exclamation_flag[0]
				},
				{
					m_changelist_exclamation_flag[1],
					m_changelist_exclamation_flag[0],
					m_changelist_exclamation_flag[1]
				}
			};
			for (int i = 0; i < 3; i++)
			{
				m_bannerAnimObj[i].m_bannerAnimObj.ChangeSeq(testList[0, i]);
				m_bannerAnimObj[i].m_event_id = testList2[0, i];
				m_bannerAnimObj[i].m_optionType = testList3[0, i];
			}
		}
		// Places the slots left, centre and right, replacing any positions set above.
		SetPosition();
		// No dots or arrows are created for a single entry.
		if (m_seqlist.Count < 2)
		{
			return;
		}
		// At most ten dots; GetSphereIndex lights each dot whose entry matches the centre slot.
		int num = System.Math.Min(m_seqlist.Count, 10);
		for (int i = 0; i < num; i++)
		{
			SpriteAnimeObject sp = new SpriteAnimeObject();
			sp.LoadFromFile(m_path);
			sp.ChangeSeq(GetSphereIndex(i));
			sp.m_pos.Set(m_pos.x + sphere_posX[num, i], m_pos.y + 60f, 0f);
			m_sphereAnimObj.Add(sp);
		}
		m_slideAnimObjL = new SpriteAnimeObject();
		m_slideAnimObjL.LoadFromFile(m_path);
		m_slideAnimObjL.ChangeSeq(3);
		m_slideAnimObjL.m_pos.Set(m_pos.x - 8f, m_pos.y + 35f, 0f);
		m_slideAnimObjR = new SpriteAnimeObject();
		m_slideAnimObjR.LoadFromFile(m_path);
		m_slideAnimObjR.ChangeSeq(2);
		m_slideAnimObjR.m_pos.Set(m_pos.x + 242f, m_pos.y + 35f, 0f);
	}

	/// <summary>
	/// Maps slots 0, 1 and 2 to the change-list index left of, at and right of bannerIndex,
	/// wrapping at both ends: with count 4 and bannerIndex 0, slot 0 gets 3 and slot 2 gets 1.
	/// </summary>
	private int GetIndex(int index, int count)
	{
		if (index == 0)
		{
			return (bannerIndex - 1 >= 0) ? (bannerIndex - 1) : (count - 1);
		}
		if (index == 1)
		{
			return bannerIndex;
		}
		return (bannerIndex + 1 <= count - 1) ? (bannerIndex + 1) : 0;
	}

	/// <summary>
	/// Unlike InitBanner, this sets the event id and option type for every slot, event or not.
	/// </summary>
	private void SetId()
	{
		for (int i = 0; i < 3; i++)
		{
			m_bannerAnimObj[i].m_bannerAnimObj.ChangeSeq(m_changelist[GetIndex(i, m_changelist.Count)]);
			m_bannerAnimObj[i].m_event_id = m_changelist_raidboss_event_id[GetIndex(i, m_changelist_raidboss_event_id.Count)];
			m_bannerAnimObj[i].m_optionType = m_changelist_exclamation_flag[GetIndex(i, m_changelist_exclamation_flag.Count)];
		}
	}

	/// <summary>
	/// Sequences that get the event overlay and the second sprite.
	/// </summary>
	public static bool IsEvent(short id)
	{
		return id == 11 || id == 13 || id == 15 || id == 17;
	}

	/// <summary>
	/// Binds slot i to m_changelist[i] and appends it to m_bannerAnimObj_temp, which must be empty
	/// first so that the centre stays at index 1. Non-event slots keep the Non option type from
	/// reset and get event id 0.
	/// </summary>
	private void InitBanner()
	{
		for (int i = 0; i < 3; i++)
		{
			BannerAnim bannerAnim = m_bannerAnimObj[i];
			bannerAnim.m_bannerAnimObj.ChangeSeq(m_changelist[i]);
			if (IsEvent(m_changelist[i]))
			{
				bannerAnim.m_bannerAnimObj2.LoadFromFile(m_path);
				bannerAnim.m_bannerAnimObj2.ChangeSeq((short)(m_changelist[i] + 1));
				bannerAnim.m_event_id = m_changelist_raidboss_event_id[i];
				bannerAnim.m_optionType = m_changelist_exclamation_flag[i];
			}
			else
			{
				bannerAnim.m_event_id = 0;
			}
			m_bannerAnimObj_temp.Add(bannerAnim);
		}
	}

	/// <summary>
	/// Per-frame touch handling; returns true only when the banner is tapped after the entry
	/// animation has finished and while no slide runs. flag false skips everything, including
	/// advancing the entry animation.
	/// </summary>
	public bool main(IResInput input, bool flag)
	{
		if (!flag)
		{
			return false;
		}
		MoveBaseAnim.update();
		if (!MoveBaseAnim.isEnd())
		{
			return false;
		}
		if (m_bannerMove != MoveMode.Stop)
		{
			return false;
		}
		// A tap records bannerIndex as the selection; with three or more entries it indexes the
		// rotated change list, so m_changelist[m_selectNo] is the tapped sequence.
		if (m_bannerTouch.isTouchUp(input))
		{
			if (m_bannerAnimObj_temp.Count > 1 && m_bannerAnimObj_temp[1] != null)
			{
				m_selectNo = bannerIndex;
			}
			return true;
		}
		// Swipes need more than one entry; once a drag has started it is followed even after the
		// finger leaves the button.
		if (m_group_num > 1)
		{
			if (m_bannerTouch.isTouch(input.getTouchPos()))
			{
				onTouchcheck(input);
			}
			else if (fasetTouch)
			{
				onTouchcheck(input);
			}
		}
		return false;
	}

	/// <summary>
	/// Returns 1 on the frame a slide completes, otherwise 0. It must run every frame, since both
	/// the auto-advance countdown and the slide steps are counted in calls.
	/// </summary>
	public int main2()
	{
		if (m_bannerMove == MoveMode.Stop)
		{
			if (m_group_num > 1)
			{
				m_time_count--;
				if (m_time_count < 0)
				{
					m_time_count = BANNER_SWITCH_TIME;
					SetMove(MoveMode.Next);
				}
			}
			return 0;
		}
		// With m_sizeX 240 and m_speed 10, add is 24: nine frames move the slots 216, and on the
		// tenth bannerMoveAdd reaches 240, so no step is applied and SetBanner snaps the slots to
		// their new places.
		float add = bannerMoveMax / (float)m_speed;
		bannerMoveAdd += add;
		if (bannerMoveAdd < bannerMoveMax)
		{
			// Prev shifts the slots right, Next shifts them left.
			MoveBanner((m_bannerMove == MoveMode.Prev) ? add : (0f - add));
			return 0;
		}
		// Wrapping at 10 keeps the parity sequence unbroken, since 10 is even.
		count++;
		if (count >= 10)
		{
			count = 0L;
		}
		// bannerIndex wraps over the change-list length.
		if (m_bannerMove == MoveMode.Prev)
		{
			bannerIndex--;
			if (bannerIndex < 0)
			{
				bannerIndex = m_changelist.Count - 1;
			}
		}
		else
		{
			bannerIndex++;
			if (bannerIndex > m_changelist.Count - 1)
			{
				bannerIndex = 0;
			}
		}
		SetBanner();
		return 1;
	}

	/// <summary>
	/// Moves all three sprites of every slot; the centre slot's z goes from the -600 that
	/// SetPosition gives it to 0 for the slide.
	/// </summary>
	private void MoveBanner(float move)
	{
		for (int i = 0; i < m_bannerAnimObj_temp.Count; i++)
		{
			m_bannerAnimObj_temp[i].m_bannerAnimObj.m_pos.x += move;
			m_bannerAnimObj_temp[i].m_bannerAnimObj2.m_pos.x += move;
			m_bannerAnimObj_temp[i].m_exclamationAnimObj.m_pos.x += move;
		}
		m_bannerAnimObj_temp[1].m_bannerAnimObj.m_pos.z = 0f;
		m_bannerAnimObj_temp[1].m_bannerAnimObj2.m_pos.z = 0f;
		m_bannerAnimObj_temp[1].m_exclamationAnimObj.m_pos.z = 0f;
	}

	/// <summary>
	/// Ends a slide: clears movement and timer state, rebinds the slots to the new centre, snaps
	/// the positions and relights the dots.
	/// </summary>
	private void SetBanner()
	{
		m_bannerMove = MoveMode.Stop;
		bannerMoveAdd = 0f;
		bannerMoveMax = 0f;
		currentX = 0f;
		lastTouchX = 0f;
		m_time_count = BANNER_SWITCH_TIME;
		if (m_group_num >= 3)
		{
			SetId();
			for (int i = 0; i < 3; i++)
			{
				// Each second sprite follows its base sequence plus one.
				m_bannerAnimObj[i].m_bannerAnimObj2.ChangeSeq((short)(m_changelist[GetIndex(i, m_changelist.Count)] + 1));
			}
		}
		else
		{
			// With fewer than three entries, bannerIndex is held to 0 or 1, and the slot contents
			// come from the testList row picked by the parity of count, not from bannerIndex.
			bannerIndex = System.Math.Min(bannerIndex, 1);
			long nc = count & 1;
			for (int i = 0; i < 3; i++)
			{
				short index = testList[nc, i];
				m_bannerAnimObj[i].m_bannerAnimObj.ChangeSeq(index);
				m_bannerAnimObj[i].m_bannerAnimObj2.ChangeSeq((short)(index + 1));
				m_bannerAnimObj[i].m_event_id = testList2[nc, i];
				m_bannerAnimObj[i].m_optionType = testList3[nc, i];
			}
		}
		SetPosition();
		if (m_seqlist.Count < 2)
		{
			return;
		}
		for (int i = 0; i < m_sphereAnimObj.Count; i++)
		{
			m_sphereAnimObj[i].ChangeSeq(GetSphereIndex(i));
		}
	}

	/// <summary>
	/// Returns sequence 1 (lit) when entry index matches the centre slot in sequence, event id and
	/// option type, else 0; entries equal in all three values light together.
	/// </summary>
	private short GetSphereIndex(int index)
	{
		BannerAnim bannerAnim = m_bannerAnimObj_temp[1];
		int seqIndex = bannerAnim.m_bannerAnimObj.GetSeqIndex();
		short event_id = bannerAnim.m_event_id;
		OptionType optionType = bannerAnim.m_optionType;
		if (m_seqlist[index] == seqIndex && m_raidboss_event_id[index] == event_id && m_exclamation_flag[index] == optionType)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Slot 0 is one banner width left of centre and slot 2 one width right; the centre gets z
	/// -600. m_sizeX / 2 uses integer division, so with m_sizeX 240 and a touch width of 240 the
	/// centre's x equals m_pos.x.
	/// </summary>
	private void SetPosition()
	{
		float half_touch_x_size = m_bannerTouch.Width / 2f;
		float half_touch_y_size = m_bannerTouch.Height / 2f;
		float anime_half_x_size = m_sizeX / 2;
		float anime_half_y_size = m_sizeY / 2;
		m_bannerAnimObj_temp[0].pos_set(new UnityEngine.Vector3(m_pos.x - m_sizeX - anime_half_x_size + half_touch_x_size, m_pos.y - anime_half_y_size + half_touch_y_size, 0f));
		m_bannerAnimObj_temp[1].pos_set(new UnityEngine.Vector3(m_pos.x - anime_half_x_size + half_touch_x_size, m_pos.y - anime_half_y_size + half_touch_y_size, -600f));
		m_bannerAnimObj_temp[2].pos_set(new UnityEngine.Vector3(m_pos.x + m_sizeX - anime_half_x_size + half_touch_x_size, m_pos.y - anime_half_y_size + half_touch_y_size, 0f));
	}

	/// <summary>
	/// Starts a slide of one banner width and ends the current drag.
	/// </summary>
	private void SetMove(MoveMode mode)
	{
		lastTouchX = currentX;
		fasetTouch = false;
		m_bannerMove = mode;
		bannerMoveMax = m_sizeX;
	}

	/// <summary>
	/// Follows touch state 0: a drag begins on touch, or on a move inside the button. Release, or
	/// moving past the button's horizontal span, starts a slide if the x travel exceeds 20 pixels;
	/// rightward travel gives Prev and leftward gives Next. Always returns false.
	/// </summary>
	public bool onTouchcheck(IResInput input)
	{
		switch (input.getState(0))
		{
		case IResInput.InputTouchState.INPUT_STATE_TOUCH:
			lastTouchX = input.getTouchPos().x;
			fasetTouch = true;
			break;
		case IResInput.InputTouchState.INPUT_STATE_UP:
			if (!fasetTouch)
			{
				break;
			}
			currentX = input.getTouchPos().x;
			// lastTouchX 100 and currentX 150 give -50, a rightward swipe.
			if (lastTouchX - currentX < -20f)
			{
				SetMove(MoveMode.Prev);
			}
			else if (lastTouchX - currentX > 20f)
			{
				SetMove(MoveMode.Next);
			}
			break;
		case IResInput.InputTouchState.INPUT_STATE_MOVE:
			if (input.getTouchPos().x < m_bannerTouch.Pos.x || input.getTouchPos().x > m_bannerTouch.Pos.x + m_bannerTouch.Width)
			{
				currentX = input.getTouchPos().x;
				if (lastTouchX - currentX < -20f)
				{
					SetMove(MoveMode.Prev);
				}
				else if (lastTouchX - currentX > 20f)
				{
					SetMove(MoveMode.Next);
				}
			}
			else if (!fasetTouch)
			{
				lastTouchX = input.getTouchPos().x;
				fasetTouch = true;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Draws the arrows, dots and slots offset by the entry animation; bf chooses depth 500 instead
	/// of -500 for the two cleared areas.
	/// </summary>
	public void draw(bool bf = false)
	{
		float half_touch_x_size = m_bannerTouch.Width / 2f;
		float half_touch_y_size = m_bannerTouch.Height / 2f;
		float baseX = MoveBase.pos.x + m_pos.x;
		float anime_half_x_size = m_sizeX / 2;
		float anime_half_y_size = m_sizeY / 2;
		// Draws only the centre slot, placed at baseX so that it follows the entry animation.
		System.Action b = delegate
		{
			m_bannerAnimObj_temp[1].pos_set(new UnityEngine.Vector3(baseX - anime_half_x_size + half_touch_x_size, m_pos.y - anime_half_y_size + half_touch_y_size, -600f));
			m_bannerAnimObj_temp[1].update();
			m_bannerAnimObj_temp[1].draw();
		};
		// After endMode, only the centre slot is drawn.
		if (m_not_draw)
		{
			b();
			return;
		}
		if (m_slideAnimObjL != null)
		{
			m_slideAnimObjL.m_pos.Set(baseX - 8f, m_pos.y + 35f, 0f);
			m_slideAnimObjL.Update();
			m_slideAnimObjL.Draw();
		}
		if (m_slideAnimObjR != null)
		{
			m_slideAnimObjR.m_pos.Set(baseX + 242f, m_pos.y + 35f, 0f);
			m_slideAnimObjR.Update();
			m_slideAnimObjR.Draw();
		}
		// Clears depth over a band from two widths left of the centre banner up to its left edge,
		// and over another from its right edge out to three widths right, each extended 20 pixels
		// past the banner's top and bottom.
		IRes2DManager.clearDepth(baseX - anime_half_x_size - m_sizeX * 2 + half_touch_x_size, m_pos.y - anime_half_y_size - 20f + half_touch_y_size, baseX - anime_half_x_size + half_touch_x_size, m_pos.y - anime_half_y_size + m_sizeY + 20f + half_touch_y_size, (!bf) ? (-500) : 500);
		IRes2DManager.clearDepth(baseX + anime_half_x_size + half_touch_x_size, m_pos.y - anime_half_y_size - 20f + half_touch_y_size, baseX + anime_half_x_size + m_sizeX * 3 + half_touch_x_size, m_pos.y - anime_half_y_size + m_sizeY + 20f + half_touch_y_size, (!bf) ? (-500) : 500);
		for (int i = 0; i < m_sphereAnimObj.Count; i++)
		{
			// Dot y is set to m_pos.y + 75 here each frame, overriding the + 60 used in reset.
			m_sphereAnimObj[i].m_pos.Set(baseX + sphere_posX[m_sphereAnimObj.Count, i], m_pos.y + 75f, 0f);
			m_sphereAnimObj[i].Update();
			m_sphereAnimObj[i].Draw();
		}
		// While stopped only the centre is drawn; during a slide all three are drawn, at positions
		// set by MoveBanner rather than by baseX.
		if (m_bannerMove == MoveMode.Stop && m_bannerAnimObj_temp.Count > 0)
		{
			b();
			return;
		}
		for (int i = 0; i < m_bannerAnimObj_temp.Count; i++)
		{
			m_bannerAnimObj_temp[i].update();
			m_bannerAnimObj_temp[i].draw();
		}
	}

	/// <summary>
	/// Switches the entry animation to mode 1, clears its end flag, and limits drawing to the
	/// centre slot until reset runs.
	/// </summary>
	public void endMode()
	{
		MoveBaseAnim.mode = 1;
		MoveBaseAnim.end = false;
		m_not_draw = true;
	}

	/// <summary>
	/// True once the mode-1 run started by endMode has ended.
	/// </summary>
	public bool isEndCheck()
	{
		bool boolEnabled = true;
		return MoveBaseAnim.mode == 1 && MoveBaseAnim.end == boolEnabled;
	}

	/// <summary>
	/// Returns the animation to mode 0 with its end flag cleared; m_not_draw stays set.
	/// </summary>
	public void resetAction()
	{
		MoveBaseAnim.mode = 0;
		MoveBaseAnim.end = false;
	}
}
