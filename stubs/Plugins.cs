// Stand-ins for the phone plug-ins the menu calls: Chartboost and AdMob ads, Swarm leaderboards,
// Facebook and Twitter sharing, and Etcetera's native dialogs. No service is reached: each call
// prints one line of what it was asked, so a user sees the result.
using System;
using System.Collections.Generic;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInConfig)
    {
        Console.WriteLine("Chartboost: init " + appId);
    }

    public static void setImpressionsUseActivities(bool useActivities)
    {
        Console.WriteLine("Chartboost: impressions use activities " + useActivities);
    }

    public static void showInterstitial(string location)
    {
        Console.WriteLine("Chartboost: interstitial at " + location);
    }
}

public static class AdMobAndroid
{
    public static void init(string publisherId)
    {
        Console.WriteLine("AdMob: init " + publisherId);
    }

    public static void setTestDevices(string[] testDevices)
    {
        Console.WriteLine("AdMob: test devices " + string.Join(", ", testDevices));
    }

    public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        Console.WriteLine("AdMob: " + type + " banner at " + placement);
    }
}

public static class Swarm
{
    public static void init(int appId, string appKey)
    {
        Console.WriteLine("Swarm: init " + appId);
    }

    public static void showLeaderboards()
    {
        Console.WriteLine("Swarm: leaderboard list");
    }
}

public static class SwarmLeaderboard
{
    public static void submitScore(int leaderboardId, float score)
    {
        Console.WriteLine("Swarm: leaderboard " + leaderboardId + " score " + score);
    }

    public static void showLeaderboard(int leaderboardId)
    {
        Console.WriteLine("Swarm: leaderboard " + leaderboardId + " shown");
    }
}

public static class FacebookAndroid
{
    public static void init(bool printDebug)
    {
        Console.WriteLine("Facebook: init");
    }

    public static void showFacebookShareDialog(Dictionary<string, object> parameters)
    {
        Console.WriteLine("Facebook share: " + parameters["description"]);
    }
}

public static class TwitterAndroid
{
    internal static bool loggedIn;

    public static void init(string consumerKey, string consumerSecret)
    {
        Console.WriteLine("Twitter: init");
    }

    public static bool isLoggedIn() { return loggedIn; }

    public static void showLoginDialog()
    {
        // Login succeeds at once here, so isLoggedIn is true right after the call. No dialog is
        // shown and there is no way to cancel, unlike the plugin's real login dialog.
        loggedIn = true;
        Console.WriteLine("Twitter: login dialog");
    }

    public static void postStatusUpdate(string status)
    {
        Console.WriteLine("Twitter post: " + status);
    }
}

public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton)
    {
        showAlert(title, message, positiveButton, null);
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        EtceteraAndroidManager.buttons = negativeButton == null ? new[] { positiveButton } : new[] { positiveButton, negativeButton };
        Console.WriteLine("Alert: " + title + ": " + message + " [" + string.Join("] [", EtceteraAndroidManager.buttons) + "]");
    }

    public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
    {
        Console.WriteLine("Review prompt: " + title + " " + message);
    }
}

public static class EtceteraAndroidManager
{
    internal static string[] buttons = new string[0];

    public static event Action<string> alertButtonClickedEvent;

    /// <summary>The host presses a button of the open alert; the alert closes and reports the button's label.</summary>
    public static void PressAlertButton(string label)
    {
        if (Array.IndexOf(buttons, label) < 0) return;
        buttons = new string[0];
        alertButtonClickedEvent?.Invoke(label);
    }

    internal static void Reset()
    {
        buttons = new string[0];
        alertButtonClickedEvent = null;
    }
}
