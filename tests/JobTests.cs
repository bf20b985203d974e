using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, driven as a user drives the example.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Launch_FadesInTheMenu_UnlocksItAfterwards_SeedsDefaults_PlaysMusic()
    {
        // Half a second in, the menu is still fading in, so Play stays disabled; by three seconds
        // it is enabled and fully opaque.
        Run("wait 0.5");
        Assert.False(menu.MM_PlayBtn.GetComponent<Button>().enabled);
        Run("wait 2.5");
        Assert.Equal("MainScreen", Layer);
        Assert.True(menu.MM_PlayBtn.GetComponent<Button>().enabled);
        Assert.Equal(1f, menu.MM_PlayBtn.renderer.material.color.a);
        // The last argument is a precision in decimal places, so 1 must match to three decimals;
        // the same form is used for the other float positions below.
        Assert.Equal(1f, menu.MM_Logo.transform.position.y, 3);
        // GameCount starts at 0 because each test's prefs file begins empty, so these defaults are
        // seeded by the launch itself.
        Assert.Equal(0, PlayerPrefs.GetInt("GameCount"));
        Assert.Equal("True", PlayerPrefs.GetString("BGSound"));
        Assert.True(PlayerPrefs.HasKey("playerBestScores"));
        Assert.Contains("sound: MainMenu plays", Printed());
    }

    [Fact]
    public void Play_OpensLevelSelect_AndItsBackReturnsToTheMenu()
    {
        // Three seconds for the intro, then one for the switch to level select.
        Run("wait 3", "tap MM_PlayBtn", "wait 1");
        Assert.Equal("LevelsScreen", Layer);
        Assert.False(menu.MainMenuScreen.activeSelf);
        Assert.True(menu.Level_EasyBtn.GetComponent<Button>().enabled);
        // Going back takes longer than going forward: "wait 3" lets the menu fade back in and
        // unlock.
        Run("tap Level_BackBtn", "wait 3");
        Assert.Equal("MainScreen", Layer);
        Assert.False(menu.LevelsScreens.activeSelf);
        Assert.True(menu.MM_PlayBtn.GetComponent<Button>().enabled);
    }

    [Theory]
    [InlineData("Level_EasyBtn", "EasyLevel", "Road1")]
    [InlineData("Level_NormalBtn", "NormalLevel", "Road2")]
    [InlineData("Level_HardBtn", "HardLevel", "Road3")]
    public void Level_CountsDownToPlay_OnItsOwnRoad(string button, string level, string road)
    {
        Run("wait 3", "tap MM_PlayBtn", "wait 1", "tap " + button, "wait 1");
        // One second after choosing a level, no layer is current while the countdown loader is on
        // screen.
        Assert.Equal("", Layer);
        Assert.NotNull(GameObject.Find("LoaderCounter(Clone)"));
        // One second plus these four make the five seconds that StartRun waits after the level
        // button.
        Run("wait 4");
        Assert.Equal("GamePlayScreen", Layer);
        Assert.Equal(level, AllButtonTouchScript.LevelName);
        // Exactly one road is active, and it is the one that belongs to the chosen level; the
        // sequence of active names must equal that single name.
        Assert.Equal(new[] { road }, new[] { menu.Road1, menu.Road2, menu.Road3 }.Where(r => r.activeSelf).Select(r => r.name));
        Assert.False(menu.LevelsScreens.activeSelf);
        // The score sits at -1 until the run starts scoring; later tests wait for it to reach 0
        // before tapping or counting points.
        Assert.Equal(-1, Score);
    }

    [Fact]
    public void Driving_EachCarReachesWaypointsFurtherOnInItsLane()
    {
        StartRun("Level_EasyBtn");
        // These are the waypoint indices each car is heading for at the start, compared after
        // three seconds of driving.
        int no = Player.No, e1 = PlayerMoveInPathScript.EnemyCarNo01, e2 = PlayerMoveInPathScript.EnemyCarNo02, e3 = PlayerMoveInPathScript.EnemyCarNo03;
        Run("wait 3");
        // The player's index only has to change, while each enemy's index must be higher.
        Assert.NotEqual(no, Player.No);
        Assert.True(PlayerMoveInPathScript.EnemyCarNo01 > e1 && PlayerMoveInPathScript.EnemyCarNo02 > e2 && PlayerMoveInPathScript.EnemyCarNo03 > e3);
        // Enemies drive on lane 1 of the easy road and the player on lane 0, each within half a
        // unit of its loop.
        Assert.All(new[] { menu.Enemy01, menu.Enemy02, menu.Enemy03 }, car => Assert.True(FromLane(car, 1) < 0.5f));
        Assert.True(FromLane(menu.Player, 0) < 0.5f);
        // Santa travels with the player and stays within one unit of the player's car.
        Assert.True(Vector3.Distance(menu.Santa.transform.position, menu.Player.transform.position) < 1f);
    }

    [Fact]
    public void TapInPlay_ChangesThePlayersLaneAndTheCheckpointsSide()
    {
        StartRun("Level_EasyBtn");
        // Waiting for a score of 0 makes sure play is live before the tap, and the Printed() call
        // that follows clears the countdown's sounds.
        WaitFor(() => Score == 0, 3);
        Printed();
        // A bare "tap" with no button name is a tap in play, which makes the player swap lanes.
        Run("tap");
        Assert.Equal(1, Player.SwapNo);
        Assert.Equal(0, Enemy(menu.ChangePosObj).SwapNo);
        // The checkpoint's swap moves its trigger box to x = -1, the other side of the road.
        Assert.Equal(-1f, menu.ChangePosObj.GetComponent<BoxCollider>().center.x);
        Assert.Contains("sound: Swoosh plays", Printed());
        Run("wait 1");
        // A second after the tap, the player has moved onto lane 1.
        Assert.True(FromLane(menu.Player, 1) < 0.5f);
    }

    /// <summary>How far the car is from that lane of the easy road: the path through its waypoints.</summary>
    float FromLane(GameObject car, int lane)
    {
        // Child "lane" of Road1 holds that lane's waypoints as its children, in driving order.
        Transform waypoints = menu.Road1.transform.GetChild(lane);
        return Enumerable.Range(0, waypoints.childCount).Min(i =>
        {
            // The modulo joins the last waypoint back to the first, so the loop is closed.
            Vector3 a = waypoints.GetChild(i).position, b = waypoints.GetChild((i + 1) % waypoints.childCount).position, p = car.transform.position;
            // This projects the car onto segment a to b using x and y only. For example, a =
            // (0,0), b = (4,0) and p = (1,3) give along = 4/16 = 0.25, the point (1,0) and a
            // distance of 3.
            float along = ((p.x - a.x) * (b.x - a.x) + (p.y - a.y) * (b.y - a.y)) / ((b - a).magnitude * (b - a).magnitude);
            // Clamping to 0..1 measures points past either end to that end's waypoint; the
            // distance itself includes z.
            return Vector3.Distance(p, a + (b - a) * System.Math.Max(0, System.Math.Min(1, along)));
        });
    }

    [Fact]
    public void Checkpoint_ScoresAPoint_AndTheEnemiesChangeLanesOnTheSchedule()
    {
        StartRun("Level_EasyBtn");
        WaitFor(() => Score == 0, 3);
        // By the time the score reaches 0, all three enemies have swapped to lane index 1.
        Assert.All(new[] { menu.Enemy01, menu.Enemy02, menu.Enemy03 }, e => Assert.Equal(1, Enemy(e).SwapNo));
        WaitFor(() => Score == 1, 10);
        Assert.Equal("1", menu.GP_ScoreText.text);
        // At the first real point all three enemies are back to swap index 0, so they change lanes
        // as the player scores.
        Assert.All(new[] { menu.Enemy01, menu.Enemy02, menu.Enemy03 }, e => Assert.Equal(0, Enemy(e).SwapNo));
    }

    [Fact]
    public void Crash_ShowsGameOver_SavesThePerLevelBest_SubmitsTheScore()
    {
        // Crash waits up to 30 seconds of game time for the game over, then one second for its
        // screen to arrive.
        Crash("Level_EasyBtn");
        Assert.Equal(0f, menu.GameOverScreen.transform.position.y, 3);
        Assert.Equal("1", Player.GO_ScoreText.text);
        Assert.Equal("1", Player.GO_BestScoreText.text);
        // The best score is stored under a key for each level, here EasyUser for the easy road.
        Assert.Equal(1, PlayerPrefs.GetInt("EasyUser"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));
        string printed = Printed();
        Assert.Contains("sound: Colide plays", printed);
        // The easy level's score goes to leaderboard 18351; the hard one uses 18355, as a later
        // test shows.
        Assert.Contains("Swarm: leaderboard 18351 score 1", printed);
        // On the first game, GameCount is 1 and no interstitial appears; RuleTests covers the
        // counts that show one.
        Assert.DoesNotContain("Chartboost: interstitial", printed);
    }

    [Fact]
    public void Gifts_DroppedByEnemy03_ClearedByReplay_CostAPointWhenTaken()
    {
        StartRun("Level_EasyBtn");
        // Dropped gifts become children of the main camera: none exists 4.6 seconds in, and one
        // named Gift exists by 5.1 seconds.
        Run("wait 4.6");
        Assert.Equal(0, menu.mainCamera.transform.childCount);
        Run("wait 0.5");
        Transform gift = menu.mainCamera.transform.GetChild(0);
        Assert.Equal("Gift", gift.gameObject.name);
        WaitFor(() => Layer == "GameOverScreen", 30);
        Run("wait 1", "tap GO_Replay", "wait 1");
        // Replay removes any gift still on the road, so the held reference now compares equal to
        // null.
        Assert.True(gift.gameObject == null);
        // This waits long enough for the replay's countdown and a new drop.
        Run("wait 9.5");
        gift = menu.mainCamera.transform.GetChild(0);
        int score = Score;
        // Placing the gift on Enemy01 makes it taken within one 0.1-second step, which costs
        // exactly one point and removes the gift.
        gift.position = menu.Enemy01.transform.position;
        Run("wait 0.1");
        Assert.Equal(score - 1, Score);
        Assert.True(gift.gameObject == null);
    }

    [Fact]
    public void Replay_StartsTheSameLevelFromAFreshCountdown()
    {
        Crash("Level_HardBtn");
        Run("tap GO_Replay", "wait 1");
        Assert.Equal("", Layer);
        Assert.Equal(-1, Score);
        Assert.Equal("0", menu.GP_ScoreText.text);
        // Replay moves the game over screen back up to y = 10, and the score text is reset to "0"
        // while the score itself is -1.
        Assert.Equal(10f, menu.GameOverScreen.transform.position.y, 3);
        Run("wait 4");
        Assert.Equal("GamePlayScreen", Layer);
        Assert.Equal("HardLevel", AllButtonTouchScript.LevelName);
        Assert.True(menu.Road3.activeSelf);
    }

    [Fact]
    public void BackFromGameOver_ReturnsToTheMenu_AndHidesThePlay()
    {
        Crash("Level_NormalBtn");
        Printed();
        Run("tap GO_Back", "wait 3");
        Assert.Equal("MainScreen", Layer);
        // Leaving the game over screen clears the level name, and play objects such as cars, Santa
        // and the road are hidden.
        Assert.Equal("", AllButtonTouchScript.LevelName);
        Assert.Equal(-1, Score);
        Assert.All(new[] { menu.GameOverScreen, menu.Player, menu.Santa, menu.Enemy01, menu.Road2 }, o => Assert.False(o.activeSelf));
        Assert.True(menu.MM_PlayBtn.GetComponent<Button>().enabled);
        Assert.Contains("sound: MainMenu plays", Printed());
    }

    [Fact]
    public void GameOverShare_SendsTheScoreWithTheLevelsMode()
    {
        Crash("Level_NormalBtn");
        Run("tap GO_Share", "wait 0.5");
        // The shared text carries the score just reached and the level's mode name, here Normal.
        Assert.Contains("Facebook share: I have made '" + Score + "' in Xmas Race in Normal Mode.", Printed());
    }

    [Fact]
    public void Leaderboard_OnlineOpensTheLevelsBoard_OfflineAlerts()
    {
        Crash("Level_HardBtn");
        Printed();
        Run("tap GO_GameCenter", "wait 0.5");
        string printed = Printed();
        Assert.Contains("Swarm: leaderboard 18355 shown", printed);
        Assert.Contains("Swarm: leaderboard list", printed);
        // The "offline" command cuts the connection; the alert then replaces every Swarm call, so
        // no Swarm line is printed.
        Run("offline", "tap GO_GameCenter", "wait 0.5");
        printed = Printed();
        Assert.Contains("Alert: Xmas Race: Internet Connection Not Available. [Ok]", printed);
        Assert.DoesNotContain("Swarm", printed);
    }

    [Fact]
    public void Help_OpensAndCloses()
    {
        Run("wait 3", "tap MM_HelpBtn", "wait 1");
        Assert.Equal("HelpScreen", Layer);
        Assert.Equal(0f, menu.HelpScreen.transform.position.y, 3);
        Assert.False(menu.MainMenuScreen.activeSelf);
        Run("tap Help_BackBtn", "wait 3");
        Assert.Equal("MainScreen", Layer);
        Assert.False(menu.HelpScreen.activeSelf);
        Assert.True(menu.MM_HelpBtn.GetComponent<Button>().enabled);
    }

    [Fact]
    public void MenuShare_OnFacebook_AndOnTwitterLogsInThenPosts()
    {
        Run("wait 3", "tap MM_Sharefb", "wait 0.5");
        Assert.Contains("Facebook share: " + AllButtonTouchScript.SharingMessage, Printed());
        Run("tap MM_Sharetw", "wait 0.5");
        string printed = Printed();
        // The first Twitter tap opens the login, then posts the message followed by the app link;
        // the second tap posts without logging in again.
        Assert.Contains("Twitter: login dialog", printed);
        Assert.Contains("Twitter post: " + AllButtonTouchScript.SharingMessage + " " + AllButtonTouchScript.ApplicationLink, printed);
        Run("tap MM_Sharetw", "wait 0.5");
        Assert.DoesNotContain("login", Printed());
    }

    [Fact]
    public void Sound_OffAndOn_TheChoiceSurvivesARestart()
    {
        Run("wait 3", "tap MM_Sound", "wait 0.5");
        // One tap switches the textures of all five sound buttons, one on each screen.
        Assert.All(new[] { menu.MM_Sound, menu.Level_Sound, menu.Help_Sound, menu.GP_Sound, menu.GO_Sound }, o => Assert.Equal("soundOff", o.renderer.material.mainTexture.name));
        Assert.Equal("False", PlayerPrefs.GetString("BGSound"));
        Assert.Contains("sound: MainMenu stops", Printed());
        // Launch rebuilds the scene but keeps the same prefs file, so the stored "False" is read
        // back and the music stays silent.
        Launch();
        Run("wait 3");
        Assert.Equal("soundOff", menu.MM_Sound.renderer.material.mainTexture.name);
        Assert.DoesNotContain("MainMenu plays", Printed());
        Run("tap MM_Sound", "wait 0.5");
        Assert.Equal("soundOn", menu.GO_Sound.renderer.material.mainTexture.name);
        Assert.Equal("True", PlayerPrefs.GetString("BGSound"));
        Assert.Contains("sound: MainMenu plays", Printed());
    }

    [Fact]
    public void BackKey_AsksToExit_NoKeepsTheGame_YesQuits()
    {
        Run("wait 3", "back");
        Assert.Contains("Alert: Xmas Race: Do you really want to exit? [Yes] [No]", Printed());
        Run("press No");
        Assert.False(Application.quitRequested);
        Run("back", "press Yes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void VideoAds_CountOnlyTheConfiguredZone()
    {
        menu.zoneString = "zone1";
        // The availability flag is private, so the test reads it through reflection.
        System.Reflection.FieldInfo available = typeof(AllButtonTouchScript).GetField("videoAdsAvailable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        menu.OnAdAvailabilityChange(true, "zone1");
        Assert.True((bool)available.GetValue(menu));
        // Any change for another zone sets the flag to false, even when that zone reports an ad
        // available.
        menu.OnAdAvailabilityChange(true, "zone2");
        Assert.False((bool)available.GetValue(menu));
        menu.OnAdAvailabilityChange(false, "zone1");
        Assert.False((bool)available.GetValue(menu));
    }
}
