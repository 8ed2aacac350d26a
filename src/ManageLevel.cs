/*
 * Runs the game scene from the main camera, with one LVL object active at a time. ChangeMap fades
 * to the background. It then swaps in a random level, resets its Door, moves both players to the
 * spawn point, and fades back. Update shows progress against the level count chosen in the menu
 * and returns to the menu once that count is reached. It also toggles pause with the Start button.
 */
using UnityEngine;
using System.Collections;

public class ManageLevel : MonoBehaviour {
	public GameObject[] LVL;
	public GameObject FadeBackground;
	public bool canFadeIn;
	public bool canFadeOut;
	public GameObject Player1;
	public GameObject Player2;
	public int totalScore;
	public GameObject currentLvl;
	public bool Pause;
	public bool StartButton;
	public UnityEngine.UI.Text TotalLevel;
	public Canvas UI;
	public Canvas PauseUI;
	public GameObject ManageGame;

	private int index;
	private int selectedLevels;

	void Start () {

		FadeBackground.active = true;
		currentLvl = LVL[0];
		currentLvl.active = true;
		// Argument 0 places both players on the first level's spawn point.
		Respawn(0);

		ManageGame = GameObject.FindGameObjectWithTag("ManageGame");
		selectedLevels =(ManageGame.GetComponent(typeof(ManageGameScript)) as ManageGameScript).SelectedLevels;
	}
	
	void Update () {
		TotalLevel.text = totalScore + " / " +selectedLevels;

		// A level count of 0 makes this true at once, sending the game back to the menu on the
		// first frame.
		if(totalScore >= selectedLevels){
			Application.LoadLevel("Menu");
		}

		StartButton = Input.GetButtonDown ("Start");
		if (StartButton == true) {
			if (Pause == false) {
				Pause = true;
			} else {
					Pause = false;
			}
		}
		if (Pause == true) {
			UI.active = false;
			PauseUI.active = true;
			// Time scale 0 halts the WaitForSeconds in ChangeMap, but this Update still runs, so
			// Start can unpause.
			Time.timeScale = 0;
		} else {
			UI.active = true;
			PauseUI.active = false;
			Time.timeScale = 1;
		}
		if (canFadeIn == true) {
			// Alpha rises 0.05 per frame, so going from 0 to 1 takes about 20 frames and depends
			// on frame rate.
			if (FadeBackground.renderer.material.color.a <= 1) {
				float alphaFade = FadeBackground.renderer.material.color.a + 0.05f;
				Color newColor = FadeBackground.renderer.material.color;
				newColor.a = alphaFade;
				FadeBackground.renderer.material.color = newColor;
			}		
		}
		if (canFadeOut == true) {
			if (FadeBackground.renderer.material.color.a > 0) {
				float alphaFade = FadeBackground.renderer.material.color.a - 0.05f;
				Color newColor = FadeBackground.renderer.material.color;
				newColor.a = alphaFade;
				FadeBackground.renderer.material.color = newColor;
			}				
		}
	}
	IEnumerator ChangeMap (int lvl){
		canFadeIn = true;

		yield return new WaitForSeconds (1);
		currentLvl.active = false;

		// The random pick may repeat the current level.
		index = Random.Range(0, LVL.Length);

		currentLvl = LVL[index];
		currentLvl.active = true;

		(currentLvl.GetComponentInChildren(typeof(Door)) as Door).changeMap = 0;
		Respawn(0);
		canFadeIn = false;
		canFadeOut = true;

		yield return new WaitForSeconds (1);
		canFadeOut = false;
	}
	void Respawn (int playerNum){
		if (playerNum == 1){
			Player1.transform.position = (currentLvl.GetComponentInChildren(typeof(Spawn)) as Spawn).j.transform.position;
		} 
		if (playerNum == 2){	
			Player2.transform.position = (currentLvl.GetComponentInChildren(typeof(Spawn)) as Spawn).j.transform.position;
		}
		if (playerNum == 0){	
			Player1.transform.position = (currentLvl.GetComponentInChildren(typeof(Spawn)) as Spawn).j.transform.position;
			Player2.transform.position = (currentLvl.GetComponentInChildren(typeof(Spawn)) as Spawn).j.transform.position;
		} 
	}
}
