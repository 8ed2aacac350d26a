using UnityEngine;

/// <summary>
/// Keeps the menu choices across scene loads; the game scene finds it by the tag "ManageGame".
/// </summary>
public class ManageGameScript : MonoBehaviour {
	public int SelectedPlayer;
	public int SelectedLevels;

	
	void Awake () {
		DontDestroyOnLoad (this.transform.gameObject);
	}
	void Update () {
		
	}
	/// <summary>
	/// Called through SendMessage from the menu buttons.
	/// </summary>
	void SelectPlayer (int nb){
		SelectedPlayer = nb;
	}
	void SelectLevel (int nb){
		SelectedLevels = nb;
	}
}
