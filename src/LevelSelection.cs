/*
 * Level-select menu that shows the stored coin count and pops its level buttons in by tweening
 * their scale from 0 to 1. Start also locks the buttons above the stored "Mission" progress and
 * hides a child on the unlocked ones. Arrow handlers page between two panels of ten buttons, and
 * the navigation handlers fade a black screen in while swapping to another object. Picking a
 * mission stores its index under "MS" and loads the race scene. OnEnable fades the black screen
 * back out and deactivates it once that 0.25 s fade ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {


	public GameObject Current;
	public GameObject Next;
	public GameObject Back;
	/// <summary>
	/// Start and the paging handlers index this directly up to 19, so it must hold at least 20
	/// entries: 0–9 are shown with Panel1 and 10–19 with Panel2.
	/// </summary>
	public GameObject[] Buttons = new GameObject[0];
	public GameObject BlackScreen;
	public GameObject loading;

	public GameObject Panel1;
	public GameObject Panel2;

	int PlayerCoin;
	public Text userCoin;

	/// <summary>
	/// Highest unlocked mission index, read from the "Mission" key; PlayerPrefs.GetInt returns 0
	/// when the key is absent, so mission 0 is always open.
	/// </summary>
	int missionUnlocked;
	void OnEnable()
	{
		LeanTween.alpha (BlackScreen.GetComponent<RectTransform>(), 0f, 0.25f);
		// The delay equals the fade time, so the screen is deactivated only after it has become
		// fully transparent.
		Invoke ("DisableBlackScreen", 0.25f);

		PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
		userCoin.text = PlayerCoin.ToString ();

		for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.scale (Buttons[i], new Vector3 (0f, 0f, 0f), 0.2f);
		}

		// Unlike Start, no wait separates the shrink loop from this grow loop; both sets of tweens
		// are started in the same frame.
		for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.scale (Buttons[i], new Vector3 (1f, 1f, 1f), 0.2f);
		}
	}

	void DisableBlackScreen()
	{
		BlackScreen.SetActive (false);
	}
	// Use this for initialization
	IEnumerator Start () {
		PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
		userCoin.text = PlayerCoin.ToString ();


		missionUnlocked = PlayerPrefs.GetInt ("Mission");
		for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.scale (Buttons[i], new Vector3 (0f, 0f, 0f), 0.2f);
		}

		// Waits for the 0.2 s shrink to finish before the buttons grow back.
		yield return new WaitForSeconds (0.2f);
		for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.scale (Buttons[i], new Vector3 (1f, 1f, 1f), 0.2f);
		}

		// Example: with missionUnlocked = 3, buttons 19 down to 4 get their Button component
		// disabled, while 0–3 stay clickable.
		for (int i = 19; i > missionUnlocked; i--) {
			Buttons [i].GetComponent<Button>().enabled = false;

		}

		// With missionUnlocked = 3, this hides the second child of buttons 0–3, which are the
		// unlocked ones.
		for (int i = 0; i < missionUnlocked+1; i++) {
			Buttons [i].transform.GetChild(1).gameObject.SetActive(false);
		}



	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickNext()
	{
		Current.SetActive (false);
		BlackScreen.SetActive (true);
		// Current is hidden first, then the black screen fades to opaque over 0.25 s while the
		// target object is activated in the same call.
		LeanTween.alpha (BlackScreen.GetComponent<RectTransform>(), 1f, 0.25f);
		Next.SetActive (true);
	}

	public void OnClickBack()
	{	
		Current.SetActive (false);
		BlackScreen.SetActive (true);
		LeanTween.alpha (BlackScreen.GetComponent<RectTransform>(), 1f, 0.25f);
		Back.SetActive (true);
	}

	public void OnClickRight()
	{
		Panel1.SetActive (false);

		for (int i = 0; i < Buttons.Length; i++) {
			// Every button is shrunk, so the Panel1 buttons stay at zero scale and only 10–19 grow
			// back.
			LeanTween.scale (Buttons[i], new Vector3 (0f, 0f, 0f), 0.2f);
		}

		Panel2.SetActive (true);
		for (int i = 10; i < 20; i++) {
			LeanTween.scale (Buttons[i], new Vector3 (1f, 1f, 1f), 0.2f);
		}
	}

	public void OnClickLeft()
	{
		Panel2.SetActive (false);

		for (int i = 0; i < Buttons.Length; i++) {
			LeanTween.scale (Buttons[i], new Vector3 (0f, 0f, 0f), 0.2f);
		}

		Panel1.SetActive (true);
		// Mirrors OnClickRight: only buttons 0–9 grow back, and 10–19 stay at zero scale.
		for (int i = 0; i < 10; i++) {
			LeanTween.scale (Buttons[i], new Vector3 (1f, 1f, 1f), 0.2f);
		}
	}

	/// <summary>
	/// The button passes its mission as a string; each value from "0" to "19" shows the loading
	/// object, stores that integer under "MS" and loads the same scene. For example, "7" stores MS
	/// = 7. Any other string does nothing.
	/// </summary>
	public void OnClickPlayMission(string mission)
	{
		if (mission == "0") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 0);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "1") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 1);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "2") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 2);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "3") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 3);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "4") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 4);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "5") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 5);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "6") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 6);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "7") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 7);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "8") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 8);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "9") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 9);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "10") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 10);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "11") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 11);
				Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "12") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 12);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "13") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 13);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "14") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 14);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "15") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 15);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "16") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 16);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "17") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 17);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "18") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 18);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}

		if (mission == "19") {
			loading.SetActive (true);
			PlayerPrefs.SetInt ("MS", 19);
			Application.LoadLevel ("Race_Track_Construction_Kit");
		}



	}
}
