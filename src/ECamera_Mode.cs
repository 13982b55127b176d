/// <summary>
/// CameraSetEventの進行段階 (m_mode). ENDでイベント終了.
/// </summary>
public enum ECamera_Mode
{
	WAIT = 0,
	MOVE = 1,
	TOUCH_WAIT = 2,
	END_EVENT = 3,
	END = 4,
}
