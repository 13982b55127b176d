/// <summary>
/// Values shared with the server.
/// </summary>
public class Define
{
	/// <summary>
	/// Campaign kinds that get_campaign_state asks for in its flag (0 asks for all of them).
	/// </summary>
	public static class CampaignRatio_T
	{
		public const byte gpoint = 1;
	}
}
