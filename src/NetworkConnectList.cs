/// <summary>
/// Chooses one base address from a fixed table by index and builds protocol and web-view URLs from
/// it, while asset download URLs are built from a separately assigned resource prefix. Setting
/// CONNECT_NUMBER is the only way to change the index, and it also pushes the protocol endpoint
/// into PrilaLio.GameConnectDef.Base_URL. The URL properties compute their strings on each read, so
/// they follow the current index. Base_URL is refreshed only when CONNECT_NUMBER is set, so that
/// setter must run before protocol calls depend on it.
/// </summary>
public class NetworkConnectList
{
	/// <summary>
	/// Index into https_base_path; the nine entries allow 0 to 8. If the setter receives an
	/// out-of-range value, the value is stored first and then the HTTPS_BASE_PATH read throws
	/// IndexOutOfRangeException, so every later read of a URL property throws too.
	/// </summary>
	private static int connect_type = 0 ;
	/// <summary>
	/// Every entry matches except index 5, so only that index points at a different host.
	/// </summary>
	private static string[] https_base_path = new string[]
	{
		"https://game.example" ,
		"https://game.example"  ,
		"https://game.example"  ,
		"https://game.example"  ,
		"https://game.example" ,
		"https://game-judge.example" , 
		"https://game.example"  ,
		"https://game.example" ,
		"https://game.example",
	} ;

	/// <summary>
	/// Empty until assigned, which leaves the download paths relative. The builders append
	/// directly, so this prefix must end with its own separator: "R/" with v "12" gives
	/// "R/12/header_ggene_break.cpk".
	/// </summary>
	public static string resource_base_path = string.Empty ;

	public static int CONNECT_NUMBER
	{
		get{ return connect_type ; }
		set{
			connect_type = value ;

			PrilaLio.GameConnectDef.Base_URL = HTTPS_BASE_PATH+"/proto/if/" ; 
		}
	}

	public static string HTTPS_BASE_PATH
	{
		get{ return https_base_path[connect_type] ; }
		// Assignments are discarded, so the base can only change through CONNECT_NUMBER.
		set{ }
	}
//-------------------------------------------------
//AssetBankDownLoad
//-------------------------------------------------
	public static string createDownLoadCpkUrlPath( string v ){
		return resource_base_path+v+"/header_ggene_break.cpk";
	}
	public static string createDownLoadCpkUrlPathDir( string v ){
		// Same folder as createDownLoadCpkUrlPath, without the file name.
		return resource_base_path+v+"/";
	}
	public static string createDownLoadSoundCpkUrlPath( string v ){
		// Sound assets live under a fixed "Sound/Android/" subfolder rather than directly under
		// the version folder.
		return resource_base_path+"Sound/Android/"+v+"/header_Sound.cpk";
	}
	public static string createDownLoadSoundCpkUrlPathDir( string v ){
		return resource_base_path+"Sound/Android/"+v+"/";
	}
	public static string createSoundVersionFileUrl(){
		return resource_base_path+"Sound/Android/SoundVersion.bytes";
	}
	public static string createGraphicVersionFileUrl(){
		return resource_base_path+"ResourceVersion.bytes";
	}
	
