/*
 * Queues game stats and deduplicated log events in a static list and ships them as one GameUpdate
 * through a reporter chosen in Init. Init must run first: without a client, Flush and EarlyFlush
 * send nothing and Error drops events, while Add still queues. Apply sends when the queue exceeds
 * maxCount, and the queue is cleared only after a Write returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StatisticCollector
{
	/// <summary>
	/// With 0, Apply flushes as soon as one item is queued.
	/// </summary>
	private static int maxCount = 0;

	private static List<GameStat> requests = new List<GameStat>(StatisticCollector.maxCount);

	private static HashSet<string> reportedErrors = new HashSet<string>();

	private static AbstractStatisticReporter client;

	public static void Init()
	{
		try
		{
			string ipAddress = Network.player.ipAddress;
			// Matching the ignored address prefix disables statistics and leaves client null.
			if (ipAddress.StartsWith(StatisticsSetup.ignoreIp))
			{
				StatisticsSetup.statisticEnabled = false;
			}
			else
			{
				StatisticsKind statisticsKind = StatisticsSetup.statisticsKind;
				if (statisticsKind != StatisticsKind.Splunk)
				{
					if (statisticsKind != StatisticsKind.PHP)
					{
						// Other kinds get the no-op reporter, which is never initialized.
						StatisticCollector.client = new EmptyStatisticCollector();
						UnityEngine.Debug.Log("Statistic disabled for flash");
					}
					else
					{
						StatisticCollector.client = new PhpReporter();
						StatisticCollector.client.Init();
					}
				}
				else
				{
					// The client is assigned before its Init so the catch below can shut it down
					// if Init throws.
					StatisticCollector.client = new SplunkUdpReporter();
					StatisticCollector.client.Init();
					UnityEngine.Debug.Log("Statistic enabled");
				}
			}
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.Log("Failed to init stat client:" + ex);
			if (StatisticCollector.client != null)
			{
				StatisticCollector.client.Shutdown();
				StatisticCollector.client = null;
			}
		}
	}

	public static void Apply()
	{
		if (StatisticCollector.requests.Count > StatisticCollector.maxCount)
		{
			StatisticCollector.Flush();
		}
	}

	public static void EarlyFlush()
	{
		// Same checks as Flush; when offline or disabled the queue is kept as it is for a later
		// attempt.
		if (StatisticsSetup.statisticEnabled && StatisticCollector.client != null && Application.internetReachability != NetworkReachability.NotReachable)
		{
			string clientUid = string.Format("{0}", GlobalSetup.deviceID);
			if (StatisticCollector.requests.Count == 0)
			{
				return;
			}
			GameUpdate gameUpdate = new GameUpdate(StatisticCollector.requests, clientUid, SystemInfo.processorType, SystemInfo.graphicsDeviceName, Auth.GetClientUid());
			StatisticCollector.client.Write(gameUpdate);
			StatisticCollector.requests.Clear();
		}
	}

	public static void Flush()
	{
		if (StatisticsSetup.statisticEnabled && Application.internetReachability != NetworkReachability.NotReachable && StatisticCollector.client != null)
		{
			string clientUid = string.Format("{0}", GlobalSetup.deviceID);
			if (StatisticCollector.requests.Count == 0)
			{
				return;
			}
			GameUpdate gameUpdate = new GameUpdate(StatisticCollector.requests, clientUid, SystemInfo.processorType, SystemInfo.graphicsDeviceName, Auth.GetClientUid());
			StatisticCollector.client.Write(gameUpdate);
			StatisticCollector.requests.Clear();
		}
	}

	public static void Add(GameStat stat)
	{
		StatisticCollector.requests.Add(stat);
	}

	public static void Error(LogType type, string logString, string stackTrace, bool flush)
	{
		// Severity gate by levelOfStatistic: 3 or more keeps every type, 2 drops Log, 1 also drops
		// Warning, 0 keeps only Exception, and below 0 drops all four checked types.
		if (StatisticsSetup.levelOfStatistic < 3 && type == LogType.Log)
		{
			return;
		}
		if (StatisticsSetup.levelOfStatistic < 2 && type == LogType.Warning)
		{
			return;
		}
		if (StatisticsSetup.levelOfStatistic < 1 && type == LogType.Error)
		{
			return;
		}
		if (StatisticsSetup.levelOfStatistic < 0 && type == LogType.Exception)
		{
			return;
		}
		if (StatisticsSetup.statisticEnabled && StatisticCollector.client != null)
		{
			// Each type plus message pair is reported once per run; the set is never cleared, so a
			// repeat with a different stack trace is still skipped.
			if (StatisticCollector.reportedErrors.Contains(type + logString))
			{
				return;
			}
			StatisticCollector.reportedErrors.Add(type + logString);
			StatisticCollector.requests.Add(new ErrorEvent(type.ToString(), logString, stackTrace));
			// flush forces an immediate send; otherwise Apply sends once the queue passes
			// maxCount.
			if (flush)
			{
				StatisticCollector.Flush();
			}
			else
			{
				StatisticCollector.Apply();
			}
		}
	}
}
