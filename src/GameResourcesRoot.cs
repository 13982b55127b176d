//
//対ゲームリソース

using System;

/// <summary>
/// ゲームリソースのルート
/// </summary>
public class GameResourcesRoot
{
    // アーカイブファイルを使うかどうか

    public const bool USE_ARCHIVE = true;
    //読み込みのルートとしてResourceフォルダーが挟まっているので
    public const string GGENE_ROOT = "Resource/";
    
    // ゲームのバージョン画面上部に表記しているもの
    public static string GAME_CREATE_TIME = "2013/02/07_01";
    /// <summary>
    /// These are static and writable, unlike the consts above, so they can be reassigned at run
    /// time.
    /// </summary>
    public static string DEBUG_GAME_VERSION = "00.01.21";
    public static string GAME_VERSION = "000001";
    
    //セーブデータの保存位置
    private static string MountPath = String.Copy(UnityEngine.Application.persistentDataPath+"/"); 
    
    //要素別のパス
    public static string UNIT_PATH = GGENE_ROOT + "unit/";
    /// <summary>
    /// Resource paths are relative and share the "Resource/" prefix. For example, DATA_BASE_PATH is
    /// "Resource/database/", which BattleGameParam joins with XML file names.
    /// </summary>
    public static string BGM_PATH = GGENE_ROOT + "bgm/";
    public static string TEXTURE_PATH = GGENE_ROOT + "tex/";
    public static string CHARCTER_PATH = GGENE_ROOT + "charcter/";
    public static string SE_PATH = GGENE_ROOT + "se/";
    public static string MAP_PATH = GGENE_ROOT + "map/";
    public static string EFFECT_PATH = GGENE_ROOT + "effect/";
    public static string DATA_BASE_PATH = GGENE_ROOT + "database/";
    public static string INTAEFACE_PATH = GGENE_ROOT + "Interfaces/";
    public static string MENU_PATH = GGENE_ROOT + "menu/";
    /// <summary>
    /// Built from MENU_PATH, giving "Resource/menu/data/anim/". Static initializers run in textual
    /// order, so MENU_PATH must stay declared above this line; otherwise ANIM_PATH would be built
    /// from null and become just "data/anim/".
    /// </summary>
    public static string ANIM_PATH = MENU_PATH + "data/anim/";
    public static string VOICE_PATH = GGENE_ROOT + "voice/";
    public static string V3_PATH = GGENE_ROOT + "v3/";
    
    /// <summary>
    /// The archive file sits in the same persistent data directory as the save files. getRootPath
    /// returns that directory with its trailing slash.
    /// </summary>
    public static string getMountPath()     { return MountPath + "ggene_break.cpk"; }
    public static string getRootPath()      { return MountPath; }
    
    /// <summary>
    /// Each save path is rebuilt on every read by appending a fixed file name to MountPath, which
    /// is set once when the type initializes.
    /// </summary>
    public static string SAVE_FILE_PATH     { get { return getSavePath(); } }
    private static string getSavePath()     { return MountPath + "file1.bytes"; }
    
    public static string SAVE_FILE_PATH2   { get { return getSavePath2(); } }
    private static string getSavePath2()   { return MountPath + "file01.bytes"; }
    
    public static string SAVE_FILE_PATH3   { get { return getSavePath3(); } }
    private static string getSavePath3()   { return MountPath + "file_V3.bytes"; }
    
    public static string TUTORIAL_SAVE_FILE_PATH  { get { return getTutorialSavePath(); } }
    private static string getTutorialSavePath()     { return MountPath + "file2.bytes"; }
    
    public static string STAGE_SAVE_FILE_PATH  { get { return getTutorialSavePath(); } }
    private static string getStageSavePath()     { return MountPath + "file3.bytes"; }

    public static string SAVE_FILE_PATH4   { get { return getSavePath4(); } }
    private static string getSavePath4()   { return MountPath + "file_ListCallSave.bytes"; }
    
    /// <summary>
    /// These two build the path inline instead of through a private helper; the result has the same
    /// form.
    /// </summary>
    public static string SAVE_FILE_ALVEDEXCondition     { get { return MountPath + "Condition.bytes"; } }
    public static string SAVE_FILE_ALVEDEXPushSave     { get { return MountPath + "PushState.bytes"; } }


    /// <summary>
    /// The info and lock files are file4 and file5 in the same directory.
    /// </summary>
    public static string INFO_SAVE_FILE_PATH    { get { return getInfoSavePath(); } }
    private static string getInfoSavePath()     { return MountPath + "file4.bytes"; }

    public static string LOCK_SAVE_FILE_PATH    { get { return getLockSavePath(); } }
    private static string getLockSavePath()     { return MountPath + "file5.bytes"; }

    /// <summary>
    /// Log files take the names file11 through file15.
    /// </summary>
    public static string LOG_MS_SAVE_FILE_PATH  { get { return getLogMsSavePath(); } }
    private static string getLogMsSavePath()    { return MountPath + "file11.bytes"; }
    public static string LOG_CHAR_SAVE_FILE_PATH { get { return getLogCharSavePath(); } }
    private static string getLogCharSavePath()    { return MountPath + "file12.bytes"; }
    public static string LOG_SHIP_SAVE_FILE_PATH { get { return getLogShipSavePath(); } }
    private static string getLogShipSavePath()    { return MountPath + "file13.bytes"; }
    public static string LOG_OP_SAVE_FILE_PATH { get { return getLogOpSavePath(); } }
    private static string getLogOpSavePath()    { return MountPath + "file14.bytes"; }
    public static string LOG_ITEM_SAVE_FILE_PATH { get { return getLogItemSavePath(); } }
    private static string getLogItemSavePath()    { return MountPath + "file15.bytes"; }
 
    
    //スクリーンショットの保存位置
    public static string SCREENSHOT_FILE_PATH { get { return getScreenshotPath(); } }
    public static string SAVE_FILE_IDFV_ANDROIDID { get { return MountPath + "file_sfia.bytes"; } }
    public static string SAVE_FILE_PUSH_PATH     { get { return getPushSavePath(); } }
    private static string getPushSavePath() { return MountPath + "file16.bytes"; }
    
    /// <summary>
    /// Uses persistentDataPath directly, so the screenshot lands in the same directory as
    /// MountPath, named screen.png.
    /// </summary>
    private static string getScreenshotPath()     { return UnityEngine.Application.persistentDataPath+"/screen.png"; }

    /// <summary>
    /// Same pattern: a fixed file name appended to MountPath.
    /// </summary>
    public static string SAVE_FILE_TEST     { get { return getSaveTest(); } }
    private static string getSaveTest()     { return MountPath + "test.bytes"; }
}
