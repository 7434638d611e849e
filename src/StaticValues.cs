/*
 * Holds the game's shared constants and one helper, all const or static, so callers use the class
 * name and never need an instance. They include tag strings for GameObject.FindGameObjectWithTag,
 * gameplay limits, sprite sizes, and assorted key and name strings. The helper turns a point's
 * offset from an origin into an angle from 0 up to 360 degrees.
 */
using UnityEngine;

public class StaticValues : MonoBehaviour {

	#region UnitySearch
	/// <summary>
	/// Each value must match a tag set in the editor exactly. FindGameObjectWithTag compares the
	/// exact string, so a mismatch makes the lookup return nothing.
	/// </summary>
	public const string ball = "Ball";
	public const string wall = "Wall";
	public const string startingPoint = "StartingPoint";
	public const string mainCamera = "MainCamera";
	public const string easyTouch = "EasyTouch";
	public const string lifeGrid = "LifeGrid";
	public const string levelManager = "LevelManager";
	public const string optionsMenu = "OptionsMenu";
	public const string endLevelMenu = "EndLevelMenu";
	public const string interfaceBackground = "InterfaceBackground";
	public const string levelStatisticsManager = "LevelStatisticsManager";
	public const string fpsDisplay = "FpsDisplay";
	public const string upperLimit = "UpperLimit";
	public const string bottomLimit = "BottomLimit";
	public const string levelGraphics = "LevelGraphics";
	public const string audioManager = "AudioManager";
	public const string statsBar = "StatsBar";
	public const string mainMenuPanel = "MainMenuPanel";
	public const string avoidDeathMenu = "AvoidDeathMenu";
	public const string gemLabel = "GemLabel";
	public const string gemManager = "GemManager";
	public const string interfaceAd = "InterfaceAd";
	public const string interfaceAdDone = "InterfaceAdDone";
	public const string adsManager = "AdsManager";
	public const string achievementGrid = "AchievementGrid";
	public const string achievementPanel = "AchievementPanel";
	public const string creditsButton = "CreditsButton";
	public const string musicButton = "MusicButton";
	public const string soundButton = "SoundButton";
	public const string levelMusic = "LevelMusic";
	public const string tutorialPanel = "TutorialPanel";
	public const string backgroundGenerator = "BackgroundGenerator";
	public const string tweenManager = "TweenManager";
	public const string behindLayer = "BehindLayer";
	public const string ray = "Ray";
	public const string splash = "HitSplash";
	public const string levelsPanel = "LevelsPanel";
	public const string nextLevelButton = "NextLevel";
	public const string outLine = "Outline";
	public const string activationGlow = "ActivationGlow";
	public const string continueButton = "Continue"; 
	public const string skipButton = "Skip"; 
	public const string everyPlayButtonEndLevelPanel = "EveryplayButton"; 
	public const string reviveButton = "Revive_Button"; 
	public const string leftLimit = "LeftLimit"; 
	public const string rightLimit = "RightLimit"; 

	#endregion
	#region Config
	/// <summary>
	/// Upper limit on the ball's life count.
	/// </summary>
	public const int maxLife = 4;
	/// <summary>
	/// The horizontal limits are symmetric around zero, giving a width of 49.
	/// </summary>
	public const float leftBoundary = -24.5f; 
	public const float rightBoundary = 24.5f;  
	public const int maxStars = 3; //The number of stars that can be earned per level
	
	//Fields position in the playerPrefs data
	public const int fieldPositionLevelUnlocked = 2; 
	/// <summary>
	/// Field indices run 2, 3 and 4, one apart, for unlocked state, stars and deaths.
	/// </summary>
	public const int fieldPositionStars = 3; 
	public const int fieldPositionDeaths = 4; 

	public const float bushSpriteXsize = 20f; //Size of the bush sprite;
	public const float bushSpriteYsize = 40f; //Size of the bush sprite;
	public const float faceSpriteXsize = 10f; //Size of the ball sprite;
	public const float faceSpriteYsize = 20f; //Size of the ball sprite;
	public const float columnSpriteXsize = 10f; //Size of the column sprite;
	public const float columnSpriteYsize = 30f; //Size of the column sprite;
	public const float columnFitDistance = 26.2f; //Distance used to fit the columns on levels;
	public const float hitSplashAnimationDuration = 0.4f; //Just the duration of the animation of the hit
	/// <summary>
	/// Same constant as Mathf.Deg2Rad. For example, 90 times this is about 1.5708, and 180 times it
	/// is pi.
	/// </summary>
	public const float DegToRad = 3.1415926535897931f/180f; //Multiply degrees by it to get radians

	public const string achievement = "Achievement_";
	public const string ballHP = "HP";
	public const string dyingTrigger = "Dying";
	public const string state = "State";
	public const string splashHit = "Hit";
	public const string splashReset = "Reset";
	public const string benderAttached = "Attached";
	public const string benderNotAttached = "notAttached"; 

	public const string volumeSoundEffects = "VolumeSoundEffects";
	public const string volumeMusic = "VolumeMusic";
	public const string deathAdsCounter = "deathAdsCounter";
	/// <summary>
	/// Header text naming the four columns in order: level, lock status, stars and deaths.
	/// </summary>
	public const string line0 = "Level || lock status || Number of stars || Number of Deaths";

	#endregion
	/// <summary>
	/// Prefix that is completed with a level identifier, like the achievement prefix above.
	/// </summary>
	public const string level = "level_";
	/// <summary>
	/// Stores the scene index of the last tutorial shown. TutorialManager treats a value of 6 or
	/// more as all tutorials done.
	/// </summary>
	public const string tutorialSeen = "tutorialSeen";
	
	/// <summary>
	/// Must equal the name of TweenManager.SetMenuColliderOff, because TweenManager passes this
	/// string to EventDelegate as the method name. Renaming either side breaks the match.
	/// </summary>
	public const string setMenuColliderOff = "SetMenuColliderOff";

	/// <summary>
	/// Atan2 returns -180 to 180 degrees, and negative results are shifted up by 360. For example,
	/// point (0,-1) from origin (0,0) gives -90, which becomes 270. Point (1,1) gives 45. A point
	/// equal to the origin gives 0.
	/// </summary>
	public static float Point_Origin_XaxisAngle(Vector2 point, Vector2 origin) //R-t & angle for 360 degrees
	{
		float dx = (point.x - origin.x); 
		float dy = (point.y - origin.y); 
		float inRads = Mathf.Atan2(dy,dx); 
		float inDegs = inRads*(180f/3.1415926535897931f); 
        if (inDegs < 0) 
            inDegs += 360f;

		return inDegs;
	}
}
