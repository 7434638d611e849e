using UnityEngine;

public class StatsBar : MonoBehaviour {

	public Sprite starFull;
	public Sprite starEmpty;
	public UILabel deathDisplay;

	public Transform statsStarGrid;

	public UILabel levelDisplay;

	void Awake(){
		levelDisplay.text = "Level " + (Application.loadedLevel).ToString();
	}

	public void SetDeaths(int deaths){
		//called by BallLife
		//changes the deaths on the statsbar
		deathDisplay.text = deaths.ToString();
	}

	public void SetStars(int stars){
		//ChangeStatBarStars
		//called by ReadOrbs
		//modifies stat bar stars on pickup
		if(stars < statsStarGrid.childCount){
			statsStarGrid.GetChild(stars).GetComponent<UI2DSprite>().sprite2D = starEmpty;
		}
	}

	public void ResetStars(){
		//called by BallLife
		for (int i = 0; i<statsStarGrid.childCount; i++)
		{
			statsStarGrid.GetChild(i).GetComponent<UI2DSprite>().sprite2D = starFull;
		}
	}
}
