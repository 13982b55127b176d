/*
 * Drives one weapon of a battle unit. `init` binds it to a unit, its animation data and an
 * AddParam, and then `attack` is called each step. `attack` resets the animation when the army-0
 * skill state flips, checks `IsEnabled` and finds a target. It steps the animation at the unit's
 * attack speed, and once a shot is due and the target accepts the weapon, it plays the fire sound
 * and hands off to the overridable `attackAdd`. `m_nextFlag` latches each finished animation loop
 * until `nextReset` clears it, and static helpers link, register, measure and load the spawned
 * objects.
 */
using System;
using System.Collections.Generic;
using IRes.Math;
public class WeaponInterface {
	//attackAddの戻り値 (bit0:移動停止 bit1:向き固定)
	public const int WEAPON_RESULT_NONE = 0;
	public const int WEAPON_RESULT_LINK = 1;
	public const int WEAPON_RESULT_ADD = 2;

	//オプション兵装の弾の種類 (OptionFireObjectで撃ち方を決める)
	public enum eType {
		Missile = 0,	// 普通の弾
		Penetrate = 1,	// 貫通弾
		Meteor = 2,		// 照準線を出す大型ビーム
		PowerBeam = 3,	// 大型ビーム
	}

	public BattleUnit m_unit;
	public BattleAnimetionData m_data;
	public int m_ferstAnimeNumber;
	protected bool m_nextFlag;
	protected bool m_preSkillState;
	public WeaponInterface.AddParam m_addParam;
	public WeaponInterface() 
	{
	}
	//これが有効かどうか、ここで先にチェックしてからupdateしちゃいましょ
	//etc, Skill発動時のみ有効にする、Sp攻撃発動時のみ有効にする、など
	public bool IsEnabled {
		// Skill and SP states only count for army 0, so other armies see both as false. For
		// example, an ON_USE_SKILL weapon with a skill active but an SP attack running returns
		// false. An SP_ATTACK weapon keeps `m_time` at 0 while inactive, so its animation starts
		// from the beginning when the SP attack begins. Any flag not listed falls through to the
		// SP test.
		get {
			//必要なのは発動フラグと時間チェック
			bool isSkill		= (m_unit.getArmy() == 0) && BattleScene.isSkill(0);
			bool isSpAttack 	= (m_unit.getArmy() == 0) && BattleScene.isSp() && m_unit.m_spAttackUnit == true;

			switch (this.m_data.param.active_flag) {
			case BattleAnimetionData.Parameter.ActiveFlag.ALWAYS:
				return !isSpAttack;
			case BattleAnimetionData.Parameter.ActiveFlag.ON_USE_SKILL:
				return (isSkill && (!isSpAttack));
			case BattleAnimetionData.Parameter.ActiveFlag.ON_UNUSE_SKILL:
				return (!isSkill && (!isSpAttack));
			case BattleAnimetionData.Parameter.ActiveFlag.SP_ATTACK:
				if (!isSpAttack) {
					this.m_data.m_time = 0;
				}
				return isSpAttack;
			}
			return isSpAttack;
		}
	}

	public class AddParam {
		public enum RangeType:byte
		{
			UNIT_REFARANCE = 0,		// ユニット参照
			SHORT = 1,				// 短距離
			MIDDLE = 2,				// 中距離
			LONG = 3,				// 長距離
			RAID_BOSS_SHORT = 4,	// レイドボス短距離
			RAID_BOSS_MIDDLE = 5,	// レイドボス中距離
			RAID_BOSS_LONG = 6,		// レイドボス長距離
			NO_RANGE = 9,			// 無差別 シャドウヴェール
		}

		public float damagePar = 1f;
		public byte element;
		public float minLen;
		public int effect1;
		public int effect2;
		public int character;
		public int hit;
		private byte m_lenType;
		public byte hitNum = 1;
		public int power;

		//対象攻撃武器が変わる用に
		//MountedWindowにセット
		public UnitObject rangeChangeCharacterMountedUnit {
			private get;
			set;
		}

