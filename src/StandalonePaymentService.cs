/*
 * Base for payment services that apply wealth logic on the client. A gift of a life is added
 * locally, server balances are polled, and the lives timer and full-lives notification are derived
 * from wealth changes. AcceptServerWealthChanges applies server balances only when no local
 * transactions are unreported. It turns bonus rubies into rubies and switches on premium or no-ads
 * enchantments. OnWealthChanged and NotifyWhenLivesFull both assume 1800 seconds per life refill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Boomlagoon.JSON;
using UnityEngine;

public abstract class StandalonePaymentService : AbstractPaymentService {
    protected StandalonePaymentService() {}

    public override void IncomeTimerEnded(WealthType wealthType) {}

    public override void ProcessGift(GiftResponse giftResponse) {
        // Only receive_living is handled, adding one life stamped with the current UTC time; other
        // gift types are ignored.
        switch (giftResponse.type) {
            case GiftType.receive_living:
                Wealth.AddLocally(WealthType.LIVES, 1, TransactionType.LifeGift, DateTime.UtcNow);
                break;
        }
    }

    /// <summary>
    /// Runs as a Unity coroutine that never ends: it waits 1 second, syncs, then waits 20 seconds,
    /// so syncs fall about 21 seconds apart.
    /// </summary>
    protected IEnumerator AcceptServerIncome() {
        while (true) {
            yield return new WaitForSeconds(1);
            AcceptServerWealthChanges();

            yield return new WaitForSeconds(20);
        }
    }

    protected void AcceptServerWealthChanges() {
        AbstractRequest wealthRequest = GetWealthRequest.CreateWealthRequest();
        Server.SendPostRequest(wealthRequest, delegate(WWWRequest request) {
            Debug.Log("Wealth: " + request.www.ResponseText() + " transactions:" + Wealth.GetUnreportedTransactionsCount());
            // While local transactions are still unreported, the server response is logged but not
            // applied, so stale server balances cannot overwrite local changes.
            if (Wealth.GetUnreportedTransactionsCount() == 0) {
                try {
                    List<WealthBalance> wealthList = WWWRequestEncoder.DecodeResponseArray(request, WealthBalance.DeserializeJson);
                    if (wealthRequest == null) {
                        return;
                    }
                    foreach (WealthBalance w in wealthList) {
                        // Enum.Parse throws on an unknown type name. The catch below then logs the
                        // error and skips the remaining entries.
                        WealthType type = (WealthType) Enum.Parse(typeof(WealthType), w.type);
                        Debug.Log("W:" + w.balance + ": of " + w.type);
                        if (type == WealthType.BONUS_RUBIES) {
                            if (w.balance > 0) {
                                int rubies = w.balance;
                                // The server bonus is consumed with a negative amount, and rubies
                                // are added and saved only in the completion callback. For
                                // example, a balance of 30 reports -30 and then adds 30 rubies.
                                Wealth.ReportConsume(type, -rubies, 0, TransactionType.BonusIncome,
                                    delegate {
                                        Debug.Log("Adding " + rubies + " rubies from server");
                                        Wealth.Add(WealthType.RUBIES, rubies, TransactionType.BonusIncome);
                                        Wealth.SaveCurrentState();
                                    }, true);
                            }
                        } else if (type == WealthType.PREMIUM_ACCOUNT && w.balance > 0) {
                            Wealth.GiveEnchant(WealthType.PREMIUM_ACCOUNT);
                        } else if (type == WealthType.NO_ADS && w.balance > 0) {
                            Wealth.GiveEnchant(WealthType.NO_ADS);
                        }
                    }
                } catch (Exception e) {
                    Debug.LogError("Error while sync wealth: " + e);
                }
            }
        });
    }

    public override void OnWealthChanged(WealthType type, int newValue, int delta, TransactionType txType, DateTime updateTime) {
        if (type == WealthType.LIVES) {
            // At the maximum there is nothing left to refill, so the pending lives income is
            // cleared.
            if (newValue == RubySetup.MaxLives) {
                Wealth.RemoveNextIncome(WealthType.LIVES);
            } else {
                // For example, newValue 4 and delta -1 give lastValue 5. If MaxLives were 5,
                // spending that life starts the refill timer.
                int lastValue = newValue - delta;
                if (txType == TransactionType.LifeIncomeByTimer ||
                    (txType == TransactionType.SpendLife && lastValue >= RubySetup.MaxLives)) {
                    DateTime nextIncome = updateTime.AddSeconds(1800);
                    // Remaining time counts from the change, not from now. An update 600 seconds
                    // ago leaves 1200 seconds, and the cast drops fractions.
                    TimeSpan remainTime = nextIncome - DateTime.UtcNow;
                    Wealth.SetSecondsTilNextIncome(WealthType.LIVES, (long) remainTime.TotalSeconds);
                    Debug.Log("Current lives: " + newValue + " next: " +
                              Wealth.GetNextWealthUpdateDelay(WealthType.LIVES));
                    Wealth.LastHeartIncrease = updateTime;
                }
            }
        }
    }

    public override void NotifyWhenLivesFull(bool onlyWhenEmpty) {
        int curLivesBalance = Wealth.Get(WealthType.LIVES);
        if (curLivesBalance < RubySetup.MaxLives) {
            if (curLivesBalance == 0 || !onlyWhenEmpty) {
                // The time until full is the delay to the next life plus 1800 seconds for each
                // further missing life. For example, with MaxLives 5, balance 2 and a 300-second
                // delay, the total is 300 + 2 * 1800 = 3900 seconds.
                float secondsRemainTillLifeIncomeEnd = Wealth.GetNextWealthUpdateDelay(WealthType.LIVES) +
                                                       (RubySetup.MaxLives - 1 - curLivesBalance) *
                                                       1800;
                // Existing local notifications are cleared first, so only this reminder stays
                // scheduled.
                Notifications.RemoveAllLocalNotifications();
                Notifications.ScheduleLocalNotification(
                    DateTime.UtcNow.AddSeconds(secondsRemainTillLifeIncomeEnd),
                    Localization.Get("LivesFull"), Localization.Get("BackToGame"));
            }
        }
    }

    public override void Init(string userid) {
        base.Init(userid);
        // Lives are checked only after the base Init has run.
        Wealth.CheckAndGiveLives();
    }
}
