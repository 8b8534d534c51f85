/*
 * Runs the start screen. It fades in from black and turns Center toward the head's rotation. It
 * fills the start icon while this object's forward ray hits a Starter-tagged collider. A full icon
 * plays this object's audio and loads scene 2 half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Starter : MonoBehaviour {

	private Transform head;
	private Transform center;
	private Image start_icon;

	private void Start () {

		Application.targetFrameRate = 30;

		center = GameObject.Find ("Center").transform;
		head = GameObject.Find ("Head").transform;
		start_icon = GameObject.Find ("Start_icon").GetComponent<Image> ();

		StartCoroutine (Fadein ());
	}

	private IEnumerator Fadein(){

		Image fadein = GameObject.Find ("Fadein").GetComponent<Image> ();
		while (fadein.color.a > 0.01f) {
			fadein.color = Color.Lerp (fadein.color, new Color (0, 0, 0, 0), 1.25f * Time.deltaTime);
			yield return new WaitForEndOfFrame ();
		}
		fadein.color = new Color (0, 0, 0, 0);
	}

	private IEnumerator GoScene(int i) {

		GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (0.5f);
		UnityEngine.SceneManagement.SceneManager.LoadScene (i);

	}

	private void Update () {

		if (start_icon.fillAmount == 1) {
			start_icon.fillAmount = 0;
			start_icon.enabled = false;
			StartCoroutine(GoScene (2));
		}

		center.gameObject.transform.rotation = Quaternion.Lerp (center.gameObject.transform.rotation, head.rotation, 5f * Time.deltaTime);

		RaycastHit hit1;

		if (Physics.Raycast(transform.position, transform.forward, out hit1)) {
			if (hit1.collider.tag == "Starter") {
				// At 0.5 per second the icon needs two seconds of steady gaze; a hit with another
				// tag holds the fill, while a miss clears it.
				start_icon.fillAmount = Mathf.MoveTowards (start_icon.fillAmount, 1, 0.5f * Time.deltaTime);
			} 			
		} else {
			start_icon.fillAmount = 0;
		}

	}
}
