using UnityEngine;

/// <summary>
/// Counters kept in PlayerPrefs.
/// </summary>
public class Log {

	public static void LogIncrement(string key)
	{
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
	}

	/// <summary>
	/// Counts under name + n, for example "Gmini4".
	/// </summary>
	public static void LogCount(string name, int n)
	{
		LogIncrement(name + n);
	}
}
