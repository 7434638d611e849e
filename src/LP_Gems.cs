using UnityEngine;

/// <summary>
/// The player's gem balance, kept in PlayerPrefs. Nothing in the game sells or gives gems, so it
/// starts at 0.
/// </summary>
public class LP_Gems : MonoBehaviour {

	public int currentGems;

	void Awake()
	{
		currentGems = PlayerPrefs.GetInt("Gems");
	}

	public void ModifyGemValue(int amount)
	{
		currentGems += amount;
		PlayerPrefs.SetInt("Gems", currentGems);
		PlayerPrefs.Save();
	}
}
