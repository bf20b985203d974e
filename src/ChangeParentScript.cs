/*
 * On start, renames its object Gift and parents it under Main Camera.
 */
using UnityEngine;

public class ChangeParentScript : MonoBehaviour
{

    void Start()
    {
		gameObject.name = "Gift";
		transform.parent = GameObject.Find ("Main Camera").transform;
    }

}
