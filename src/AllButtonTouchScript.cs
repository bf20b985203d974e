/*
 * Runs the game's screen flow from one component: main menu, level select, help, game over, and
 * the sound, share and leaderboard buttons. Start seeds PlayerPrefs defaults, registers the button
 * coroutine names with NotificationCentre and lays out the screens. Each tap coroutine checks the
 * shared AllClickFlag, plays a click and a zoom on the tapped icon, waits 0.3 s, then swaps
 * screens with iTween fades and moves. Callbacks named in those tweens run by name when a tween
 * ends, and they deactivate screens or re-enable buttons. The visible screen is tracked in
 * GameEngine.CurrentLayer and the chosen road in the static LevelName, and later handlers branch
 * on both.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// No GameObject field is null-checked before use, so every one referenced in Start and the
/// handlers must be set or the call throws.
/// </summary>
public class AllButtonTouchScript : MonoBehaviour
{
    public GameObject MM_Logo;
    public GameObject MM_PlayBtn;
    public GameObject MM_HelpBtn;
    public GameObject MM_Sharefb;
    public GameObject MM_Sharetw;
    /// <summary>
    /// MM_Sound's texture is what MM_SoundBtnFunc reads to decide whether sound is on, so its
    /// texture and the other four sound icons' textures are kept in step.
    /// </summary>
    public GameObject MM_Sound;

    /// <summary>
    /// Five sound icons exist, one per screen; only the current screen's icon sits at y 3.22, and
    /// the others are parked at y 10.
    /// </summary>
    public GameObject Help_Sound;
    public GameObject GameOverScreen;
    public GameObject HelpScreen;
    public GameObject Help_BackBtn;

    public GameObject GO_Back;
    public GameObject GO_Share;
    public GameObject GO_GameCenter;
    public GameObject GO_Replay;

    public GameObject Level_EasyBtn;
    public GameObject Level_NormalBtn;
    public GameObject Level_HardBtn;
    public GameObject Level_BackBtn;

    public GameObject Road1;
    public GameObject Road2;
    public GameObject Road3;

    public GameObject Player;
    public GameObject Enemy01;
    public GameObject Enemy02;
    public GameObject Enemy03;

    public GameObject BlankBG;
    public GameObject ChangePosObj;
    public GameObject GP_Sound;
    public GameObject GO_Sound;
    public GameObject Level_Sound;

    public GameObject Santa;

    public GameObject D_Dot1;
    public GameObject D_Dot2;
    
    public GameObject LevelsScreens;
    public GameObject MainMenuScreen;
    public GameObject mainCamera;

    /// <summary>
    /// MM_SoundBtnFunc compares texture names against "soundOff" and "soundOn", so these two assets
    /// must carry exactly those names or the toggle does nothing.
    /// </summary>
    public Texture SoundOff;
    public Texture SoundOn;

    public GameObject GP_ScoreTextObj;
    /// <summary>
    /// Reset to "0" together with PlayerScore whenever the game is left or replayed from the
    /// game-over screen.
    /// </summary>
    public exSpriteFont GP_ScoreText;

    private Vector3 LogoScale;

    public string appVersion = "1.0";
    public string appId = string.Empty;
    public string zoneString = string.Empty;

    // Video Ads
    private bool videoAdsAvailable;

    public const string ApplicationName = "Xmas Race";
    public const string ApplicationLink = "https://play.google.com/store/apps/details?id=com.example.xmasrace";
    public const string ApplicationImageLink = "http://media.example/xmasrace.png";
    /// <summary>
    /// Used as the Facebook description from the main menu and, with ApplicationLink appended after
    /// a space, as the tweet text.
    /// </summary>
    public const string SharingMessage = "XmasRun is a quite simple game to play. Developers of Xmas Run made this game with the focus on entertainment with simplicity. They made it with so much love. On the tap, Santa’s sleigh will start running on the circular runway. " 
                                         + "Meanwhile, you will see other cars coming your way too. Just change the track with a tap on the screen to save Santa. It's Time To Help Your Santa Claus.";

    /// <summary>
    /// Starts at -1 and is set back to -1 by Go_BackFunc and GO_ReplayFunc; Go_ShareFunc writes its
    /// current value into the shared text.
    /// </summary>
    public static int PlayerScore = -1;
    /// <summary>
    /// Tap debounce shared by all handlers: a handler clears it, and CheckAllClickFlagFunc sets it
    /// again 0.3 s later, so a second tap on any button inside that window is ignored.
    /// </summary>
    private bool AllClickFlag = true;
    public static string CheckPrevLayer = string.Empty;
    /// <summary>
    /// Holds "EasyLevel", "NormalLevel" or "HardLevel" while a level is chosen, and is empty
    /// otherwise; the back, share and leaderboard handlers branch on it and do nothing
    /// level-specific when it is empty.
    /// </summary>
    public static string LevelName = string.Empty;

    /// <summary>
    /// Reached only through Invoke by its string name, so renaming it breaks the debounce without a
    /// compile error and the flag then stays false.
    /// </summary>
    void CheckAllClickFlagFunc()
    {
        AllClickFlag = true;
    }
    /// <summary>
    /// iTween onComplete target from HelpFunc; it hides the menu only after the help panel has
    /// finished sliding in.
    /// </summary>
    void HideMainMenuScreenFunc() 
    {
        MainMenuScreen.SetActive(false);
    }
    /// <summary>
    /// iTween onComplete target from the level handlers, so the level screen is deactivated only
    /// after the Hard button's fade ends.
    /// </summary>
    void HideLevelScreenFunc()
    {
        LevelsScreens.SetActive(false);
    }
    /// <summary>
    /// onComplete target from Go_BackFunc: gameplay objects are switched off only after they and
    /// the game-over panel have animated away, so they never vanish mid-fade.
    /// </summary>
    void HideGameOverScreenFunc()
    {
        GameOverScreen.SetActive(false);
        Player.SetActive(false);
        Santa.SetActive(false);

        Enemy01.SetActive(false);
        Enemy02.SetActive(false);
        Enemy03.SetActive(false);

        Road1.SetActive(false);
        Road2.SetActive(false);
        Road3.SetActive(false);
    }
    /// <summary>
    /// onComplete target from HelpCloseFunc, run once the help panel has moved back up to y 10.
    /// </summary>
    void HideHelpScreenFunc()
    {
        HelpScreen.SetActive(false);
    }
    /// <summary>
    /// Awake runs before Start, so the ad and social plugins are set up before Start asks for test
    /// devices and creates the banner.
    /// </summary>
    void Awake()
    {
        // Video Ads
        ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
        ChartboostAndroid.setImpressionsUseActivities(true);

        AdMobAndroid.init("YOUR_ADMOB_PUBLISHER_ID");

        Swarm.init(0, "YOUR_SWARM_APP_KEY");
        FacebookAndroid.init(true);
        TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET");
    }
    /// <summary>
    /// Sets the flag only when ads are available and the zone matches zoneString; an update for any
    /// other zone, or an unavailable one, clears it.
    /// </summary>
    public void OnAdAvailabilityChange(bool availability, string zoneId)
    {
        if (availability == true && zoneId == zoneString)
            videoAdsAvailable = true;
        else
            videoAdsAvailable = false;
    }
    void AspectRetionFunc()
    {}
    void Start()
    {
        Invoke("AspectRetionFunc", 0.2f);
        AdMobAndroid.setTestDevices(new string[] { "YOUR_TEST_DEVICE_ID" });

        // Depends on AdMobAndroid.init having run in Awake.
        AdMobAndroid.createBanner("YOUR_ADMOB_BANNER_UNIT_ID", AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);

        // Each key is seeded only when missing, so saved best scores, game count and the sound
        // setting survive restarts.
        if (!PlayerPrefs.HasKey("playerBestScores"))
            PlayerPrefs.SetInt("playerBestScores", 0);
        if (!PlayerPrefs.HasKey("GameCount"))
            PlayerPrefs.SetInt("GameCount", 0);
        // The sound setting is stored as the text "True" or "False" and compared by exact text
        // everywhere below.
        if (!PlayerPrefs.HasKey("BGSound"))
            PlayerPrefs.SetString("BGSound", "True");

        // Each name here is the name of a coroutine method of this class, so a rename on either
        // side breaks the link.
        NotificationCentre.AddObserver(this, "PlayFunc");
        NotificationCentre.AddObserver(this, "HelpFunc");
        NotificationCentre.AddObserver(this, "HelpCloseFunc");
        NotificationCentre.AddObserver(this, "MenuFunc");

        NotificationCentre.AddObserver(this, "Level_EasyBtnFunc");
        NotificationCentre.AddObserver(this, "Level_NormalBtnFunc");
        NotificationCentre.AddObserver(this, "Level_HardBtnFunc");
        NotificationCentre.AddObserver(this, "Level_BackBtnFunc");
        NotificationCentre.AddObserver(this, "MM_SoundBtnFunc");
        NotificationCentre.AddObserver(this, "MainMenuMM_SoundBtnFunc");
        NotificationCentre.AddObserver(this, "MM_SharefbFunc");
        NotificationCentre.AddObserver(this, "MM_SharetwFunc");

        NotificationCentre.AddObserver(this, "GO_ReplayFunc");
        NotificationCentre.AddObserver(this, "Go_ShareFunc");
        NotificationCentre.AddObserver(this, "GO_SwarmFunc");
        NotificationCentre.AddObserver(this, "Go_BackFunc");

        // Setting the layer here matters for Update and MM_SoundBtnFunc, which both branch on it.
        AllaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainScreen";

        // The logo is dropped to y 0 so MainMenuScreenAnimFunc can raise it to y 1; every caller
        // of that coroutine does the same first, except Go_BackFunc.
        MM_Logo.transform.position = new Vector3(MM_Logo.transform.position.x, 0f, MM_Logo.transform.position.z);
        StartCoroutine(MainMenuScreenAnimFunc());

        // Sets all five sound icons to the saved state so they agree with MM_Sound, which the
        // toggle reads later.
        if (PlayerPrefs.GetString("BGSound") == "True")
        {
            SoundController.PlaySound(SoundController.MainMenu);
            MM_Sound.renderer.material.mainTexture = SoundOn;
            Level_Sound.renderer.material.mainTexture = SoundOn;
            Help_Sound.renderer.material.mainTexture = SoundOn;
            GP_Sound.renderer.material.mainTexture = SoundOn;
            GO_Sound.renderer.material.mainTexture = SoundOn;
        }
        else
        {
            MM_Sound.renderer.material.mainTexture = SoundOff;
            Level_Sound.renderer.material.mainTexture = SoundOff;
            Help_Sound.renderer.material.mainTexture = SoundOff;
            GP_Sound.renderer.material.mainTexture = SoundOff;
            GO_Sound.renderer.material.mainTexture = SoundOff;
        }

        // Only the main menu's sound icon starts in view at y 3.22; the others are parked at y 10.
        MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 3.22f, 0);
        Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
        GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 10f, 0);
        GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
        Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);

        // Every other screen and all gameplay objects start inactive, so only the main menu is
        // shown.
        LevelsScreens.SetActive(false);
        GameOverScreen.SetActive(false);
        HelpScreen.SetActive(false);

        Player.SetActive(false);
        Santa.SetActive(false);
        
        Enemy01.SetActive(false);
        Enemy02.SetActive(false);
        Enemy03.SetActive(false);

        Road1.SetActive(false);
        Road2.SetActive(false);
        Road3.SetActive(false);
    }
    /// <summary>
    /// Runs as the onComplete of the Help button's fade in MainMenuScreenAnimFunc, so menu taps are
    /// possible only after the entrance animation.
    /// </summary>
    void MenuButtonScriptOnFunc()
    {
        MM_PlayBtn.GetComponent<Button>().enabled = true; 
        MM_HelpBtn.GetComponent<Button>().enabled = true;
        MM_Sharefb.GetComponent<Button>().enabled = true;
        MM_Sharetw.GetComponent<Button>().enabled = true;
        MM_Sound.GetComponent<Button>().enabled = true;
    }
    /// <summary>
    /// onComplete of the Hard button's fade in PlayFunc: the main menu is switched off and the
    /// level buttons are made tappable only once the level screen has faded in.
    /// </summary>
    void LevelsButtonScriptOnFunc()
    {
        MainMenuScreen.SetActive(false);

        Level_EasyBtn.GetComponent<Button>().enabled = true;
        Level_NormalBtn.GetComponent<Button>().enabled = true;
        Level_HardBtn.GetComponent<Button>().enabled = true;
        Level_BackBtn.GetComponent<Button>().enabled = true;
    }
    /// <summary>
    /// Entrance timeline in real seconds, unaffected by timeScale: logo fades in at 0.1, rises to y
    /// 1 at 1.6, then Help, Play, Facebook and Twitter with Sound fade in at 0.15 s steps, from
    /// 1.75 to 2.2.
    /// </summary>
    System.Collections.IEnumerator MainMenuScreenAnimFunc()
    {
        // Reactivates the menu, which LevelsButtonScriptOnFunc and HideMainMenuScreenFunc switch
        // off, so returning from either screen works.
        MainMenuScreen.SetActive(true);

        MM_PlayBtn.GetComponent<Button>().enabled = false;
        MM_HelpBtn.GetComponent<Button>().enabled = false;
        MM_Sharefb.GetComponent<Button>().enabled = false;
        MM_Sharetw.GetComponent<Button>().enabled = false;
        // The sound button is disabled only while fully transparent, which happens on the first
        // run; later runs leave it tappable during the animation.
        if (MM_Sound.renderer.material.color.a == 0)
        {
            MM_Sound.GetComponent<Button>().enabled = false;
        }

        yield return new WaitForSeconds(0.1f);
        iTween.FadeTo(MM_Logo, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
        yield return new WaitForSeconds(1.5f);
        iTween.MoveTo(MM_Logo, iTween.Hash("y", 1, "time", 0.5f, "easetype", "easeOutExpo", "ignoretimescale", true));


        yield return new WaitForSeconds(0.15f);
        // Only this fade carries the callback, so every menu button is enabled about 0.5 s after
        // the Help fade starts.
        iTween.FadeTo(MM_HelpBtn, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true, "onComplete", "MenuButtonScriptOnFunc", "onCompletetarget", gameObject));
        yield return new WaitForSeconds(0.15f);
        iTween.FadeTo(MM_PlayBtn, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
       
        yield return new WaitForSeconds(0.15f);
        iTween.FadeTo(MM_Sharefb, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
        yield return new WaitForSeconds(0.15f);
        iTween.FadeTo(MM_Sharetw, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
        iTween.FadeTo(MM_Sound, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));


        // Runs about 2.2 s in, disabling the level buttons that LevelsButtonScriptOnFunc enabled
        // earlier.
        Level_EasyBtn.GetComponent<Button>().enabled = false;
        Level_NormalBtn.GetComponent<Button>().enabled = false;
        Level_HardBtn.GetComponent<Button>().enabled = false;
        Level_BackBtn.GetComponent<Button>().enabled = false;
    }
    public void ClickButtonSoundFunc()
    {
        // Click sounds obey the same saved setting as the music.
        if (PlayerPrefs.GetString("BGSound") == "True")
        {
            SoundController.PlaySound(SoundController.ButtonClick);
        }
    }
    /// <summary>
    /// Waits 0.1 s, cancels the enlarge tween and eases the icon back to the scale captured before
    /// the tap.
    /// </summary>
    System.Collections.IEnumerator ResetIconFunc(GameObject Obj, Vector3 Scale)
    {
        yield return new WaitForSeconds(0.1f);
        iTween.Stop(Obj);
        iTween.ScaleTo(Obj, iTween.Hash("x", Scale.x, "y", Scale.y, "time", 0.2f, "easetype", "easeOutBack", "ignoretimescale", true));
    }
    /// <summary>
    /// Zoom feedback on a tapped icon: with a scale of (1, 1), it grows toward (1.3, 1.3) over 0.2
    /// s, and after 0.1 s ResetIconFunc scales it back to (1, 1).
    /// </summary>
    public void ZoomInOutIconFunc(GameObject Obj)
    {
        // Stopping first cancels any running tween on the icon, so the scale read next is its
        // current one.
        iTween.Stop(Obj);
        // The current scale is passed before ScaleTo starts, so the reset target is the pre-tap
        // size.
        StartCoroutine(ResetIconFunc(Obj, Obj.transform.localScale));
        iTween.ScaleTo(Obj, iTween.Hash("x", Obj.transform.localScale.x + 0.3f, "y", Obj.transform.localScale.y + 0.3f,
                                        "time", 0.2f, "easetype", "easeOutBack", "ignoretimescale", true));
    }
    System.Collections.IEnumerator PlayFunc()
    {
        // Debounce gate common to all tap handlers; a tap inside the 0.3 s window exits without
        // yielding.
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(MM_PlayBtn);

            // The 0.3 s wait matches the debounce window and lets the zoom play before the screen
            // changes.
            yield return new WaitForSeconds(0.3f);
            LevelName = string.Empty;

            // The level screen is activated before its buttons fade in; its buttons stay disabled
            // until LevelsButtonScriptOnFunc runs.
            LevelsScreens.SetActive(true);

            MM_PlayBtn.GetComponent<Button>().enabled = false; 
            MM_HelpBtn.GetComponent<Button>().enabled = false;
            MM_Sharefb.GetComponent<Button>().enabled = false;
            MM_Sharetw.GetComponent<Button>().enabled = false;

            iTween.FadeTo(MM_Logo, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));

            iTween.FadeTo(MM_PlayBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(MM_HelpBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(MM_Sharefb, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(MM_Sharetw, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));

            iTween.FadeTo(Level_BackBtn, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_EasyBtn, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_NormalBtn, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            // Only the last fade carries the callback that turns off the main menu and enables the
            // level buttons.
            iTween.FadeTo(Level_HardBtn, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true, "onComplete", "LevelsButtonScriptOnFunc", "onCompletetarget", gameObject));

            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = "LevelsScreen";

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 10f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 10f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            // The level screen's sound icon moves into view and the main menu's icon is parked.
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 3.22f, 0);
        }
    }
    /// <summary>
    /// Starts an Easy game: LevelName becomes "EasyLevel" and only Road1 is activated; the Normal
    /// and Hard handlers differ only in the name and the road.
    /// </summary>
    System.Collections.IEnumerator Level_EasyBtnFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(Level_EasyBtn);

            yield return new WaitForSeconds(0.3f);
            LevelName = "EasyLevel";

            // Sets the layer to the empty string, which matches none of the layer names
            // MM_SoundBtnFunc checks, so no sound icon zooms during play.
            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = string.Empty; // GAMEPLAY SCREEN

            // Player and gift timer are reset before the objects are activated, so a new game
            // starts from their initial state.
            Player.GetComponent<PlayerMoveInPathScript>().ResetFunc();
            Enemy03.transform.GetComponent<EnemyMoveInPathScript>().GiftTimer = 0;

            iTween.FadeTo(Level_BackBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_EasyBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_NormalBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            // HideLevelScreenFunc deactivates the level screen after this fade, while gameplay
            // objects are switched on at once below.
            iTween.FadeTo(Level_HardBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true, "onComplete", "HideLevelScreenFunc", "onCompletetarget", gameObject));

            Player.SetActive(true);
            Santa.SetActive(true);

            Enemy01.SetActive(true);
            Enemy02.SetActive(true);
            Enemy03.SetActive(true);
            
            // Exactly one road is active per level: Easy uses Road1, Normal Road2, Hard Road3.
            Road1.SetActive(true);
            Road2.SetActive(false);
            Road3.SetActive(false);

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 10f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
            // The gameplay sound icon is brought into view and the others are parked.
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 3.22f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);
        }
    }
    System.Collections.IEnumerator Level_NormalBtnFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(Level_NormalBtn);

            yield return new WaitForSeconds(0.3f);
            LevelName = "NormalLevel";

            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = string.Empty; // GAMEPLAY SCREEN

            Player.GetComponent<PlayerMoveInPathScript>().ResetFunc();
            Enemy03.transform.GetComponent<EnemyMoveInPathScript>().GiftTimer = 0;

            iTween.FadeTo(Level_BackBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_EasyBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_NormalBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_HardBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true, "onComplete", "HideLevelScreenFunc", "onCompletetarget", gameObject));

            Player.SetActive(true);
            Santa.SetActive(true);

            Enemy01.SetActive(true);
            Enemy02.SetActive(true);
            Enemy03.SetActive(true);

            Road1.SetActive(false);
            Road2.SetActive(true);
            Road3.SetActive(false);

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 10f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 3.22f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);
        }
    }
    System.Collections.IEnumerator Level_HardBtnFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(Level_HardBtn);

            yield return new WaitForSeconds(0.3f);
            LevelName = "HardLevel";

            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = string.Empty; // GAMEPLAY SCREEN

            Player.GetComponent<PlayerMoveInPathScript>().ResetFunc();
            Enemy03.transform.GetComponent<EnemyMoveInPathScript>().GiftTimer = 0;

            iTween.FadeTo(Level_BackBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_EasyBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_NormalBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_HardBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true, "onComplete", "HideLevelScreenFunc", "onCompletetarget", gameObject));

            Player.SetActive(true);
            Santa.SetActive(true);

            Enemy01.SetActive(true);
            Enemy02.SetActive(true);
            Enemy03.SetActive(true);

            Road1.SetActive(false);
            Road2.SetActive(false);
            Road3.SetActive(true);

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 10f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 3.22f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);
        }
    }
    /// <summary>
    /// Goes from level select back to the main menu, fading out the level buttons and replaying the
    /// menu entrance.
    /// </summary>
    System.Collections.IEnumerator Level_BackBtnFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(Level_BackBtn);

            yield return new WaitForSeconds(0.3f);

            iTween.FadeTo(Level_BackBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_EasyBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_NormalBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Level_HardBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true, "onComplete", "HideLevelScreenFunc", "onCompletetarget", gameObject));

            MM_Logo.transform.position = new Vector3(MM_Logo.transform.position.x, 0f, MM_Logo.transform.position.z);
            // MainMenuScreenAnimFunc reactivates the menu that LevelsButtonScriptOnFunc switched
            // off.
            StartCoroutine(MainMenuScreenAnimFunc());

            LevelName = string.Empty;

            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainScreen";

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 3.22f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 10f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);
        }
    }
    /// <summary>
    /// Unlike the other handlers, the layer is changed before the 0.3 s wait, so Update and the
    /// sound toggle already treat the help screen as current during the zoom.
    /// </summary>
    System.Collections.IEnumerator HelpFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = "HelpScreen";
            ZoomInOutIconFunc(MM_HelpBtn);

            yield return new WaitForSeconds(0.3f);
            // The help panel is activated, then slides down to y 0; the menu behind is switched
            // off only when the slide ends.
            HelpScreen.SetActive(true);
            LevelName = string.Empty;

            // BlankBG fades in behind the help panel and fades out again in HelpCloseFunc and the
            // game-over handlers.
            iTween.FadeTo(BlankBG, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));

            MM_PlayBtn.GetComponent<Button>().enabled = false;
            MM_HelpBtn.GetComponent<Button>().enabled = false;
            MM_Sharefb.GetComponent<Button>().enabled = false;
            MM_Sharetw.GetComponent<Button>().enabled = false;

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 10f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 3.22f, 0);
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 10f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);

            iTween.FadeTo(MM_Logo, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(MM_PlayBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(MM_HelpBtn, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(MM_Sharefb, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(MM_Sharetw, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));

            iTween.MoveTo(HelpScreen, iTween.Hash("y", 0, "time", 0.5f, "easetype", "easeOutExpo", "ignoretimescale", true, "onComplete", "HideMainMenuScreenFunc", "onCompletetarget", gameObject));
        }
    }
    /// <summary>
    /// Closes help: the panel slides back to y 10 and is deactivated at the end, while the menu
    /// entrance replays and reactivates the main menu.
    /// </summary>
    System.Collections.IEnumerator HelpCloseFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainScreen";
            ZoomInOutIconFunc(Help_BackBtn);

            yield return new WaitForSeconds(0.3f);
            LevelName = string.Empty;

            iTween.FadeTo(BlankBG, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));

            MM_PlayBtn.GetComponent<Button>().enabled = false;
            MM_HelpBtn.GetComponent<Button>().enabled = false;
            MM_Sharefb.GetComponent<Button>().enabled = false;
            MM_Sharetw.GetComponent<Button>().enabled = false;

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 3.22f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 10f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);

            MM_Logo.transform.position = new Vector3(MM_Logo.transform.position.x, 0f, MM_Logo.transform.position.z);
            StartCoroutine(MainMenuScreenAnimFunc());

            iTween.MoveTo(HelpScreen, iTween.Hash("y", 10, "time", 0.5f, "easetype", "easeOutExpo", "ignoretimescale", true, "onComplete", "HideHelpScreenFunc", "onCompletetarget", gameObject));
        }
    }
    /// <summary>
    /// Leaves the game-over screen for the main menu, fading out the road for the current LevelName
    /// and all gameplay visuals, then resetting score and level state.
    /// </summary>
    System.Collections.IEnumerator Go_BackFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(GO_Back);

            yield return new WaitForSeconds(0.3f);

            iTween.FadeTo(BlankBG, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            // Only the chosen level's road fades; when LevelName is empty no road fades, and
            // HideGameOverScreenFunc still deactivates all three afterwards.
            if (LevelName == "EasyLevel")
                iTween.FadeTo(Road1, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            else if (LevelName == "NormalLevel")
                iTween.FadeTo(Road2, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            else if (LevelName == "HardLevel")
                iTween.FadeTo(Road3, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Player, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Santa, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));

            iTween.FadeTo(D_Dot1, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(D_Dot2, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Enemy01, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Enemy02, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(Enemy03, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.FadeTo(GP_ScoreTextObj, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));

            // HideGameOverScreenFunc runs when this move ends and switches off the panel and every
            // gameplay object.
            iTween.MoveTo(GameOverScreen, iTween.Hash("y", 10, "time", 0.5f, "easetype", "easeOutExpo", "ignoretimescale", true, "onComplete", "HideGameOverScreenFunc", "onCompletetarget", gameObject));

            // The collider center goes back to (1, 0, 0); GO_ReplayFunc applies the same reset.
            ChangePosObj.transform.GetComponent<BoxCollider>().center = new Vector3(1f, 0, 0f);
            GP_ScoreText.text = "0";
            PlayerScore = -1;

            StartCoroutine(MainMenuScreenAnimFunc());
            if (PlayerPrefs.GetString("BGSound") == "True")
            {
                SoundController.PlaySound(SoundController.MainMenu);
            }
            // Gift objects under the camera are matched by the exact name "Gift"; Destroy takes
            // effect at the end of the frame, so childCount and the indices stay valid during this
            // loop.
            for (int i = 0; i < mainCamera.transform.childCount; i++)
            {
                if (mainCamera.transform.GetChild(i).gameObject.name == "Gift")
                {
                    Destroy(mainCamera.transform.GetChild(i).gameObject);
                }
            }

            // LevelName is cleared only after the road fade above has read it.
            LevelName = string.Empty;

            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = "MainScreen";

            MM_Sound.transform.position = new Vector3(MM_Sound.transform.position.x, 3.22f, 0);
            Help_Sound.transform.position = new Vector3(Help_Sound.transform.position.x, 10f, 0);
            GP_Sound.transform.position = new Vector3(GP_Sound.transform.position.x, 10f, 0);
            GO_Sound.transform.position = new Vector3(GO_Sound.transform.position.x, 10f, 0);
            Level_Sound.transform.position = new Vector3(Level_Sound.transform.position.x, 10f, 0);
        }
    }
    /// <summary>
    /// Restarts the same level: the game-over panel moves away without a callback, so the road,
    /// player and enemies stay active and LevelName keeps its value.
    /// </summary>
    System.Collections.IEnumerator GO_ReplayFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(GO_Replay);

            yield return new WaitForSeconds(0.3f);

            iTween.FadeTo(BlankBG, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "ignoretimescale", true));
            iTween.MoveTo(GameOverScreen, iTween.Hash("y", 10, "time", 0.5f, "easetype", "easeOutExpo", "ignoretimescale", true));
            // Same resets as a fresh level start: gift timer to 0 and player reset, then collider,
            // score text, score and gifts, as in Go_BackFunc.
            Enemy03.transform.GetComponent<EnemyMoveInPathScript>().GiftTimer = 0;
            Player.GetComponent<PlayerMoveInPathScript>().ResetFunc();

            ChangePosObj.transform.GetComponent<BoxCollider>().center = new Vector3(1f, 0, 0f);
            GP_ScoreText.text = "0";
            AllaVel.Gaming.Engine.GameEngine.CurrentLayer = string.Empty; 
            PlayerScore = -1;
            for (int i = 0; i < mainCamera.transform.childCount; i++)
            {
                if (mainCamera.transform.GetChild(i).gameObject.name == "Gift")
                {
                    Destroy(mainCamera.transform.GetChild(i).gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Opens leaderboards only when CheckInternetConnection passes; otherwise an alert is shown,
    /// whose "Ok" button does not match the exit check in etceteraComplete.
    /// </summary>
    System.Collections.IEnumerator GO_SwarmFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(GO_GameCenter);
            yield return new WaitForSeconds(0.3f);

            if (!CheckInternetConnection())
            {
                EtceteraAndroid.showAlert(ApplicationName, "Internet Connection Not Available.", "Ok");
            }
            else
            {
                // A level-specific leaderboard opens first when a level is set; in every online
                // case showLeaderboards is called as well.
                if (LevelName == "EasyLevel")
                {
                    SwarmLeaderboard.showLeaderboard(18351);
                }
                else if (LevelName == "NormalLevel")
                {
                    SwarmLeaderboard.showLeaderboard(18353);
                }
                else if (LevelName == "HardLevel")
                {
                    SwarmLeaderboard.showLeaderboard(18355);
                }
                
                
                Swarm.showLeaderboards();
            }
        }
    }
    /// <summary>
    /// Posts the last score for the current level; with an empty LevelName no dialog opens, and
    /// this handler makes no connectivity check.
    /// </summary>
    System.Collections.IEnumerator Go_ShareFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(GO_Share);

            yield return new WaitForSeconds(0.3f);
            Dictionary<string, object> parameters;
            if (LevelName == "EasyLevel")
            {

                parameters = new Dictionary<string, object>() {
				    {"link", ApplicationLink},
				    {"name", ApplicationName},
				    {"picture", ApplicationImageLink},
				    {"caption", ApplicationName},
				    {"description", "I have made '" + PlayerScore.ToString() + "' in Xmas Race in Easy Mode."}
			    };
                FacebookAndroid.showFacebookShareDialog(parameters);
            }
            else if (LevelName == "NormalLevel")
            {
                parameters = new Dictionary<string, object>() {
				    {"link", ApplicationLink},
				    {"name", ApplicationName},
				    {"picture", ApplicationImageLink},
				    {"caption", ApplicationName},
				    {"description", "I have made '" + PlayerScore.ToString() + "' in Xmas Race in Normal Mode."}
			    };
                FacebookAndroid.showFacebookShareDialog(parameters);
            }
            else if (LevelName == "HardLevel")
            {
                parameters = new Dictionary<string, object>() {
				    {"link", ApplicationLink},
				    {"name", ApplicationName},
				    {"picture", ApplicationImageLink},
				    {"caption", ApplicationName},
				    {"description", "I have made '" + PlayerScore.ToString() + "' in Xmas Race in Hard Mode."}
			    };
                FacebookAndroid.showFacebookShareDialog(parameters);
            }
        }
    }
    /// <summary>
    /// Toggles sound for all screens, zooming the sound icon of the current layer; an empty or
    /// unmatched layer skips the zoom but still toggles.
    /// </summary>
    System.Collections.IEnumerator MM_SoundBtnFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            if (AllaVel.Gaming.Engine.GameEngine.CurrentLayer == "MainScreen")
                ZoomInOutIconFunc(MM_Sound);
            else if (AllaVel.Gaming.Engine.GameEngine.CurrentLayer == "LevelsScreen")
                ZoomInOutIconFunc(Level_Sound);
            else if (AllaVel.Gaming.Engine.GameEngine.CurrentLayer == "GamePlayScreen")
                ZoomInOutIconFunc(GP_Sound);
            else if (AllaVel.Gaming.Engine.GameEngine.CurrentLayer == "GameOverScreen")
                ZoomInOutIconFunc(GO_Sound);
            else if (AllaVel.Gaming.Engine.GameEngine.CurrentLayer == "HelpScreen")
                ZoomInOutIconFunc(Help_Sound);

            yield return new WaitForSeconds(0.3f);
            // State is read from MM_Sound's texture name, not from PlayerPrefs; a name other than
            // "soundOff" or "soundOn" leaves everything unchanged.
            if (MM_Sound.renderer.material.mainTexture.name == "soundOff")
            {
                MM_Sound.renderer.material.mainTexture = SoundOn;
                Level_Sound.renderer.material.mainTexture = SoundOn;
                Help_Sound.renderer.material.mainTexture = SoundOn;
                GP_Sound.renderer.material.mainTexture = SoundOn;
                GO_Sound.renderer.material.mainTexture = SoundOn;
                // The saved setting is updated together with the textures, so Start restores the
                // same state on the next launch.
                PlayerPrefs.SetString("BGSound", "True");
                SoundController.PlaySound(SoundController.MainMenu);
            }
            else if (MM_Sound.renderer.material.mainTexture.name == "soundOn")
            {
                MM_Sound.renderer.material.mainTexture = SoundOff;
                Level_Sound.renderer.material.mainTexture = SoundOff;
                Help_Sound.renderer.material.mainTexture = SoundOff;
                GP_Sound.renderer.material.mainTexture = SoundOff;
                GO_Sound.renderer.material.mainTexture = SoundOff;
                PlayerPrefs.SetString("BGSound", "False");
                // Turning sound off stops the music and each named effect, so no effect keeps
                // playing after the switch.
                SoundController.StopSound(SoundController.MainMenu);
                SoundController.StopSound(SoundController.Touch);
                SoundController.StopSound(SoundController.ButtonClick);
                SoundController.StopSound(SoundController.Blast);
                SoundController.StopSound(SoundController.Whistle);
                SoundController.StopSound(SoundController.ParticalBlast);
            }
        }
    }
    /// <summary>
    /// Shares the general SharingMessage on Facebook from the main menu when a connection is
    /// available, otherwise it shows the offline alert.
    /// </summary>
    System.Collections.IEnumerator MM_SharefbFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(MM_Sharefb);

            yield return new WaitForSeconds(0.3f);
            if (!CheckInternetConnection())
            {
                EtceteraAndroid.showAlert(ApplicationName, "Internet Connection Not Available.", "Ok");
            }
            else
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>() {
				    {"link", ApplicationLink},
				    {"name", ApplicationName},
				    {"picture", ApplicationImageLink},
				    {"caption", ApplicationName},
				    {"description", SharingMessage}
			    };
                FacebookAndroid.showFacebookShareDialog(parameters);
            }
        }
    }
    System.Collections.IEnumerator MM_SharetwFunc()
    {
        if (AllClickFlag == true)
        {
            AllClickFlag = false;
            Invoke("CheckAllClickFlagFunc", 0.3f);

            ClickButtonSoundFunc();
            ZoomInOutIconFunc(MM_Sharetw);

            yield return new WaitForSeconds(0.3f);
            if (!CheckInternetConnection())
            {
                EtceteraAndroid.showAlert(ApplicationName, "Internet Connection Not Available.", "Ok");
            }
            else
            {
                // When logged in, the status is posted at once; otherwise the login dialog is
                // shown and postStatusUpdate is called straight after it.
                if (TwitterAndroid.isLoggedIn())
                {
                    TwitterAndroid.postStatusUpdate(SharingMessage + " " + ApplicationLink);
                }
                else
                {
                    TwitterAndroid.showLoginDialog();
                    TwitterAndroid.postStatusUpdate(SharingMessage + " " + ApplicationLink);
                }
            }
        }
    }
    /// <summary>
    /// Subscribing here and removing in OnDisable keeps exactly one handler attached while enabled,
    /// and none after the object is disabled.
    /// </summary>
    void OnEnable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent += etceteraComplete;
    }
    void OnDisable()
    {
        EtceteraAndroidManager.alertButtonClickedEvent -= etceteraComplete;
    }
    void Update()
    {
        // Escape is also what Unity reports for the Android back key; the exit prompt is skipped
        // only while CurrentLayer is exactly "GamePlayScreen".
        if (AllaVel.Gaming.Engine.GameEngine.CurrentLayer != "GamePlayScreen" && Input.GetKeyDown(KeyCode.Escape))
        {
            EtceteraAndroid.showAlert(ApplicationName, "Do you really want to exit?", "Yes", "No");
        }
    }
    /// <summary>
    /// Receives the text of the pressed alert button; only "Yes" quits, so "No" and the offline
    /// alert's "Ok" return to the game.
    /// </summary>
    void etceteraComplete(string positive)
    {
        if (positive == "Yes")
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Returns true if either check passes, Wi-Fi via iPhoneSettings or carrier data via
    /// Application; with neither, the result stays false and callers show the offline alert.
    /// </summary>
    public static bool CheckInternetConnection()
    {
        bool iInternetConn = false;
        if (iPhoneSettings.internetReachability == iPhoneNetworkReachability.ReachableViaWiFiNetwork)
            iInternetConn = true;
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            iInternetConn = true;
        return iInternetConn;
    }
}
