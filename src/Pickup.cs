using UnityEngine;

public class Pickup : MonoBehaviour {

	private bool useable;

	private void Start () {
		useable = true;
	}

	private void Update () {
		if (useable && !Status.gameOver) {
			// Looks once, when the cart passes this object's z. Lanes stand 1 apart, so the cart is
			// over this lane when it is within half of that.
			if (GameRefs.cart.transform.position.z > transform.position.z) {
				useable = false;
				if (Mathf.Abs (GameRefs.cart.transform.position.x - transform.position.x) < 0.5f) {
					Take (name.Replace ("(Clone)", ""));
					// Gone from sight at once; kept a while so that its coroutines can finish.
					transform.localScale = Vector3.zero;
					Destroy (gameObject, 3);
				}
			}
		}
	}

	private void Take (string item) {
		switch (item) {
		case "Ruby":
			Gem (1, item);
			break;
		case "Emenald":
			Gem (2, item);
			break;
		case "Gold":
			Gem (3, item);
			break;
		case "Diamond":
			GameRefs.diamond_PS.Play ();
			Gem (5, item);
			break;
		case "Star":
			GameRefs.star_PS.Play ();
			Gem (10, item);
			break;
		case "Heart":
			GameRefs.heart_PS.Play ();
			Status.hp = Mathf.Min (Status.hp + 1, Status.max_hp);
			Game.hp_trigger ();
			StartCoroutine (Plib.Pop_text2D ("+1", GameRefs.follower, transform.position, 1, Color.red, 5));
			break;
		case "Bomb":
		case "Stone":
		case "Box":
		case "Big_stone":
			Status.hp--;
			Game.hp_trigger ();
			StartCoroutine (Game.Flash ());
			StartCoroutine (Game.camera_shake (15, 1.5f));
			if (Status.hp <= 0) {
				Status.gameOver = true;
			}
			break;
		}
	}

	private void Gem (int worth, string item) {
		Game.add_score (worth);
		StartCoroutine (Plib.Pop_text3D (worth, GameRefs.follower, transform.position, 0.5f, GameRefs.FindMaterial (item), 5));
	}
}
