// Stand-in for the billing service that the store front (InAppPurchase) asks. No purchase can be
// paid here: the store answers unpaid, and only a test's own call to AnswerPaid makes it pay.
using System;
using UnityEngine;

public static class BillingStore
{
    static bool answerPaid;

    /// <summary>For tests only: whether the store answers paid from now on.</summary>
    public static void AnswerPaid(bool paid) { answerPaid = paid; }

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Debug.Log("[Store] purchase of " + productId + ": " + (answerPaid ? "paid" : "not paid"));
        onResult(answerPaid);
    }
}