	public static string USER_SIGNUP
	{
		// Fixed host that ignores the connect index.
		get{ return "https://id-signup.example/" ; }
	}
	public static string INFORMATION
	{
		// お知らせのURL
		get{ return HTTPS_BASE_PATH + "/wv/info/" ; }
	}
	public static string GASHA
	{
		// ガチャURL
		get{ return HTTPS_BASE_PATH + "/wv/gasha/" ; }
	}
	public static string MISSION_GASHA
	{
		// ミッションガチャURL
		get{ return HTTPS_BASE_PATH + "/wv/gcm/gasha" ; }
	}
	public static string GUILD
	{
		// ギルドURL
		get{ return HTTPS_BASE_PATH + "/wv/guild/" ; }
	}
	public static string SHOP
	{
		// ショップURL
		get{ return HTTPS_BASE_PATH + "/wv/shop/" ; }
	}
	public static string PICTURE_BOOK
	{
		// メニュー>図鑑URL
		get{ return HTTPS_BASE_PATH + "/wv/menu/picture_book/" ; }
	}
	public static string HELP
	{
		// 遊び方URL
		get{ return HTTPS_BASE_PATH + "/wv/menu/help/" ; }
	}
	public static string INVITE
	{
		// 友達招待URL
		get{ return HTTPS_BASE_PATH + "/wv/invite/" ; }
	}
	public static string RAID_BOSS
	{
		// レイドバトルURL
		get{ return HTTPS_BASE_PATH + "/wv/boss/" ; }
	}
	public static string SP_QUEST
	{
		// SPクエストURL
		get{ return HTTPS_BASE_PATH + "/wv/quest/" ; }
	}
	public static string G_COLOSSEUM
	{
		// G杯URL
		get{ return HTTPS_BASE_PATH + "/wv/gcolo/" ; }
	}
	public static string G_COLOSSEUM_MISSION
	{
		// G杯ミッションURL
		get{ return HTTPS_BASE_PATH + "/wv/gcm/event/" ; }
	}
	public static string PREMIUM_POINT
	{
		// プレミアムポイントURL
		get{ return HTTPS_BASE_PATH + "/wv/event/premium_point/" ; }
	}
	public static string CAMPAIGN_PAGE
	{
		// お知らせ詳細の「キャンペーン」のページURL
		get{ return HTTPS_BASE_PATH + "/wv/info/event.php" ; }
	}
	public static string GASHA_TUTORIAL
	{
		// ガチャチュートリアルのページURL
		get{ return HTTPS_BASE_PATH + "/wv/gasha/tutorial.php" ; }
	}
	public static string EXCHANGE
	{
		// 交換所URL
		get{ return HTTPS_BASE_PATH + "/wv/exchange/" ; }
	}
	public static string BNID_EXCHANGE
	{
		// ID問い合わせURL
		get{ return HTTPS_BASE_PATH + "/wv/bnid/inquiry/" ; }
	}
	public static string LANDALIN_LINKAGE
	{
		// ID連携のURL
		get{ return HTTPS_BASE_PATH + "/wv/bnid/?m=id_linkage" ; }
	}
	public static string LANDALIN_COMMUNITY
	{
		// コミュニティのURL
		get{ return HTTPS_BASE_PATH + "/wv/bnid/?m=community" ; }
	}
	public static string PROGRESSIVE_EVENT
	{
		// イベントプログレスのURL
		get{ return HTTPS_BASE_PATH + "/wv/event/progressive/" ; }
	}
	public static string RANDOM_EVENT
	{
		// ランダムイベントのURL
		get{ return HTTPS_BASE_PATH + "/wv/event/random/" ; }
	}
	public static string RANDOM_INFO
	{
		// ランダムイベントの「遊び方」URL
		get{ return HTTPS_BASE_PATH + "/wv/event/random/rule.php" ; }
	}
	public static string RANDOM_FRIEND_INFO
	{
		// ランダムイベントの「フレンド」URL
		get{ return HTTPS_BASE_PATH + "/wv/event/random/friend.php" ; }
	}
	public static string BUILDING_EVENT
	{
		// 建築イベントのURL
		get{ return HTTPS_BASE_PATH + "/wv/event/build/"; }
	}
	public static string EXPLOIT_EVENT
	{
		// 攻略イベントのURL
		get{ return HTTPS_BASE_PATH + "/wv/boss/exploit/" ; }
	}
	/// <summary>
	/// The four regulation URLs share one page and differ only in the p query value, plus sb=0 for
	/// the G-Menu variant.
	/// </summary>
	public static string REGULATION
	{
		// 規約
		get{ return HTTPS_BASE_PATH + "/wv/regulation/?os_type=2&p=regulation" ; }
	}
	public static string REGULATION_GMENU
	{
		// 規約G-Menu
		get{ return HTTPS_BASE_PATH + "/wv/regulation/?os_type=2&p=regulation&sb=0" ; }
	}
	public static string TRANSACTION 
	{
		// 取引法
		get{ return HTTPS_BASE_PATH + "/wv/regulation/?os_type=2&p=transaction" ; }
	}
	public static string SETTLEMENT
	{
		// 決済サービス規約
		get{ return HTTPS_BASE_PATH + "/wv/regulation/?os_type=2&p=settlement" ; }
	}

	public static string FRAE_MARKET
	{
		// Returns the web-view root itself with no page path.
		get{ return HTTPS_BASE_PATH + "/wv/" ; }
	}
}
