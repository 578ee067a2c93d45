/*
 * Tests statistics reporting by reading the fake server's request log and listening on a local UDP
 * socket. Each test sets StatisticsSetup fields first and then starts the game. Events are queued
 * with StatisticCollector.Add and sent by Apply, Flush or EarlyFlush.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

public class StatisticsTests : GameTest
{
    /// <summary>
    /// Counts recorded requests to the stats endpoint that contain the given text. Callers pass
    /// spaces as '+', which is how the text appears in the query string.
    /// </summary>
    private int Sent(string text)
    {
        return server.requests.Count(r => r.StartsWith("GET /stats?s=") && r.Contains(text));
    }

    private void StartPhp()
    {
        // Selects PHP reporting and points it at the fake server's stats path.
        StatisticsSetup.statisticsKind = StatisticsKind.PHP;
        StatisticsSetup.PhpUrl = Server.url + "stats";
        StartGame();
    }

    [Fact]
    public void PhpStatisticsSendEachBatchAsAGet()
    {
        StartPhp();
        StatisticCollector.Add(new ErrorEvent("Error", "first", ""));
        StatisticCollector.Apply();
        Assert.Equal(1, Sent("first"));
        Assert.Contains("&partner=Standalone", server.requests.Last());
    }

    [Fact]
    public void SplunkStatisticsSendOneDatagramABatch()
    {
        // Port 0 lets the OS choose a free port, and that port is handed to StatisticsSetup before
        // the game starts.
        using (var udp = new UdpClient(new IPEndPoint(Dns.GetHostEntry("localhost").AddressList[0], 0)))
        {
            // A 3-second limit makes a missing datagram fail the test rather than block it.
            udp.Client.ReceiveTimeout = 3000;
            StatisticsSetup.splunkPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            StartGame();
            StatisticCollector.Add(new ErrorEvent("Error", "over udp", "stack"));
            StatisticCollector.Flush();
            var from = new IPEndPoint(IPAddress.Any, 0);
            string datagram = Encoding.UTF8.GetString(udp.Receive(ref from));
            Assert.Contains("\"message\":\"over udp\"", datagram);
            Assert.Contains("\"clientId\":\"" + GlobalSetup.deviceID + "\"", datagram);
        }
    }

    [Fact]
    public void ADeviceOnTheIgnoredAddressSendsNothing()
    {
        // Keeps the old ignoreIp so it can be put back after StartPhp. Only the start-up check
        // sees this device's address, and statistics stay disabled afterwards.
        string ignored = StatisticsSetup.ignoreIp;
        StatisticsSetup.ignoreIp = Network.player.ipAddress;
        StartPhp();
        StatisticsSetup.ignoreIp = ignored;
        Assert.False(StatisticsSetup.statisticEnabled);
        StatisticCollector.Add(new ErrorEvent("Error", "ignored", ""));
        StatisticCollector.Flush();
        Assert.Equal(0, Sent("ignored"));
    }

    [Fact]
    public void ErrorsAreFilteredByLevelAndReportedOncePerMessage()
    {
        StartPhp();
        Debug.LogWarning("a warning");
        Debug.LogError("an error");
        Debug.LogError("an error");
        StatisticCollector.Error(LogType.Exception, "a crash", "at Game", true);
        // The warning sends nothing, and the error logged twice produces one request.
        Assert.Equal(0, Sent("a+warning"));
        Assert.Equal(1, Sent("an+error"));
        Assert.Equal(1, Sent("a+crash"));
    }

    [Fact]
    public void ABatchMadeOfflineWaitsForTheNextFlush()
    {
        StartPhp();
        // While unreachable, Apply keeps the batch. EarlyFlush sends it once reachability returns.
        Application.internetReachability = NetworkReachability.NotReachable;
        StatisticCollector.Add(new ErrorEvent("Error", "offline", ""));
        StatisticCollector.Apply();
        Assert.Equal(0, Sent("offline"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        StatisticCollector.EarlyFlush();
        Assert.Equal(1, Sent("offline"));
    }
}
