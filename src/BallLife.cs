/*
 * Tracks the ball's hits, deaths and stars for one level and runs its death and respawn cycle.
 * Awake loads saved counters, caches scene objects found by tag and releases the ball after three
 * seconds. Wall hits arrive through DeductLife, while leaving the play area calls DeathSequence
 * directly. DeathSequence plays the dying animation, after which ResetBall puts the ball back at
 * the start point, refreshes the stats bar and releases it again after one second. LevelFinished
 * flags the run so the next ResetBall does not count a death.
 */
using UnityEngine;
using System.Collections;

public class BallLife : MonoBehaviour
{

    public int maxLife;
	public int currentLife;

	public bool startingForce = true;

    public Vector2 startPoint;
	private Transform selfTransform;
    private ConnectionReceiver ballConnection;
    private SoundEffectsBase soundEffects;

    public int deathAdsCounter;
    public int numberOfDeaths;
    public int numberOfStarsPrevious;
    public int numberOfStarsCurrent;
    public int maxStars;

    public bool levelFinished;

	private float upperLimit;
	private float bottomLimit;


	private Animator animComponent;

    /// <summary>
    /// Animator parameter ids are hashed once here rather than looked up by string on each call.
    /// </summary>
    private int hpParamHash = Animator.StringToHash("HP");
    private int dyingParamHash = Animator.StringToHash("Dying");
    private int stateParamHash = Animator.StringToHash("State");
    /// <summary>
    /// Stops the out-of-bounds check from starting the death sequence again each frame; ResetBall
    /// clears it.
    /// </summary>
    private bool isDead;

    private StatsBar statsBar;
    private MenuActivation menuActivation;
    private LP_AdsManager adManager;
    private LP_Gems gemManager;

    private BackgroundGenerator backgroundGenerator;

