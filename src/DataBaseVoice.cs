/*
 * Loads per-character battle voice IDs from a UTF-16 text file into a dictionary keyed by
 * character ID, with one ID list for each of the four situations in Type. getVoice and getVoiceNum
 * read that dictionary once create has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using ZenleVo.Text;

/// <summary>
/// ボイスデータベース
/// </summary>
public static class DataBaseVoice {
	public const int NUM_TYPE = 4; // データのタイプ数
	/// <summary>
	/// データのタイプ
	/// </summary>
	public enum Type {
		START=0, // 発進時
		WIN=1, // 勝利時
		LOSE=2, // 敗北時
		COMBINATION=3, // コンビネーション発動時
		MAX=NUM_TYPE,
	};

	// キャラID=>戦闘時に使用するボイス
	static private Dictionary<long, int[][]> c_voiceDB = new Dictionary<long, int[][]>();

	static public void create () {

		byte[] buffer = FileLoader.load(GameResourcesRoot.DATA_BASE_PATH + "chara_voice.bytes");
		if (buffer == null) return;

		// バイトバッファから文字列へ
		string TextALL = System.Text.Encoding.Unicode.GetString(buffer);
		
		// 読み込んだテキストデータを改行文字で分割して配列にする
		string[] DataArray = TextALL.Split('\n');
		
		// ！！1行目は凡例なので読み込みのときは無視
		for(int i = 1; i < DataArray.Length; i++)
		{
			string LineString = DataArray[i];

			if(LineString == String.Empty)
				continue;

			// 区切り文字で行を分解
			string[] cmd = LineString.Split(new char[]{','});
			
			// A line needs the character ID plus four colon-separated lists, as in
			// "101,1:2:3,4,5,6"; any extra fields are ignored.
			if(cmd.Length < 5){continue;} // キャラIDと４種類
			
			int charaId = PsText.TryParseInt(cmd[0], 0);
			
			int[][] indexes = new int[NUM_TYPE][];
			for(int j = 0; j < indexes.Length; ++j) indexes[j] = Array.ConvertAll( cmd[j+1].Split(':'), v => PsText.TryParseInt(v, 0) );
			// A later line with the same ID replaces the earlier one.
			c_voiceDB[charaId] = indexes;
		}
	}

	/// <summary>
	/// キャラのボイス取得（該当IDがない場合は0）
	/// </summary>
	static public int getVoice(long charaId, Type type, int idx=0)
	{
		int[][] volceOne;
		if(0 <= idx && c_voiceDB.TryGetValue(charaId, out volceOne)) {
			int[] volce = volceOne[(int)type];
			// The index wraps around the list. With a START list of [1,2,3], idx 4 gives 4 % 3 =
			// 1, which is voice 2.
			return volce[idx % volce.Length];
		}
		return 0;
	}

	/// <summary>
	/// キャラのボイス数取得
	/// </summary>
	static public int getVoiceNum(long charaId, Type type)
	{
		int[][] volceOne;
		if(c_voiceDB.TryGetValue(charaId, out volceOne)) {
			int[] volce = volceOne[(int)type];
			return volce.Length;
		}
		return 0;
	}
}
