// Stand-in for the bridge to the Android store's billing: the store is never busy, holds no
// unfinished purchase, and answers every purchase as not paid (m_isPurchase false), so no
// purchase ever succeeds. Only a test's own code may set the public fields otherwise. Only the
// members that src/ calls.
using UnityEngine;

public static class AndroidStoreManager
{
    /// <summary>True while the store works on a request.</summary>
    public static bool m_wait;

    /// <summary>True when the last purchase was paid.</summary>
    public static bool m_isPurchase;

    public static string m_purchaseData;
    public static string m_signature;
    public static int m_money;
    public static int m_userid;
    public static string m_os_version = "";

    public static void initPurchase() { reset(); }

    public static void initPurchase_V3() { reset(); }

    /// <summary>The store answers at once: not paid.</summary>
    public static void purchase(string productId, string payload)
    {
        m_isPurchase = false;
        m_wait = false;
    }

    /// <summary>The next unfinished purchase: there is none.</summary>
    public static AndroidJavaObject getPurchaseData() { return null; }

    /// <summary>Reads a purchase the store gave: none here, so the fields are cleared.</summary>
    public static void analysisPuchaseData(AndroidJavaObject purchase)
    {
        m_purchaseData = null;
        m_signature = null;
        m_money = 0;
        m_userid = 0;
    }

    /// <summary>Keeps the receipt and signature; the amount and user stay as the store left them.</summary>
    public static void analysisPuchaseData(string purchaseData, string signature, int index = 0)
    {
        m_purchaseData = purchaseData;
        m_signature = signature;
    }

    public static void consume(AndroidJavaObject purchase) { m_wait = false; }

    public static void reset()
    {
        m_wait = false;
        m_isPurchase = false;
        analysisPuchaseData((AndroidJavaObject)null);
    }

    public static void systemExit() { }

    /// <summary>Checks that the store service is present; nothing to show here.</summary>
    public class GooglePlay_CheckObject
    {
        public bool run(object manager) { return true; }

        public void draw() { }
    }
}
