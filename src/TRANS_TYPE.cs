/// <summary>
/// IRes_TransAnimeObject.SetModeに渡す再生方向. 0でキー順、1で逆順に動く.
/// </summary>
public static class TRANS_TYPE
{
	public const int OUT_TO_MOVE = 0;
	public const int MOVE_TO_OUT = 1;
}
