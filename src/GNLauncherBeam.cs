/*
 * Runs a beam that waits a fixed number of updates, then sweeps one full turn around a fixed point
 * and damages each enemy unit once. A factory copies data, owner and weapon into the beam. When
 * the countdown ends, update registers each living target with the sweep angle at which the beam
 * reaches it, then advances the angle every frame. Each frame, late arrivals are registered if not
 * yet passed, and CollisionCheck damages units the beam box touches or the sweep has passed. When
 * the turn completes, the owner is restored to its start position and registered units never hit
 * are damaged.
 */
using System.Collections.Generic;
using System.Linq;

public class GNLauncherBeam : AttackObjectBase
{
	/// <summary>
	/// Each factory sets just one of m_weapon and m_weaponV3, which DamageTo uses to pick the
	/// damage and effect classes; the delay of 65 counts update calls, not seconds.
	/// </summary>
	public static GNLauncherBeam createObject(GNLauncherWeapon weapon, ObjectManager manager, UnityEngine.Vector2 pos, IRes.Math.Vector2 startPos)
	{
		GNLauncherBeam gnlauncherBeam = new GNLauncherBeam();
		gnlauncherBeam.m_data = weapon.m_data;
		gnlauncherBeam.m_unit = weapon.m_unit;
		gnlauncherBeam.m_manager = manager;
		gnlauncherBeam.m_weapon = weapon;
		gnlauncherBeam.m_position = pos;
		gnlauncherBeam.m_first = false;
		gnlauncherBeam.start_pos = startPos;
		gnlauncherBeam.m_timer = 65;
		return gnlauncherBeam;
	}
	public static GNLauncherBeam createObject(GNLauncherWeaponV3 weapon, ObjectManager manager, UnityEngine.Vector2 pos, IRes.Math.Vector2 startPos)
	{
		GNLauncherBeam gnlauncherBeam = new GNLauncherBeam();
		gnlauncherBeam.m_data = weapon.m_data;
		gnlauncherBeam.m_unit = weapon.m_unit;
		gnlauncherBeam.m_manager = manager;
		gnlauncherBeam.m_weaponV3 = weapon;
		gnlauncherBeam.m_position = pos;
		gnlauncherBeam.m_first = false;
		gnlauncherBeam.start_pos = startPos;
		gnlauncherBeam.m_timer = 65;
		return gnlauncherBeam;
	}
	public static GNLauncherBeam createObject(GNLauncherWeaponV3 weapon, BattleUnit target, ObjectManager manager, UnityEngine.Vector2 pos, IRes.Math.Vector2 startPos)
	{
		GNLauncherBeam gnlauncherBeam = new GNLauncherBeam();
		gnlauncherBeam.m_data = weapon.m_data;
		gnlauncherBeam.m_unit = weapon.m_unit;
		gnlauncherBeam.m_manager = manager;
		gnlauncherBeam.m_weaponV3 = weapon;
		gnlauncherBeam.m_position = pos;
		gnlauncherBeam.m_first = false;
		gnlauncherBeam.start_pos = startPos;
		gnlauncherBeam.m_timer = 65;
		return gnlauncherBeam;
	}
	public override void update()
	{
		if (this.m_end)
		{
			return;
		}
		// Countdown phase: the sweep does not move until m_timer reaches zero, and on that call
		// every living target is registered with no filter.
		if (this.m_timer > 0)
		{
			this.m_timer -= 1;
			if (this.m_timer == 0)
			{
				IEnumerable<BattleUnit> enemies = this.m_unit.m_manager.getTargets(this.m_unit.getArmy()).Where((BattleUnit _enemy) => _enemy.isAlive());
				using (IEnumerator<BattleUnit> enumerator = enemies.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						BattleUnit enemy = enumerator.Current;
						this.AddEnemy(enemy, delegate(float _dummy)
						{
							return true;
						});
					}
				}
			}
		}
		else
		{
			// Advances at 3π radians per second; starting from π, the end test m_direction > 3π is
			// met after one full turn, about two thirds of a second.
			this.m_direction += 9.42477798f * UnityEngine.Time.deltaTime;
			if (this.m_direction - 3.14159274f > 6.28318548f)
			{
				this.m_end = true;
			}
			this.UpdateEnemies();
			this.CollisionCheck();
			// The collision pass has already run on this final frame, so units the beam reaches
			// now are hit before the leftover damage below.
			if (this.m_end)
			{
				this.m_unit.m_manager.spAttackEnd();
				this.m_unit.skipDrawUnit = false;
				this.m_unit.m_pos = this.start_pos;
				this.m_unit.m_move.copy(this.start_pos);
				this.m_unit.draw_obj.Update();
				IEnumerable<BattleUnit> enemies2 = this.m_unit.m_manager.getTargets(this.m_unit.getArmy()).Where((BattleUnit _enemy) => _enemy.isAlive());
				using (List<GNLauncherBeam.EnemySave>.Enumerator enumerator2 = this.m_targetEnemies.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						GNLauncherBeam.EnemySave enemy = enumerator2.Current;
						// Units already in m_hitEnemies are skipped so none is damaged twice; the
						// rest are damaged at their own positions if still alive and listed as
						// targets.
						if (!this.m_hitEnemies.Any((short _id) => enemy.id == _id))
						{
							BattleUnit battleUnit = enemies2.FirstOrDefault((BattleUnit _enemy) => _enemy.m_id == enemy.id);
							if (battleUnit != null)
							{
								this.DamageTo(battleUnit, battleUnit.m_pos);
							}
						}
					}
				}
			}
		}
	}
	private void AddEnemy(BattleUnit enemy, GNLauncherBeam.CanAdd canAdd)
	{
		// Angle from m_position to the enemy, in (0, 2π]; values below π/2 are lifted by 2π into
		// [π/2, 5π/2), and adding π/2 on storage maps them onto [π, 3π), the range m_direction
		// sweeps. Example: an enemy with equal y and larger x gives atan2(0, negative) + π = 2π,
		// stored as 5π/2, where GetVector returns 2π and the beam points along +x.
		float num = UnityEngine.Mathf.Atan2(this.m_position.y - enemy.m_pos.y, this.m_position.x - enemy.m_pos.x) + 3.14159274f;
		if (num < 1.57079637f)
		{
			num += 6.28318548f;
		}
		if (canAdd(num))
		{
			this.m_targetEnemies.Add(new GNLauncherBeam.EnemySave(enemy.m_id, num + 1.57079637f));
		}
	}
	private void UpdateEnemies()
	{
		List<BattleUnit> targets = this.m_unit.m_manager.getTargets(this.m_unit.getArmy());
		for (int i = 0; i < targets.Count; i++)
		{
			BattleUnit battleUnit = targets[i];
			if (battleUnit.isAlive())
			{
				if (!this.m_targetEnemies.Any((GNLauncherBeam.EnemySave _enemy) => _enemy.id == battleUnit.m_id))
				{
					// Later units are registered only if the sweep has not yet passed their angle,
					// so passed units get no end-of-sweep damage.
					this.AddEnemy(battleUnit, (float _vector) => _vector + 1.57079637f >= this.m_direction);
				}
			}
		}
	}
	private float GetVector()
	{
		// Converts the sweep angle to the beam's pointing angle in [0, 2π], a quarter turn behind
		// m_direction.
		float num = this.m_direction - 1.57079637f;
		if (num < 0f)
		{
			num += 6.28318548f;
		}
		else if (num > 6.28318548f)
		{
			num -= 6.28318548f;
		}
		return num;
	}
	private void CollisionCheck()
	{
		float vector = this.GetVector();
		float num = 6.28318548f - vector;
		// (num2, num3) is the centre of a WIDTH by HEIGHT box lying along the beam, reaching from
		// m_position out to 5000 and 50 to either side; num4 and num5 are its low corner before
		// rotation.
		float num2 = this.m_position.x + UnityEngine.Mathf.Cos(vector) * 2500f;
		float num3 = this.m_position.y + UnityEngine.Mathf.Sin(vector) * 2500f;
		float num4 = num2 - 2500f;
		float num5 = num3 - 50f;
		List<BattleUnit> targets = this.m_unit.m_manager.getTargets(this.m_unit.getArmy());
		for (int i = 0; i < targets.Count; i++)
		{
			BattleUnit battleUnit = targets[i];
			if (battleUnit.isAlive())
			{
				if (!this.m_hitEnemies.Any((short _id) => battleUnit.m_id == _id))
				{
					IRes.Math.Vector2 m_pos = battleUnit.m_pos;
					float num6 = m_pos.x - num2;
					float num7 = m_pos.y - num3;
					float num8 = UnityEngine.Mathf.Cos(num);
					float num9 = UnityEngine.Mathf.Sin(num);
					// Rotates the unit about the box centre by the opposite angle num, making the
					// box axis-aligned; clamping then gives the box's nearest point.
					float num10 = num8 * num6 - num9 * num7 + num2;
					float num11 = num9 * num6 + num8 * num7 + num3;
					float num12 = UnityEngine.Mathf.Clamp(num10, num4, num4 + 5000f);
					float num13 = UnityEngine.Mathf.Clamp(num11, num5, num5 + 100f);
					float num14 = num10 - num12;
					float num15 = num11 - num13;
					// Compares fourth powers of the offsets against 900, so a unit inside the box,
					// with zero offset, always counts as touched.
					bool flag = num14 * num14 * (num14 * num14) + num15 * num15 * (num15 * num15) < 900f;
					GNLauncherBeam.EnemySave enemySave = this.m_targetEnemies.FirstOrDefault((GNLauncherBeam.EnemySave _enemy) => _enemy.id == battleUnit.m_id);
					// A registered unit whose stored angle the sweep has passed counts as hit even
					// when the box misses it, so a unit jumped over between frames is still hit.
					bool flag2 = enemySave != null && enemySave.vector < this.m_direction;
					if (flag || flag2)
					{
						// Recording the id keeps later frames and the end-of-sweep pass from
						// damaging this unit again.
						this.m_hitEnemies.Add(battleUnit.m_id);
						this.DamageTo(battleUnit, m_pos);
					}
				}
			}
		}
	}
	private void DamageTo(BattleUnit enemy, IRes.Math.Vector2 position)
	{
		// Units already at zero HP get no damage or effect.
		if (enemy.m_nowHP <= 0L)
		{
			return;
		}
		WeaponInterface.AddParam addParam = (this.m_weapon == null) ? this.m_weaponV3.m_addParam : this.m_weapon.m_addParam;
		if (this.m_weaponV3 != null)
		{
			DamageObject damageObject = new DamageObjectV3(this.m_unit, enemy, this.m_data.m_damagePar, addParam, true, this.m_data.IsSpecialAttack(), false);
			this.m_manager.add(EffectObjectV3.createObject(this.m_data, position, enemy, damageObject));
		}
		else
		{
			DamageObject damageObject2 = new DamageObject(this.m_unit, enemy, this.m_data.m_damagePar, addParam, true, this.m_data.IsSpecialAttack(), false);
			this.m_manager.add(EffectObject.createObject(this.m_data, position, enemy, damageObject2));
		}
	}
	private const float FIRST_VECTOR = 3.14159274f;
	private const float ANIMATION_VECTOR = 1.57079637f;
	private const float WIDTH = 5000f;
	private const float HEIGHT = 100f;
	/// <summary>
	/// Sweep angle, starting at FIRST_VECTOR.
	/// </summary>
	private float m_direction = 3.14159274f;
	private short m_timer;
	/// <summary>
	/// Ids of units this beam has already damaged.
	/// </summary>
	private List<short> m_hitEnemies = new List<short>();
	private List<GNLauncherBeam.EnemySave> m_targetEnemies = new List<GNLauncherBeam.EnemySave>();
	/// <summary>
	/// Owner position restored when the sweep ends.
	/// </summary>
	private IRes.Math.Vector2 start_pos;
	private UnityEngine.Vector2 m_position;
	private GNLauncherWeapon m_weapon;
	private GNLauncherWeaponV3 m_weaponV3;
	/// <summary>
	/// A registered unit id with the sweep angle at which the beam reaches it.
	/// </summary>
	private class EnemySave
	{
		public EnemySave(short id_, float vector_)
		{
			this.id = id_;
			this.vector = vector_;
		}
		public short id { get; private set; }
		public float vector { get; private set; }
	}
	/// <summary>
	/// Filter AddEnemy applies to a unit's unshifted angle before registering it.
	/// </summary>
	private delegate bool CanAdd(float vector);
}
