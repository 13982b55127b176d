using System.Collections.Generic;
using static PrilaLio.GameConnectProt;

public class StepUpConfirmData_V3
{


	/// <summary>
	/// -1 and an empty string mean no item or rank has been chosen for confirmation yet.
	/// </summary>
	public int Type = -1;
	public string ConfirmItemId = string.Empty;
	public int ConfirmWakeRank = -1;
	/// <summary>
	/// Stays 0 until it is set.
	/// </summary>
	public int ConfirmNeedCpital;
	/// <summary>
	///	現在の上限レベル.
	/// </summary>
	public int LevelBefore;
	/// <summary>
	///	想定した咲き返し後の上限レベル.
	/// </summary>
	public int LevelAfter;
	/// <summary>
	///	咲き返しのベースになるMS.
	/// </summary>
	public AceMSObject beforeMS = new AceMSObject();
	/// <summary>
	///	咲き返しのベースになるパイロット.
	/// </summary>
	public AceCharaObject beforeChara = new AceCharaObject();
	/// <summary>
	///	咲き返しの情報一覧.
	/// </summary>
	public Dictionary<int, int> StepUpCoreData = new Dictionary<int, int>();
	/// <summary>
	///	本人が保持している文字列.
	/// </summary>
	public List<string> CoreData = new List<string>();
	/// <summary>
	///	保持している咲き返しの情報一覧..
	/// </summary>
	public Dictionary<int, int> PossessionCoreData = new Dictionary<int, int>();
	/// <summary>
	///	咲き返しで必要なパイロットセーブデータ.
	/// </summary>
	public v3_character_save_data_ace CharacterSaveData = new v3_character_save_data_ace();
	/// <summary>
	///	咲き返しで必要なMSセーブデータ.
	/// </summary>
	public v3_unit_save_data_ace UnitSaveData = new v3_unit_save_data_ace();
}
