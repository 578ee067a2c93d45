/*
 * Tests the Wealth wallet: balance rules, saving to PlayerPrefs for each account, life refill
 * timing and the lives-full notification. It also covers reporting transactions to the fake server
 * and to statistics, and queuing them while offline or while the server is stopped. Time-driven
 * behaviour is advanced with Engine.Run and Engine.Frame, and Restart and SignIn reload state.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class WalletTests : GameTest
{
    [Fact]
    public void WalletChangesFollowTheRulesAndAreReadBackAfterARestart()
    {
        StartGame();
        Wealth.Add(WealthType.RUBIES, 100, TransactionType.PurchaseRubies);
        // The balance is 100 - 30 = 70. Consuming more than the balance, or zero, returns false.
        Assert.True(Wealth.Consume(WealthType.RUBIES, 30, TransactionType.PurchaseLives));
        Assert.False(Wealth.Consume(WealthType.RUBIES, 500, TransactionType.PurchaseLives));
        Assert.False(Wealth.Consume(WealthType.RUBIES, 0, TransactionType.PurchaseLives));
        // Fits compares against the balance of 70, so 70 passes and 71 does not.
        Assert.True(Wealth.Fits(WealthType.RUBIES, 70));
        Assert.False(Wealth.Fits(WealthType.RUBIES, 71));

        Wealth.Set(WealthType.LIVES, 1);
        // From 1 life, converting 20 rubies leaves 50 rubies and 3 lives. The attempt with 60 then
        // fails because only 50 remain.
        Assert.True(Wealth.ConvertRubiesToLives(20));
        Assert.Equal(50, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(3, Wealth.Get(WealthType.LIVES));
        Assert.False(Wealth.ConvertRubiesToLives(60));
        Wealth.ReturnLife();
        // Both setting 9 lives and gifting 3 more are capped at RubySetup.MaxLives.
        Wealth.Set(WealthType.LIVES, 9);
        Assert.Equal(RubySetup.MaxLives, Wealth.Get(WealthType.LIVES));
        Wealth.Add(WealthType.LIVES, 3, TransactionType.LifeGift);
        Assert.Equal(RubySetup.MaxLives, Wealth.Get(WealthType.LIVES));

        // Reloading prefs and calling Init shows that both balances were saved.
        PlayerPrefs.Reload();
        Wealth.Init();
        Assert.Equal(50, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(RubySetup.MaxLives, Wealth.Get(WealthType.LIVES));
    }

    [Fact]
    public void PremiumKeepsLivesOkAndAReturnedLifeIsNotAdded()
    {
        StartGame();
        Wealth.Set(WealthType.LIVES, 0);
        Assert.False(Wealth.IsLivesOk());
        // With a premium account, zero lives still counts as OK, and a returned life is not added.
        // After premium is removed, the same call adds one.
        Wealth.Set(WealthType.PREMIUM_ACCOUNT, 1);
        Assert.True(Wealth.IsLivesOk());
        Wealth.ReturnLife();
        Assert.Equal(0, Wealth.Get(WealthType.LIVES));
        Wealth.RemoveEnchant(WealthType.PREMIUM_ACCOUNT);
        Wealth.ReturnLife();
        Assert.Equal(1, Wealth.Get(WealthType.LIVES));
        // The NO_ADS enchant does not make the account premium.
        Wealth.GiveEnchant(WealthType.NO_ADS);
        Assert.True(Wealth.IsNoAdsAccount());
        Assert.False(Wealth.IsPremiumAccount());
    }

    [Fact]
    public void EachAccountReadsItsOwnWalletAfterARestart()
    {
        StartGame();
        Wealth.Add(WealthType.RUBIES, 10, TransactionType.BonusIncome);
        SignIn();
        Wealth.Add(WealthType.RUBIES, 5, TransactionType.BonusIncome);
        // The signed-in wallet holds the guest's 10 plus the 5 added after sign-in. Clearing
        // currentAuth makes ReadPrefs return the guest wallet of 10.
        Assert.Equal(15, IntegrationUtils.ReadPrefs("wealth", ServerSynchronizedWealth.Deserialize).Get(WealthType.RUBIES));
        Auth.currentAuth = null;
        Assert.Equal(10, IntegrationUtils.ReadPrefs("wealth", ServerSynchronizedWealth.Deserialize).Get(WealthType.RUBIES));
        // Unreadable data under "wealth" makes Init start from zero rather than fail.
        PlayerPrefs.SetString("wealth", "{broken");
        Wealth.Init();
        Assert.Equal(0, Wealth.Get(WealthType.RUBIES));

        // After a restart, the guest still reads 10 and the signed-in account still reads 15.
        Restart();
        Assert.Equal(10, Wealth.Get(WealthType.RUBIES));
        SignIn();
        Assert.Equal(15, Wealth.Get(WealthType.RUBIES));
    }

    [Fact]
    public void LivesGrowOverTimeAndTheFullLivesNotificationIsScheduled()
    {
        StartGame();
        Wealth.Set(WealthType.LIVES, 0);
        // Two hours at zero lives yields 4 lives, one per 30 minutes. The next life is then
        // between 1 and 1800 seconds away.
        Wealth.LastHeartIncrease = DateTime.UtcNow.AddHours(-2);
        Wealth.CheckAndGiveLives();
        Assert.Equal(4, Wealth.Get(WealthType.LIVES));
        float delay = Wealth.GetNextWealthUpdateDelay(WealthType.LIVES);
        Assert.InRange(delay, 1, 1800);

        // The schedule is cleared so that Single sees only this call. Passing true schedules
        // nothing, while false schedules the message about `delay` seconds from now.
        Notifications.scheduled.Clear();
        The.paymentService.NotifyWhenLivesFull(true);
        Assert.Empty(Notifications.scheduled);
        The.paymentService.NotifyWhenLivesFull(false);
        Assert.Equal("Your lives are full! Come back and play.", Notifications.scheduled.Single().Value);
        Assert.InRange((Notifications.scheduled[0].Key - DateTime.UtcNow).TotalSeconds, delay - 5, delay + 1);
    }

    [Fact]
    public void AfterARestartTheNextLifeComesWhenItsPartlyEarnedHalfHourEnds()
    {
        StartGame();
        Wealth.Set(WealthType.LIVES, 3);
        // With 3 lives and 3599 seconds elapsed, one life is earned on restart and 1799 seconds of
        // the next have passed. After about a second more, the fifth life arrives and no refill is
        // pending.
        Wealth.LastHeartIncrease = DateTime.UtcNow.AddSeconds(-3599);
        Wealth.SaveCurrentState();
        Restart();
        Assert.Equal(4, Wealth.Get(WealthType.LIVES));
        Thread.Sleep(1100);
        Engine.Run(1.1f);
        Assert.Equal(5, Wealth.Get(WealthType.LIVES));
        Assert.Equal(0, Wealth.GetNextWealthUpdateDelay(WealthType.LIVES));
    }

    [Fact]
    public void SpendingALifeFromFullStartsTheRefillTimer()
    {
        StartGame();
        // Spending a life from full starts a timer of about 1800 seconds. Adding the life back
        // locally clears it.
        Assert.True(Wealth.Consume(WealthType.LIVES, 1, TransactionType.SpendLife));
        Assert.InRange(Wealth.GetNextWealthUpdateDelay(WealthType.LIVES), 1790, 1800);
        Wealth.AddLocally(WealthType.LIVES, 1, TransactionType.LifeGift, DateTime.UtcNow);
        Assert.Equal(0, Wealth.GetNextWealthUpdateDelay(WealthType.LIVES));
    }

    [Fact]
    public void EveryChangeIsReportedToTheServerAndToStatistics()
    {
        StatisticsSetup.statisticsKind = StatisticsKind.PHP;
        StatisticsSetup.PhpUrl = Server.url + "stats";
        StartGame();
        Wealth.Add(WealthType.RUBIES, 40, TransactionType.PurchaseRubies);
        Assert.True(Wealth.Consume(WealthType.RUBIES, 15, TransactionType.PurchaseLives));
        // The server ends at 40 - 15 = 25, and each of the two changes sends one TransactionReport
        // request.
        Assert.Equal(25, server.GetBalance("RUBIES"));
        Assert.Equal(2, server.requests.Count(r => r.StartsWith("GET /stats") && r.Contains("TransactionReport")));
    }

    [Fact]
    public void ChangesMadeOfflineAreQueuedAndSentOnceTheNetworkIsBack()
    {
        StartGame();
        SignIn();
        // While offline, the transaction stays queued through 10.1 seconds of frames. Once
        // reachable, the next 10.1 seconds send it and the server balance becomes 10.
        Application.internetReachability = NetworkReachability.NotReachable;
        Wealth.Add(WealthType.RUBIES, 10, TransactionType.BonusIncome);
        Assert.Equal(1, Wealth.GetUnreportedTransactionsCount());
        Engine.Run(10.1f);
        Assert.Equal(1, Wealth.GetUnreportedTransactionsCount());

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Run(10.1f);
        Assert.Equal(0, Wealth.GetUnreportedTransactionsCount());
        Assert.Equal(10, server.GetBalance("RUBIES"));
    }

    [Fact]
    public void AChangeTheServerDoesNotTakeIsQueued()
    {
        StartGame();
        // With the server stopped, the transaction is still counted as unreported after a frame.
        server.Stop();
        Wealth.Add(WealthType.RUBIES, 10, TransactionType.BonusIncome);
        Engine.Frame();
        Assert.Equal(1, Wealth.GetUnreportedTransactionsCount());
    }

    [Fact]
    public void BonusRubiesOnTheServerAreConsumedThereAndCreditedHere()
    {
        StartGame();
        // Server BONUS_RUBIES are moved into RUBIES on both sides, leaving the bonus at zero. The
        // extra 21 seconds show they are not credited twice.
        server.SetBalance("BONUS_RUBIES", 30);
        server.SetBalance("NO_ADS", 1);
        SignIn();
        Engine.Run(1.2f);
        Assert.Equal(30, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(0, server.GetBalance("BONUS_RUBIES"));
        Assert.Equal(30, server.GetBalance("RUBIES"));
        Assert.True(Wealth.IsNoAdsAccount());
        Engine.Run(21f);
        Assert.Equal(30, Wealth.Get(WealthType.RUBIES));
    }

    [Fact]
    public void ServerBalancesWaitWhileLocalChangesAreUnreported()
    {
        StartGame();
        server.SetBalance("PREMIUM_ACCOUNT", 1);
        SignIn();
        // While the local change is still unreported, the server's PREMIUM_ACCOUNT flag is not
        // applied within 1.2 seconds.
        Application.internetReachability = NetworkReachability.NotReachable;
        Wealth.Add(WealthType.RUBIES, 10, TransactionType.BonusIncome);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Run(1.2f);
        Assert.False(Wealth.IsPremiumAccount());
    }
}
