using System;

/// <summary>
/// ローカル通知の登録。端末のローカル通知（LocalNotification）に登録・削除する。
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
	/// time に message を通知する
	/// </summary>
	public static void pushLocal(string message, DateTime time)
	{
		LocalNotification.Schedule(message, time);
	}

	/// <summary>
	/// 登録されている通知をすべて削除
	/// </summary>
	public static void deletePushObjects()
	{
		LocalNotification.CancelAll();
	}
}
