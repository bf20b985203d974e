/*
 * Drives cars along waypoint paths during play, keeps them spaced, and handles gift pickups. Each
 * frame, Update picks a road by the selected level, a lane of that road by SwapNo, and a waypoint
 * in that lane by a static counter in PlayerMoveInPathScript chosen by the object's name. The car
 * turns toward that waypoint and moves forward. Enemy02, Enemy03 and any other carrier of this
 * script set Speed from the gap to the car ahead, forming a chain behind Enemy01. ChangePosFunc
 * flips the lane, and OnTriggerEnter lowers PlayerScore when Enemy01 or Enemy02 hits a gift.
 */
using UnityEngine;

public class EnemyMoveInPathScript : MonoBehaviour
{
	/// <summary>
	/// Speed is the current forward speed in units per second; FixedSpeed is the cruising value
	/// that the gap logic returns to and from which its limits are derived.
	/// </summary>
	public float Speed, FixedSpeed;

	Quaternion rotation;

	/// <summary>
	/// Slerp fraction per frame: each frame covers 30% of the remaining turn, so the turn rate
	/// depends on frame rate.
	/// </summary>
	private float rotationSpeed = 0.3f;

	/// <summary>
	/// Each road's children are lanes, and each lane's children are waypoints; Enemy01 to Enemy03
	/// are read only for their positions, to measure gaps.
	/// </summary>
	public GameObject Road1, Road2, Road3, Enemy01, Enemy02, Enemy03;

	/// <summary>
	/// Lane index into the road's children; ChangePosFunc keeps it at 0 or 1 once called.
	/// </summary>
	public int SwapNo = 1;

	public GameObject Gift;

	/// <summary>
	/// Seconds since Enemy03 last spawned the Gift object.
	/// </summary>
	public double GiftTimer;

	/// <summary>
	/// Cars move only while the layer is GamePlayScreen, which LoaderCounterScript sets when its
	/// sequence ends.
	/// </summary>
	void Update ()
	{
		if (AllaVel.Gaming.Engine.GameEngine.CurrentLayer == "GamePlayScreen") {
			// Enemy03 drops a gift every 5 seconds of play where it stands.
			if (gameObject.name == "Enemy03") {
				// Resetting to 0 drops any overshoot: a frame reaching 5.02 s restarts the count
				// at 0, not 0.02.
				GiftTimer += Time.deltaTime;
				if (GiftTimer >= 5) {
					GiftTimer = 0;
					Instantiate (Gift, transform.position, Quaternion.identity);
				}
			}
			// LevelName picks the road: EasyLevel uses Road1, NormalLevel Road2, HardLevel Road3;
			// any other value leaves the car unmoved.
			if (AllButtonTouchScript.LevelName == "EasyLevel") {
				// Each name has its own static waypoint counter, so two objects with the same name
				// would advance one shared counter. Enemy01 leads the chain and has no gap logic,
				// so its Speed stays at whatever value it was given.
				if (gameObject.name == "Enemy01") {
					// Forward points from the car to its current waypoint; the up hint is the
					// car's local back axis in world space.
					rotation = Quaternion.LookRotation (Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo01).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					// Within 0.4 units the waypoint counts as reached, and the next one becomes
					// the target from the next frame.
					if (Vector3.Distance (transform.position, Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo01).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo01++;
					}

					// Wrapping right after the increment keeps the index below the lane's child
					// count, so the path loops: with 8 waypoints, index 7 becomes 8 and then 0.
					// The counter is shared by both lanes, so it must also be valid on the other
					// lane after a swap.
					if (PlayerMoveInPathScript.EnemyCarNo01 >= Road1.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo01 = 0;
					}
				} else if (gameObject.name == "Enemy02") {
					rotation = Quaternion.LookRotation (Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo02).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo02).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo02++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo02 >= Road1.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo02 = 0;
					}

					// Three gap bands, with Speed changing by a fixed 0.1 per frame, not scaled by
					// deltaTime: over 3 units it speeds up to FixedSpeed + 2, at 2 or less it
					// slows, and in between it returns to FixedSpeed. With FixedSpeed 5 and a
					// 4-unit gap, Speed climbs 5.0, 5.1, … until it reaches 7 and is held there.
					if (Vector3.Distance (Enemy01.transform.position, Enemy02.transform.position) > 3f) {
						if (Speed < FixedSpeed + 2f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2f;
						}
					} else if (Vector3.Distance (Enemy01.transform.position, Enemy02.transform.position) <= 2f) {
						// Speed drops while above half of FixedSpeed, and once at or below it is
						// set to 2. With FixedSpeed 5, it falls by 0.1 until it reaches 2.5 or
						// less, then becomes 2.
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = 2f;
						}
					} else {
						// Between the bands, Speed rises toward FixedSpeed, and any higher value
						// left from the fast band is set straight to FixedSpeed.
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				} else if (gameObject.name == "Enemy03") {
					// Enemy03 uses the same bands against its gap to Enemy02, except that the slow
					// band floors Speed at FixedSpeed / 2 rather than 2.
					rotation = Quaternion.LookRotation (Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo03).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo03).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo03++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo03 >= Road1.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo03 = 0;
					}

