using UnityEngine;

/// <summary>
/// One AudioSource per clip, reachable from every script through the statics, which Awake fills
/// from this object's fields.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource MainMenuSource, ButtonClickSource, TouchSource, BlastSource, WhistleSource, ParticalBlastSource, SwooshSource, ColideSource;

    public static AudioSource MainMenu, ButtonClick, Touch, Blast, Whistle, ParticalBlast, Swoosh, Colide;

    void Awake()
    {
        MainMenu = MainMenuSource;
        ButtonClick = ButtonClickSource;
        Touch = TouchSource;
        Blast = BlastSource;
        Whistle = WhistleSource;
        ParticalBlast = ParticalBlastSource;
        Swoosh = SwooshSource;
        Colide = ColideSource;
    }

    public static void PlaySound(AudioSource source)
    {
        source.Play();
    }

    public static void StopSound(AudioSource source)
    {
        source.Stop();
    }
}
