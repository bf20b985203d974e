/*
 * On start, plays the blast sound if the BGSound preference is "True", then destroys its object
 * after 0.9 seconds.
 */
using UnityEngine;
using System.Collections;

public class DestoryBlastParticalsScript : MonoBehaviour
{
	void Start ()
	{
		if (PlayerPrefs.GetString ("BGSound") == "True") {
			SoundController.PlaySound (SoundController.ParticalBlast);
		}

		StartCoroutine (DestoryBlastParticalFunc ());
	}

	IEnumerator DestoryBlastParticalFunc ()
	{
		yield return new WaitForSeconds (0.9f);
		Destroy (gameObject);
	}
}
