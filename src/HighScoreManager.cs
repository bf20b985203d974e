using UnityEngine;

/// <summary>
/// Best score per key ("EasyUser", "NormalUser", "HardUser") in PlayerPrefs.
/// </summary>
public class HighScoreManager
{
    /// <summary>
    /// Keeps the larger of the saved best and the score.
    /// </summary>
    public static void saveHighScore(int score, string key)
    {
        if (!PlayerPrefs.HasKey(key) || score > PlayerPrefs.GetInt(key))
            PlayerPrefs.SetInt(key, score);
    }

    public static string curHighScore(string key)
    {
        return PlayerPrefs.GetInt(key).ToString();
    }
}
