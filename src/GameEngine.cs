namespace AllaVel.Gaming.Engine
{
    /// <summary>
    /// Tells which screen is up: "MainScreen", "LevelsScreen", "HelpScreen", empty during the
    /// countdown, "GamePlayScreen" and "GameOverScreen".
    /// </summary>
    public class GameEngine
    {
        public static string CurrentLayer = string.Empty;
    }
}