    public TrailMaker trailMaker;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("deathAdsCounter"))
        {
            PlayerPrefs.SetInt("deathAdsCounter", 0);
        }

        // deathAdsCounter is kept across sessions and decides which ad DeductLife offers.
        deathAdsCounter = PlayerPrefs.GetInt("deathAdsCounter");

        // Without a statistics manager in the scene, both numberOfDeaths and numberOfStarsPrevious
        // stay at 0.
        if (GameObject.FindGameObjectWithTag("LevelStatisticsManager"))
        {
            numberOfDeaths = GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().ReadStatisticField(LevelStatisticsManager.StatisticFields.numberOfDeaths, Application.loadedLevel);
            numberOfStarsPrevious = GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().ReadStatisticField(LevelStatisticsManager.StatisticFields.numberOfStarsPrevious, Application.loadedLevel);
        }

        adManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<LP_AdsManager>();

        animComponent = GetComponent<Animator>();

        soundEffects = GetComponent<SoundEffectsBase>();

        // Four lives and three stars. The first hit leaves 3 stars, the second 2 and the third 1,
        // and the fourth brings life to zero.
        maxLife = 4;
        currentLife = maxLife;

        maxStars = 3;
        numberOfStarsCurrent = maxStars;

        selfTransform = transform;

        startPoint = GameObject.FindGameObjectWithTag("StartingPoint").transform.position;

        ballConnection = gameObject.GetComponent<ConnectionReceiver>();

        upperLimit = GameObject.FindGameObjectWithTag("UpperLimit").transform.position.y;
		bottomLimit = GameObject.FindGameObjectWithTag("BottomLimit").transform.position.y;

        statsBar = GameObject.FindGameObjectWithTag("StatsBar").GetComponent<StatsBar>();

        statsBar.SetDeaths(numberOfDeaths);

        menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();

        gemManager = GameObject.FindGameObjectWithTag("GemManager").GetComponent<LP_Gems>();

        backgroundGenerator = GameObject.FindGameObjectWithTag("BackgroundGenerator").GetComponent<BackgroundGenerator>();

        trailMaker = GetComponent<TrailMaker>();

        // Wait releases the ball after a three-second delay.
        StartCoroutine(Wait(3.0f));
    }

    private void Update()
    {
	    // The horizontal bounds are fixed at ±24.5, while the vertical ones come from the
	    // UpperLimit and BottomLimit markers.
	    if (selfTransform.position.x > 24.5f || selfTransform.position.x < -24.5f || selfTransform.position.y > upperLimit || selfTransform.position.y < bottomLimit)
	    {
            if (!isDead) DeathSequence();
        }
    }

    public void DeductLife()
    {
        currentLife--;

        if (currentLife <= 0)
        {
            // The 30 check must come first, because any multiple of 30 is also a multiple of 10.
            // For example, a counter of 30 shows a plain ad, 20 offers the incentive ad, and 0
            // offers neither.
            if (deathAdsCounter % 30 == 0 && deathAdsCounter > 0)
            {
                // Only this branch resets the counter; the incentive branch leaves it counting up.
                deathAdsCounter = 0;
                PlayerPrefs.SetInt("deathAdsCounter", deathAdsCounter);
                menuActivation.AvoidDeath();
                adManager.ShowAd();
            }
            else if (deathAdsCounter % 10 == 0 && deathAdsCounter > 0)
            {
                // If adFailed is set once ShowIncentive returns, the flag is cleared and the ball
                // dies; otherwise this branch leaves the ball alive.
                adManager.ShowIncentive();
                if (adManager.adFailed)
                {
                    adManager.adFailed = false;
                    DeathSequence();
                }
            }
            else if (numberOfDeaths % 3 == 0 && numberOfDeaths > 0 && gemManager.currentGems > 0)
            {
                // Reached on every third death, only while gems are left. For example, deaths 3
                // and 6 qualify, but 0 does not.
                menuActivation.AvoidDeath();
            }
            else
            {
                DeathSequence();
            }
        }
        else
        {
            // While the ball survives, the star count follows the remaining life.
            numberOfStarsCurrent = currentLife;
            statsBar.SetStars(numberOfStarsCurrent);
            soundEffects.PlayClipDefault();
            // State values used here are 0 on a hit, 0.5 when caught or reset, and 1 when falling.
            animComponent.SetFloat(stateParamHash, 0.0f);
            animComponent.SetInteger(hpParamHash, currentLife);
        }
    }

    // For extra life powerup
    public void LifeExtension()
    {
        // Sets life to 3 rather than maxLife (4), and the stats bar shows full stars again.
        currentLife = 3;
        numberOfStarsCurrent = currentLife;
        statsBar.ResetStars();
        animComponent.SetInteger(hpParamHash, currentLife);
    }

    public void DeathSequence()
    {
        // Sets timeScale back to 1 and freezes the ball so it stays put during the dying
        // animation.
        Time.timeScale = 1.0f;
        soundEffects.PlayClipAlternative();
        selfTransform.rigidbody2D.isKinematic = true;
        isDead = true;
        animComponent.SetInteger(hpParamHash, 0);
        animComponent.SetTrigger(dyingParamHash);
        // ResetBall runs half a second later.
        StartCoroutine(DeathAnimationWait(0.5f));
    }

    public void ResetBall()
    {
        Time.timeScale = 1.0f;
        selfTransform.eulerAngles = Vector3.zero;
        // A reset after finishing the level is not a death; it only clears levelFinished.
        if (!levelFinished)
        {
            deathAdsCounter++;
            PlayerPrefs.SetInt("deathAdsCounter", deathAdsCounter);
            numberOfDeaths++;
            statsBar.SetDeaths(numberOfDeaths);
        }
        else
        {
            levelFinished = false;
        }

        // Both benders are released so none stays linked to the ball across the respawn.
        if (ballConnection.baseBender)
        {
            ballConnection.baseBender.DestroyConnection();
            ballConnection.baseBender.DeactivateBender();

        }
        if (ballConnection.secondaryBender)
        {
            ballConnection.secondaryBender.DeactivateBender();
        }

        backgroundGenerator.ResetMovingBackground();

        // The ball is held kinematic at the start point until Wait releases it.
        selfTransform.rigidbody2D.isKinematic = true;
        selfTransform.rigidbody2D.gravityScale = 1;
        selfTransform.position = startPoint;
        // Moves the trail's dummy position to the start point, so no trail points are laid along
        // the jump from where the ball died.
        trailMaker.NewDummyPosition();
        currentLife = maxLife;
        animComponent.SetInteger(hpParamHash, currentLife);
        animComponent.SetFloat(stateParamHash, 0.5f);
        numberOfStarsCurrent = maxStars;
        statsBar.ResetStars();
        isDead = false;

        // Restarts an active or paused Everyplay recording, so the recording begins again with the
        // new attempt.
        if(Everyplay.IsRecording() || Everyplay.IsPaused())
        {
            Everyplay.StopRecording();
            Everyplay.StartRecording();
        }

        StartCoroutine(Wait(1.0f));
    }

    public void LevelFinished()
    {
        levelFinished = true;

        // Keeps the best star count. For example, previous 2 and current 3 stores 3, while
        // previous 3 and current 1 keeps 3.
        if (numberOfStarsCurrent > numberOfStarsPrevious)
        {
            numberOfStarsPrevious = numberOfStarsCurrent;
        }

        if (ballConnection.baseBender)
        {
            ballConnection.baseBender.DestroyConnection();
            ballConnection.baseBender.DeactivateBender();
        }
        if (ballConnection.secondaryBender)
        {
            ballConnection.secondaryBender.DeactivateBender();
        }
    }

    private IEnumerator DeathAnimationWait(float time)
    {
        yield return new WaitForSeconds(time);
        ResetBall();
    }

    private IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        selfTransform.rigidbody2D.isKinematic = false;
        animComponent.SetFloat(stateParamHash, 1.0f);
		
		// With startingForce set, the ball gets a downward push of 750 when released.
		if (startingForce) selfTransform.rigidbody2D.AddForce(Vector2.up * -750);
    }

    public void SetFallingState()
    {
        animComponent.SetFloat(stateParamHash, 1.0f);
    }

    public void SetCaughtState()
    {
        animComponent.SetFloat(stateParamHash, 0.5f);
    }
}
