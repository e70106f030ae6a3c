// Stand-in for the app store's billing service: it answers unpaid. Only a test's own call sets Paid.
using System;
using UnityEngine;

public static class Billing
{
    public static bool Paid;

    public static void Purchase(string productId, Action onPaid)
    {
        Debug.Log("Billing: " + productId + (Paid ? " paid" : " not paid"));
        if (Paid)
            onPaid();
    }

    public static void Restore(string productId, Action onPaid) { Purchase(productId, onPaid); }
}
