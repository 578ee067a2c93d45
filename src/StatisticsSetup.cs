public enum StatisticsKind
{
	Splunk,
	PHP,
	None
}

/// <summary>
/// Statistics settings. The collectors' addresses point at this machine.
/// </summary>
public static class StatisticsSetup
{
	public static bool statisticEnabled = true;

	public static StatisticsKind statisticsKind = StatisticsKind.Splunk;

	public static string PhpUrl = "http://localhost:8081/stats.php";

	public static string splunkDomain = "localhost";

	public static int splunkPort = 9997;

	/// <summary>A device whose address starts with this sends no statistics.</summary>
	public static string ignoreIp = "203.0.113.250";

	/// <summary>3 reports every log, 2 warnings and up, 1 errors and exceptions, 0 exceptions only.</summary>
	public static int levelOfStatistic = 1;
}
