/*
 * Drives a battlefield of 25 unit slots and a pool of 144 beam slots. Start gives each enemy and
 * friend fire flag its own random deadline. Update fires each flag whose deadline has passed
 * through fb_e or fb_f and then sets a new deadline. create_beam claims the first free beam slot
 * and aims and instantiates a prefab there, and All_char_main_loop releases slots whose GameObject
 * no longer exists. Slot 0 of ai_num, speed_x and speed_y belongs to the ace, which the public
 * setters switch to ACE_MOVE.
 */
using UnityEngine;

public class All_Char_control : MonoBehaviour
{
	public struct Beam_manager
	{
		public int obj_num;
		public int type;
		public bool available;
	}
	
	public struct Shot_state
	{
		public bool shot_wait_flag;
		public float shot_wait_time;
	}
	
	public struct Char_manager
	{
		public int type;
	}
	
	/// <summary>
	/// Unit slot count; the loops over ai_num run 0 to 24, and check_hit splits this range into 0
	/// to 12 and 13 to 24.
	/// </summary>
	private const int unit_count = 25;

	private const int friend_count = 12;
	
	private const int enemy_count = 12;
	
	private const int AI_WAIT = 0;
	private const int AI_MOVE = 1;
	private const int AI_LL_ATTACK = 2;
	private const int AI_HOLD = 3;
	
	private const int ACE_WAIT = 100;
	private const int ACE_MOVE = 101;
	
	private const float shot_fill_time = 1.5f;
	
	private const float char_size = 5.5f;
	
	private const double max_screen_top = 120;
	private const double max_screen_bottom = -110;
	
	private const double max_screen_right = 190;
	private const double max_screen_left = -200;
	
	public GameObject[] beam_obj;
	
	public GameObject beam_prefab_friend;
	public GameObject beam_prefab_enemy;
	
	private double speed_rate = 3;
	
	public Main_Camera_Script mcs;
	
	Beam_manager[] beam_dat;
	
	public int[] ai_num;
	public int[] ai_num_sub;
	public double[] speed_x;
	public double[] speed_y;
	
	private Shot_state[] shot_dat;
	
	private float game_over_time;

	public Vector2[] ch_distination;
	
	public int lock_tag;
	
	public bool game_pause = false;
	
	public Fire_button_enemy fb_e;
	public Fire_button_friend fb_f;
	
	private float[] fire_enemy_time;
	private float[] fire_friend_time;

