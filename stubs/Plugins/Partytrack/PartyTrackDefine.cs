// Stand-in for the Partytrack event ids that the SDK set-up gives an app: the tutorial event.
// Only the members that src/ calls.
public static class PartyTrackDefine
{
    public static int get_event_tutorial() { return 0; }
}
