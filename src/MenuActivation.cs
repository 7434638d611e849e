using UnityEngine;

public class MenuActivation : MonoBehaviour {
    public GameObject optionsMenu;
    public GameObject endLevelMenu;
    public GameObject avoidDeathMenu;

    private GameObject everyPlayPanelButton;
    private LP_Gems gemManager;
    private GameObject reviveButton;
    private BallLife ballLife;
    private NextLevelButton nextLevelButton;
    private GameObject incentiveAd;
    private GameObject incentiveAdDone;
    private UIButton incentiveAdNoButton;
    private UIButton incentiveAdDoneButton;

    private object nextLevelFunction;
    private object deathSequenceFunction;
    public bool aMenuisActive;

    private InterfaceMovement behindLayer;
    private TweenManager tweenManager;

    void Awake()
    {
        optionsMenu = GameObject.FindGameObjectWithTag("OptionsMenu");
        endLevelMenu = GameObject.FindGameObjectWithTag("EndLevelMenu");
        avoidDeathMenu = GameObject.FindGameObjectWithTag("AvoidDeathMenu");

        everyPlayPanelButton = endLevelMenu.transform.Find("EveryplayButton").gameObject;

        ballLife = GameObject.Find("Ball").GetComponent<BallLife>();
        gemManager = GameObject.FindGameObjectWithTag("GemManager").GetComponent<LP_Gems>();

        incentiveAd = GameObject.FindGameObjectWithTag("InterfaceAd");
        incentiveAdDone = GameObject.FindGameObjectWithTag("InterfaceAdDone");
        incentiveAdNoButton = GameObject.FindGameObjectWithTag("InterfaceAd").transform.Find("No").GetComponent<UIButton>();
        incentiveAdDoneButton = GameObject.FindGameObjectWithTag("InterfaceAdDone").transform.Find("Yes").GetComponent<UIButton>();

        nextLevelButton = GameObject.Find("NextLevel").GetComponent<NextLevelButton>();

        reviveButton = GameObject.Find("Revive_Button");

        behindLayer = GameObject.FindGameObjectWithTag("BehindLayer").GetComponent<InterfaceMovement>();

        tweenManager = GameObject.FindGameObjectWithTag("TweenManager").GetComponent<TweenManager>();

        // Needs the matching unsubscribe in OnDestroy, as Everyplay outlives this scene.
        Everyplay.RecordingStopped += RecordingStopped; //subscribe to event - RecordingStopped should trigger when recording has stopped (obvious)
    }

    void RecordingStopped () //triggered when .StopRecording is called
    {
        Everyplay.SetMetadata("levelnumber", Application.loadedLevel); //save level number as metadata to be shown later
        Everyplay.SetMetadata("levelstars", ballLife.numberOfStarsCurrent); //save star number as metadata to be shown later
    }

    void OnDestroy ()
    {
        Everyplay.RecordingStopped -= RecordingStopped; //unsubscribe from event
    }

    public void ToggleOptionsMenu()
    {
        // Ignored while another menu is up, so the pause state is not toggled under it.
        if (!aMenuisActive)
        {
            // Flips time between 1 and 0 along with the menu; any other timescale would give a
            // wrong value.
            Time.timeScale = Mathf.Abs(Time.timeScale-1); //Change timescale from 1 to 0 and vice versa
            optionsMenu.SetActive (!optionsMenu.activeInHierarchy);
        }
    }

