/*
 * Runs the results screen of a gaze-controlled scene: it stores a new best score, shows coins and
 * scores kept in PlayerPrefs, and sells two upgrades. Each frame a ray from the Head object picks
 * the target the player looks at. Holding the gaze on a target fills its bar over two seconds, and
 * a full bar either restarts play in scene 2 or spends coins on the next upgrade level. CheckCoin
 * sets prices, PriceUpdate writes their labels, and BarUpdate redraws the level slots with
 * materials loaded in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Retry : MonoBehaviour {

	public GoogleAnalyticsV4 googleAnalytics;
	/// <summary>
	/// Read by the static FindSound, so it stays null until some Retry has run Start.
	/// </summary>
	public static Object[] sound_arr;

	private GameObject cam;
	private GameObject loading_bar;
	private GameObject upgrade;
	private Text bs;
	private Text score;
	private Text coins;
	private Text price_0;
	private Text price_1;
	private GameObject price_bar_0;
	private GameObject price_bar_1;
	private GameObject center;
	private Object[] mat_arr;
	private Transform face;
	private Transform upgrade_btn_0;
	private Transform upgrade_btn_1;

	private void Start () {

		Application.targetFrameRate = 30;

		googleAnalytics = GameObject.Find ("GAv4").GetComponent<GoogleAnalyticsV4> ();

		mat_arr = Resources.LoadAll ("Materials");
		cam = GameObject.Find ("Head");
		loading_bar = GameObject.Find ("Loading_bar");
		upgrade = GameObject.Find ("Upgrade");
		bs = GameObject.Find ("BS").transform.GetChild (0).GetComponent<Text>();
		score = GameObject.Find ("Score").transform.GetChild (0).GetComponent<Text>();
		coins = GameObject.Find ("Coins").transform.GetChild (0).GetComponent<Text>();
		price_0 = GameObject.Find ("Price_0").GetComponent<Text> ();
		price_1 = GameObject.Find ("Price_1").GetComponent<Text> ();
		price_bar_0 = GameObject.Find ("Price_bar_0");
		price_bar_1 = GameObject.Find ("Price_bar_1");
		center = GameObject.Find ("Center");
		sound_arr = Resources.LoadAll ("Sounds");
		face = GameObject.Find ("Face").transform.parent.GetComponent<RectTransform>().transform;
		upgrade_btn_0 = GameObject.Find ("Upgrade_btn_0").transform;
		upgrade_btn_1 = GameObject.Find ("Upgrade_btn_1").transform;

		// Score holds the run just finished; a higher value becomes the stored best and is logged
		// once here.
		if (PlayerPrefs.GetInt ("Score") > PlayerPrefs.GetInt ("BS")) {
			PlayerPrefs.SetInt ("BS", PlayerPrefs.GetInt ("Score"));
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Best Score")
				.SetEventAction(PlayerPrefs.GetInt("BS").ToString()));
		}

		BarUpdate ();

		StartCoroutine (Fadein ());

	}

	/// <summary>
	/// Scans every loaded sound and keeps the last one whose name matches, returning null when none
	/// does.
	/// </summary>
	public static AudioClip FindSound(string str) {
		
		Object temp_so = null;


		for(int i=0; i<sound_arr.Length; i++) {

			if(sound_arr[i].name == str)
				temp_so = sound_arr[i];
			
		}
		return (AudioClip) temp_so;
	}

	public IEnumerator SoundEffect(string SoundName){

		AudioClip temp_clip = FindSound(SoundName);
		// A new AudioSource per call lets sounds overlap; each one is removed after its clip's
		// length has passed.
		AudioSource temp_source = gameObject.AddComponent<AudioSource> ();
		temp_source.clip = temp_clip;
		temp_source.Play ();
		yield return new WaitForSeconds (temp_clip.length);
		Destroy (temp_source);
	}

	private IEnumerator Fadein(){

		Image fadein = GameObject.Find ("Fadein").GetComponent<Image> ();
		while (fadein.color.a > 0.01f) {
			// Closes 1.25 * deltaTime of the remaining gap per frame, about 4% at 30 fps, so the
			// fade slows as it nears clear. The gap never closes, so the last 1% is cleared at once.
			fadein.color = Color.Lerp (fadein.color, new Color (0, 0, 0, 0), 1.25f * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
		fadein.color = new Color (0, 0, 0, 0);
		StartCoroutine (SoundEffect ("Button"));
	}

	private IEnumerator GoScene(int i) {

		// The half-second wait lets the Button sound, started in the same frame as this coroutine,
		// play before the scene is replaced.
		yield return new WaitForSeconds (0.5f);

		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Play")
			.SetEventAction("Retry"));

		PlayerPrefs.SetInt ("Score", 0);
		UnityEngine.SceneManagement.SceneManager.LoadScene (i);

	}

	private void Update () {

		PriceUpdate ();

		coins.text = PlayerPrefs.GetInt ("Coins").ToString ();
		bs.text = PlayerPrefs.GetInt ("BS").ToString ();
		score.text = PlayerPrefs.GetInt ("Score").ToString ();

		// Eases Center toward the head's rotation, closing 5 * deltaTime of the gap each frame,
		// about a sixth at 30 fps.
		center.transform.localRotation = Quaternion.Lerp (center.transform.localRotation, cam.transform.localRotation, 5f * Time.deltaTime);

		RaycastHit hit;
		// Only the first collider on the Head's forward ray counts; a hit whose tag is neither
		// Starter nor Upgrade leaves every bar and scale as it was.
		if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit)) {
			if (hit.collider.tag == "Starter") {
				hit.collider.transform.parent.GetComponent<RectTransform>().transform.localScale = new Vector3(1.1f,1.1f,1.1f);
				// Filling one bar zeroes the other two, so only the target under the gaze can
				// complete; at 0.5 per second a bar takes two seconds of steady gaze to go from 0
				// to 1.
				price_bar_0.GetComponent<Image> ().fillAmount = 0;
				price_bar_1.GetComponent<Image> ().fillAmount = 0;
				loading_bar.GetComponent<Image> ().fillAmount = Mathf.MoveTowards (loading_bar.GetComponent<Image> ().fillAmount, 1, 0.5f * Time.deltaTime);
			}
			else if (hit.collider.tag == "Upgrade") {
				if (hit.collider.name == "Upgrade_btn_0") {
					hit.collider.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
					loading_bar.GetComponent<Image> ().fillAmount = 0;
					price_bar_1.GetComponent<Image> ().fillAmount = 0;
					price_bar_0.GetComponent<Image> ().fillAmount = Mathf.MoveTowards (price_bar_0.GetComponent<Image>().fillAmount, 1, 0.5f * Time.deltaTime);
				} else if (hit.collider.name == "Upgrade_btn_1") {
					hit.collider.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
					loading_bar.GetComponent<Image> ().fillAmount = 0;
					price_bar_0.GetComponent<Image> ().fillAmount = 0;
					price_bar_1.GetComponent<Image> ().fillAmount = Mathf.MoveTowards (price_bar_1.GetComponent<Image>().fillAmount, 1, 0.5f * Time.deltaTime);
				}
			}
		} else {
			// Looking at nothing eases the face and both upgrade buttons back to normal size and
			// empties every bar, so the gaze must start over.
			face.localScale = Vector3.Lerp (face.localScale, new Vector3(1,1,1), 3.0f * Time.deltaTime);
			upgrade_btn_0.localScale = Vector3.Lerp (upgrade_btn_0.localScale, new Vector3(1,1,1), 3.0f * Time.deltaTime);
			upgrade_btn_1.localScale = Vector3.Lerp (upgrade_btn_1.localScale, new Vector3(1,1,1), 3.0f * Time.deltaTime);
			loading_bar.GetComponent<Image> ().fillAmount = 0;
			price_bar_0.GetComponent<Image> ().fillAmount = 0;
			price_bar_1.GetComponent<Image> ().fillAmount = 0;
		}
		// MoveTowards stops exactly on 1, so the equality holds; zeroing the bar keeps this branch
		// from firing again next frame.
		if (loading_bar.GetComponent<Image> ().fillAmount == 1) {
			loading_bar.GetComponent<Image> ().fillAmount = 0;
			loading_bar.GetComponent<Image> ().enabled = false;
			StartCoroutine (SoundEffect ("Button"));
			StartCoroutine(GoScene (2));
		}
		// A purchase needs a full bar, a level below 4 and enough coins for the current price;
		// with too few coins the bar stays full and nothing happens until the gaze moves away.
		if (price_bar_0.GetComponent<Image> ().fillAmount == 1 && PlayerPrefs.GetInt ("Upgrade_0") < 4 && PlayerPrefs.GetInt ("Coins") >= CheckCoin (0, PlayerPrefs.GetInt("Upgrade_0"))) {
			StartCoroutine (SoundEffect ("Purchase"));
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - CheckCoin (0, PlayerPrefs.GetInt("Upgrade_0")));
			PlayerPrefs.SetInt ("Upgrade_0", PlayerPrefs.GetInt ("Upgrade_0") + 1);
			// The logged action is the new level plus one, which matches the filled slot count:
			// buying level 0 up to 1 logs 2.
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Upgrade Heart")
				.SetEventAction((PlayerPrefs.GetInt("Upgrade_0") + 1).ToString()));
			price_bar_0.GetComponent<Image> ().fillAmount = 0;
			BarUpdate ();
		}
		// Same flow for the second upgrade, with its own price row and analytics category.
		if (price_bar_1.GetComponent<Image> ().fillAmount == 1 && PlayerPrefs.GetInt ("Upgrade_1") < 4 && PlayerPrefs.GetInt ("Coins") >= CheckCoin (1, PlayerPrefs.GetInt("Upgrade_1"))) {
			StartCoroutine (SoundEffect ("Purchase"));
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - CheckCoin (1, PlayerPrefs.GetInt("Upgrade_1")));
			PlayerPrefs.SetInt ("Upgrade_1", PlayerPrefs.GetInt ("Upgrade_1") + 1);
			googleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Upgrade Luck")
				.SetEventAction((PlayerPrefs.GetInt("Upgrade_1") + 1).ToString()));
			price_bar_1.GetComponent<Image> ().fillAmount = 0;
			BarUpdate ();
		}

	}

	private Material FindMaterial(string str) {

		Object temp_mat = null;

		for (int i = 0; i < mat_arr.Length; i++) {
			if (mat_arr [i].name == str)
				temp_mat = mat_arr [i];
		}
		return (Material)temp_mat;
	}

	/// <summary>
	/// Row i picks the upgrade (0 goes with Upgrade_0, 1 with Upgrade_1) and grade is its current
	/// level, so CheckCoin(0, 2) gives 3000. An unknown row or grade returns 0, and grade 4 is
	/// never bought because Update requires a level below 4.
	/// </summary>
	private int CheckCoin(int i , int grade) {
		int t = 0;
		switch (i) {
		case 0:
			switch (grade) {
			case 0:
				t = 200;
				break;
			case 1:
				t = 1000;
				break;
			case 2:
				t = 3000;
				break;
			case 3:
				t = 8000;
				break;
			case 4:
				t = 99999;
				break;
			}
			break;
		case 1:
			switch (grade) {
			case 0:
				t = 100;
				break;
			case 1:
				t = 500;
				break;
			case 2:
				t = 2000;
				break;
			case 3:
				t = 5000;
				break;
			case 4:
				t = 99999;
				break;
			}
			break;
		}
		return t;
	}
	/// <summary>
	/// The labels copy CheckCoin's table by hand, so a price change must be made in both places;
	/// level 4 shows FULL and any other value leaves the text as it was.
	/// </summary>
	private void PriceUpdate() {
		switch (PlayerPrefs.GetInt ("Upgrade_0")) {
		case 0:
			price_0.text = "$200";
			break;
		case 1:
			price_0.text = "$1000";
			break;
		case 2:
			price_0.text = "$3000";
			break;
		case 3:
			price_0.text = "$8000";
			break;
		case 4:
			price_0.text = "FULL";
			break;
		}
		switch (PlayerPrefs.GetInt ("Upgrade_1")) {
		case 0:
			price_1.text = "$100";
			break;
		case 1:
			price_1.text = "$500";
			break;
		case 2:
			price_1.text = "$2000";
			break;
		case 3:
			price_1.text = "$5000";
			break;
		case 4:
			price_1.text = "FULL";
			break;
		}
	}
	/// <summary>
	/// Clears all five slots in each row to the Emety material, then fills the first level + 1
	/// slots: Upgrade_0 of 2 shows three Heart slots and two empty ones.
	/// </summary>
	private void BarUpdate() {
		for (int i = 0; i < 5; i++) {
			upgrade.transform.GetChild (0).GetChild (i).GetComponent<MeshRenderer> ().material = FindMaterial ("Emety");
			upgrade.transform.GetChild (1).GetChild (i).GetComponent<MeshRenderer> ().material = FindMaterial ("Emety");
		}
		for (int i = 0; i < PlayerPrefs.GetInt("Upgrade_0") + 1; i++) {
			upgrade.transform.GetChild (0).GetChild (i).GetComponent<MeshRenderer> ().material = FindMaterial ("Heart");
		}
		for (int i = 0; i < PlayerPrefs.GetInt("Upgrade_1") + 1; i++) {
			upgrade.transform.GetChild (1).GetChild (i).GetComponent<MeshRenderer> ().material = FindMaterial ("Star");
		}
	}

}
