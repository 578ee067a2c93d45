/*
 * Defines statistics records that turn themselves into JSON objects tagged by "_t": an error event
 * and a wallet transaction. GameUpdate gathers a list of these records, together with the client's
 * identity, into one JSON document.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// One statistics record.
/// </summary>
public abstract class GameStat
{
	public abstract JsonObject SerializeJson();
}

public class ErrorEvent : GameStat
{
	public string type;
	public string message;
	public string stack;

	public ErrorEvent(string type, string message, string stack)
	{
		this.type = type;
		this.message = message;
		this.stack = stack;
	}

	public override JsonObject SerializeJson()
	{
		return new JsonObject { { "_t", "ErrorEvent" }, { "type", type }, { "message", message }, { "stack", stack } };
	}
}

/// <summary>
/// A wallet change, as a statistics record.
/// </summary>
public class TransactionReport : GameStat
{
	public WealthType type;
	public int value;
	public int balance;
	public TransactionType txType;

	public TransactionReport(WealthType type, int value, int balance, TransactionType txType)
	{
		this.type = type;
		this.value = value;
		this.balance = balance;
		this.txType = txType;
	}

	public override JsonObject SerializeJson()
	{
		// Enums are written by name, e.g. "RUBIES", not by number.
		return new JsonObject { { "_t", "TransactionReport" }, { "type", type.ToString() }, { "value", value }, { "balance", balance }, { "txType", txType.ToString() } };
	}

	/// <summary>
	/// Adds the record and calls Apply at once, rather than waiting for more records to gather.
	/// </summary>
	public static void ReportConsume(WealthType type, int value, int balance, TransactionType txType)
	{
		StatisticCollector.Add(new TransactionReport(type, value, balance, txType));
		StatisticCollector.Apply();
	}
}

/// <summary>
/// One batch of records sent by a statistics reporter.
/// </summary>
public class GameUpdate
{
	private readonly List<GameStat> stats;
	private readonly string clientId, cpu, gpu, uid;

	public GameUpdate(List<GameStat> stats, string clientId, string cpu, string gpu, string uid)
	{
		this.stats = stats;
		this.clientId = clientId;
		this.cpu = cpu;
		this.gpu = gpu;
		this.uid = uid;
	}

	/// <summary>
	/// Records are serialized in list order; an empty list gives an empty "stats" array.
	/// </summary>
	public string Serialize()
	{
		JSONArray statsJson = new JSONArray();
		foreach (GameStat stat in stats)
		{
			statsJson.Add(stat.SerializeJson());
		}
		return new JsonObject { { "_t", "GameUpdate" }, { "clientId", clientId }, { "cpu", cpu }, { "gpu", gpu }, { "uid", uid }, { "stats", statsJson } }.ToString();
	}
}
