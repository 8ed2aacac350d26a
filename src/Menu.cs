/*
 * Handles the main menu's buttons: each method hides one Canvas page and shows the next. The
 * player-count and level-count buttons also send SelectPlayer or SelectLevel to the ManageGame
 * object. That object is kept across scene loads, so the choice is still there when Play loads the
 * Game scene.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public Canvas MainPage;
	public Canvas ChoosePlayerPage;
	public Canvas ReadyToPlayPage;
	public Canvas HowToPlayPage;
	public Canvas HowToPlayPage2;
	public Canvas CreditsPage;

	public int selectedPlayer;
	public int selectedLevels;

	public GameObject ManageGame;

	void Start () {
	
	}

	void Update () {
	
	}
	void OnePlayer () {
		// With DontRequireReceiver, a ManageGame lacking the method ignores the message instead of
		// logging an error.
		ManageGame.SendMessage("SelectPlayer",1,SendMessageOptions.DontRequireReceiver);
		MainPage.active = false;
		// Both player-count buttons lead to the same page; only the sent count differs.
		ChoosePlayerPage.active = true;
	}
	void TwoPlayers () {
		ManageGame.SendMessage("SelectPlayer",2,SendMessageOptions.DontRequireReceiver);
		MainPage.active = false;
		ChoosePlayerPage.active = true;
	}
	void HowtoPlay () {
		MainPage.active = false;
		HowToPlayPage.active = true;
	}
	void Credits () {
		MainPage.active = false;
		CreditsPage.active = true;
	}
	void Quit () {
		Application.Quit ();
	}
	void lvl25 () {
		ManageGame.SendMessage("SelectLevel",25,SendMessageOptions.DontRequireReceiver);
		ChoosePlayerPage.active = false;
		ReadyToPlayPage.active = true;
	}
	void lvl51 () {
		ManageGame.SendMessage("SelectLevel",51,SendMessageOptions.DontRequireReceiver);
		ChoosePlayerPage.active = false;
		ReadyToPlayPage.active = true;
	}

	void lvl101 () {
		ManageGame.SendMessage("SelectLevel",101,SendMessageOptions.DontRequireReceiver);
		ChoosePlayerPage.active = false;
		ReadyToPlayPage.active = true;
	}
	void lvl201 () {
		
		ManageGame.SendMessage("SelectLevel",201,SendMessageOptions.DontRequireReceiver);
		// Only this button also stores the count here; the game scene reads the count from
		// ManageGame, not from this field.
		this.selectedLevels = 201;
		ChoosePlayerPage.active = false;
		ReadyToPlayPage.active = true;
	}
	void BackToMainPage () {
		ChoosePlayerPage.active = false;
		MainPage.active = true;
	}
	void Play () {
		Application.LoadLevel ("Game");
	}
	void HowtoPlayBeforePlay () {
		ReadyToPlayPage.active = false;
		HowToPlayPage.active = true;
	}
	void BackToChooseLvl () {
		ReadyToPlayPage.active = false;
		ChoosePlayerPage.active = true;
	}
	void InstructiontoMainMenu () {
		// This back step leads to the main page whichever page opened HowToPlayPage.
		HowToPlayPage.active = false;
		MainPage.active = true;
	}
	void NextInstruction () {
		HowToPlayPage.active = false;
		HowToPlayPage2.active = true;
	}
	void HTP2ToHTP () {
		HowToPlayPage2.active = false;
		HowToPlayPage.active = true;
	}
	void OKToMainMenu (){
		HowToPlayPage2.active = false;
		MainPage.active = true;
	}
	void CreditToMenu () {
		CreditsPage.active = false;
		MainPage.active = true;
	}
	void ScoreToMenu () {
		Application.LoadLevel ("Menu");
	}
	void GameToMenu () {
		Application.LoadLevel ("Menu");
	}
}
