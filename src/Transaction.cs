/*
 * Models wallet changes and the server calls about them. A Transaction is one change of a wealth
 * type with a balance; SerializeJson writes it to a JSON object and DeserializeJson reads it back.
 * TransactionContainer keeps a queue of transactions that round-trips as JSON under
 * "transactionQueue". ReportTransactionsRequest posts a list of them as a bare JSON array to
 * wealth/report. GetWealthRequest asks wealth/get for balances, and WealthBalance reads those one
 * object at a time. ReportTransactionsRequest can only be built through its factory, and both
 * factories pass the request through Server.WrapRequest.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// One wallet change, as reported to the server.
/// </summary>
public class Transaction : AbstractRequest {
    public WealthType type;
    public int value;
    public int balance;
    public TransactionType txType;

    /// <summary>
    /// Leaves type and txType at their first enum members and the numbers at 0.
    /// </summary>
    public Transaction() {
    }

    public Transaction(WealthType type, int value, int balance, TransactionType txType) {
        this.type = type;
        this.value = value;
        this.balance = balance;
        this.txType = txType;
    }

    /// <summary>
    /// Same path as ReportTransactionsRequest, so a Transaction sent on its own posts one object,
    /// not an array.
    /// </summary>
    public override string url {
        get { return "wealth/report"; }
    }

    public static Transaction DeserializeJson(JsonObject source) {
        if (source == null) {
            return null;
        }
        // Enum.Parse throws on a name outside WealthType or TransactionType; the long values are
        // cast to int unchecked, so a value beyond int range wraps.
        return new Transaction(
            (WealthType)Enum.Parse(typeof(WealthType), source.GetString("type")),
            (int)source.GetLong("value"),
            (int)source.GetLong("balance"),
            (TransactionType)Enum.Parse(typeof(TransactionType), source.GetString("txType")));
    }

    public override string Serialize() {
        return SerializeJson().ToString();
    }

    /// <summary>
    /// Kept apart from Serialize so that TransactionContainer and ReportTransactionsRequest can
    /// nest the object rather than its text.
    /// </summary>
    public JsonObject SerializeJson() {
        return new JsonObject {
            {"_t", "Transaction"},
            {"type", type.ToString()},
            {"value", value},
            {"balance", balance},
            {"txType", txType.ToString()}
        };
    }
}

/// <summary>
/// The wallet changes not yet reported to the server.
/// </summary>
public class TransactionContainer : RequestDecoder<TransactionContainer> {
    /// <summary>
    /// List order survives a round trip through Serialize and Deserialize.
    /// </summary>
    public List<Transaction> transactionQueue = new List<Transaction>();

    public int GetUnreportedTransactionsCount() {
        return transactionQueue.Count;
    }

    /// <summary>
    /// Null for text that is not a JSON object; a missing queue key gives an empty container.
    /// </summary>
    public static TransactionContainer Deserialize(string s) {
        JsonObject source = JsonObject.Parse(s);
        if (source == null) {
            return null;
        }
        var result = new TransactionContainer();
        JSONArray queue = source.GetArray("transactionQueue");
        if (queue != null) {
            foreach (JSONValue i in queue) {
                // An entry that is not an object gives i.Obj as null, and DeserializeJson then
                // adds a null Transaction to the queue.
                result.transactionQueue.Add(Transaction.DeserializeJson(i.Obj));
            }
        }
        return result;
    }

    public override string Serialize() {
        var queue = new JSONArray();
        foreach (Transaction tx in transactionQueue) {
            queue.Add(tx.SerializeJson());
        }
        return new JsonObject {
            {"_t", "TransactionContainer"},
            {"transactionQueue", queue}
        }.ToString();
    }
}

/// <summary>
/// Sends wallet changes to the server; the body is the array of the transactions.
/// </summary>
public class ReportTransactionsRequest : AbstractRequest {
    /// <summary>
    /// Typed as AbstractRequest, but each element must be a Transaction, because Serialize casts it
    /// and throws InvalidCastException otherwise.
    /// </summary>
    private readonly List<AbstractRequest> transactions;

    private ReportTransactionsRequest(List<AbstractRequest> transactions) {
        this.transactions = transactions;
    }

    public override string url {
        get { return "wealth/report"; }
    }

    /// <summary>
    /// Writes a bare array, unlike Transaction.Serialize, which writes one object; e.g. two
    /// transactions give [{...},{...}], and an empty list gives [].
    /// </summary>
    public override string Serialize() {
        var array = new JSONArray();
        foreach (AbstractRequest tx in transactions) {
            array.Add(((Transaction)tx).SerializeJson());
        }
        return array.ToString();
    }

    public static AbstractRequest GetReportTransactionsRequest(List<AbstractRequest> transactions) {
        return Server.WrapRequest(new ReportTransactionsRequest(transactions));
    }
}

/// <summary>
/// Asks the server for the player's balances; the answer is an array of WealthBalance.
/// </summary>
public class GetWealthRequest : AbstractRequest {
    /// <summary>
    /// There is no Serialize override here, so the body comes from the base class.
    /// </summary>
    public override string url {
        get { return "wealth/get"; }
    }

    public static AbstractRequest CreateWealthRequest() {
        return Server.WrapRequest(new GetWealthRequest());
    }
}

public class WealthBalance {
    public string type;
    public int balance;

    public static WealthBalance DeserializeJson(JsonObject source) {
        // type stays a string rather than a WealthType, so an unknown name is kept instead of
        // throwing; balance is narrowed from long to int.
        return new WealthBalance { type = source.GetString("type"), balance = (int)source.GetLong("balance") };
    }
}
