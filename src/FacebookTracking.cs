using Facebook.Unity;

/// <summary>
/// Sends analytics events as Facebook app events.
/// </summary>
public class FacebookTracking : Singleton<FacebookTracking> {
    public const string GOLD2_TAP = "gold2_tap";
    public const string AD2_DONE = "ad2_done";
    public const string GOLD5_TAP = "gold5_tap";
    public const string AD5_DONE = "ad5_done";
    public const string TU1_DONE = "tu1_done";
    public const string TU2_DONE = "tu2_done";
    // The cat level is appended, e.g. "unlock_c7".
    public const string UNLOCK_C = "unlock_c";
    public const string SHOP_TAP = "shop_tap";
    public const string FREECAT_TAP = "freecat_tap";

    public void SendFbEvent(string name) {
        FB.LogAppEvent(name);
    }
}
