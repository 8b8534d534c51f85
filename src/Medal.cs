/*
 * Spins this object every frame and, when the shared Status.level changes to 5 or less, plays a
 * banner for the level just left. The banner swaps the text and cart materials, logs an analytics
 * event, shows the matching child medal, slides level_up up, holds three seconds, slides it down
 * and hides both again. Start sets googleAnalytics and lvl before Update relies on them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Medal : MonoBehaviour {
	public GoogleAnalyticsV4 googleAnalytics;
	/// <summary>
	/// Holds the last level seen; Start copies it so the starting level plays no banner.
	/// </summary>
	int lvl;
	// Use this for initialization
	void Start () {
		googleAnalytics=GameObject.Find("GAv4").GetComponent<GoogleAnalyticsV4>();
		lvl=Status.level;
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 10 degrees about Y per frame, so spin speed follows frame rate.
		transform.Rotate(Vector3.up*10);
		// Every level change up to 5 starts the banner. lvl is updated afterwards, so it still
		// holds the previous level while the coroutine runs.
		if(lvl!=Status.level && Status.level<=5){
			// The coroutine runs at once up to its first yield, so the switch and the medal lookup
			// read lvl before the line below changes it.
			StartCoroutine(Show_Medal());
			lvl=Status.level;
		}
	}
	
	//メダルの表示
	public IEnumerator Show_Medal (){
		GameObject temp_text = GameRefs.level_up.transform.GetChild(0).gameObject;
		// Only levels 0 to 4 set materials and log; other values skip the switch but still need a
		// child at index lvl below.
		switch(lvl){
		case 0:
			Destroy(GameObject.Find("50"));
			temp_text.transform.GetChild(0).GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Ruby");
			GameRefs.cart.GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Cart_0");
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Medal").SetEventAction("Ruby"));
			break;
		case 1:
			temp_text.transform.GetChild(0).GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Emenald");
			GameRefs.cart.GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Cart_1");
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Medal").SetEventAction("Emenald"));
			break;
		case 2:
			temp_text.transform.GetChild(0).GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Gold");
			GameRefs.cart.GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Cart_2");
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Medal").SetEventAction("Gold"));
			break;
		case 3:
			temp_text.transform.GetChild(0).GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Diamond");
			GameRefs.cart.GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Cart_3");
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Medal").SetEventAction("Diamond"));
			break;
		case 4:
			temp_text.transform.GetChild(0).GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Star");
			GameRefs.cart.GetComponent<MeshRenderer>().material=GameRefs.FindMaterial("Cart_4");
			googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Medal").SetEventAction("Star"));
			break;
		}
		// For example, leaving level 2 shows child 2 beside the Gold text material.
		Transform temp_medal = this.transform.GetChild(lvl);

		GameRefs.level_up.transform.localPosition = new Vector3(0,-2,0.5f);
		this.transform.GetChild(lvl).gameObject.SetActive(true);
		temp_text.SetActive(true);
		StartCoroutine(Plib.SoundEffect("Medal"));
		// Lerp aims at 0.1, past the 0 threshold, so the loop ends in finite frames; at 60 fps the
		// first step moves y from -2 to about -1.83. The snap below then sets exactly 0.
		while(GameRefs.level_up.transform.localPosition.y<0){
			GameRefs.level_up.transform.localPosition=Vector3.Lerp(GameRefs.level_up.transform.localPosition,new Vector3(0,0.1f,0.5f),5*Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		GameRefs.level_up.transform.localPosition=new Vector3(0,0,0.5f);
		yield return new WaitForSeconds(3.0f);
		// The target -2.2 lies past -2 for the same reason, so the slide down ends.
		while(GameRefs.level_up.transform.localPosition.y>-2f){
			GameRefs.level_up.transform.localPosition=Vector3.Lerp(GameRefs.level_up.transform.localPosition,new Vector3(0,-2.2f,0.5f),1*Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		GameRefs.level_up.transform.localPosition = new Vector3(0,-2,0.5f);
		temp_medal.gameObject.SetActive(false);
		temp_text.SetActive(false);
	}
}
