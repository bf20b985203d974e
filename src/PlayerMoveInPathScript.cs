/*
 * Drives the player car along the waypoint lanes of one of three road objects, picked by the
 * static level name, while Santa steers after it. It also scores passes and ends the game on a
 * crash. ResetFunc places the cars and the lane-change collider for the level and fades them in.
 * While the engine layer is the gameplay screen, Update walks the player down its waypoint index,
 * swaps lane 0 and 1 on each mouse release and moves Santa. OnTriggerEnter scores passes through
 * the collider and cycles enemy lane changes. An enemy hit switches the layer and calls
 * GameOverFunc, which saves scores and resets lane state.
 */
using UnityEngine;
using System.Collections;
using AllaVel.Gaming.Engine;

/// <summary>
/// Update and the scoring branch of OnTriggerEnter act only on an object named Player. On any other
/// object carrying this script, only the enemy-hit branch of OnTriggerEnter does anything.
/// </summary>
public class PlayerMoveInPathScript : MonoBehaviour {


	/// <summary>
	/// Units per second along the car's local up axis; Santa uses half of it when close to the
	/// player.
	/// </summary>
	public float Speed;					//var for cars speed
	/// <summary>
	/// Scratch steering result shared by the player and Santa inside one Update call; it is
	/// assigned before each use, so no value carries over between frames.
	/// </summary>
	Quaternion rotation;				//var for rotation of player in path
	public GameObject Road1;			//Road 1 object
	public GameObject Road2;			//Road 2 object
	public GameObject Road3;			//Road 3 object
	public GameObject GameOverScreen;	//game over screen object
	public GameObject BlankBG;			//blank bg(just for leader objects of level)
	public GameObject MainCamera;		//get the main camera object
	/// <summary>
	/// Index of the waypoint the player is heading for inside lane SwapNo of the active road;
	/// Update counts it down and wraps it.
	/// </summary>
	public int No;						//no of ways of player and enemy cars
	/// <summary>
	/// Static, so each holds one value shared by every instance of this script; ResetFunc sets them
	/// per level.
	/// </summary>
	public static int EnemyCarNo01, EnemyCarNo02, EnemyCarNo03, ChangePosNo;		//no of wayspoints

	public GameObject Enemy01, Enemy02, Enemy03;			//Enemy objects
	public GameObject ChangePosObj;							//change position collider object
	double IncressTimer;									//invok timer
	/// <summary>
	/// Step of the enemy lane-change pattern in OnTriggerEnter; it is 0 at start and after
	/// GameOverFunc.
	/// </summary>
	int ChangeTimerNo;										//change collider timer no
	/// <summary>
	/// Which child of the active road (0 or 1) the player follows; it is toggled on mouse release
	/// and set back to 0 by GameOverFunc.
	/// </summary>
	public int SwapNo;										//swap way path of car
	/// <summary>
	/// Prefab that ResetFunc instantiates once per reset.
	/// </summary>
	public GameObject LoaderCounter;						//bg loader counter object

	//------------Score---------------
	public GameObject GP_ScoreTextObj, GO_ScoreTextObj, GO_BestScoreTextObj;
	/// <summary>
	/// Text components written by OnTriggerEnter (the gameplay score) and by GameOverFunc (the
	/// final and best scores).
	/// </summary>
	public exSpriteFont GP_ScoreText, GO_ScoreText, GO_BestScoreText;
	//-------------Direction Dots-------
	public GameObject D_Dot1, D_Dot2;
	/// <summary>
	/// Each S dot is the far end of the line drawn from the matching D dot in Update.
	/// </summary>
	public GameObject S_Dot1, S_Dot2;


	//------------------------- var assigned my inspector ---------------------
	public GameObject player, Santa;		//cars objects

	/// <summary>
	/// Prefab spawned six times by BlastParticalsFunc after a game over.
	/// </summary>
	public GameObject BlastParticals;		//paritcals
	double BlastParticalsTimer;				//paritcal timer



