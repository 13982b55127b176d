// Stand-in for the Partytrack ad-measurement SDK: events and payments are sent nowhere. Only the
// members that src/ calls.
public static class Partytrack
{
    public static void sendEvent(int eventId) { }

    public static void sendPayment(string itemName, int itemNum, string currency, double price) { }
}
