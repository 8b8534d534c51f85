/*
 * Runs one ride of the cart game. Start draws the health and score displays, starts timed
 * coroutines for random events, hiding the tutorial and the fade-in, and logs an analytics event.
 * Update then eases cart speed, camera offset and cart tilt each frame toward targets picked by
 * the flags in the static Status class, and moves the cart forward. It starts the game-over
 * sequence once Status.gameOver is set. The public static helpers change Status and the scene
 * objects held in GameRefs. update_score derives a level from the score, and levelup sets the cart
 * speeds that Update eases toward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour {

	// Use this for initialization
	public GoogleAnalyticsV4 googleAnalytics;
	public Cardboard Cardboard;
	/// <summary>
	/// hp_trigger and update_score run before the first frame so the display matches Status, and
	/// update_score's call to levelup sets cart_normal_speed, which Update eases cart_speed toward.
	/// </summary>
	void Start () {

		// Needs an object named GAv4 in the scene, or GetComponent is called on null and Start
		// throws before the rest of it runs.
		googleAnalytics = GameObject.Find ("GAv4").GetComponent<GoogleAnalyticsV4> ();

		// RotateBarGem and camera_shake move a fixed amount per frame, not per second, so their
		// speed depends on this cap.
		Application.targetFrameRate = 30;

		hp_trigger ();
		update_score ();

		StartCoroutine (Random_event ());
		StartCoroutine (Stop_tutor ());

		StartCoroutine (Fadein ());

		googleAnalytics.LogEvent (new EventHitBuilder()
			.SetEventCategory("Play")
			.SetEventAction("Started"));
	}
	IEnumerator Fadein(){
		Image fadein = GameObject.Find ("Fadein").GetComponent<Image>();
		while (fadein.color.a > 0.01F) {
			// Each frame removes a share of the remaining alpha, about 4% at 30 fps, so the fade
			// slows as it nears zero. It never gets there, so the last 1% is cleared at once.
			fadein.color = Color.Lerp (fadein.color, new Color (0, 0, 0, 0), 1.25F * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
		fadein.color = new Color (0, 0, 0, 0);
	}
	IEnumerator Stop_tutor(){
		// The tutorial panel is hidden six seconds after the ride begins, whatever the player
		// does.
		yield return new WaitForSeconds (6);
		GameRefs.tutor_canvas.SetActive (false);
	}
	IEnumerator Random_event(){
		// The integer Range excludes its maximum, so events come 15 to 29 seconds apart; the chain
		// re-arms itself only while the game is not over.
		yield return new WaitForSeconds (Random.Range (15, 30));
		if(!Status.gameOver){
			int temp_i =Random.Range (0, GameRefs.random_event.transform.childCount);
			GameRefs.random_event.transform.GetChild (temp_i).GetComponent<ParticleSystem> ().Play ();
			// Child 1 gets the earthquake sound and the longer, stronger shake of 90 frames at
			// power 2.5; every other child gets the bat sound and 60 frames at 1.25.
			if (temp_i == 1) {//Earthquake
				yield return new WaitForSeconds (0.25F);
				StartCoroutine (Plib.SoundEffect ("Earthquake"));
				StartCoroutine (camera_shake (90, 2.5F));
			} else {//Bat
				yield return new WaitForSeconds (0.5F);
				StartCoroutine (Plib.SoundEffect ("Bat"));
				StartCoroutine (camera_shake (60, 1.25F));
			}
			StartCoroutine(Random_event ());
		}
	}
	// Update is called once per frame
	void Update () {
		// Each lerp closes a share of the gap per frame: at 30 fps, 3.75 × 1/30 is 12.5%.
		// Status.fov is used as the head's z offset, so speeding up pulls the view back by 0.25.
		if (Status.speeding_up) {
			Status.fov = Mathf.Lerp (Status.fov, -0.25F, 3.75F * Time.deltaTime);
			Status.cart_speed = Mathf.Lerp (Status.cart_speed, Status.cart_high_speed, 5F * Time.deltaTime);
		} else {
			Status.fov = Mathf.Lerp (Status.fov, 0F, 3.75F * Time.deltaTime);
			Status.cart_speed = Mathf.Lerp (Status.cart_speed, Status.cart_normal_speed, 3.75F * Time.deltaTime);
		}
		// localEulerAngles.x runs from 0 to 360, so looking up gives values near 360, which fall
		// outside this range; only pitching down past 17.5 degrees counts as ducking.
		if (GameRefs.head.transform.localEulerAngles.x > 17.5F && GameRefs.head.transform.localEulerAngles.x < 270) {
			Status.ducking = true;
		} else {
			Status.ducking = false;
		}

		if (!Status.gameOver && !Status.gameOver_trigger) {
			Material temp_cart_material = GameRefs.cart.GetComponent<MeshRenderer> ().material;
			// While ducking, the cart fades to 0.75 alpha and the head drops to height 0.25;
			// otherwise both ease back to 1.
			if (Status.ducking) {
				temp_cart_material.color = Color.Lerp (temp_cart_material.color, new Color (temp_cart_material.color.r, temp_cart_material.color.g, temp_cart_material.color.b, 0.75F), 2.5F * Time.deltaTime);
				GameRefs.headPos.transform.localPosition = Vector3.Lerp (GameRefs.headPos.transform.localPosition, new Vector3 (GameRefs.headPos.transform.localPosition.x, 0.25F, Status.fov), 5F * Time.deltaTime);
			} else {
				temp_cart_material.color = Color.Lerp (temp_cart_material.color, new Color (temp_cart_material.color.r, temp_cart_material.color.g, temp_cart_material.color.b, 1F), 2.5F * Time.deltaTime);
				GameRefs.headPos.transform.localPosition = Vector3.Lerp (GameRefs.headPos.transform.localPosition, new Vector3 (GameRefs.headPos.transform.localPosition.x, 1F, Status.fov), 2.5F * Time.deltaTime);
			}
		} else {
			// After game over the cart levels out, and the camera is still kept on headPos because
			// the movement block below no longer runs.
			GameRefs.cart_group.transform.localRotation = Quaternion.Lerp (GameRefs.cart_group.transform.localRotation, Quaternion.Euler (0, 0, 0), 5F*Time.deltaTime);
			GameRefs.cardboardMain.transform.position = GameRefs.headPos.transform.position;
		}


		if (!Status.pause && !Status.gameOver) {
			// Translate moves along the cart group's own forward axis; the follower and camera are
			// moved after it so they use this frame's position.
			GameRefs.cart_group.transform.Translate (Vector3.forward * (Status.cart_speed * Time.deltaTime));
			GameRefs.follower.transform.position = GameRefs.cart_group.transform.position;
			GameRefs.cardboardMain.transform.position = GameRefs.headPos.transform.position;
		}
		if (!Status.ducking) {
			GameRefs.ui.transform.localRotation = Quaternion.Lerp (GameRefs.ui.transform.localRotation, GameRefs.head.transform.localRotation, 5F * Time.deltaTime);
			if (!Status.gameOver) {
				// The head pose's z is a quaternion component, not an angle: z = 0.1 gives 20.25
				// degrees of roll, and z = 0.2 gives 40.5, clamped to 36.
				GameRefs.cart_group.transform.localRotation = Quaternion.Euler (0, 0, Mathf.Clamp (Cardboard.SDK.HeadPose.Orientation.z * 202.5F, -36F, 36F));
			}
		} else {
			// The UI tilts to 17.5 degrees, the same pitch that starts ducking, and the cart's
			// roll eases back to level.
			GameRefs.ui.transform.localRotation = Quaternion.Lerp (GameRefs.ui.transform.localRotation, Quaternion.Euler (17.5F, 0, 0), 5F*Time.deltaTime);
			GameRefs.cart_group.transform.localRotation = Quaternion.Lerp (GameRefs.cart_group.transform.localRotation, Quaternion.Euler (0, 0, 0), 5F*Time.deltaTime);
		}
		// gameOver_trigger latches so the sequence starts only once; clearing speeding_up lets fov
		// and speed ease back down.
		if (Status.gameOver && !Status.gameOver_trigger) {
			Status.speeding_up = false;
			Status.gameOver_trigger = true;
			StartCoroutine (gameOver ());
		}

		RotateBarGem ();

	}
	/// <summary>
	/// Levels 1 to 4 enlarge gem level − 1 and spin it 5 degrees per frame, which is 150 degrees
	/// per second at 30 fps; level 5 spins all five gems, and level 0 spins none.
	/// </summary>
	void RotateBarGem () {
		switch (Status.level) {
		case 1:
		case 2:
		case 3:
		case 4:
			GameRefs.bar.transform.GetChild (Status.level - 1).localScale = new Vector3 (0.375F, 0.375F, 0.375F);
			GameRefs.bar.transform.GetChild (Status.level - 1).Rotate (Vector3.up * 5F);
			break;
		case 5:
			GameRefs.bar.transform.GetChild (0).Rotate (Vector3.up * 5F);
			GameRefs.bar.transform.GetChild (1).Rotate (Vector3.up * 5F);
			GameRefs.bar.transform.GetChild (2).Rotate (Vector3.up * 5F);
			GameRefs.bar.transform.GetChild (3).Rotate (Vector3.up * 5F);
			GameRefs.bar.transform.GetChild (4).Rotate (Vector3.up * 5F);
			break;
		}
	}//Rotate bar gem
	/// <summary>
	/// A call made while already speeding does nothing, so it neither extends nor restarts the
	/// boost that is running.
	/// </summary>
	public static IEnumerator speedup(float times){
		if(!Status.speeding_up){
			Status.speeding_up = true;
			yield return new WaitForSeconds (times);
			Status.speeding_up = false;
		}
	}
	/// <summary>
	/// Adds a random offset of up to ±power degrees per axis each frame for the given number of
	/// frames; the offsets aren't undone here, and Update's easing of the UI rotation pulls the UI
	/// back.
	/// </summary>
	public static IEnumerator camera_shake(int times, float power){
		for (int i = 0; i < times; i++) {
			GameRefs.ui.transform.localEulerAngles += new Vector3 (Random.Range (-1F, 1F) * power, Random.Range (-1F, 1F) * power, Random.Range (-1F, 1F) * power);
			yield return new WaitForEndOfFrame ();
		}
	}
	/// <summary>
	/// Each point is also added to the saved Coins and Score totals. The guard uses score + i while
	/// score rises, so the score stops at 99999 − i: from 99980 with i = 10, nine points are added
	/// and the score ends at 99989.
	/// </summary>
	public static void add_score(int i){
		for (int temp_i = 0; temp_i < i; temp_i++) {
			if (Status.score + i < 99999) {
				Status.score++;
				PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 1);
				PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + 1);
			}
		}
		update_score ();
	}
	/// <summary>
	/// Each of the five score columns needs ten children indexed by digit. All digits are hidden,
	/// then the digits of the score, padded to five places, are switched on. Below 1000 only
	/// columns 2 to 4 show, so 427 ("00427") lights 4, 2 and 7 with no leading zeros. A score of
	/// 10000 or more enters both blocks and switches on columns 1 to 4 twice.
	/// </summary>
	public static void update_score(){
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < GameRefs.score.transform.GetChild (i).childCount; j++) {
				GameRefs.score.transform.GetChild (i).GetChild (j).gameObject.SetActive (false);
			}
		}
		if (Status.score >= 10000) {
			GameRefs.score.transform.GetChild (0).GetChild (int.Parse(Status.score.ToString ("00000").Substring (0, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (1).GetChild (int.Parse(Status.score.ToString ("00000").Substring (1, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (2).GetChild (int.Parse(Status.score.ToString ("00000").Substring (2, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (3).GetChild (int.Parse(Status.score.ToString ("00000").Substring (3, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (4).GetChild (int.Parse(Status.score.ToString ("00000").Substring (4, 1))).gameObject.SetActive (true);
		}
		if (Status.score >= 1000) {
			GameRefs.score.transform.GetChild (1).GetChild (int.Parse(Status.score.ToString ("00000").Substring (1, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (2).GetChild (int.Parse(Status.score.ToString ("00000").Substring (2, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (3).GetChild (int.Parse(Status.score.ToString ("00000").Substring (3, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (4).GetChild (int.Parse(Status.score.ToString ("00000").Substring (4, 1))).gameObject.SetActive (true);
		} else {
			GameRefs.score.transform.GetChild (2).GetChild (int.Parse(Status.score.ToString ("00000").Substring (2, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (3).GetChild (int.Parse(Status.score.ToString ("00000").Substring (3, 1))).gameObject.SetActive (true);
			GameRefs.score.transform.GetChild (4).GetChild (int.Parse(Status.score.ToString ("00000").Substring (4, 1))).gameObject.SetActive (true);
		}
		// The thresholds are 50, 150, 500, 1000 and 3000 for levels 1 to 5; levelup runs on every
		// call, even when the level is unchanged.
		if (Status.score >= 3000) {
			levelup (5);
		} else if (Status.score >= 1000) {
			levelup (4);
		} else if (Status.score >= 500) {
			levelup (3);
		} else if (Status.score >= 150) {
			levelup (2);
		} else if (Status.score >= 50) {
			levelup (1);
		} else {
			levelup (0);
		}
		//Update Score bar
		GameObject level0 = GameRefs.step_bar_light_0.transform.parent.gameObject;
		// Only the bar for the current band is rescaled, to its progress through that band: a
		// score of 300 gives (300 − 150) / 350 ≈ 0.43 on the level-1 bar. Finished bands keep
		// their last scale, and at 3000 or more no bar changes.
		GameObject level1 = GameRefs.step_bar_light_1.transform.parent.gameObject;
		GameObject level2 = GameRefs.step_bar_light_2.transform.parent.gameObject;
		GameObject level3 = GameRefs.step_bar_light_3.transform.parent.gameObject;
		if (Status.score >= 50 && Status.score < 150) {
			level0.transform.localScale = new Vector3 ((Status.score - 50.0F) / 100.0F, level0.transform.localScale.y, level0.transform.localScale.z);
		} else if (Status.score >= 150 && Status.score < 500) {
			level1.transform.localScale = new Vector3 ((Status.score - 150.0F) / 350.0F, level1.transform.localScale.y, level1.transform.localScale.z);
		} else if (Status.score >= 500 && Status.score < 1000) {
			level2.transform.localScale = new Vector3 ((Status.score - 500.0F) / 500.0F, level2.transform.localScale.y, level2.transform.localScale.z);
		} else if (Status.score >= 1000 && Status.score < 3000) {
			level3.transform.localScale = new Vector3 ((Status.score - 1000.0F) / 2000.0F, level3.transform.localScale.y, level3.transform.localScale.z);
		}
	}
	/// <summary>
	/// Setting pause stops the cart's movement in Update. The game-over object takes the cart
	/// material of the current level, while level 0 keeps the prefab's material. The score logged
	/// is the saved Score total, not Status.score. Scene 3 loads after three seconds.
	/// </summary>
	public IEnumerator gameOver(){
		Status.pause = true;
		GameRefs.face.SetActive (false);
		GameRefs.speedup_PS.loop = false;
		StartCoroutine (Plib.SoundEffect ("GameOver"));
		StartCoroutine (camera_shake (30, 2F));

		GameObject temp_gameOver = (GameObject)Instantiate (GameRefs.FindPrefab ("GameOver"), GameRefs.ui.transform.FindChild ("Center").position, Quaternion.identity);
		if (Status.level > 0) {
			temp_gameOver.GetComponent<MeshRenderer> ().material = GameRefs.FindMaterial ("Cart_" + (Status.level - 1));
		}
		// Assigning the parent keeps the world position taken from the Center child; resetting
		// local rotation then makes the object face the same way as the UI.
		temp_gameOver.transform.parent = GameRefs.ui.transform;
		temp_gameOver.transform.localRotation = Quaternion.identity;
		GameRefs.blood.GetComponent<ParticleSystem> ().Play ();
		googleAnalytics.LogEvent (new EventHitBuilder()
			.SetEventCategory("Score")
			.SetEventAction(PlayerPrefs.GetInt("Score").ToString()));
		googleAnalytics.LogEvent (new EventHitBuilder()
			.SetEventCategory("Play")
			.SetEventAction("GameOver"));
		yield return new WaitForSeconds (3);
		SceneManager.LoadScene (3);
	}
	/// <summary>
	/// Needs at least five hearts and max_hp no greater than 5, or GetChild throws. Hearts past
	/// max_hp stay hidden whatever their material. For each hp from 0 to 5, the first hp hearts get
	/// Heart and the rest Black_heart; any other hp leaves the materials as they were.
	/// </summary>
	public static void hp_trigger(){
		for (int i = 0; i < 5; i++) {
			GameRefs.heart_bar.transform.GetChild (i).gameObject.SetActive (false);
		}
		for(int i = 0; i < Status.max_hp; i++){
			GameRefs.heart_bar.transform.GetChild (i).gameObject.SetActive (true);
		}
		switch (Status.hp) {
		case 0:
			GameRefs.heart_bar.transform.GetChild (0).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (1).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (2).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (3).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (4).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			break;
		case 1:
			GameRefs.heart_bar.transform.GetChild (0).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (1).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (2).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (3).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (4).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			break;
		case 2:
			GameRefs.heart_bar.transform.GetChild (0).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (1).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (2).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (3).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (4).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			break;
		case 3:
			GameRefs.heart_bar.transform.GetChild (0).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (1).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (2).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (3).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			GameRefs.heart_bar.transform.GetChild (4).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			break;
		case 4:
			GameRefs.heart_bar.transform.GetChild (0).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (1).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (2).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (3).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (4).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Black_heart");
			break;
		case 5:
			GameRefs.heart_bar.transform.GetChild (0).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (1).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (2).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (3).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			GameRefs.heart_bar.transform.GetChild (4).GetComponent<Renderer> ().material = GameRefs.FindMaterial ("Heart");
			break;
		}
	}//Health Bar
	public static void levelup(int lvl){

		// The reset happens only on a level change and covers the first four gems, so only the
		// current gem stays enlarged once RotateBarGem runs.
		if (Status.level != lvl) {
			for (int i = 0; i < 4; i++) {
				GameRefs.bar.transform.GetChild (i).localScale = new Vector3 (0.25F, 0.25F, 0.25F);
				GameRefs.bar.transform.GetChild (i).transform.localEulerAngles = Vector3.zero;
			}
		}
		Status.level = lvl;

		// High speed is always 1.75 × normal, so level 2 gives 7.5 and 13.125. A level outside 0
		// to 5 is stored but keeps the previous speeds.
		switch (lvl) {
		case 0:
			Status.cart_normal_speed = 5F;
			Status.cart_high_speed = Status.cart_normal_speed * 1.75F;
			break;
		case 1:
			Status.cart_normal_speed = 6.25F;
			Status.cart_high_speed = Status.cart_normal_speed * 1.75F;
			break;
		case 2:
			Status.cart_normal_speed = 7.5F;
			Status.cart_high_speed = Status.cart_normal_speed * 1.75F;
			break;
		case 3:
			Status.cart_normal_speed = 8.75F;
			Status.cart_high_speed = Status.cart_normal_speed * 1.75F;
			break;
		case 4:
			Status.cart_normal_speed = 10F;
			Status.cart_high_speed = Status.cart_normal_speed * 1.75F;
			break;
		case 5:
			Status.cart_normal_speed = 12.5F;
			Status.cart_high_speed = Status.cart_normal_speed * 1.75F;
			break;
		}
	}//Level up
	public static IEnumerator Flash(){
		SpriteRenderer temp_image = GameRefs.bloody_panel.GetComponent<SpriteRenderer> ();
		// The panel is shown at half alpha for 0.125 seconds, then made fully transparent again.
		temp_image.color = new Color (0.878F, 0, 0, 0.5F);
		yield return new WaitForSeconds (0.125F);
		temp_image.color = new Color (0.878F, 0, 0, 0);
	}//Damaged red image
}