	// Use this for initialization
	void Start ()
	{
		// The pool size 144 is repeated as a literal in All_char_main_loop and create_beam, so all
		// three must change together; beam_obj must hold at least 144 entries because a slot index
		// is used directly as its index.
		beam_dat = new Beam_manager[144];
		shot_dat = new Shot_state[unit_count];
		ch_distination = new Vector2[unit_count];
		
		// The timer arrays take their length from the static flag arrays that Fire_button_enemy
		// and Fire_button_friend allocate in Awake, so those Awake calls must have run first or
		// push_flag is still null.
		fire_enemy_time = new float[Fire_button_enemy.push_flag.Length];
		fire_friend_time = new float[Fire_button_friend.push_flag.Length];
		
		for(int i = 0; i < Fire_button_enemy.push_flag.Length; i++)
		{
			// The first enemy shot is due getRandom(30) tenths of a second plus 3 s from now; for
			// example, a roll of 15 gives Time.time + 4.5.
			fire_enemy_time[i] = Time.time + (float)(((float)GameParameter.getRandom(30)/10f) + 3f);
		}
		
		for(int i = 0; i < Fire_button_friend.push_flag.Length; i++)
		{
			fire_friend_time[i] = Time.time + (float)(((float)GameParameter.getRandom(50)/10f) + 4f);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each fire index has its own deadline, and the next deadline is set before firing,
		// getRandom(40)/10 + 1 s later, so an index fires at most once per frame.
		for(int i = 0; i < Fire_button_enemy.push_flag.Length; i++)
		{
			if(fire_enemy_time[i] < Time.time)
			{
				fire_enemy_time[i] = Time.time + (float)(((float)GameParameter.getRandom(40)/10f) + 1f);
				fb_e.Fire_Weapon_enemy(i);
			}
		}
		
		for(int i = 0; i < Fire_button_friend.push_flag.Length; i++)
		{
			if(fire_friend_time[i] < Time.time)
			{
				// Friend indices wait getRandom(60)/10 + 2 s between shots.
				fire_friend_time[i] = Time.time + (float)(((float)GameParameter.getRandom(60)/10f) + 2f);
				fb_f.Fire_Weapon_friend(i);
			}
		}
	}
	
	void All_char_main_loop()
	{
		for(int i = 0; i < unit_count; i++)
		{
			// Units in AI_WAIT or AI_LL_ATTACK skip collision checking.
			if(ai_num[i] != AI_WAIT && ai_num[i] != AI_LL_ATTACK)
			{
				check_collision(i);//当たり判定
			}
		}
		
		for(int i = 0; i < 144; i++)
		{
			if(beam_dat[i].available == true)
			{
				// Unity converts a destroyed GameObject to false, so a destroyed beam reaches the
				// else branch, and its slot is released with obj_num -1 for create_beam to reuse.
				if(beam_obj[beam_dat[i].obj_num])
				{
					/*何かに当たった？ */
					check_hit(i);
				}
				else
				{
					beam_dat[i].obj_num = -1;
					beam_dat[i].type = 0;
					beam_dat[i].available = false;
				}
			}
		}
		Check_target();
	}
	
	public bool check_char_collision(int num,float move_x,float move_y,float r1)
	{
		
		return false;
	}
	
	void check_collision(int num)
	{
	}
	
	private void check_hit(int num)
	{
		int start;
		int end;

		Vector2 vec = beam_obj[beam_dat[num].obj_num].GetComponent<beam_control>().Get_position();

		// A type 1 (friend) beam is tested against unit slots 13 to 24 and any other type against
		// slots 0 to 12; end is exclusive.
		if(beam_dat[num].type == 1)
		{
			start = 13;
			end = unit_count;
		}
		else
		{
			start = 0;
			end = 13;
		}
		
	}
	
	void Ace_ai()
	{
	}
	
	void com_ai(int num)
	{
	}
	
	void Turn_char(int own,float x,float y)
	{
	}
	
	/// <summary>
	/// Maps an angle in degrees to a direction by linear interpolation rather than trigonometry: 0
	/// gives (0,1), 90 gives (-1,0), 180 gives (0,-1), 270 gives (1,0), and 45 gives (-0.5,0.5), so
	/// diagonal results are shorter than length 1.
	/// </summary>
	void Create_velocity(double char_angle,ref float x,ref float y)
	{
		double angle = char_angle;
		
		double cal_x = angle;
		double cal_y = angle;
		
		
		if(angle > 360)
		{
			cal_x -= 360;
			cal_y -= 360;
		}
		
		if(angle > 90)
		{
			double cal = cal_x - 90;
			cal_x = 90 - cal;
		}
		cal_x /= -90;
		
		
		// Above 270 the folded x would exceed 1, so this pulls it back; 315 folds to 1.5, and
		// subtracting 45/90*2 = 1 leaves 0.5.
		if(angle > 270)
		{
			double cal = angle - 270;
			cal = cal / 90 * 2;
			cal_x -= cal;
		}
		
		
		// Above 180, y is mirrored around 360, so 270 becomes 90 and then 0 after the shift below,
		// while 315 becomes 45 and then yields 0.5.
		if(angle > 180)
		{
			cal_y = (cal_y - 360) * -1;
		}
		cal_y -= 90;
		cal_y = cal_y * -1 / 90;
		
		x = (float)cal_x;
		y = (float)cal_y;
	}
	
	double get_angle(Vector2 vec1,Vector2 vec2)
	{
		// Returns the direction of vec1 - vec2 in degrees counterclockwise from +y, in the range
		// (0, 360]: straight up gives 360 rather than 0, left 90, down 180 and right 270, which
		// are the angles Create_velocity expects.
		float my_x = vec1.x - vec2.x;
		float my_y = vec1.y - vec2.y;
	
		
		float r = Mathf.Atan2(my_x,my_y);
		r = r*57.29578f;
		
		
		if(r < 0)
		{
			r *= -1;
		}
		else
		{
			r = 360 - r;
		}

		return r;
	}
	
	public void set_ace_speed_x(double ace_speed_x)
	{
		// Index 0 is the ace; setting either speed also puts it into ACE_MOVE, and set_state
		// likewise writes only index 0.
		speed_x[0] = ace_speed_x;
		ai_num[0] = ACE_MOVE;
	}
	
	public void set_ace_speed_y(double ace_speed_y)
	{
		speed_y[0] = ace_speed_y;
		ai_num[0] = ACE_MOVE;
	}
	
	public int get_state(int num)
	{
		return ai_num[num];
	}
	
	public void set_state(int state)
	{
		ai_num[0] = state;
	}
	
	bool check_collision_line(Vector2 current,Vector2 dist,float r1,float r2,int char_num)
	{
		float x = 0f;
		float y = 0f;
		// The loop steps from current by the direction times 2*r1, at most 200 times, and stops
		// once both coordinates are flagged as past dist; a zero x component counts as already
		// past. The method returns false in every case.
		Create_velocity(get_angle(current,dist),ref x,ref y);
		
		x = x * (r1*2);
		y = y * (r1*2);
		
		bool end_flag = false;
		bool end_flag2 = false;
		
		for(int i = 0; i < 200; i++)
		{
			current.x += x;
			current.y += y;

			if(x > 0)
			{
				if(current.x > dist.x)
				{
					end_flag = true;
				}
			}
			else if(x < 0)
			{
				if(current.x < dist.x)
				{
					end_flag = true;
				}
			}
			else
			{
				end_flag = true;
			}
			
			if(y > 0)
			{
				if(current.y > dist.y)
				{
					end_flag2 = true;
				}
			}
			else if(x < 0)
			{
				if(current.y < dist.y)
				{
					end_flag2 = true;
				}
			}
			else
			{
				end_flag2 = true;
			}
			
			if(end_flag && end_flag2)
			{
				break;
			}
		}
		
		return false;
	}
	
	public void fire_beam()
	{
	}
	
	public void Hand_fight()
	{
	}
	
	public int Get_char_near(Vector2 vec2,int start,int end)
	{
		float near_distance = 99999;
		int near_num = start;
		return near_num;
	}
	
	public void create_beam(Vector2 vec_start,Vector2 vec_dist,int type)
	{
		
		// If all 144 slots are in use, the search leaves now_num at 0 and slot 0 is overwritten.
		int now_num = 0;
		
		for(int i = 0; i < 144; i++)
		{
			if(beam_dat[i].available == false)
			{
				now_num = i;
				break;
			}
		}
		
		float r_x = vec_dist.x - vec_start.x;
		float r_y = vec_dist.y - vec_start.y;
		

		// Uses the same angle convention as get_angle but for dist - start, so r is the
		// counterclockwise-from-up angle of the start-to-target direction, applied as the Z
		// rotation.
		float r = Mathf.Atan2(r_x,r_y);
		r = r*57.29578f;

		if(r < 0)
		{
			r *= -1;
		}
		else
		{
			r = 360 - r;
		}
		
		// Only types 1 and 2 instantiate a prefab; any other type still marks the slot available
		// with whatever beam_obj already holds.
		if(type == 1)
		{
			beam_obj[now_num] = Instantiate(beam_prefab_friend,new Vector3(vec_start.x,vec_start.y,0),Quaternion.Euler(0f,0f,r));
		}
		else if(type == 2)
		{
			beam_obj[now_num] = Instantiate(beam_prefab_enemy,new Vector3(vec_start.x,vec_start.y,0),Quaternion.Euler(0f,0f,r));
		}
		
		beam_dat[now_num].available = true;
		// obj_num always equals the slot index, which is how All_char_main_loop and check_hit find
		// the beam's GameObject.
		beam_dat[now_num].obj_num = now_num;
		beam_dat[now_num].type = type;
	}
	
	void Check_target(){}
	
	public void Change_weapon(int num)
	{
	}
	
	public int Get_lock_tag()
	{
		return lock_tag;
	}
}
