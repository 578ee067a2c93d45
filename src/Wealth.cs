/*
 * Keeps the player's resource balances and enchants in static state, persists them to prefs and
 * reports changes made through Add, Consume and GiveEnchant to the server. Init must run first: it
 * loads playerWealth and the queue of unsent transactions, falling back to empty ones.
 * ReportConsume queues any transaction it cannot send, and ReportPaymentsCoroutine, started by
 * OnAuthorized, resends that queue every ten seconds. Lives also refill over time:
 * CheckAndGiveLives grants one per 1800 seconds since LastHeartIncrease and schedules the next
 * check through incomeMap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Wealth {

    /// <summary>
    /// Null until Init runs. Get, HasEnchant, Add and Consume check for that, while the other
    /// members use it directly.
    /// </summary>
    public static ServerSynchronizedWealth playerWealth;

    /// <summary>
    /// Holds transactions the server has not yet accepted; Init replaces this initial empty
    /// instance with the saved one.
    /// </summary>
    static TransactionContainer transactionContainer = new TransactionContainer();

    static DictionaryFixed<WealthType, DateTimeTimer> incomeMap = new DictionaryFixed<WealthType, DateTimeTimer>();

    public static DateTime LastHeartIncrease {
        get => playerWealth.LastHeartIncrease;
        set => playerWealth.LastHeartIncrease = value;
    }

    public static void Init() {
        playerWealth = IntegrationUtils.ReadPrefs("wealth", ServerSynchronizedWealth.Deserialize);
        if (playerWealth == null) {
            playerWealth = new ServerSynchronizedWealth();
        }

        transactionContainer = IntegrationUtils.ReadPrefs("wealthTransactions", TransactionContainer.Deserialize);
        if (transactionContainer == null) {
            transactionContainer = new TransactionContainer();
        }

    }

    public static void SaveCurrentState() {
        Integration.SaveToPrefs("wealth", playerWealth);
        Integration.SaveToPrefs("wealthTransactions", transactionContainer);
    }

    /// <summary>
    /// Updates the balance on playerWealth directly, so unlike the static AddLocally it reports to
    /// the server but does not notify paymentService.
    /// </summary>
    public static void Add(WealthType resourceType, int amount, TransactionType txType) {
        if (playerWealth == null) {
            Debug.LogWarning("Player walth is null!");
            return;
        }

        playerWealth.AddLocally(resourceType, amount, txType, DateTime.UtcNow);
        TransactionReport.ReportConsume(resourceType, amount, playerWealth.Get(resourceType), txType);
        ReportConsume(resourceType, amount, playerWealth.Get(resourceType), txType);
        OnRubiesChanged();
        SaveCurrentState();
    }

    /// <summary>
    /// Sends one transaction at once when a network is reachable. If the send fails, or there is no
    /// network, the transaction is queued and saved for ReportPaymentsCoroutine; when allowQueue is
    /// false it is dropped instead. successCallback runs only after a successful send.
    /// </summary>
    public static void ReportConsume(WealthType resourceType, int value, int balance, TransactionType txType, Action successCallback = null, bool allowQueue = true) {
        Transaction tx = new Transaction(resourceType, value, balance, txType);
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            List<AbstractRequest> requestList = new List<AbstractRequest> {tx};
            var request = ReportTransactionsRequest.GetReportTransactionsRequest(requestList);
            Server.SendPostRequestArray(request, requestList, (wwwRequest) => {
                if (successCallback != null) {
                    successCallback();
                }
        }, (wwwRequest) => {
            if (allowQueue) {
                transactionContainer.transactionQueue.Add(tx);
                SaveCurrentState();
            }
        });
        } else {
            if (allowQueue) {
                transactionContainer.transactionQueue.Add(tx);
                SaveCurrentState();
            }
        }
    }

    static void OnRubiesChanged() {
        if (IntegrationCallbacks.OnRubiesChanged != null) {
            IntegrationCallbacks.OnRubiesChanged();
        }
    }

    /// <summary>
    /// Notifies paymentService and listeners and saves, but reports nothing to the server.
    /// </summary>
    public static void AddLocally(WealthType resourceType, int amount, TransactionType txType, DateTime updateTime) {
        playerWealth.AddLocally(resourceType, amount, txType, updateTime);
        The.paymentService.OnWealthChanged(resourceType, playerWealth.Get(resourceType), amount, txType, updateTime);
        OnRubiesChanged();
        SaveCurrentState();
    }

    public static int Get(WealthType resourceType) {
        if (playerWealth == null) {
            Debug.LogWarning("playerWealth = null, while Getting " + resourceType);
            return 0;
        }

        return playerWealth.Get(resourceType);
    }

    public static int GetUnreportedTransactionsCount() {
        return transactionContainer.GetUnreportedTransactionsCount();
    }

    public static void GiveEnchant(WealthType itemType) {
        playerWealth.GiveEnchant(itemType);
        ReportConsume(itemType, 1, 1, TransactionType.PurchaseLives);
        OnRubiesChanged();
    }

    public static void RemoveNextIncome(WealthType wealthType) {
        incomeMap.Remove(wealthType);
    }
        
    /// <summary>
    /// Replaces any earlier timer for this type and starts a new wait. An earlier wait that ends
    /// while the newer timer is still running only logs an error in CheckCurrentIncome.
    /// </summary>
    public static void SetSecondsTilNextIncome(WealthType resourceType, long secondsTillNext) {
        incomeMap[resourceType] = new DateTimeTimer(secondsTillNext);
        Integration.StartCoroutine(CheckIncome(secondsTillNext));
    }

    public static float GetNextWealthUpdateDelay(WealthType type) {
        if (incomeMap.TryGetValue(type, out var timer)) {
            return timer.Left();
        }

        return 0;
    }

    /// <summary>
    /// Overwrites a balance without reporting or saving. LIVES is capped at RubySetup.MaxLives, and
    /// both enchant types are switched on by any positive amount and off by zero or less.
    /// </summary>
    public static void Set(WealthType resourceType, int amount) {
        if (resourceType == WealthType.LIVES) {
            amount = Math.Min(amount, RubySetup.MaxLives);
        }

        if (resourceType == WealthType.PREMIUM_ACCOUNT) {
            if (amount > 0) {
                playerWealth.GiveEnchant(WealthType.PREMIUM_ACCOUNT);
            } else {
                playerWealth.RemoveEnchant(WealthType.PREMIUM_ACCOUNT);
            }
        } else if (resourceType == WealthType.NO_ADS) {
            if (amount > 0) {
                playerWealth.GiveEnchant(WealthType.NO_ADS);
            } else {
                playerWealth.RemoveEnchant(WealthType.NO_ADS);
            }
        } else {
            playerWealth.Set(resourceType, amount);
        }

        OnRubiesChanged();
    }

    public static bool Fits(WealthType resourceType, int value) {
        if (playerWealth.Fits(resourceType, value)) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A zero or negative amount, or a failed playerWealth.Consume, changes nothing and returns
    /// false. On success the amount is reported as negative, so spending 5 reports -5 along with
    /// the new balance.
    /// </summary>
    public static bool Consume(WealthType resourceType, int value, TransactionType txType) {
        if (value <= 0) {
            return false;
        }

        if (playerWealth == null) {
            Debug.LogWarning($"Player walth is null, while consuming {resourceType}: {value}");
            return false;
        }

        if (playerWealth.Consume(resourceType, value, txType)) {
            The.paymentService.OnWealthChanged(resourceType, playerWealth.Get(resourceType), -value, txType, DateTime.UtcNow);

            TransactionReport.ReportConsume(resourceType, -value, playerWealth.Get(resourceType), txType);
            ReportConsume(resourceType, -value, playerWealth.Get(resourceType), txType);
            OnRubiesChanged();
            SaveCurrentState();
            return true;
        } else {
            return false;
        }
    }

    public static void RemoveEnchant(WealthType itemType) {
        playerWealth.RemoveEnchant(itemType);
        OnRubiesChanged();
    }

    public static bool HasEnchant(WealthType itemType) {
        if (playerWealth == null) {
            Debug.LogWarning("playerWealth = null, while checking Enchant " + itemType);
            return false;
        }

        return playerWealth.HasEnchant(itemType);
    }

    public static bool IsPremiumAccount() {
        return HasEnchant(WealthType.PREMIUM_ACCOUNT);
    }

    public static bool IsNoAdsAccount() {
        return HasEnchant(WealthType.NO_ADS);
    }

    public static bool IsLivesOk() {
        return IsPremiumAccount() || Get(WealthType.LIVES) > 0;
    }

    /// <summary>
    /// Lives use integer division: with a LifeToRubyRatio of 10, 25 rubies buy 2 lives and all 25
    /// are spent.
    /// </summary>
    public static bool ConvertRubiesToLives(int rubyCount) {
        if (rubyCount <= 0) return false;
        if (Consume(WealthType.RUBIES, rubyCount, TransactionType.PurchaseLives)) {
            AddLocally(WealthType.LIVES, rubyCount / RubySetup.LifeToRubyRatio, TransactionType.PurchaseLives, DateTime.UtcNow);
            return true;
        }
        return false;
    }

    public static void ReturnLife() {
        // Premium accounts are skipped, because IsLivesOk already treats them as having lives.
        if (!IsPremiumAccount()) {
            Add(WealthType.LIVES, 1, TransactionType.ReturnLife);
        }
    }

    public static IEnumerator CheckIncome(float delay) {
        yield return new WaitForSeconds(delay);
        CheckCurrentIncome();
    }

    public static void CheckCurrentIncome() {
        if (incomeMap.ContainsKey(WealthType.LIVES)) {
            DateTimeTimer timer = incomeMap[WealthType.LIVES];
            // The timer is removed before granting, so CheckAndGiveLives can schedule a fresh one.
            if (timer.IsEnded()) {
                RemoveNextIncome(WealthType.LIVES);
                CheckAndGiveLives();
            } else {
                Debug.LogError("CheckIncome timer is not ended. Left " + timer.LeftString());
            }
        }
    }

    public static void CheckAndGiveLives() {
        var currentDate = DateTime.UtcNow;
        // save holds the value read before AddLocally runs, so the income time and the next
        // schedule below are both measured from it.
        DateTime save = LastHeartIncrease;

        TimeSpan difference = currentDate.Subtract(LastHeartIncrease);
        // One life per whole 1800 seconds. With LastHeartIncrease at 10:00 and now at 11:10, the
        // 4200 seconds give 2 lives, recorded as earned at 11:00. totalLives uses the balance from
        // before this grant.
        var addLives = (int)(difference.TotalSeconds / 1800d);
        int totalLives = Get(WealthType.LIVES) + addLives;

        if (addLives > 0) {
            AddLocally(WealthType.LIVES, addLives, TransactionType.LifeIncomeByTimer, save.AddSeconds(1800d * addLives));
            IntegrationCallbacks.OnLiveGained();
        }

        // At or above the cap, the refill clock restarts from now and no timer is set.
        if (totalLives >= RubySetup.MaxLives) {
            LastHeartIncrease = currentDate;
        } else {
            // Otherwise the next life is due one period after the last one granted. In the example
            // that is 10:00 plus 3 times 1800 seconds, which is 11:30, a delay of 1200 seconds.
            // Because addLives is rounded down, this delay stays below 1800.
            var calcDate = save.AddSeconds(1800 * (1 + addLives));
            var delay = (long)calcDate.Subtract(DateTime.UtcNow).TotalSeconds;
            SetSecondsTilNextIncome(WealthType.LIVES, delay);
        }
    }

    /// <summary>
    /// Loops forever, trying every ten seconds while the queue is non-empty and a network is
    /// reachable. A failed send leaves the queue unchanged, so the same transactions are retried on
    /// the next pass.
    /// </summary>
    public static IEnumerator ReportPaymentsCoroutine() {
        while (true) {
            yield return new WaitForSeconds(10);
            if (transactionContainer == null) {
                Debug.LogError("transactionContainer is null!");
                continue;
            }

            if (transactionContainer.transactionQueue.Count == 0) {
                continue;
            }

            if (Application.internetReachability == NetworkReachability.NotReachable) {
                continue;
            }

            // The batch is copied so that transactions queued while the request is in flight stay
            // queued; the success handler removes only those that were sent.
            var transactionsCopy = new List<AbstractRequest>();
            foreach (var tx in transactionContainer.transactionQueue) {
                transactionsCopy.Add(tx);
            }

            var request = ReportTransactionsRequest.GetReportTransactionsRequest(transactionsCopy);

            yield return Server.SendPostRequestArrayCoroutine(request, transactionsCopy, delegate (WWWRequest wwwRequest) {
                foreach (var txRequest in transactionsCopy) {
                    transactionContainer.transactionQueue.Remove((Transaction)txRequest);
                }
                SaveCurrentState();
            }, delegate (WWWRequest wwwRequest) {
                Debug.LogError($"Request:{wwwRequest} error: [{wwwRequest.www.exception}]");
            });
        }
    }

    public static void OnAuthorized() {
        // Each call starts another loop; none starts when the partner config disables auth.
        if (!PartnerSetup.currentPartnerConfig.authDisabled) {
            Integration.StartCoroutine(ReportPaymentsCoroutine());
        }
    }
}