	/// <summary>
	/// Slerp factor: each frame the player turns half of the remaining angle toward its target,
	/// while Santa uses 0.5 - 0.3 = 0.2.
	/// </summary>
	float rotationSpeed = 0.5f;				//rotation speed of players


	//--------------------------This Function is For Reseting All Stuff--------------------------------------
	public void ResetFunc(){
	//----------------For Easy Level-----------------
	if (AllButtonTouchScript.LevelName == "EasyLevel") {
			// Sets the per-level waypoint counts, places the player, Santa, the three enemies and
			// the lane-change collider, sets their facing, and fades the road, score text and cars
			// to full alpha over 0.5 s. The player starts on a waypoint of the road's child 0 and
			// the enemies on child 1. If the level name matches none of the three, only the common
			// fade-ins and the loader spawn run.
			EnemyCarNo01 = 8;
			EnemyCarNo02 = 5;
			EnemyCarNo03 = 4;
			// The player starts heading for waypoint 1; reaching it drops the index to 0, which
			// Update wraps to the last waypoint of the lane.
			No = 1;
			ChangePosNo = 6;

			//-----------Ways-----------
			transform.position = Road1.transform.GetChild(0).transform.GetChild(2).transform.position;
			// Santa starts 0.6 units to the left of the player, exactly at the distance where
			// Update still drives it at full speed.
			Santa.transform.position = new Vector3 (transform.position.x - 0.6f, transform.position.y, transform.position.z);
			Enemy02.transform.position = Road1.transform.GetChild(1).transform.GetChild(2).transform.position;
			// Enemy01 and Enemy03 sit 2 units either side of Enemy02 on x, and the collider sits 4
			// units right of Enemy02, all at the same height as Enemy02's waypoint.
			Enemy01.transform.position = new Vector3 (Enemy02.transform.position.x-2, Enemy02.transform.position.y, Enemy02.transform.position.z);
			Enemy03.transform.position = new Vector3 (Enemy02.transform.position.x+2, Enemy02.transform.position.y, Enemy02.transform.position.z);
			ChangePosObj.transform.position = new Vector3 (Enemy02.transform.position.x + 4, Enemy02.transform.position.y, Enemy02.transform.position.z);
			//-------------Rotations of Cars-----------
			transform.eulerAngles = new Vector3 (0, 0, 270);
			Santa.transform.eulerAngles = new Vector3 (0, 0, 270);
			Enemy01.transform.eulerAngles = new Vector3 (0, 0, 90);
			Enemy02.transform.eulerAngles = new Vector3 (0, 0, 90);
			Enemy03.transform.eulerAngles = new Vector3 (0, 0, 90);
			ChangePosObj.transform.eulerAngles = new Vector3 (0, 0, 90);

			//-------------Show Road-------------------
			iTween.FadeTo(Road1, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));

			//----------Score Text Transform---------
			GP_ScoreTextObj.transform.position = new Vector3(-0.2f, -0.3f, 0);
			iTween.FadeTo(GP_ScoreTextObj, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));

	} else if (AllButtonTouchScript.LevelName == "NormalLevel") {
			EnemyCarNo01 = 6;
			EnemyCarNo02 = 3;
			// These values come from the number of waypoints in Road2's child 1. With 12 children,
			// EnemyCarNo03 is 9 and No is 7, Enemy03 is placed on child 7 and the collider on
			// child 5. The collider lookup needs at least 7 children, or its index is negative.
			EnemyCarNo03 = Road2.transform.GetChild(1).transform.childCount - 3;
			No = Road2.transform.GetChild(1).transform.childCount-5;
			ChangePosNo = 6;

			//-----------Ways-----------
			transform.position = Road2.transform.GetChild(0).transform.GetChild(Road2.transform.GetChild(0).transform.childCount-1).transform.position;
			// The player starts on the last waypoint of Road2's child 0, with Santa 0.6 units to
			// its left.
			Santa.transform.position = new Vector3 (transform.position.x - 0.6f, transform.position.y, transform.position.z);
			Enemy01.transform.position = Road2.transform.GetChild(1).transform.GetChild(5).transform.position;
			Enemy02.transform.position = Road2.transform.GetChild(1).transform.GetChild(0).transform.position;
			Enemy03.transform.position = Road2.transform.GetChild(1).transform.GetChild(Road2.transform.GetChild(1).transform.childCount - 5).transform.position;
			ChangePosObj.transform.position = Road2.transform.GetChild(1).transform.GetChild(Road2.transform.GetChild(1).transform.childCount - 7).transform.position;
			//-------------Rotations of Cars-----------
			transform.eulerAngles = new Vector3 (0, 0, 270);
			Santa.transform.eulerAngles = new Vector3 (0, 0, 270);
			// Here the enemies are tilted 50°, 90° and 125°, unlike the easy level where all three
			// share 90°.
			Enemy01.transform.eulerAngles = new Vector3 (0, 0, 50);
			Enemy02.transform.eulerAngles = new Vector3 (0, 0, 90);
			Enemy03.transform.eulerAngles = new Vector3 (0, 0, 125);
			ChangePosObj.transform.eulerAngles = new Vector3 (0, 0, 270);

			//-------------Show Road-------------------
			iTween.FadeTo(Road2, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));

			//----------Score Text Transform---------
			GP_ScoreTextObj.transform.position = new Vector3(-0.2f, 2.5f, 0);
			iTween.FadeTo(GP_ScoreTextObj, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));

	} else if (AllButtonTouchScript.LevelName == "HardLevel") {
			EnemyCarNo01 = 10;
			EnemyCarNo02 = 7;
			EnemyCarNo03 = 3;
			No = 3;
			// With 10 waypoints in Road3's child 1, ChangePosNo is 8 and the collider goes on
			// child 6.
			ChangePosNo = Road3.transform.GetChild(1).transform.childCount - 2;

			//-----------Ways-----------
			transform.position = Road3.transform.GetChild(0).transform.GetChild(5).transform.position;
			Santa.transform.position = new Vector3 (transform.position.x - 0.6f, transform.position.y, transform.position.z);
			Enemy02.transform.position = Road3.transform.GetChild(1).transform.GetChild(5).transform.position;
			// The flanking enemies are offset 2 units on x and sit 0.2 and 0.3 units below
			// Enemy02.
			Enemy01.transform.position = new Vector3 (Enemy02.transform.position.x-2, Enemy02.transform.position.y-0.2f, Enemy02.transform.position.z);
			Enemy03.transform.position = new Vector3 (Enemy02.transform.position.x+2, Enemy02.transform.position.y-0.3f, Enemy02.transform.position.z);
			ChangePosObj.transform.position = Road3.transform.GetChild(1).transform.GetChild(Road3.transform.GetChild(1).transform.childCount - 4).transform.position;
			//-------------Rotations of Cars-----------
			transform.eulerAngles = new Vector3 (0, 0, 270);
			Santa.transform.eulerAngles = new Vector3 (0, 0, 270);
			Enemy01.transform.eulerAngles = new Vector3 (0, 0, 110);
			Enemy02.transform.eulerAngles = new Vector3 (0, 0, 90);
			Enemy03.transform.eulerAngles = new Vector3 (0, 0, 70);
			ChangePosObj.transform.eulerAngles = new Vector3 (0, 0, 50);

			//-------------Show Road-------------------
			iTween.FadeTo(Road3, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));

			//----------Score Text Transform---------
			GP_ScoreTextObj.transform.position = new Vector3(-0.2f, 0.25f, 0);
			iTween.FadeTo(GP_ScoreTextObj, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));
		}

		//--------------Show Cars-----------------
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));
		iTween.FadeTo(Santa, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));
		iTween.FadeTo(D_Dot1, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));
		iTween.FadeTo(D_Dot2, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));
		iTween.FadeTo(Enemy01, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));
		iTween.FadeTo(Enemy02, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));
		iTween.FadeTo(Enemy03, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));

		//------------Loader BG--------
		Instantiate(LoaderCounter, new Vector3(0, -2, -0.5f), Quaternion.identity);
	}


	/// <summary>
	/// Runs every frame. The guide lines update on any screen, but movement, lane swaps and Santa's
	/// chase happen only while the current layer is the gameplay screen, so the cars stop once a
	/// crash sets the layer to the game over screen.
	/// </summary>
	void Update() {

		if (gameObject.name == "Player") {

				// Redraws both guide lines from each D dot to its S dot every frame, so the lines
				// track the dots' current positions.
				D_Dot1.transform.GetComponent<LineRenderer>().SetPosition(0, D_Dot1.transform.position);
				D_Dot1.transform.GetComponent<LineRenderer>().SetPosition(1, S_Dot1.transform.position);

				D_Dot2.transform.GetComponent<LineRenderer>().SetPosition(0, D_Dot2.transform.position);
				D_Dot2.transform.GetComponent<LineRenderer>().SetPosition(1, S_Dot2.transform.position);

			if (GameEngine.CurrentLayer == "GamePlayScreen") {

				//-------------------- Car Moving in path according to the level--------
				if (AllButtonTouchScript.LevelName == "EasyLevel") {
					// Aims at waypoint No of lane SwapNo of Road1. Only the z and w parts of this
					// look rotation are used below, so the car turns only about the z axis.
					rotation = Quaternion.LookRotation (Road1.transform.GetChild (SwapNo).transform.GetChild (No).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					// Coming within 0.4 units counts as reaching the waypoint, and the target
					// moves to the next lower index.
					if (Vector3.Distance (transform.position, Road1.transform.GetChild (SwapNo).transform.GetChild (No).transform.position) <= 0.4f) {		//yaha se player ka moving part start ho raha hai
						No--;
					}

					//-------------Again Create way check------------
					if (No <= 0) {
						// Wraps to the last waypoint. With 10 children, reaching waypoint 1 gives
						// No 0, which becomes 9 in the same frame, so waypoint 0 is never
						// targeted.
						No = Road1.transform.GetChild (SwapNo).transform.childCount - 1;
					}
					// Blends halfway from the current rotation toward the z-only target, then
					// moves forward along local up at Speed units per second.
					transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0, 0, rotation.z, rotation.w), rotationSpeed);
					transform.Translate (Vector3.up * Speed * Time.deltaTime);
				} else if (AllButtonTouchScript.LevelName == "NormalLevel") {
					// Same steering and wrap as the easy level, on Road2's lanes.
					rotation = Quaternion.LookRotation (Road2.transform.GetChild (SwapNo).transform.GetChild (No).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road2.transform.GetChild (SwapNo).transform.GetChild (No).transform.position) <= 0.4f) {															//yaha se player ka moving part start ho raha hai
						No--;
					}

					//-------------Again Create way check----------------
					if (No <= 0) {
						No = Road2.transform.GetChild (SwapNo).transform.childCount - 1;
					}
					transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0, 0, rotation.z, rotation.w), rotationSpeed);
					transform.Translate (Vector3.up * Speed * Time.deltaTime);
				} else if (AllButtonTouchScript.LevelName == "HardLevel") {
					// Same steering and wrap as the easy level, on Road3's lanes.
					rotation = Quaternion.LookRotation (Road3.transform.GetChild (SwapNo).transform.GetChild (No).transform.position - transform.position, transform.TransformDirection (Vector3.back * Time.deltaTime));

					if (Vector3.Distance (transform.position, Road3.transform.GetChild (SwapNo).transform.GetChild (No).transform.position) <= 0.4f) {															//yaha se player ka moving part start ho raha hai
						No--;
					}

					//-------------Again Create way check---------------
					if (No <= 0) {
						No = Road3.transform.GetChild (SwapNo).transform.childCount - 1;
					}
					transform.rotation = Quaternion.Slerp (transform.rotation, new Quaternion (0, 0, rotation.z, rotation.w), rotationSpeed);
					transform.Translate (Vector3.up * Speed * Time.deltaTime);
				}

				//------Mouse Button Up Move Cars to The New Position
				if (Input.GetMouseButtonUp (0)) {
					// Each release of the primary mouse button tells the lane-change collider to
					// change position and flips the player between lane 0 and lane 1. No is kept,
					// so the same waypoint index is looked up in the new lane, which must have at
					// least No + 1 children.
					ChangePosObj.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
					if (SwapNo == 1) {
						SwapNo = 0;
					} else {
						SwapNo = 1;
					}
					// The swoosh plays only when the stored setting is exactly the string "True".
					if (PlayerPrefs.GetString ("BGSound") == "True") {
						SoundController.PlaySound (SoundController.Swoosh);
					}
				}

				//-----------------Santa Move--------------
				if (Vector3.Distance (Santa.transform.position, transform.position) >= 0.6f) {
					// Santa steers toward the player at full Speed while 0.6 units or more away
					// and at half Speed when closer. It turns with a Slerp factor of 0.2, so it
					// follows the player's turns more slowly than the player makes them.
					rotation = Quaternion.LookRotation (transform.position - Santa.transform.position, Santa.transform.TransformDirection (Vector3.back * Time.deltaTime));
					Santa.transform.rotation = Quaternion.Slerp (Santa.transform.rotation, new Quaternion (0, 0, rotation.z, rotation.w), rotationSpeed - 0.3f);
					Santa.transform.Translate (Vector3.up * Speed * Time.deltaTime);
				} else {
					rotation = Quaternion.LookRotation (transform.position - Santa.transform.position, Santa.transform.TransformDirection (Vector3.back * Time.deltaTime));
					Santa.transform.rotation = Quaternion.Slerp (Santa.transform.rotation, new Quaternion (0, 0, rotation.z, rotation.w), rotationSpeed - 0.3f);
					Santa.transform.Translate (Vector3.up * (Speed/2) * Time.deltaTime);
				}

			  }	
			}
		}

	//---------------------Gift Particals-------------------
	IEnumerator BlastParticalsFunc() {

		// Spawns six bursts 0.5 s apart, so the last appears 3 s after the coroutine starts, each
		// at a random x in -5..5 and y in -3..3 at z -4. WaitForSeconds uses scaled time, so the
		// bursts stay pending while the time scale is zero.
		yield return new WaitForSeconds(0.5f);
		Instantiate (BlastParticals, new Vector3 (Random.Range(-5f,5f), Random.Range(-3f,3f), -4), new Quaternion (90, 180, 180, 0));
		yield return new WaitForSeconds(0.5f);
		Instantiate (BlastParticals, new Vector3 (Random.Range(-5f,5f), Random.Range(-3f,3f), -4), new Quaternion (90, 180, 180, 0));
		yield return new WaitForSeconds(0.5f);
		Instantiate (BlastParticals, new Vector3 (Random.Range(-5f,5f), Random.Range(-3f,3f), -4), new Quaternion (90, 180, 180, 0));
		yield return new WaitForSeconds(0.5f);
		Instantiate (BlastParticals, new Vector3 (Random.Range(-5f,5f), Random.Range(-3f,3f), -4), new Quaternion (90, 180, 180, 0));
		yield return new WaitForSeconds(0.5f);
		Instantiate (BlastParticals, new Vector3 (Random.Range(-5f,5f), Random.Range(-3f,3f), -4), new Quaternion (90, 180, 180, 0));
		yield return new WaitForSeconds(0.5f);
		Instantiate (BlastParticals, new Vector3 (Random.Range(-5f,5f), Random.Range(-3f,3f), -4), new Quaternion (90, 180, 180, 0));

	}


	//-------------------------Function for Game Over------------------------
	void GameOverFunc() {
		//-------------------Game Over Screen Intantiate------------------
		GameOverScreen.SetActive(true);

		//---------------This is chartboost ads handler--------------
		PlayerPrefs.SetInt("GameCount", PlayerPrefs.GetInt("GameCount") + 1);
		// GameCount is stored and incremented before these checks. So an interstitial is shown on
		// every 3rd finished game and a review prompt on every 15th, and on game 15, 30, 45 and so
		// on both fire.
		if(PlayerPrefs.GetInt("GameCount") % 3 == 0){
			ChartboostAndroid.showInterstitial("GameOverScreen");
		}
		if(PlayerPrefs.GetInt("GameCount") % 15 == 0){
			EtceteraAndroid.askForReviewNow("Like this game?", "We'll love to hear your feedback!", false);
		}

		//-----------High Score-------------
		if(AllButtonTouchScript.PlayerScore <= 0){
			// Negative scores are clamped to 0 before they are saved and submitted.
			AllButtonTouchScript.PlayerScore = 0;
		}
		// Each level keeps its own high-score key and leaderboard id, and the best-score text is
		// read back right after this game's score is saved.
		if (AllButtonTouchScript.LevelName == "EasyLevel") {
			HighScoreManager.saveHighScore (AllButtonTouchScript.PlayerScore, "EasyUser");
			GO_ScoreText.text = AllButtonTouchScript.PlayerScore.ToString ();
			GO_BestScoreText.text = HighScoreManager.curHighScore ("EasyUser");
			SwarmLeaderboard.submitScore (18351, AllButtonTouchScript.PlayerScore);
		} else if (AllButtonTouchScript.LevelName == "NormalLevel") {
			HighScoreManager.saveHighScore (AllButtonTouchScript.PlayerScore, "NormalUser");
			GO_ScoreText.text = AllButtonTouchScript.PlayerScore.ToString ();
			GO_BestScoreText.text = HighScoreManager.curHighScore ("NormalUser");
			SwarmLeaderboard.submitScore (18353, AllButtonTouchScript.PlayerScore);
		} else if (AllButtonTouchScript.LevelName == "HardLevel") {
			HighScoreManager.saveHighScore (AllButtonTouchScript.PlayerScore, "HardUser");
			GO_ScoreText.text = AllButtonTouchScript.PlayerScore.ToString ();
			GO_BestScoreText.text = HighScoreManager.curHighScore ("HardUser");
			SwarmLeaderboard.submitScore (18355, AllButtonTouchScript.PlayerScore);
		}
		//---------------Change Positions of Button Touch Script ------------
		MainCamera.GetComponent<AllButtonTouchScript>().MM_Sound.transform.position = new Vector3(MainCamera.GetComponent<AllButtonTouchScript>().MM_Sound.transform.position.x, 10, 0);
		// Looks up the camera component again for every field. The MM, Help, GP and Level sound
		// buttons go to y 10 and GO_Sound to y 3.22, each keeping its x and setting z to 0.
		MainCamera.GetComponent<AllButtonTouchScript>().Help_Sound.transform.position = new Vector3(MainCamera.GetComponent<AllButtonTouchScript>().Help_Sound.transform.position.x, 10, 0);
		MainCamera.GetComponent<AllButtonTouchScript>().GP_Sound.transform.position = new Vector3(MainCamera.GetComponent<AllButtonTouchScript>().GP_Sound.transform.position.x, 10, 0);
		MainCamera.GetComponent<AllButtonTouchScript>().GO_Sound.transform.position = new Vector3(MainCamera.GetComponent<AllButtonTouchScript>().GO_Sound.transform.position.x, 3.22f, 0);
		MainCamera.GetComponent<AllButtonTouchScript>().Level_Sound.transform.position = new Vector3(MainCamera.GetComponent<AllButtonTouchScript>().Level_Sound.transform.position.x, 10, 0);

		//----------------GameOver Menu Show-------------------
		iTween.MoveTo(GameOverScreen, iTween.Hash("y", 0, "time", .5, "easetype", "easeOutExpo", "ignoretimescale", true));
		// Slides the game over screen to y 0 and fades the blank backdrop in over 0.5 s, both
		// ignoring the time scale.
		iTween.FadeTo(BlankBG, iTween.Hash("alpha", 1, "time", .5, "easetype", "easeOutQuad", "ignoretimescale", true));

		//----------------- All Rest All Stuff Posotions And values-------------
		SwapNo = 0;
		// Puts the player back on lane 0 and the enemies and collider on lane 1, and restarts the
		// lane-change pattern at 0, ready for the next ResetFunc. No and the score are not reset
		// here; ResetFunc sets No again.
		Enemy01.GetComponent<EnemyMoveInPathScript>().SwapNo = 1;
		Enemy02.GetComponent<EnemyMoveInPathScript>().SwapNo = 1;
		Enemy03.GetComponent<EnemyMoveInPathScript>().SwapNo = 1;
		ChangePosObj.GetComponent<EnemyMoveInPathScript>().SwapNo = 1;
		ChangeTimerNo = 0;


		//----particals Function----
		StartCoroutine(BlastParticalsFunc());

	}


	//---------------------Collision------------------
	void OnTriggerEnter(Collider theCollision) {
		// Trigger events need a trigger collider and, as Unity requires, a Rigidbody on at least
		// one of the two objects.
		if (gameObject.name == "Player") {
			if (GameEngine.CurrentLayer == "GamePlayScreen") {
					//-------------Check For Enemy Car--------------
					if (theCollision.gameObject.tag == "EnemyCar") {
						// The layer is switched before GameOverFunc runs. That stops Update moving
						// the cars, and later triggers on the player fail the layer check, so its
						// game over runs once.
						GameEngine.CurrentLayer = "GameOverScreen";
						if (PlayerPrefs.GetString ("BGSound") == "True") {
							SoundController.PlaySound (SoundController.Colide);
						}
						GameOverFunc ();
					}

					//------------ Check Position of Change Pos Obj ---------------
					if (theCollision.gameObject.name == "ChangePosObj") {
						// Each pass through the lane-change collider scores one point and
						// refreshes the gameplay score text.
						AllButtonTouchScript.PlayerScore++;
						GP_ScoreText.text = AllButtonTouchScript.PlayerScore.ToString ();
						// ChangeTimerNo picks which enemies change lane. It is 0 on the first
						// pass, so no enemy moves, and passes 2 to 21 use steps 1 to 20. Step 20
						// sets it to 1 and the increment below makes it 2, so after the first
						// round steps 2 to 20 repeat every 19 passes and step 1 is used only once
						// per game.
						if (ChangeTimerNo == 1 || ChangeTimerNo == 2) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 3) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 4) {
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 5) {
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 6) {
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 7) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 8) {
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 9) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 10) {
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 11) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 12) {
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 13) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 14) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 15) {
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 16) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 17) {
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 18) {
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 19) {
							Enemy01.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						} else if (ChangeTimerNo == 20) {
							// Set to 1 rather than 2 because the increment below follows, so the
							// next pass uses step 2.
							ChangeTimerNo = 1;
							Enemy02.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
							Enemy03.transform.GetComponent<EnemyMoveInPathScript> ().ChangePosFunc ();
						}
						// Counts up after every pass, including the first, which starts from 0.
						ChangeTimerNo++;
					}
				}
			} else {
				// On an object not named Player, touching an enemy car ends the game without
				// checking the current layer and without playing the collision sound.
				if (theCollision.gameObject.tag == "EnemyCar") {
					GameEngine.CurrentLayer = "GameOverScreen";
					GameOverFunc ();
				}
			}

	}
}
