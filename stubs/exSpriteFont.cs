// Stand-in for ex2D's exSpriteFont, the sprite-font text component: only the text the scripts set.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
    public string text = string.Empty;
}
