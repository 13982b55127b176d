/// <summary>
/// Plain data for one trade entry. The byte m_state takes values that match the ordinals of State
/// (Dammy is 0, RUN_REPLY is 8), and the constructor leaves no field null.
/// </summary>
public class TradeInfo
{
	public enum State
	{
		Dammy,
		RUN_CANCEL,
		RUN_CANCEL2,
		EXIT_CANCEL,
		EXIT_CANCEL2,
		EXIT_TIMEOUT,
		EXIT_SUCCESS,
		RUN_REQUEST,
		RUN_REPLY
	}
	public ALVEDEX_FriendInfo m_friendInfo;
	public ALVEDEX_FriendInfo m_requestInfo;
	public int m_controlIndex;
	public string m_time;
	public byte m_state;
	public TradeInfo()
	{
		this.m_state = 0;
		this.m_controlIndex = 0;
		this.m_friendInfo = new ALVEDEX_FriendInfo();
		this.m_requestInfo = new ALVEDEX_FriendInfo();
		this.m_time = string.Empty;
	}
}
