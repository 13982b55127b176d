// Stand-in for the F.O.X ad-measurement plug-in: every call is taken and nothing is sent. Only
// the members that src/ calls.
public static class FoxPlugin
{
    public static void sendConversion(string url) { }

    public static void sendLtv(int conversionId, string adId) { }

    public static void addParameter(string name, string value) { }

    public static void sendStartSession() { }

    public static void sendEndSession() { }

    public static void sendEvent(string eventName, string action, string label, int value) { }

    public static void sendEventPurchase(string eventName, string action, string label, string orderId, string sku, string itemName, double price, int quantity, string currency) { }

    public static void sendUserInfo(string userId, string attr1, string attr2, string attr3, string attr4, string attr5) { }
}
