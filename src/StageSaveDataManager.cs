using UnityEngine;

/// <summary>
/// Remembers the last stage the player opened from the quest list, so the list opens on it next
/// time. Kept in PlayerPrefs.
/// </summary>
public class StageSaveDataManager
{
	private const string LAST_STAGE_KEY = "StageSaveDataLastStage";
	private const string SERIES_KEY = "StageSaveDataSeries";

	public static StageSaveDataManager m_instance = null;

	private string m_lastStage;
	private string m_series;

	/// <summary>
	/// Creates the shared instance on the first call and loads it; later calls keep it.
	/// </summary>
	public static void createInstance()
	{
		if (m_instance != null)
		{
			return;
		}
		m_instance = new StageSaveDataManager();
		m_instance.m_lastStage = PlayerPrefs.GetString(LAST_STAGE_KEY, null);
		m_instance.m_series = PlayerPrefs.GetString(SERIES_KEY, null);
	}

	/// <summary>
	/// Sets the series and the stage last opened; nothing is written until save.
	/// </summary>
	public void serNumber(string series, string stage)
	{
		m_series = series;
		m_lastStage = stage;
	}

	/// <summary>
	/// The last stage opened, or null when none was saved.
	/// </summary>
	public string getLastStage()
	{
		return string.IsNullOrEmpty(m_lastStage) ? null : m_lastStage;
	}

	public void save()
	{
		PlayerPrefs.SetString(LAST_STAGE_KEY, m_lastStage ?? string.Empty);
		PlayerPrefs.SetString(SERIES_KEY, m_series ?? string.Empty);
		PlayerPrefs.Save();
	}
}
