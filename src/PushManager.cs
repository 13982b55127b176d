using System;
using System.Collections.Generic;

/// <summary>
/// ローカル通知の登録。端末の通知は作り直していないので、登録した通知(PushObject)を持っておく。
/// </summary>
public class PushManager
{
	/// <summary>
	/// 通知メッセージの種類
	/// </summary>
	public enum PushMessageType
	{
		TEST = 0,                   // テスト
		MATERIAL_ENHANCEMENT = 1,   // 再強化終了
		TASK = 2,                   // ジャンク終了
	}

	/// <summary>
	/// 登録したローカル通知
	/// </summary>
	public class PushObject
	{
		public string message;
		public DateTime time;
	}

	public static List<PushObject> m_pushObjects = new List<PushObject>();

	/// <summary>
	/// time に message を通知する
	/// </summary>
	public static void pushLocal(string message, DateTime time)
	{
		m_pushObjects.Add(new PushObject { message = message, time = time });
	}

	/// <summary>
	/// 登録されている通知をすべて削除
	/// </summary>
	public static void deletePushObjects()
	{
		m_pushObjects.Clear();
	}
}
