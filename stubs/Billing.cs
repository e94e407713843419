// Stand-in for the app store's billing service. No store is reached: every purchase answers
// unpaid. Only a test's own call to SetPaid may make it answer paid.
using UnityEngine;

public static class Billing
{
    static bool paid;

    public static bool Purchase(string productId)
    {
        Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
        return paid;
    }

    public static void SetPaid(bool value)
    {
        paid = value;
    }
}