    public void ActivateEndMenu(int stars){	
        //triggers back layer, end end level menu and everyplay sharing button
        if (Everyplay.IsRecording() || Everyplay.IsPaused()) //activate button for Everyplay recording
        {
            everyPlayPanelButton.collider.enabled = true;
            Everyplay.StopRecording(); //end recording
        }
        // SetStars only empties, so the menu must have been reset with ResetStars before this
        // call.
        endLevelMenu.GetComponent<EndLevelMenu>().SetStars(stars); //change end level menu sprites according to stars of previous level
        behindLayer.ActivateTweenerAndCollider(); //animate behind layer to show that new menu will be shown
        TweenPosition endLevelTween = endLevelMenu.GetComponent<TweenPosition>(); //need reference to custom script in order to apply something afterwards
        // The collider is on while the menu slides in, blocking clicks, and turned off once it
        // settles.
        EventDelegate del = new EventDelegate(tweenManager, "SetMenuColliderOff"); //setting collider off after transition
        del.parameters[0].obj = endLevelMenu.collider; //asigning a value to the function (also available when we start using it)
        endLevelTween.AddOnFinished(del); //the actual adding
        endLevelTween.enabled = true; //the tween that animates
        // Marks a menu as open, which blocks the options toggle.
        aMenuisActive = true; //for pausing mechanism
    }

    public void DeactivateEndMenu()
    {
        everyPlayPanelButton.collider.enabled = false;
        aMenuisActive = false;
    }

    public void ActivateIncentiveMenu()
    { //triggers incentive menu
        Time.timeScale = 0;
        behindLayer.ActivateTweenerAndCollider();
        TweenPosition incentiveTween = incentiveAd.GetComponent<TweenPosition>();
        EventDelegate del = new EventDelegate(tweenManager, "SetMenuColliderOff");
        del.parameters[0].obj = incentiveAd.collider;
        incentiveTween.AddOnFinished(del);
        incentiveTween.enabled = true;
        aMenuisActive = true;
    }

    public void ActivateIncentiveDone()
    { //triggers incentive menu "done"
        Time.timeScale = 0;
        // When the incentive menu is already up, it is played back out instead of bringing the
        // behind layer in again.
        if (aMenuisActive==true) //if incentive menu is active show off behind layer before we show the next menu
        { //activate tweener not really needed anymore since AddOnFinished works with disabled scripts as well
            incentiveAd.collider.enabled = true; //so that behind layer can be shown as long as no scale or rotation tweener is applied
            incentiveAd.GetComponent<UITweener>().enabled = true;
        }
        else //activate behind layer if a different menu had been shown before
        {
            behindLayer.ActivateTweenerAndCollider();
        }
        TweenPosition incentiveTween = incentiveAdDone.GetComponent<TweenPosition>();
        EventDelegate del = new EventDelegate(tweenManager,"SetMenuColliderOff");
        del.parameters[0].obj = incentiveAdDone.collider;
        incentiveTween.AddOnFinished(del);
        incentiveTween.enabled = true;
        aMenuisActive = true;
    }

    public void DeactivateIncentiveDone()
    {
        aMenuisActive = false;
        incentiveAdDone.collider.enabled = true; //so that behind layer can already disappear before "adDone" fully retreats
        incentiveAdDone.GetComponent<UITweener>().enabled = true; //since "adDone" triggers this behind layer stays on even if incentive menu has been shown
    }

    public void AvoidDeath() {
        Time.timeScale = 0; //pause 
        // Revive is only clickable when the player has at least one gem.
        if (gemManager.currentGems>0)
        {
            reviveButton.collider.enabled = true; //activate respawn button
        }
        else
        {
            reviveButton.collider.enabled = false; //deactivate respawn button
        }
        behindLayer.ActivateTweenerAndCollider(); //appearance of behind layer
        TweenPosition avoidDeathTween = avoidDeathMenu.GetComponent<TweenPosition>(); //call the actual menu tween
        EventDelegate del = new EventDelegate(tweenManager,"SetMenuColliderOff"); //deactivate collider after appearance
        del.parameters[0].obj = avoidDeathMenu.collider;
        avoidDeathTween.AddOnFinished(del);
        avoidDeathTween.enabled = true; //active the tween
        aMenuisActive = true; //allows us to modulate behaviour of ongoing menus
    }

    public void BuyExtension()
    {
        ballLife.LifeExtension(); //awards the player a new life
        gemManager.ModifyGemValue(-1); //deducts a gem
        // The flag is cleared after the gem is spent so the menu state matches gameplay again.
        aMenuisActive = false; //reset so that stars on last level are saved
    }
}
