/*
 * Starts one speed-up and its sound when the cart group passes this object's z position, then
 * destroys the object ten seconds later.
 */
using UnityEngine;

public class Speedup : MonoBehaviour {

	private bool useable;

	private void Start () {
		useable = true;
	}

	private void Update () {
		if (useable) {
			if (GameRefs.cart_group.transform.position.z > transform.position.z) {
				useable = false;
				StartCoroutine (Plib.SoundEffect ("Speed_up"));
				StartCoroutine (Game.speedup (7.5f));
				Destroy (gameObject, 10);
			}
		}
	}
}
