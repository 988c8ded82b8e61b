// Stand-in for the Google Analytics plug-in: it only holds the ids that the game sets; nothing is
// sent anywhere.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    public string androidTrackingCode;
    public string productName;
    public string bundleIdentifier;
    public string bundleVersion;

    void Awake()
    {
        instance = this;
    }
}
