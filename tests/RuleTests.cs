/*
 * Pins down the edge rules the jobs rest on, mostly by setting state directly and then checking
 * one result. The state set includes PlayerPrefs, reachability flags, car positions and speeds. As
 * in JobTests, each test starts from a fresh scene and an empty prefs file. Values written before
 * a Launch or a Crash are therefore the ones the game reads.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Taps_AreIgnoredWhileButtonsAreLocked_AndWithinATenthsOfThreeSecondsOfTheLast()
    {
        // One second in, the buttons are still locked, so the tap neither changes the screen nor
        // plays a click.
        Run("wait 1", "tap MM_PlayBtn", "wait 1");
        Assert.Equal("MainScreen", Layer);
        Assert.DoesNotContain("ButtonClick", Printed());
        // The second tap comes 0.1 seconds after the first and is dropped, leaving sound off; the
        // tap 0.5 seconds later is accepted.
        Run("wait 1", "tap MM_Sound", "wait 0.1", "tap MM_Sound", "wait 0.5");
        Assert.Equal("soundOff", menu.MM_Sound.renderer.material.mainTexture.name);
        Run("tap MM_Sound", "wait 0.5");
        Assert.Equal("soundOn", menu.MM_Sound.renderer.material.mainTexture.name);
    }

    [Fact]
    public void BestScore_IsKeptPerLevel_AndOnlyRaised()
    {
        HighScoreManager.saveHighScore(3, "EasyUser");
        // A lower score does not replace a best of 3, and a level with no saved best reads "0" as
        // a string.
        HighScoreManager.saveHighScore(2, "EasyUser");
        Assert.Equal("3", HighScoreManager.curHighScore("EasyUser"));
        Assert.Equal("0", HighScoreManager.curHighScore("NormalUser"));
        Crash("Level_EasyBtn");
        Assert.Equal("3", Player.GO_BestScoreText.text);
    }

    [Fact]
    public void EveryThirdGame_ShowsAnInterstitial_AndEveryFifteenth_AsksForAReview()
    {
        // This Crash makes GameCount 14, which is not a multiple of 3, so nothing is shown. After
        // Replay the count is 15, a multiple of both 3 and 15, so both the interstitial and the
        // review prompt appear.
        PlayerPrefs.SetInt("GameCount", 13);
        Crash("Level_EasyBtn");
        string printed = Printed();
        Assert.DoesNotContain("Chartboost: interstitial", printed);
        Assert.DoesNotContain("Review prompt", printed);
        Run("tap GO_Replay", "wait 5");
        WaitFor(() => Layer == "GameOverScreen", 30);
        printed = Printed();
        Assert.Contains("Chartboost: interstitial at GameOverScreen", printed);
        Assert.Contains("Review prompt", printed);
    }

    [Fact]
    public void Sound_IsOnOnlyForTheExactString_True()
    {
        // The lowercase "true" counts as off; Launch makes the game read the stored value again.
        PlayerPrefs.SetString("BGSound", "true");
        Launch();
        Run("wait 3");
        Assert.Equal("soundOff", menu.MM_Sound.renderer.material.mainTexture.name);
        Assert.DoesNotContain("MainMenu plays", Printed());
    }

    [Fact]
    public void GameOverShare_SharesNothingWithoutALevel()
    {
        Run("wait 1");
        // The share notification is posted directly while no level is set, and nothing is shared.
        NotificationCentre.PostNotification("Go_ShareFunc");
        Run("wait 0.5");
        Assert.DoesNotContain("Facebook share", Printed());
    }

    [Fact]
    public void Connection_IsWiFiThroughIPhoneSettings_OrCarrierDataThroughApplication()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        // WiFi reported through iPhoneSettings counts as connected even while Application reports
        // no connection.
        iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaWiFiNetwork;
        Assert.True(AllButtonTouchScript.CheckInternetConnection());
        iPhoneSettings.internetReachability = iPhoneNetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.False(AllButtonTouchScript.CheckInternetConnection());
        // The iPhoneSettings value stays on carrier data from here on. LAN through Application
        // then fails, while carrier data through Application passes.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.False(AllButtonTouchScript.CheckInternetConnection());
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.True(AllButtonTouchScript.CheckInternetConnection());
    }

    [Fact]
    public void BackKey_IsIgnoredInPlay()
    {
        StartRun("Level_EasyBtn");
        Printed();
        Run("back");
        Assert.DoesNotContain("Alert", Printed());
    }

    [Theory]
    [InlineData("Level_EasyBtn", 2f)]
    [InlineData("Level_HardBtn", 2.5f)]
    public void Enemies_KeepTheirSpacing_SpeedingUpWhenFarSlowingWhenClose(string level, float boost)
    {
        StartRun(level);
        EnemyMoveInPathScript second = Enemy(menu.Enemy02), third = Enemy(menu.Enemy03);
        // Enemy01 is placed six units below Enemy02 and Enemy03 level with it, so Enemy02 is far
        // from its neighbour while Enemy03 is close.
        menu.Enemy01.transform.position = menu.Enemy02.transform.position + new Vector3(-0.5f, -6, 0);
        menu.Enemy03.transform.position = menu.Enemy02.transform.position + new Vector3(0.5f, 0, 0);
        // Both speeds start 0.05 away from their targets. One 0.1-second step must set the far car
        // to FixedSpeed plus the level's boost (2 on the easy road, 2.5 on the hard road) and the
        // close car to half its FixedSpeed.
        second.Speed = second.FixedSpeed + boost - 0.05f;
        third.Speed = third.FixedSpeed / 2 + 0.05f;
        Run("wait 0.1");
        Assert.Equal(second.FixedSpeed + boost, second.Speed, 3);
        Assert.Equal(third.FixedSpeed / 2, third.Speed, 3);
    }
}
