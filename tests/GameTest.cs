using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and empty PlayerPrefs, with its own game server stand-in.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly GameServer server;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Auth.currentAuth = null;
        Auth.loginData = new LoginData();
        The.progress = null;
        The.level = The.nextLevel = null;
        The.gameKind = GameKind.Campaign;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.lastURL = null;
        GlobalSetup.fakePurchases = GlobalSetup.editorEnabled = false;
        StatisticsSetup.statisticEnabled = true;
        StatisticsSetup.statisticsKind = StatisticsKind.Splunk;
        server = Program.StartServer();
    }

    public void Dispose()
    {
        server.Stop();
    }

    /// <summary>What Unity does at launch: the loader object, then its first frame.</summary>
    protected static void StartGame()
    {
        new GameObject("Loader").AddComponent<LoaderLogic>();
        Engine.Frame();
    }

    /// <summary>A new run on the same machine: no objects, nobody signed in, PlayerPrefs read back from their file.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        PlayerPrefs.Reload();
        Auth.currentAuth = null;
        The.progress = null;
        StartGame();
    }

    protected static void SignIn()
    {
        Auth.Authorize(The.paymentService.GetAuthRequest(), null);
        Engine.Frame();
    }

    /// <summary>The newest live component of type T in the scene, or null.</summary>
    protected static T Find<T>() where T : Component
    {
        return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).LastOrDefault(c => c != null);
    }
}
