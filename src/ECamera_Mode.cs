/// <summary>
/// CameraSetEventの進行段階 (m_mode). ENDでイベント終了.
/// </summary>
public enum ECamera_Mode
{
	END_EVENT = 3,
	END = 4,
}
