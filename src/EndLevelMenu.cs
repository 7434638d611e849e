/*
 * Shows a star count by swapping the sprites of starGrid's children.
 */
using UnityEngine;

public class EndLevelMenu : MonoBehaviour {

	public Sprite starEmpty;
	public Sprite starFull;
	public Transform starGrid;

	public void ResetStars(){
		for (int i = 0; i<starGrid.childCount; i++)
		{
			starGrid.GetChild(i).GetComponent<UI2DSprite>().sprite2D = starFull;
		}
	}
	
	public void SetStars(int stars){
		// Empties children from the last down to index stars: with 3 children and stars 1, only
		// child 0 stays full.
		for (int i = starGrid.childCount - 1; i>=stars; i--)
		{
			starGrid.GetChild(i).GetComponent<UI2DSprite>().sprite2D = starEmpty;
		}
	}
}
