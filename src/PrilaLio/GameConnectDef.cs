/*
 * Holds static connection settings: vendor, game and version IDs, a base URL, and Triple DES key
 * and IV strings.
 */
namespace PrilaLio
{
	public class GameConnectDef
	{
		// ベンダーＩＤ
		public static int VENDOR_ID = 1;
		// ゲームＩＤ
		public static int GAME_ID = 1;
		// バージョンＩＤ
		public static int VERSION_ID = 1;
		// ベースURL
		public static string Base_URL = "http://game-check.example/proto/if/";

		// 暗号化用
		public static string Base_3DES_key = "YOUR_24_BYTE_3DES_KEY___";
		public static string Base_3DES_iv  = "YOUR_IV_";
	}
}
