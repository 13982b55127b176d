/*
 * Holds battle weapons and the objects they spawn. SFRFire begins a special attack: it hides its
 * unit, plays a fire animation, and on the "attack" cue adds an SFRBullet. The SFRBullet follows
 * the unit and deals damage on each attack cue. It then plays up to three sub-bullet animations in
 * turn, applies end buffs and paralysis, and reports the end of the special attack.
 * SphereBulletWeapon and WeaponTester spawn one linked projectile per attack position.
 * WeaponHolderDataBase loads rows from weapon_pack.bytes, and WeaponHolder turns a row into six
 * weapon sets and cycles through each set's weapons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IRes.Math;
using ZenleVo;
using PsLinq;

public class SFRBullet : AttackObjectBase
{
  private BattleUnit m_target;
  private SFRFire m_weapon;
  private SFRFireV3 m_weaponV3;
  private SpriteAnimeObject m_anim = new SpriteAnimeObject();
  /// <summary>
  /// Number of sub-bullet animations played after the main one: the length of sub_bullet_effects,
  /// capped at SUBMAX.
  /// </summary>
  private int m_subBulletLength;
  /// <summary>
  /// Index of the next sub-bullet animation. Once it reaches m_subBulletLength, the bullet
  /// finishes.
  /// </summary>
  private int m_subAttackCount;
  private const int SUBMAX = 3;
  /// <summary>
  /// Used as the second getOption argument where the result is compared with 0, 1 or 2; 99 equals
  /// none of those values.
  /// </summary>
  private const int OPERROR = 99;

  public SFRBullet()
  {
  }

  /// <summary>
  /// Only m_weapon is set here, which makes Damaging build plain damage objects and Finish call
  /// SFRFire.SpBuffSet. The animation starts at sequence 0 with callback hooked up, so its attack
  /// cues deal damage.
  /// </summary>
  public static SFRBullet createObject(
    SFRFire weapon,
    BattleUnit target,
    ObjectManager manager,
    int subCount = 0)
  {
    SFRBullet sfrBullet = new SFRBullet();
    sfrBullet.m_data = weapon.m_data;
    sfrBullet.m_unit = weapon.m_unit;
    sfrBullet.m_manager = manager;
    sfrBullet.m_weapon = weapon;
    sfrBullet.m_target = target;
    sfrBullet.m_anim.copy(weapon.m_data.m_bulletAnim);
    sfrBullet.m_anim.setUserDataCallback(new SpriteAnimePlayer.userFuncCallback(sfrBullet.callback));
    sfrBullet.m_anim.ChangeSeq(0);
    sfrBullet.m_anim.Update();
    sfrBullet.m_subBulletLength = weapon.m_data.param.sub_bullet_effects.Length;
    // Example: five sub_bullet_effects give 3, and two give 2.
    if (SUBMAX <= sfrBullet.m_subBulletLength)
      sfrBullet.m_subBulletLength = SUBMAX;
    return sfrBullet;
  }

  /// <summary>
  /// Same setup as the SFRFire overload, except that only m_weaponV3 is set. This selects
  /// DamageObjectV3 and EffectObjectV3 in Damaging, and the cast to BattleUnitV3 in Finish.
  /// </summary>
  public static SFRBullet createObject(
    SFRFireV3 weapon,
    BattleUnit target,
    ObjectManager manager,
    int subCount = 0)
  {
    SFRBullet sfrBullet = new SFRBullet();
    sfrBullet.m_data = weapon.m_data;
    sfrBullet.m_unit = weapon.m_unit;
    sfrBullet.m_manager = manager;
    sfrBullet.m_weaponV3 = weapon;
    sfrBullet.m_target = target;
    sfrBullet.m_anim.copy(weapon.m_data.m_bulletAnim);
    sfrBullet.m_anim.setUserDataCallback(new SpriteAnimePlayer.userFuncCallback(sfrBullet.callback));
    sfrBullet.m_anim.ChangeSeq(0);
    sfrBullet.m_anim.Update();
    sfrBullet.m_subBulletLength = weapon.m_data.param.sub_bullet_effects.Length;
    if (SUBMAX <= sfrBullet.m_subBulletLength)
      sfrBullet.m_subBulletLength = SUBMAX;
    return sfrBullet;
  }

  /// <summary>
  /// Each frame the bullet is placed on the firing unit's position and advances its animation.
  /// Nothing more happens until the current animation ends.
  /// </summary>
  public override void update()
  {
    if (this.m_end)
      return;
    this.m_pos.x = this.m_unit.m_pos.x;
    this.m_pos.y = this.m_unit.m_pos.y;
    this.m_anim.m_pos = Common.IResToUnityVal(this.m_pos);
    this.m_anim.Update();
    if (!this.m_anim.isEnd())
      return;
    // Trace with m_subBulletLength 2: when the main animation ends, sub 0 loads (count 1). When
    // that ends, sub 1 loads (count 2). When that ends, 2 <= 2, so the bullet finishes. With 0, it
    // finishes right after the main animation.
    if (this.m_subBulletLength <= this.m_subAttackCount)
    {
      // m_end is set first so that later update calls return at once and Finish and spAttackEnd
      // run only once. Clearing skipDrawUnit shows the unit again, which SFRFire.attackAdd had
      // hidden.
      this.m_end = true;
      this.m_unit.skipDrawUnit = false;
      this.Finish(this.m_manager);
      this.m_unit.m_manager.spAttackEnd();
    }
    else
    {
      this.m_anim.copy(this.m_data.m_subBulletAnim[this.m_subAttackCount]);
      // After the copy, the sequence is restarted and the callback is hooked up again, so attack
      // cues in the sub animation also reach Damaging.
      this.m_anim.m_player.RestartSeq();
      this.m_anim.setUserDataCallback(new SpriteAnimePlayer.userFuncCallback(this.callback));
      ++this.m_subAttackCount;
    }
  }

  /// <summary>
  /// Matches by substring, so any cue word containing "attack" triggers one full damage pass. An
  /// animation with several such cues hits several times.
  /// </summary>
  private void callback(string word)
  {
    if (!word.Contains("attack"))
      return;
    this.Damaging(this.m_manager);
  }

  public override void draw() => this.m_anim.Draw();

  /// <summary>
  /// Applies one hit to every living unit returned by getTargets for the unit's army. It wraps each
  /// hit in an effect object that is added to manager.
  /// </summary>
  private void Damaging(ObjectManager manager)
  {
    List<BattleUnit> targets = this.m_unit.m_manager.getTargets(this.m_unit.getArmy());
    for (int index = 0; index < targets.Count; ++index)
    {
      if (targets[index].isAlive())
      {
        // A non-null m_weapon means the bullet came from SFRFire; otherwise its AddParam comes
        // from the SFRFireV3 weapon.
        WeaponInterface.AddParam addParam = this.m_weapon != null ? this.m_weapon.m_addParam : this.m_weaponV3.m_addParam;
        bool isShow = false;
        // When option 1 equals 1, the target is flagged m_isDamageShow and the damage object gets
        // isShow true.
        if (this.m_data != null && this.m_data.getOption(1, OPERROR) == 1)
        {
          targets[index].m_isDamageShow = true;
          isShow = true;
        }
        DamageObject at = this.m_weaponV3 == null ? new DamageObject(this.m_unit, targets[index], this.m_data.m_damagePar, addParam, true, this.m_data.IsSpecialAttack(), isShow) : (DamageObject) new DamageObjectV3(this.m_unit, targets[index], this.m_data.m_damagePar, addParam, true, this.m_data.IsSpecialAttack(), isShow);
        // The V3 effect is used only for a V3 weapon whose target still has HP. Otherwise a plain
        // EffectObject is added, which also covers V3 hits on a target at 0 HP.
        if (this.m_data != null && targets[index].m_nowHP > 0L && this.m_weaponV3 != null)
          manager.add(EffectObjectV3.createObject(this.m_data, targets[index].m_pos, targets[index], at));
        else
          manager.add(EffectObject.createObject(this.m_data, targets[index].m_pos, targets[index], at));
      }
    }
  }

  /// <summary>
  /// Runs once, after the last animation. When option 2 is 0, it applies buffs to groups 0 and 1
  /// from options 3–6 and 7–10. SFRFire.attackAdd applies the same buffs at the start when option 2
  /// is 1, so option 2 picks whether buffs come at the start or the end.
  /// </summary>
  private void Finish(ObjectManager manager)
  {
    List<BattleUnit> targets = this.m_unit.m_manager.getTargets(this.m_unit.getArmy());
    if (this.m_data != null && this.m_data.getOption(2, OPERROR) == 0)
    {
      if (this.m_weapon != null)
      {
        this.m_weapon.SpBuffSet((byte) 0, this.m_data.getOption(3, OPERROR), this.m_data.getOption(4, 0), this.m_data.getOption(5, 0), (short) this.m_data.getOption(6, 0), this.m_unit);
        this.m_weapon.SpBuffSet((byte) 1, this.m_data.getOption(7, OPERROR), this.m_data.getOption(8, 0), this.m_data.getOption(9, 0), (short) this.m_data.getOption(10, 0), this.m_unit);
      }
      else if (this.m_weaponV3 != null)
      {
        this.m_weaponV3.SpBuffSet((byte) 0, this.m_data.getOption(3, OPERROR), this.m_data.getOption(4, 0), this.m_data.getOption(5, 0), (short) this.m_data.getOption(6, 0), (BattleUnitV3) this.m_unit);
        this.m_weaponV3.SpBuffSet((byte) 1, this.m_data.getOption(7, OPERROR), this.m_data.getOption(8, 0), this.m_data.getOption(9, 0), (short) this.m_data.getOption(10, 0), (BattleUnitV3) this.m_unit);
      }
    }
    for (int index = 0; index < targets.Count; ++index)
    {
      // Raid bosses are skipped unless the param's nock_back is nonzero.
      if (this.m_data.param.nock_back != 0 || !targets[index].isRaidBoss())
      {
        if (targets[index].isAlive())
        {
          // Option 0 is the paralysis time, cast to short; 0 or a negative value means no
          // paralysis. Example: 60 sets m_palsyTime to 60 and shows a popup on each living target
          // with HP.
          short num = (short) this.m_data.getOption(0, 0);
          if (this.m_data != null && targets[index].m_nowHP > 0L && num > 0)
          {
            targets[index].m_palsy = true;
            targets[index].m_palsyTime = num;
            targets[index].createPalsyAnim();
            BattleScene.getEffectObjManager().add((BattleObject) new DmageDrawObject(targets[index], "麻痺", 10f, 20, false, false, false));
          }
        }
      }
    }
  }
}

public class SFRFire : WeaponInterface
{
  private const int OPERROR = 99;

  private SFRFire()
  {
  }

  public static SFRFire createObject(
    BattleAnimetionData data,
    BattleUnit unit,
    WeaponInterface.AddParam param)
  {
    SFRFire weaponInterface = new SFRFire();
    weaponInterface.init(unit, data, param);
    return weaponInterface;
  }

  /// <summary>
  /// Returns 0 without attacking when there are no attack positions. Otherwise it hides the unit
  /// and sets m_spAttackStart. It then plays the fire animation at the first attack position and
  /// adds an SFRBullet aimed at temp when the cue word is exactly "attack". Returns 3, while the
  /// other weapons here return 0.
  /// </summary>
  public override int attackAdd(ObjectManager manager, BattleUnit temp)
  {
    List<byte> attackPos = this.m_data.getAttackPos();
    if (attackPos.Count == 0)
      return 0;
    // When option 2 equals 1, buffs are applied at the start; SFRBullet.Finish covers the case
    // where option 2 equals 0.
    if (this.m_data != null && this.m_data.getOption(2, OPERROR) == 1)
    {
      this.SpBuffSet((byte) 0, this.m_data.getOption(3, OPERROR), this.m_data.getOption(4, 0), this.m_data.getOption(5, 0), (short) this.m_data.getOption(6, 0), this.m_unit);
      this.SpBuffSet((byte) 1, this.m_data.getOption(7, OPERROR), this.m_data.getOption(8, 0), this.m_data.getOption(9, 0), (short) this.m_data.getOption(10, 0), this.m_unit);
    }
    this.m_unit.skipDrawUnit = true;
    this.m_unit.m_spAttackStart = true;
    // Attack positions are 1-based, so position 1 maps to sequence index 0.
    BattleUnit.SpriteAnimeFirePack firePack = this.m_unit.addFireAnim(this.m_data.m_fireAnim, (short) (attackPos[0] - 1), (SpriteAnimePlayer.userFuncCallback) (w =>
    {
      if (!(w == "attack"))
        return;
      SFRBullet sfrBullet = SFRBullet.createObject(this, temp, manager);
      manager.add((BattleObject) sfrBullet);
    }), (WeaponInterface) this, true, true, false, (object) null, true, 0.0f);
    firePack.anim.ChangeSeq(0);
    return 3;
  }

  /// <summary>
  /// Gives ability opId, lasting buffTime, to targets chosen by buffTargets. 0 targets the unit
  /// itself, 1 targets every living unit in group arrysNo, 2 targets randomNum random living
  /// members of that group, and any other value targets nobody. opId 0 returns before anything
  /// else, including buffRepair.
  /// </summary>
  public void SpBuffSet(
    byte arrysNo,
    int buffTargets,
    int randomNum,
    int opId,
    short buffTime,
    BattleUnit unit)
  {
    if (opId == 0)
      return;
    switch (buffTargets)
    {
      case 0:
        unit.m_machine.m_ability4.setID(opId);
        unit.m_isBuff = true;
        unit.m_spBuffTime = buffTime;
        break;
      case 1:
        List<BattleUnit> arrys = unit.m_manager.getArrys(arrysNo);
        foreach (BattleUnit battleUnit in arrys)
        {
          if (battleUnit.isAlive())
          {
            battleUnit.m_machine.m_ability4.setID(opId);
            battleUnit.m_isBuff = true;
            battleUnit.m_spBuffTime = buffTime;
          }
        }
        break;
      case 2:
        List<BattleUnit> units = unit.m_manager.getArrys(arrysNo);
        int count1 = units.Count;
        List<int> intList = new List<int>();
        for (int index = 0; index < count1; ++index)
        {
          if (units[index].isAlive())
            intList.Add(index);
        }
        // Ordering by fresh Guids shuffles the living indices, and randomNum is then capped at
        // their count. Example: with 3 members alive, randomNum 4 buffs all 3, and randomNum 2
        // buffs two of them at random.
        int[] array = intList.OrderBy(i => Guid.NewGuid()).ToArray();
        if (intList.Count < randomNum)
          randomNum = intList.Count;
        for (int index = 0; index < randomNum; ++index)
        {
          units[array[index]].m_machine.m_ability4.setID(opId);
          units[array[index]].m_isBuff = true;
          units[array[index]].m_spBuffTime = buffTime;
        }
        break;
    }
    // Runs for every nonzero opId, even when buffTargets matched no case.
    unit.m_manager.buffRepair();
  }
}

internal class SphereBulletWeapon : WeaponInterface
{
  protected bool m_turnForward;
  protected float width = 30f;

  public SphereBulletWeapon()
  {
  }

  public static SphereBulletWeapon createObject(
    BattleAnimetionData data,
    BattleUnit unit,
    WeaponInterface.AddParam p,
    bool turnFoward = false)
  {
    SphereBulletWeapon sphereBulletWeapon = new SphereBulletWeapon();
    sphereBulletWeapon.init(unit, data, p);
    // The param's nock_back replaces the default width of 30.
    sphereBulletWeapon.width = (float) data.param.nock_back;
    sphereBulletWeapon.m_turnForward = turnFoward;
    return sphereBulletWeapon;
  }

  /// <summary>
  /// For each attack position, creates a sphere bullet from the matching entry in the unit's
  /// current sequence info and plays the fire animation there with no callback. All bullets are
  /// then linked and added together.
  /// </summary>
  public override int attackAdd(ObjectManager manager, BattleUnit temp)
  {
    List<BattleObject> l_obj = new List<BattleObject>();
    for (int index = 0; index < this.m_data.attackNum(); ++index)
    {
      // Attack positions are 1-based; subtracting 1 gives the index into the sequence info and the
      // fire animation key.
      short key = (short) (this.m_data.getAttackPos()[index] - 1);
      SphereBulletObject sphereBulletObject1 = SphereBulletObject.createObject(manager, this.m_unit, temp, this.m_data, this.m_unit.draw_obj.m_player.getSeqInfoNow()[key], this.m_addParam, this.width, this.m_turnForward);
      l_obj.Add((BattleObject) sphereBulletObject1);
      this.m_unit.addFireAnim(this.m_data.m_fireAnim, key, (SpriteAnimePlayer.userFuncCallback) null, (WeaponInterface) this, false, false, false, (object) null, false, 0.0f);
    }
    WeaponInterface.linkObjects(l_obj);
    WeaponInterface.addObjects(manager, l_obj);
    return 0;
  }
}

public class WeaponTester : WeaponInterface
{
  public WeaponTester()
  {
  }

  public static WeaponTester createObject(
    BattleAnimetionData data,
    BattleUnit unit,
    WeaponInterface.AddParam p)
  {
    WeaponTester weaponTester = new WeaponTester();
    weaponTester.init(unit, data, p);
    return weaponTester;
  }

  /// <summary>
  /// Same pattern as SphereBulletWeapon, but it uses BulletObject with width 0 and the by-ref
  /// instance overloads of linkObjects and addObjects.
  /// </summary>
  public override int attackAdd(ObjectManager manager, BattleUnit temp)
  {
    List<BattleObject> l_obj = new List<BattleObject>();
    for (int index = 0; index < this.m_data.attackNum(); ++index)
    {
      BattleObject o = (BattleObject) BulletObject.createObject(manager, this.m_unit, temp, this.m_data, this.m_unit.draw_obj.m_player.getSeqInfoNow()[this.m_data.getAttackPos()[index] - 1], this.m_addParam, 0.0f);
      l_obj.Add(o);
      this.m_unit.addFireAnim(this.m_data.m_fireAnim, (short) (this.m_data.getAttackPos()[index] - 1), (SpriteAnimePlayer.userFuncCallback) null, (WeaponInterface) this, false, false, false, (object) null, false, 0.0f);
    }
    this.linkObjects(ref l_obj);
    this.addObjects(manager, ref l_obj);
    return 0;
  }
}

public class WeaponHolderDataBase
{
  private List<string[]> m_data = new List<string[]>();
  private static WeaponHolderDataBase m_instance;

  public WeaponHolderDataBase()
  {
  }

  /// <summary>
  /// Replaces the singleton before loading, so a missing file leaves an empty instance and never
  /// null. The file is decoded as UTF-16 (Encoding.Unicode) and split into rows on '\n' and into
  /// fields on ','.
  /// </summary>
  public static void createInstance()
  {
    WeaponHolderDataBase.m_instance = new WeaponHolderDataBase();
    byte[] dat = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "weapon_pack.bytes");
    if (dat == null)
      return;
    string[] strArray = Encoding.Unicode.GetString(dat).Split('\n');
    for (int index = 0; index < strArray.Length; ++index)
      WeaponHolderDataBase.m_instance.m_data.Add(strArray[index].Split(','));
  }

  public static void deleteInstance() => WeaponHolderDataBase.m_instance = (WeaponHolderDataBase) null;

  public static WeaponHolderDataBase getInstance() => WeaponHolderDataBase.m_instance;

  public bool isData(int id) => false;

  /// <summary>
  /// Compares field 0 as text with id.ToString(). Returns the first matching row, or -1.
  /// </summary>
  public int getIndex(int id) => this.m_data == null ? -1 : this.m_data.FindIndex((Predicate<string[]>) (v => v[0] == id.ToString()));

  /// <summary>
  /// Returns null for index -1 or for an index past the row count.
  /// </summary>
  public string getData(int index, int offset) => this.m_data.Count <= index || index == -1 ? (string) null : this.m_data[index][offset];
}

public class WeaponHolder
{
  public const int MAX_WEAPON_HOLDER = 6;
  protected List<WeaponInterface> m_weapons = new List<WeaponInterface>();
  protected int m_index;

  public WeaponHolder()
  {
  }

  /// <summary>
  /// Returns null when m_index is outside the list, including when the list is empty.
  /// </summary>
  public WeaponInterface CurrentWeapon => this.m_index < 0 || this.m_index >= this.m_weapons.Count ? (WeaponInterface) null : this.m_weapons[this.m_index];

  public static WeaponHolder createObject(BattleUnit unit, UnitManager manager) => new WeaponHolder()
  {
    m_weapons = {
      unit.createWeapon(107, manager, null),
      unit.createWeapon(245, manager, null)
    }
  };

  /// <summary>
  /// Weapon number idx gets minLen idx*50: the first gets 0, the second 50, and the third 100.
  /// </summary>
  public static WeaponHolder createObjectDummey(
    BattleUnit unit,
    UnitManager manager,
    params int[] ids)
  {
    WeaponHolder weaponHolder = new WeaponHolder();
    ((IEnumerable<int>) ids).ForEach<int>((Action<int, int>) ((v, idx) => weaponHolder.m_weapons.Add(unit.createWeapon(v, manager, new WeaponInterface.AddParam()
    {
      minLen = (float) (idx * 50)
    }))));
    return weaponHolder;
  }

  /// <summary>
  /// Each helper splits a colon-separated field into values. Floats parse with the invariant
  /// culture, so "1.5" reads the same in any locale. A malformed value throws.
  /// </summary>
  private static int[] sprit_int(string data) => Array.ConvertAll<string, int>(data.Split(':'), (Converter<string, int>) (v => int.Parse(v)));

  private static float[] sprit_float(string data) => Array.ConvertAll<string, float>(data.Split(':'), (Converter<string, float>) (v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)));

  private static byte[] sprit_byte(string data) => Array.ConvertAll<string, byte>(data.Split(':'), (Converter<string, byte>) (v => byte.Parse(v)));

  /// <summary>
  /// Builds six holders from the row for id. Holder k reads fields 8k+1 to 8k+8: colon lists of
  /// weapon ids, element, lenType, minLen, damagePar, effect1, effect2 and character, matched by
  /// list position. Without a database or a matching row, it returns a single holder with weapon id
  /// and a null param.
  /// </summary>
  public static List<WeaponHolder> createObjectDummey(
    BattleUnit unit,
    UnitManager manager,
    int id)
  {
    List<WeaponHolder> weaponHolderList = new List<WeaponHolder>();
    WeaponHolderDataBase instance = WeaponHolderDataBase.getInstance();
    bool flag = false;
    if (instance != null)
    {
      int index = instance.getIndex(id);
      if (index == -1)
      {
        flag = true;
      }
      else
      {
        for (int offset1 = 0; offset1 < MAX_WEAPON_HOLDER; ++offset1)
        {
          // Example: for k=2, offset2 is 16 and fields 17–24 are read. Field 0 holds the row's id.
          int offset2 = offset1 * 8;
          int[] numArray1 = WeaponHolder.sprit_int(instance.getData(index, offset2 + 1));
          byte[] numArray2 = WeaponHolder.sprit_byte(instance.getData(index, offset2 + 2));
          byte[] numArray3 = WeaponHolder.sprit_byte(instance.getData(index, offset2 + 3));
          float[] numArray4 = WeaponHolder.sprit_float(instance.getData(index, offset2 + 4));
          float[] numArray5 = WeaponHolder.sprit_float(instance.getData(index, offset2 + 5));
          int[] numArray6 = WeaponHolder.sprit_int(instance.getData(index, offset2 + 6));
          int[] numArray7 = WeaponHolder.sprit_int(instance.getData(index, offset2 + 7));
          int[] numArray8 = WeaponHolder.sprit_int(instance.getData(index, offset2 + 8));
          WeaponHolder weaponHolder = new WeaponHolder();
          for (int index1 = 0; index1 < numArray1.Length; ++index1)
          {
            // Zero ids are skipped. When a parameter list is shorter than the id list, later
            // weapons keep the AddParam defaults for that parameter.
            if (numArray1[index1] != 0)
            {
              WeaponInterface.AddParam p = new WeaponInterface.AddParam();
              if (numArray2.Length > index1)
                p.element = numArray2[index1];
              if (numArray3.Length > index1)
                p.lenType = numArray3[index1];
              if (numArray4.Length > index1)
                p.minLen = numArray4[index1];
              if (numArray5.Length > index1)
                p.damagePar = numArray5[index1];
              if (numArray6.Length > index1)
                p.effect1 = numArray6[index1];
              if (numArray7.Length > index1)
                p.effect2 = numArray7[index1];
              if (numArray8.Length > index1)
                p.character = numArray8[index1];
              weaponHolder.m_weapons.Add(unit.createWeapon(numArray1[index1], manager, p));
            }
          }
          weaponHolderList.Add(weaponHolder);
        }
      }
    }
    else
      flag = true;
    if (flag)
    {
      List<WeaponHolder> weaponHolderList1 = weaponHolderList;
      WeaponHolder weaponHolder = new WeaponHolder();
      weaponHolder.m_weapons.Add(unit.createWeapon(id, manager, null));
      weaponHolderList1.Add(weaponHolder);
    }
    return weaponHolderList;
  }

  /// <summary>
  /// Advances before reading, so after resetIndex the first call returns weapon 1. With 3 weapons
  /// the calls give 1, 2, 0, 1, and so on.
  /// </summary>
  public WeaponInterface getNextWeapon()
  {
    if (this.m_weapons.Count == 0)
      return (WeaponInterface) null;
    this.m_index = (this.m_index + 1) % this.m_weapons.Count;
    WeaponInterface nextWeapon = this.m_weapons[this.m_index];
    return nextWeapon;
  }

  public void resetIndex() => this.m_index = 0;

  public void resetTime() => this.m_weapons.ForEach((Action<WeaponInterface>) (v => v.nextReset(true)));

  /// <summary>
  /// Resets the index and each weapon's timer and state, while resetTime leaves the index alone.
  /// </summary>
  public void resetAll()
  {
    this.m_index = 0;
    this.m_weapons.ForEach((Action<WeaponInterface>) (v =>
    {
      v.nextReset(true);
      v.reset();
    }));
  }
}

internal class WideWeaponType2 : WideWeaponType1
{
  public WideWeaponType2()
  {
  }

  /// <summary>
  /// Same as WideWeaponType1 except that m_dir is set to 45 after init.
  /// </summary>
  public static WideWeaponType2 createObject(
    BattleAnimetionData data,
    BattleUnit unit,
    WeaponInterface.AddParam p)
  {
    WideWeaponType2 wideWeaponType2 = new WideWeaponType2();
    wideWeaponType2.init(unit, data, p);
    wideWeaponType2.m_dir = 45f;
    return wideWeaponType2;
  }
}

internal class WideWeaponType3 : WideWeaponType1
{
  public WideWeaponType3()
  {
  }

  /// <summary>
  /// Same as WideWeaponType1 except that m_dir is set to 65 after init.
  /// </summary>
  public static WideWeaponType3 createObject(
    BattleAnimetionData data,
    BattleUnit unit,
    WeaponInterface.AddParam p)
  {
    WideWeaponType3 wideWeaponType3 = new WideWeaponType3();
    wideWeaponType3.init(unit, data, p);
    wideWeaponType3.m_dir = 65f;
    return wideWeaponType3;
  }
}
