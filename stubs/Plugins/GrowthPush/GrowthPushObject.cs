// Stand-in for GrowthPush's start-up object: the SDK is never started here, so activeFlag stays
// false. Only the members that src/ calls.
public class GrowthPushObject
{
    public static bool activeFlag;
}
