// Plain stand-in for the app store's billing: no payment can be made here, so every purchase
// answers unpaid. Only a test's own call to PayNextPurchase makes the next one answer paid.
using System;
using UnityEngine;

public static class Store
{
    private static bool payNext;

    /// <summary>For tests only: the next purchase answers paid.</summary>
    public static void PayNextPurchase()
    {
        payNext = true;
    }

    public static void Buy(string productId, Action<bool> done)
    {
        bool paid = payNext;
        payNext = false;
        Debug.Log("Store: " + productId + (paid ? " paid" : " not paid"));
        done(paid);
    }
}