		//対象攻撃武器が変わる用に
		//長さが変わる用に
		public byte lenType {
			// While a skill combination runs and a mounted unit is set, the mounted unit's weapon
			// type replaces the stored length type; `GetOriginalLengthType` always returns the
			// stored value.
			get {
				if(rangeChangeCharacterMountedUnit != null && BattleScene.IsSkillCombinationRunning()){
					return (byte)rangeChangeCharacterMountedUnit.getWeaponType();
				} else {
					return m_lenType;
				}
			}
			set{
				m_lenType = value;
			}
		}

		public byte GetOriginalLengthType() {
			return m_lenType;
		}

		//基本パラメータは初期値で生成
		public static AddParam createObject () {
			return new AddParam();
		}
		/// <summary>
		/// The initializer assigns through the `lenType` setter, so `type` lands in `m_lenType`.
		/// </summary>
		public static AddParam createObject (byte type, byte ele, float dmg, float min, byte hit) {
			return new AddParam(){
				damagePar = dmg,
				element = ele,
				lenType = type,
				minLen = min,
				hitNum = hit,
			};
		}
	}
	/// <summary>
	/// AddParam is a class, so the caller's object is kept and mutated here. The `hitNum` passed to
	/// `createObject` is replaced by the animation's `hit_num`.
	/// </summary>
	public void init(BattleUnit unit, BattleAnimetionData data, WeaponInterface.AddParam param) 
	{
		this.m_unit = unit;
		this.m_data = data;
		this.m_ferstAnimeNumber = FerstAttackAnimeDB.getAnimeID(unit.m_machine.m_unit.getID(), unit.m_machine.m_chara.getID());
		this.m_addParam = param;
		this.m_addParam.hitNum = data.param.hit_num;
	}


	/// <summary>
	/// Same as `init` but skips the first-attack animation lookup, so `m_ferstAnimeNumber` keeps
	/// whatever value it already had.
	/// </summary>
	public void initNoFerstAnime(BattleUnit unit, BattleAnimetionData data, WeaponInterface.AddParam param)
	{
		this.m_unit = unit;
		this.m_data = data;
		this.m_addParam = param;
		this.m_addParam.hitNum = data.param.hit_num;
	}
	
	/// <summary>
	/// The base weapon spawns nothing and returns WEAPON_RESULT_NONE. Overrides create their
	/// objects against `temp` and return the result bits.
	/// </summary>
	public virtual int attackAdd(ObjectManager manager, BattleUnit temp) {
		return 0;
	}

	public virtual int attack(ObjectManager manager) 
	{
		//スキル使用時と未使用時の切り替わり判定、条件：非SP攻撃向けの武器、スキル切り替わり対応している場合
		if(((this.m_data.param.active_flag != BattleAnimetionData.Parameter.ActiveFlag.ALWAYS) && (this.m_data.param.active_flag != BattleAnimetionData.Parameter.ActiveFlag.SP_ATTACK))){
			bool isSkill = (m_unit.getArmy() == 0) && BattleScene.isSkill(0);
			if (m_preSkillState != isSkill) {
				m_preSkillState  = isSkill;
				this.m_data.reset(true);
			}
		}
		if(!this.IsEnabled) {
			return 0;//Flags
		}
		BattleUnit temp = m_unit.getTarget();
		//SP攻撃向けの場合、ターゲットがいなかったらテキトーに良さげな相手をターゲットとして採用するように更新しておく
		if((this.m_data.param.active_flag == BattleAnimetionData.Parameter.ActiveFlag.SP_ATTACK) && (temp == null)) {
			// The fallback target is the first living unit in the list returned for army 1.
			List<BattleUnit> units = BattleScene.getUnitManager().getArrys(1);
			foreach(BattleUnit u in units) {
				if (u.isAlive()) {
					temp = u;
					break;
				}
			}
		}
		if(temp == null) {
			return 0;//Target
		}
		if(!isRequestUpdate()) {
			return 0;//InSkill
		}
		// The animation only advances after a target exists and `isRequestUpdate` agrees. A
		// positive `attackNum` means a shot fell due in this step.
		m_data.update(m_unit.getAttackSpeed());//Step
		if(m_data.attackNum() > 0) {
			//覚醒兵装チェック
			if(this.checkInvalidWeapon(temp)){
				return 0;//Target
			}
		}
		else {
			return 0;//Skip
		}

		// 攻撃SEの再生
		IResSceneManager.m_soundManager.playSe(GameParameter.createSePath(m_data.param.fire_se), 0);

		// OR keeps the flag set once any loop has ended, even if later steps report false.
		m_nextFlag |= m_data.m_oneLoopEnd;

		return attackAdd(manager, temp);
	}
	
