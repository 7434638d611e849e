/*
 * On click, restores normal time and resets the ball if it has lives left, or otherwise runs its
 * death sequence; the other two methods forward to the end-level menu and MenuActivation.
 */
using UnityEngine;

public class RetryButton : MonoBehaviour {
	private BallLife ballLife;
	private MenuActivation menuActivation;
	private EndLevelMenu endLevelMenu;

	void Awake(){
		ballLife = GameObject.Find("Ball").GetComponent<BallLife>();
		menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
		endLevelMenu = transform.parent.GetComponent<EndLevelMenu>();
	}

	void OnClick(){
		Time.timeScale = 1;
		
		if (ballLife.currentLife > 0)
		{
			ballLife.ResetBall();
		}
		else
		{
			ballLife.DeathSequence();
		}
	}

	public void EndLevelMenuResetStars(){
		endLevelMenu.ResetStars();
	}

	public void DeactivateEndMenu(){
		menuActivation.DeactivateEndMenu();
	}
}
