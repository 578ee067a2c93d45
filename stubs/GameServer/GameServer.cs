// Plain stand-in for the game's server: an HttpListener on 127.0.0.1 at the port its host gives,
// answering the POSTs that Server sends (sign-in, ping, gifts, the wallet report and query, and one
// uploaded save). It keeps one player's balances and save in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<string, int> balances = new Dictionary<string, int>();
    private string save = string.Empty, saveHash = string.Empty, saveDescription = string.Empty;

    /// <summary>Every request received, as "METHOD /path?query".</summary>
    public readonly List<string> requests = new List<string>();

    public void Start(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    /// <summary>Sets the balance of a wealth type, e.g. BONUS_RUBIES.</summary>
    public void SetBalance(string type, int balance)
    {
        lock (balances) balances[type] = balance;
    }

    public int GetBalance(string type)
    {
        int balance;
        lock (balances) balances.TryGetValue(type, out balance);
        return balance;
    }

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            string answer;
            lock (balances)
            {
                requests.Add(context.Request.HttpMethod + " " + context.Request.RawUrl);
                answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), body);
            }
            context.Response.StatusCode = answer == null ? 404 : 200;
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "not found");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    private string Answer(string path, string body)
    {
        switch (path)
        {
            case "auth":
                return "{\"bonuses\":[]}";
            case "ping":
            case "integration/gift":
                return "{}";
            case "wealth/report":
                using (JsonDocument doc = JsonDocument.Parse(body))
                {
                    foreach (JsonElement tx in doc.RootElement.EnumerateArray())
                    {
                        string type = tx.GetProperty("type").GetString();
                        int balance;
                        balances.TryGetValue(type, out balance);
                        balances[type] = balance + tx.GetProperty("value").GetInt32();
                    }
                }
                return "{}";
            case "wealth/get":
                return JsonSerializer.Serialize(balances.Select(b => new { type = b.Key, balance = b.Value }));
            case "save/upload":
                using (JsonDocument doc = JsonDocument.Parse(body))
                {
                    save = doc.RootElement.GetProperty("save").GetString();
                    saveHash = doc.RootElement.GetProperty("hash").GetString();
                    saveDescription = doc.RootElement.GetProperty("description").GetString();
                }
                return "{}";
            case "save/info":
                return JsonSerializer.Serialize(new { hash = saveHash, description = saveDescription });
            case "save/load":
                return save;
            default:
                return null;
        }
    }
}
