public static class BattleParams
{
	// 弾移動速度
	public const float BALLET_SPEED = 6.0f;

	// 射撃ウェイト
	public const byte WEAPON_WAIT_TIME = 80;
	
	// 単発射撃ウェイト
	public const byte WEAPON_WAIT_TIME_ONE = 20;
	
	// クリティカル判定率
	public const float CRILTICAL_RATE = 1.3f;

	// 格闘の踏み込みフレーム数 (-T/2からT/2まで)
	public const int CLOSE_ANIM_TIME = 10;

	// 通常攻撃の射程距離
	public static readonly float[] AttackRange = new float[] {
		0, // MS.AttackRange.NONE
		25.0f, // MS.AttackRange.CLOSE 近距離
		200.0f, // MS.AttackRange.MIDDLE 中距離
		300.0f, // MS.AttackRange.FAR 遠距離
		250.0f, // === MS.AttackRange.SKILL コロシアム専用 ===
	};

	// ユニット大きさ
	public static readonly byte[] UnitSize = new byte[] {
		30,			// ユニット
		45,			// 戦艦
		50,			// やさしい戦艦
		135, 		// アクアスフィア
		30,			// 偵察機
		180, 		// レイドボス
	};

	// ユニット描画サイズ
	public static readonly byte[] UnitDrawSize = new byte[] {
		0,			// ユニット
		1,			// 戦艦
		1,			// やさしい戦艦
		1,			// アクアスフィア
		1,			// 偵察機
		1,			// レイドボス
	};

	// 攻撃攻撃タイプ
	public enum ActionType {
		Dummey,
		Close,
		Middle,
		Far,
		RaidBoss_Close,
		RaidBoss_Middle,
		RaidBoss_Far,
	}
}
