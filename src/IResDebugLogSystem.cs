using UnityEngine;

/// <summary>
/// IResのデバッグログ出力
/// </summary>
public class IResDebugLogSystem
{
	public static void debugLog(object message) {
		Debug.Log(message);
	}

	public static void debugLogWarning(object message) {
		Debug.LogWarning(message);
	}
}