					if (Vector3.Distance (Enemy02.transform.position, Enemy03.transform.position) > 3f) {
						if (Speed < FixedSpeed + 2f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2f;
						}
					} else if (Vector3.Distance (Enemy02.transform.position, Enemy03.transform.position) <= 2f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = FixedSpeed / 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				} else {
					// Any object not named Enemy01 to Enemy03, ChangePosObj included, uses the
					// ChangePosNo counter and follows Enemy03 with the same bands and floor of 2
					// as Enemy02.
					rotation = Quaternion.LookRotation (Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.ChangePosNo).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road1.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.ChangePosNo).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.ChangePosNo++;
					}

					if (PlayerMoveInPathScript.ChangePosNo >= Road1.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.ChangePosNo = 0;
					}

					if (Vector3.Distance (Enemy03.transform.position, transform.position) > 3f) {
						if (Speed < FixedSpeed + 2f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2f;
						}
					} else if (Vector3.Distance (Enemy03.transform.position, transform.position) <= 2f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				}

				// Only the z and w parts of the target are kept, so the car turns about the z axis
				// alone; it then moves along its local up axis, which serves as its forward
				// direction.
				transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0.0f, 0.0f, rotation.z, rotation.w), rotationSpeed);
				transform.Translate (Vector3.up * Speed * Time.deltaTime);
			} else if (AllButtonTouchScript.LevelName == "NormalLevel") {
				// NormalLevel repeats the EasyLevel logic on Road2 with the same 3- and 2-unit
				// bands.
				if (gameObject.name == "Enemy01") {
					rotation = Quaternion.LookRotation (Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo01).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo01).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo01++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo01 >= Road2.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo01 = 0;
					}
				} else if (gameObject.name == "Enemy02") {
					rotation = Quaternion.LookRotation (Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo02).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo02).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo02++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo02 >= Road2.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo02 = 0;
					}

					if (Vector3.Distance (Enemy01.transform.position, Enemy02.transform.position) > 3f) {
						if (Speed < FixedSpeed + 2f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2f;
						}
					} else if (Vector3.Distance (Enemy01.transform.position, Enemy02.transform.position) <= 2f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				} else if (gameObject.name == "Enemy03") {
					rotation = Quaternion.LookRotation (Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo03).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo03).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo03++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo03 >= Road2.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo03 = 0;
					}

					if (Vector3.Distance (Enemy02.transform.position, Enemy03.transform.position) > 3f) {
						if (Speed < FixedSpeed + 2f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2f;
						}
					} else if (Vector3.Distance (Enemy02.transform.position, Enemy03.transform.position) <= 2f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = FixedSpeed / 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				} else {
					rotation = Quaternion.LookRotation (Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.ChangePosNo).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road2.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.ChangePosNo).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.ChangePosNo++;
					}

					if (PlayerMoveInPathScript.ChangePosNo >= Road2.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.ChangePosNo = 0;
					}

					if (Vector3.Distance (Enemy03.transform.position, transform.position) > 3f) {
						if (Speed < FixedSpeed + 2f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2f;
						}
					} else if (Vector3.Distance (Enemy03.transform.position, transform.position) <= 2f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				}

				transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0.0f, 0.0f, rotation.z, rotation.w), rotationSpeed);
				transform.Translate (Vector3.up * Speed * Time.deltaTime);
			} else if (AllButtonTouchScript.LevelName == "HardLevel") {
				// HardLevel runs on Road3 with tighter spacing: the fast band starts above 2.5
				// units and allows up to FixedSpeed + 2.5, and the slow band starts at 1.85 units.
				if (gameObject.name == "Enemy01") {
					rotation = Quaternion.LookRotation (Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo01).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo01).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo01++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo01 >= Road3.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo01 = 0;
					}
				} else if (gameObject.name == "Enemy02") {
					rotation = Quaternion.LookRotation (Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo02).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo02).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo02++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo02 >= Road3.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo02 = 0;
					}

					// With FixedSpeed 5 and a 2.2-unit gap, neither outer band applies, so Speed
					// moves toward 5.
					if (Vector3.Distance (Enemy01.transform.position, Enemy02.transform.position) > 2.5f) {
						if (Speed < FixedSpeed + 2.5f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2.5f;
						}
					} else if (Vector3.Distance (Enemy01.transform.position, Enemy02.transform.position) <= 1.85f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				} else if (gameObject.name == "Enemy03") {
					rotation = Quaternion.LookRotation (Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo03).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.EnemyCarNo03).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.EnemyCarNo03++;
					}

					if (PlayerMoveInPathScript.EnemyCarNo03 >= Road3.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.EnemyCarNo03 = 0;
					}

					if (Vector3.Distance (Enemy02.transform.position, Enemy03.transform.position) > 2.5f) {
						if (Speed < FixedSpeed + 2.5f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2.5f;
						}
					} else if (Vector3.Distance (Enemy02.transform.position, Enemy03.transform.position) <= 1.85f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = FixedSpeed / 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				} else {
					rotation = Quaternion.LookRotation (Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.ChangePosNo).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road3.transform.GetChild (SwapNo).transform.GetChild (PlayerMoveInPathScript.ChangePosNo).transform.position) <= 0.4f) {
						PlayerMoveInPathScript.ChangePosNo++;
					}

					if (PlayerMoveInPathScript.ChangePosNo >= Road3.transform.GetChild (SwapNo).transform.childCount) {
						PlayerMoveInPathScript.ChangePosNo = 0;
					}

					if (Vector3.Distance (Enemy03.transform.position, transform.position) > 2.5f) {
						if (Speed < FixedSpeed + 2.5f) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed + 2.5f;
						}
					} else if (Vector3.Distance (Enemy03.transform.position, transform.position) <= 1.85f) {
						if (Speed > (FixedSpeed / 2f)) {
							Speed -= 0.1f;
						} else {
							Speed = 2f;
						}
					} else {
						if (Speed < FixedSpeed) {
							Speed += 0.1f;
						} else {
							Speed = FixedSpeed;
						}
					}
				}

				transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0.0f, 0.0f, rotation.z, rotation.w), rotationSpeed);
				transform.Translate (Vector3.up * Speed * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Flips the lane: 0 becomes 1, and any other value becomes 0. The waypoint counter is not
	/// reset, so the car continues from the same index on the new lane. For ChangePosObj, the box
	/// collider center moves to x = 1 on lane 1 and x = -1 on lane 0.
	/// </summary>
	public void ChangePosFunc ()
	{
		if (SwapNo == 0) {
			SwapNo = 1;

			if (gameObject.name == "ChangePosObj") {
				transform.GetComponent<BoxCollider> ().center = new Vector3 (1f, 0f, 0f);
			}
		} else {
			SwapNo = 0;

			if (gameObject.name == "ChangePosObj") {
				transform.GetComponent<BoxCollider> ().center = new Vector3 (-1f, 0f, 0f);
			}
		}
	}

	/// <summary>
	/// Gift is the name ChangeParentScript gives its object. Enemy03 is left out of the check, so
	/// the gifts it spawns where it stands are not consumed by it.
	/// </summary>
	void OnTriggerEnter (Collider theCollision)
	{
		if (theCollision.gameObject.name == "Gift") {
			if (gameObject.name == "Enemy01" || gameObject.name == "Enemy02") {
				AllButtonTouchScript.PlayerScore -= 1;
				Destroy (theCollision.gameObject);
			}
		}
	}
}
