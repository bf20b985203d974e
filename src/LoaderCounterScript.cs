/*
 * Plays an intro sequence over four children, then starts gameplay. Start pops child 0 and fades
 * it in over 1 second. Each fade-in's onComplete calls the next func on this object, which pops
 * the next child and fades the previous one out over 0.5 seconds. func04 also plays the whistle
 * when BGSound is "True", func05 fades out the last child, and func06 switches the layer to
 * GamePlayScreen and destroys the loader. All tweens ignore time scale, so they run even with
 * Time.timeScale at 0.
 */
using UnityEngine;

public class LoaderCounterScript : MonoBehaviour
{
    void Start()
    {
		// Scale grows by 0.5 first, so the ScaleTo below, which targets the current scale minus
		// 0.5, eases the child back to its starting size: 1 becomes 1.5 and returns to 1.
		transform.GetChild (0).transform.localScale = new Vector3 (transform.GetChild (0).transform.localScale.x + 0.5f, transform.GetChild (0).transform.localScale.y + 0.5f, transform.GetChild (0).transform.localScale.z);
		// Callbacks are looked up by name on this object, so renaming func02 to func06 breaks the
		// chain; the sequence needs at least four children.
		iTween.FadeTo(transform.GetChild(0).gameObject, iTween.Hash("alpha", 1f, "time", 1f,"easetype", "easeOutQuad","ignoretimescale",true, "onComplete","func02", "onCompletetarget",gameObject));
		iTween.ScaleTo (transform.GetChild (0).gameObject, iTween.Hash ("x",transform.GetChild(0).transform.localScale.x-0.5f,"y",transform.GetChild(0).transform.localScale.y-0.5f,"time",1f,"easetype","easeOutExpo","ignoretimescale",true));
    }

	void func02(){
		transform.GetChild (1).transform.localScale = new Vector3 (transform.GetChild (1).transform.localScale.x + 0.5f, transform.GetChild (1).transform.localScale.y + 0.5f, transform.GetChild (1).transform.localScale.z);
		iTween.FadeTo(transform.GetChild(1).gameObject, iTween.Hash("alpha", 1f, "time", 1f,"easetype", "easeOutQuad","ignoretimescale",true, "onComplete","func03", "onCompletetarget",gameObject));
		iTween.ScaleTo (transform.GetChild (1).gameObject, iTween.Hash ("x",transform.GetChild(1).transform.localScale.x-0.5f,"y",transform.GetChild(1).transform.localScale.y-0.5f,"time",1f,"easetype","easeOutExpo","ignoretimescale",true));
		iTween.FadeTo(transform.GetChild(0).gameObject, iTween.Hash("alpha", 0f, "time", 0.5f,"easetype", "easeOutQuad","ignoretimescale",true));
	}

	void func03(){
		transform.GetChild (2).transform.localScale = new Vector3 (transform.GetChild (2).transform.localScale.x + 0.5f, transform.GetChild (2).transform.localScale.y + 0.5f, transform.GetChild (2).transform.localScale.z);
		iTween.FadeTo(transform.GetChild(2).gameObject, iTween.Hash("alpha", 1f, "time", 1f,"easetype", "easeOutQuad","ignoretimescale",true, "onComplete","func04", "onCompletetarget",gameObject));
		iTween.ScaleTo (transform.GetChild (2).gameObject, iTween.Hash ("x",transform.GetChild(2).transform.localScale.x-0.5f,"y",transform.GetChild(2).transform.localScale.y-0.5f,"time",1f,"easetype","easeOutExpo","ignoretimescale",true));
		iTween.FadeTo(transform.GetChild(1).gameObject, iTween.Hash("alpha", 0f, "time", 0.5f,"easetype", "easeOutQuad","ignoretimescale",true));
	}

	void func04(){
		transform.GetChild (3).transform.localScale = new Vector3 (transform.GetChild (3).transform.localScale.x + 0.5f, transform.GetChild (3).transform.localScale.y + 0.5f, transform.GetChild (3).transform.localScale.z);
		iTween.FadeTo(transform.GetChild(3).gameObject, iTween.Hash("alpha", 1f, "time", 1f,"easetype", "easeOutQuad","ignoretimescale",true, "onComplete","func05", "onCompletetarget",gameObject));
		iTween.ScaleTo (transform.GetChild (3).gameObject, iTween.Hash ("x",transform.GetChild(3).transform.localScale.x-0.5f,"y",transform.GetChild(3).transform.localScale.y-0.5f,"time",1f,"easetype","easeOutExpo","ignoretimescale",true));
		iTween.FadeTo(transform.GetChild(2).gameObject, iTween.Hash("alpha", 0f, "time", 0.5f,"easetype", "easeOutQuad","ignoretimescale",true));

		if (PlayerPrefs.GetString ("BGSound") == "True") {
			SoundController.PlaySound (SoundController.Whistle);
		}
	}

	/// <summary>
	/// The handoff to gameplay waits until child 3 has finished fading out.
	/// </summary>
	void func05(){
		iTween.FadeTo(transform.GetChild(3).gameObject, iTween.Hash("alpha", 0f, "time", 0.5f,"easetype", "easeOutQuad","ignoretimescale",true, "onComplete","func06", "onCompletetarget",gameObject));
	}

	/// <summary>
	/// Setting the layer lets EnemyMoveInPathScript.Update start moving cars.
	/// </summary>
	void func06(){
		AllaVel.Gaming.Engine.GameEngine.CurrentLayer = "GamePlayScreen";
	Destroy (gameObject);

	}
}
