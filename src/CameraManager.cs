/// <summary>
/// 戦闘カメラの設定値. CameraSetEventに渡す.
/// </summary>
public static class CameraManager
{
	/// <summary>
	/// 寄りの段階. 目標ユニットを持たない(target -1)カメラ移動で軍の代わりに渡す.
	/// </summary>
	public static class ZOOM_LEVEL
	{
		public const byte IN = 0;
	}
}
