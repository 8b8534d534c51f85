/*
 * Keeps run state in static fields that other scripts read, and resets them in Awake; the speeds
 * are derived after Game.levelup, so they use the cart_normal_speed that call leaves.
 */
using UnityEngine;

public class Status : MonoBehaviour {

	public static bool ducking;
	public static bool pause;
	public static bool gameOver;
	public static bool gameOver_trigger;
	public static bool speeding_up;

	public static float cart_normal_speed;
	public static float cart_high_speed;
	public static float cart_speed;

	public static int level;

	public static float fov;

	public static int score;

	public static int hp;
	public static int max_hp;


	private void Awake () {


		score = 0;
		level = 0;

		// Each heart upgrade adds one hit point, so Upgrade_0 of 2 gives max_hp 3, and Max keeps
		// the value at least 1.
		max_hp = Mathf.Max(1, PlayerPrefs.GetInt("Upgrade_0") + 1);
		hp = max_hp;

		pause = false;
		gameOver = false;
		gameOver_trigger = false;
		speeding_up = false;

		Game.levelup (level);

		cart_high_speed = cart_normal_speed * 1.75f;
		cart_speed = cart_normal_speed;
	}
}
