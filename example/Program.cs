/*
 * Runs the game as a console program: BuildScene makes every scene object in code, and Wire fills
 * the game scripts' public fields with those objects by name. Main then drives the Host loop in 60
 * Hz frames from typed lines. Command turns each line into a tap, an Escape press, an alert button
 * press, a change of reachability or a run of frames. After each command that succeeds, ScreenLine
 * prints a status line read from the menu script's fields and from the scene dictionary. That
 * dictionary is filled by Make and cleared by BuildScene, so BuildScene must run before Wire or
 * ScreenLine can find anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using AllaVel.Gaming.Engine;

/// <summary>
/// The game's start: does the engine's and the scene's part. It builds the scene in code from the
/// scripts and the stand-ins, runs the frames, and turns typed lines into taps and keys.
/// </summary>
public static class Program
{
    /// <summary>
    /// Wait turns seconds into frames as Math.Round(seconds / Frame): "wait 1" runs 60 frames,
    /// "wait 0.01" runs 1 (0.6 rounds up), and "wait 0.005" runs none (0.3 rounds down).
    /// </summary>
    const float Frame = 1f / 60f;
    /// <summary>
    /// Names are compared without case, so Wire can match a field to an object whatever its case. A
    /// later Make with the same name replaces the entry.
    /// </summary>
    static readonly Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// BuildScene sets this, and ScreenLine reads its fields, so ScreenLine needs BuildScene to
    /// have run.
    /// </summary>
    static AllButtonTouchScript menu;

    public static void Main()
    {
        // The preferences file comes from the environment variable when it is set, or else from a
        // file of that name in the working directory.
        BuildScene(Environment.GetEnvironmentVariable("XMASRACE_PREFS") ?? "playerprefs.txt");
        Console.WriteLine("commands: tap [NAME], back, press LABEL, wait SECONDS, online, offline");
        // Host runs Awake and Start of the new scripts inside Step, so one frame runs before the
        // first status line.
        Host.Step(Frame);
        Console.WriteLine(ScreenLine());
        string line;
        // The loop ends at the end of input or as soon as a script calls Application.Quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line) ? ScreenLine() : "not a command, or nothing of that name on screen: " + line);
    }

    /// <summary>Runs one typed command; false when it is not one, or when it taps what is not on screen.</summary>
    public static bool Command(string line)
    {
        // The line is split into at most two words, so the argument keeps its inner spaces, as in
        // a label like "Main Camera".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : string.Empty, arg = words.Length > 1 ? words[1].Trim() : null;
        // A named tap is refused before it reaches Host when the name finds no active object with
        // |y| < 5. A bare "tap" skips this check and taps the empty screen through Host.Tap(null).
        if (verb == "tap" && arg != null && !OnScreen(GameObject.Find(arg))) return false;
        if (verb == "tap") Host.Tap(arg);
        else if (verb == "back") Host.PressEscape();
        else if (verb == "press" && arg != null) EtceteraAndroidManager.PressAlertButton(arg);
        else if (verb == "online" || verb == "offline") SetOnline(verb == "online");
        else if (verb == "wait" && float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
        {
            // Quitting is checked before each frame, so a long wait stops at the frame that quit.
            for (int i = 0; i < Math.Round(seconds / Frame) && !Application.quitRequested; i++)
                Host.Step(Frame);
            // Wait returns here, so it skips the extra frame that tap and back get below.
            return true;
        }
        else return false;
        // Host applies taps and Escape only inside Step, so each needs one frame before the status
        // line shows its effect. Press fires the alert event at once, and online sets the
        // reachability at once.
        if (verb == "tap" || verb == "back")
            Host.Step(Frame);
        return true;
    }

    static void SetOnline(bool online)
    {
        // Online reports a carrier connection, and offline reports NotReachable.
        Application.internetReachability = online ? NetworkReachability.ReachableViaCarrierDataNetwork : NetworkReachability.NotReachable;
        // The iPhone setting is NotReachable in both cases.
        iPhoneSettings.internetReachability = iPhoneNetworkReachability.NotReachable;
    }

    /// <summary>The layer, the scores, what is shown, the sound icon, the lanes and the gifts.</summary>
    public static string ScreenLine()
    {
        // These are the menu script's public fields, static ones included. Any field that is not a
        // GameObject gives null through "as" and is dropped. An object is kept only if it is a
        // button, a screen or a road, is on screen and is not fully transparent.
        IEnumerable<string> shown = typeof(AllButtonTouchScript).GetFields().Select(f => f.GetValue(menu) as GameObject)
            .Where(o => o != null && (o.GetComponent<Button>() != null || o.name.Contains("Screen") || o.name.StartsWith("Road")))
            .Where(o => OnScreen(o) && o.renderer.material.color.a > 0)
            .Select(o => o.name);
        // SwapNo is taken from the player script when the object has one, and otherwise from the
        // enemy script. The name must therefore belong to an object that has one of the two.
        Func<string, int> lane = n => scene[n].GetComponent<PlayerMoveInPathScript>() != null ? scene[n].GetComponent<PlayerMoveInPathScript>().SwapNo : scene[n].GetComponent<EnemyMoveInPathScript>().SwapNo;
        // Only direct children of the camera named exactly "Gift" are counted.
        int gifts = Enumerable.Range(0, menu.mainCamera.transform.childCount).Count(i => menu.mainCamera.transform.GetChild(i).gameObject.name == "Gift");
        return string.Format("[{0}] level={1} PlayerScore={2} score={3} gameover={4} best={5} | {6} | sound={7} | lanes Player {8} Enemy01 {9} Enemy02 {10} Enemy03 {11} | gifts {12}",
            GameEngine.CurrentLayer, AllButtonTouchScript.LevelName, AllButtonTouchScript.PlayerScore, menu.GP_ScoreText.text,
            scene["GO_ScoreTextObj"].GetComponent<exSpriteFont>().text, scene["GO_BestScoreTextObj"].GetComponent<exSpriteFont>().text,
            string.Join(" ", shown), menu.MM_Sound.renderer.material.mainTexture?.name, lane("Player"), lane("Enemy01"), lane("Enemy02"), lane("Enemy03"), gifts);
    }

    /// <summary>Active and inside the screen, which parked objects (at y 10) are not.</summary>
    static bool OnScreen(GameObject o)
    {
        // The check uses the world position, so a child moves with its parent. HelpScreen, made at
        // y 10, and GO_ScoreTextObj, at y 11, both give false until they are moved.
        return o != null && o.activeInHierarchy && Math.Abs(o.transform.position.y) < 5;
    }

    /// <summary>A fresh launch: an empty scene with the game's objects, its saved preferences in the given file, online.</summary>
    public static AllButtonTouchScript BuildScene(string prefsFile)
    {
        // Host empties the old scene, its timers and its preferences first, so nothing from a
        // previous build runs on.
        Host.NewScene(prefsFile);
        scene.Clear();
        // These statics outlive the scene, so they are reset here to the values a fresh launch
        // expects.
        GameEngine.CurrentLayer = string.Empty;
        AllButtonTouchScript.PlayerScore = -1;
        AllButtonTouchScript.LevelName = string.Empty;
        SetOnline(true);

        GameObject camera = Make("Main Camera", null, 0, 0, 1);
        GameObject sounds = Make("Sounds", null, 0, 0, 1);
        SoundController controller = sounds.AddComponent<SoundController>();
        // Each public AudioSource field gets its own child object, named without "Source"
        // (MainMenuSource gives "MainMenu"). SoundController's Awake copies the fields into the
        // statics on the first Step.
        foreach (FieldInfo field in typeof(SoundController).GetFields().Where(f => !f.IsStatic && f.FieldType == typeof(AudioSource)))
            field.SetValue(controller, Make(field.Name.Replace("Source", ""), sounds, 0, 0, 1).AddComponent<AudioSource>());

        // The main menu and the level screen sit at y 0, so they are on screen. The help and
        // game-over screens are parked at y 10.
        GameObject mainMenu = Make("MainMenuScreen", null, 0, 0, 1);
        Make("MM_Logo", mainMenu, 0, 0, 0);
        Buttons(mainMenu, 0, "MM_PlayBtn", "PlayFunc", "MM_HelpBtn", "HelpFunc", "MM_Sharefb", "MM_SharefbFunc", "MM_Sharetw", "MM_SharetwFunc");
        Buttons(Make("LevelsScreens", null, 0, 0, 1), 0, "Level_EasyBtn", "Level_EasyBtnFunc", "Level_NormalBtn", "Level_NormalBtnFunc",
            "Level_HardBtn", "Level_HardBtnFunc", "Level_BackBtn", "Level_BackBtnFunc");
        // Buttons under a parked screen get y 10 - 1 = 9, so they start off screen as well.
        Buttons(Make("HelpScreen", null, 0, 10, 1), 1, "Help_BackBtn", "HelpCloseFunc");
        GameObject gameOver = Make("GameOverScreen", null, 0, 10, 1);
        Buttons(gameOver, 1, "GO_Back", "Go_BackFunc", "GO_Share", "Go_ShareFunc", "GO_GameCenter", "GO_SwarmFunc", "GO_Replay", "GO_ReplayFunc");
        Make("GO_ScoreTextObj", gameOver, 0, 11, 1).AddComponent<exSpriteFont>();
        Make("GO_BestScoreTextObj", gameOver, 0, 10.5f, 1).AddComponent<exSpriteFont>();
        // These sound buttons have no parent, so they share y 3.22 and take x -3, 0, 3, 6 and 9.
        // All five post the same handler.
        Buttons(null, 1, "MM_Sound", "MM_SoundBtnFunc", "Level_Sound", "MM_SoundBtnFunc", "Help_Sound", "MM_SoundBtnFunc",
            "GP_Sound", "MM_SoundBtnFunc", "GO_Sound", "MM_SoundBtnFunc");
        // MM_Sound starts fully transparent, so ScreenLine leaves it out until a script changes
        // its alpha.
        scene["MM_Sound"].renderer.material.color = new Color(1, 1, 1, 0);
        Make("BlankBG", null, 0, 0, 0);
        // The in-game score text starts at "0", while the game-over texts start empty.
        Make("GP_ScoreTextObj", null, 0, 0, 0).AddComponent<exSpriteFont>().text = "0";

        // Each road: a stadium-shaped loop, lane 0 inside, lane 1 a unit outside, index rising clockwise.
        Road("Road1", 3f, 1.3f, 20, 0.983f);
        // Road2: length = 8 + 2π·0.796 ≈ 13.001, so 13 points lie about 1.0 apart. The first is at
        // s = 2, which is the bottom straight's end at (0, -0.796).
        Road("Road2", 2f, 0.796f, 13, 2f);
        Road("Road3", 3.5f, 1.1f, 21, 0.3f);

        // Both player cars use the same box and speed.
        foreach (string name in new[] { "Player", "Santa" })
            Car(name, 0.3f, 0.5f).AddComponent<PlayerMoveInPathScript>().Speed = 2.5f;
        foreach (string name in new[] { "Enemy01", "Enemy02", "Enemy03", "ChangePosObj" })
        {
            EnemyMoveInPathScript enemy = Car(name, 0.3f, 0.5f).AddComponent<EnemyMoveInPathScript>();
            // Each enemy starts with Speed equal to FixedSpeed.
            enemy.Speed = enemy.FixedSpeed = 2.5f;
            // Only the three racing enemies carry the EnemyCar tag, and ChangePosObj stays
            // Untagged.
            if (name != "ChangePosObj") scene[name].tag = "EnemyCar";
        }
        // The box is moved one unit along the object's own x axis. Overlap adds rotation * center,
        // so this object's contacts are tested one unit to its side.
        scene["ChangePosObj"].GetComponent<BoxCollider>().center = new Vector3(1f, 0, 0);
        // The object is invisible but still moves and collides.
        scene["ChangePosObj"].renderer.material.color = new Color(1, 1, 1, 0);
        // D_Dot1 sits at x -4.5 and D_Dot2 at x 4.5, both at y -3 and transparent.
        foreach (string name in new[] { "D_Dot1", "D_Dot2" })
            Make(name, null, name == "D_Dot1" ? -4.5f : 4.5f, -3, 0).AddComponent<LineRenderer>();
        Make("S_Dot1", null, -4.5f, -2.5f, 1);
        Make("S_Dot2", null, 4.5f, -2.5f, 1);

        GameObject loader = Make("LoaderCounter", null, 0, 0, 1);
        loader.AddComponent<LoaderCounterScript>();
        foreach (string digit in new[] { "3", "2", "1", "Go" })
            Make(digit, loader, 0, 0, 0);
        Make("BlastParticals", null, 0, 0, 1).AddComponent<DestoryBlastParticalsScript>();
        GameObject gift = Make("Gift", null, 0, 0, 1);
        gift.AddComponent<ChangeParentScript>();
        gift.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);
        // These three are deactivated before the first Step, so they act as templates. Their
        // scripts stay unawoken and Find skips them until a copy is made.
        foreach (string prefab in new[] { "LoaderCounter", "BlastParticals", "Gift" })
            scene[prefab].SetActive(false);

        // The menu script is added after every object exists, so Wire can find all the names.
        menu = camera.AddComponent<AllButtonTouchScript>();
        menu.SoundOn = new Texture { name = "soundOn" };
        menu.SoundOff = new Texture { name = "soundOff" };
        // Only these seven scripts are wired. SoundController's fields were filled when its
        // sources were made.
        foreach (MonoBehaviour script in new MonoBehaviour[] { menu, scene["Player"].GetComponent<PlayerMoveInPathScript>(), scene["Santa"].GetComponent<PlayerMoveInPathScript>(),
            scene["Enemy01"].GetComponent<EnemyMoveInPathScript>(), scene["Enemy02"].GetComponent<EnemyMoveInPathScript>(),
            scene["Enemy03"].GetComponent<EnemyMoveInPathScript>(), scene["ChangePosObj"].GetComponent<EnemyMoveInPathScript>() })
            Wire(script);
        return menu;
    }

    /// <summary>The inspector's part: each GameObject field gets the scene object of its name (whatever its case), each sprite font the one on "NAMEObj".</summary>
    static void Wire(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => !f.IsStatic))
        {
            // A field named MainCamera, in any case, maps to the object "Main Camera", whose name
            // has a space.
            string name = field.Name.Equals("MainCamera", StringComparison.OrdinalIgnoreCase) ? "Main Camera" : field.Name;
            // A GameObject field whose name matches no object keeps its current value.
            if (field.FieldType == typeof(GameObject) && scene.TryGetValue(name, out GameObject found)) field.SetValue(script, found);
            // The "NAMEObj" object must exist: a missing key throws KeyNotFoundException from the
            // dictionary.
            if (field.FieldType == typeof(exSpriteFont)) field.SetValue(script, scene[name + "Obj"].GetComponent<exSpriteFont>());
        }
    }

    static GameObject Make(string name, GameObject parent, float x, float y, float alpha)
    {
        GameObject o = new GameObject(name);
        // Alpha is the only visibility flag here. ScreenLine treats 0 as hidden.
        o.renderer.material.color = new Color(1, 1, 1, alpha);
        o.transform.position = new Vector3(x, y, 0);
        if (parent != null) o.transform.parent = parent.transform;
        // The object is registered by name, replacing any earlier object with the same name.
        return scene[name] = o;
    }

    /// <summary>Named buttons, each posting its handler, in a row under the parent; alpha as given.</summary>
    static void Buttons(GameObject parent, float alpha, params string[] namesAndHandlers)
    {
        // With no parent, buttons sit at y 3.22; otherwise they sit one unit below the parent. The
        // index i steps by 2, so x = -3 + i·1.5 places the buttons 3 apart: -3, 0, 3, 6 and so on.
        float y = parent == null ? 3.22f : parent.transform.position.y - 1;
        for (int i = 0; i < namesAndHandlers.Length; i += 2)
            Make(namesAndHandlers[i], parent, -3 + i * 1.5f, y, alpha).AddComponent<Button>().NotificationName = namesAndHandlers[i + 1];
    }

    static GameObject Car(string name, float width, float length)
    {
        GameObject car = Make(name, null, 0, 0, 0);
        // Width runs along x and length along y, so a car with no rotation is 0.3 wide and 0.5
        // long.
        car.AddComponent<BoxCollider>().size = new Vector3(width, length, 1);
        return car;
    }

    /// <summary>A road of two lanes of waypoints on a loop of straights half a long joined by half circles of radius r (lane 0), lane 1 a unit outside.</summary>
    static void Road(string name, float a, float r, int count, float start)
    {
        // The road and its two lane parents are transparent, so none of them shows in ScreenLine.
        GameObject road = Make(name, null, 0, 0, 0);
        GameObject inner = Make(name + "_Lane0", road, 0, 0, 0), outer = Make(name + "_Lane1", road, 0, 0, 0);
        // The loop is two straights of 2a each plus two half circles of πr each.
        double length = 4 * a + 2 * Math.PI * r;
        for (int k = 0; k < count; k++)
        {
            // The distance is wrapped into [0, length) even when start is larger than length, so
            // Road1's start of 0.983 stays as it is.
            double s = ((start + k * length / count) % length + length) % length, angle;
            Vector3 p, n;
            // The bottom straight runs from x = a to -a at y = -r, so the distance rises as x
            // falls.
            if (s < 2 * a) { p = new Vector3(a - (float)s, -r, 0); n = new Vector3(0, -1, 0); }
            else if (s < 4 * a + Math.PI * r && s >= 2 * a + Math.PI * r) { p = new Vector3(-a + (float)(s - 2 * a - Math.PI * r), r, 0); n = new Vector3(0, 1, 0); }
            else
            {
                // The left half covers s from 2a to 2a + πr. The angle falls from -π/2 (the point
                // (-a, -r)) to -3π/2 (the point (-a, r)), which joins both straights, so the
                // points run clockwise.
                bool left = s < 2 * a + Math.PI * r;
                angle = left ? -Math.PI / 2 - (s - 2 * a) / r : Math.PI / 2 - (s - 4 * a - Math.PI * r) / r;
                n = new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0);
                p = new Vector3(left ? -a : a, 0, 0) + n * r;
            }
            // The lane 1 point is the lane 0 point moved one unit along the outward normal, so the
            // two lanes stay exactly one unit apart.
            Make(name + "_0_" + k, inner, p.x, p.y, 0);
            Make(name + "_1_" + k, outer, p.x + n.x, p.y + n.y, 0);
        }
    }
}
