using UnityEngine;

/// <summary>
/// Keeps the menu choices across scene loads; the game scene finds it by the tag "ManageGame".
/// </summary>
public class ManageGameScript : MonoBehaviour {
	public int SelectedPlayer;
	public int SelectedLevels;

	
	void Awake () {
		// A copy kept from an earlier menu gives way to this one.
		foreach (GameObject kept in GameObject.FindGameObjectsWithTag("ManageGame"))
			if (kept != this.gameObject) Destroy (kept);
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