	public virtual void update() {
		if(m_data != null)
		{
			m_data.update(m_unit.getAttackSpeed());
			this.m_nextFlag |= m_data.m_oneLoopEnd;
		}
	}
	public virtual float range() {
		if(m_data == null) {
			return 0;
		}
		return m_data.param.range;
	}
	public virtual void reset() {}
	
	public virtual BattleAnimetionData getParam() {
		return m_data;
	}
	
	public virtual BattleUnit getUnit() {
		return m_unit;
	}

	//覚醒兵装を弾くかどうか
	//覚醒兵装判定は本来AttackObjectの役目なので、そう使ってください
	public bool checkInvalidWeapon(BattleUnit target) {
		if(target.isInvalidWeapon(m_unit)) {
			BattleScene.addBattleObject(new DmageDrawObject(m_unit, "覚醒兵器無効", 11f, 0, false, false, false));
			return true;
		}
		
		return false;
	}

	[Obsolete]
	public void linkObjects(ref List<BattleObject> link) {
		linkObjects (link);
	}

	/// <summary>
	/// リスト内の武器オブジェクト同士で連携をとらせます。
	///　防御・カウンター判定を維持するために必要。
	/// </summary>
	/// <param name="link">Link.</param>
	public static void linkObjects(List<BattleObject> link) {
		// Each unordered pair is linked in both directions. Three objects give three pairs and six
		// `setLink` calls, and a list with zero or one element links nothing.
		if (link == null) {
			return;
		}

		//攻撃一覧に対して防御一覧の内容を追加する
		for (int i = 0; i < link.Count - 1; i++) {
			for (int j = i + 1; j < link.Count; j++) {
				link[i].setLink(link[j]);
				link[j].setLink(link[i]);
			}
		}
	}

	//ステップをすべきかどうか
	public virtual bool isRequestUpdate() {
		return true;
	}

	//攻撃を次のレンジに進めないようにするならば
	public virtual bool isInvalidationShock() {
		return false;
	}
	public void addObjects(ObjectManager manager, params BattleObject[] objects)
	{
		Array.ForEach(objects, manager.add);
	}
	/// <summary>
	/// リスト内の武器を、オブジェクトマネージャーに参加させます。
	/// </summary>
	/// <param name="manager">Manager.</param>
	[Obsolete]
	public void addObjects(ObjectManager manager, ref List<BattleObject> link) {
		link.ForEach (manager.add);
	}
	/// <summary>
	/// リスト内の武器を、オブジェクトマネージャーに参加させます。
	/// </summary>
	/// <param name="manager">Manager.</param>
	public static void addObjects(ObjectManager manager, List<BattleObject> link) {
		link.ForEach (manager.add);
	}

	/// <summary>
	/// Gives the gap between the units' edges: the centre distance minus both sizes. Centres 10
	/// apart with sizes 3 and 2 give 5, and overlapping units give a negative value.
	/// </summary>
	public static float unitToUnitLength(BattleUnit u1, BattleUnit u2) {
		return (float)Vector2.lenght(u1.m_pos - u2.m_pos) - 
			(u1.getSize() + u2.getSize());
	}

	public bool nextWeapon() {
		return m_nextFlag;
	}

	/// <summary>
	/// Clears the latch read by `nextWeapon` after resetting the animation.
	/// </summary>
	public void nextReset(bool time) {
		this.m_data.reset(time);
		m_nextFlag = false;
	}

	public static SpriteAnimeObject tryCreateEffect(int id) {
		if (id <= 0) {
			return null;
		}

		// The id is padded to four digits, so 7 becomes "0007_a.bytes" in the attack folder. A
		// null result means the id was not positive or the file is not in the archive.
		string path = string.Format("{0}attack/{1:0000}_a.bytes", 
		                            GameResourcesRoot.EFFECT_PATH, 
		                            id);

		if (!FileLoader.isFileInArchive (path)) {
			return null;
		}

		SpriteAnimeObject spriteAnime = new SpriteAnimeObject();
		spriteAnime.LoadFromFile(path);
		return spriteAnime;
	}
}
