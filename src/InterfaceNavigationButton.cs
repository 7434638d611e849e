using UnityEngine;
using System.Collections.Generic;

public class InterfaceNavigationButton : MonoBehaviour {

	//these 2 objects handle unscaled motion
	public TweenPosition parentToMove; //menu layer
	public TweenPosition moveSelf; //activated for button prefab that has scaled motion

	public bool disableColl; //disable collider of objectToActivate
	public bool modifyTimescale; //enables overriding timescale to 0 or 1
	public float timeScale;


	public GameObject objectToDisable;
	public GameObject objectToEnable;

	public List<UITweener> objectToActivate = new List<UITweener>(); //list because it could be necessary to activate multiple menus/activate tweener
	public List <GameObject> objectsToDeactivate = new List <GameObject>();
	
	private MenuActivation menuActivation;
	public bool changeMenuState;
	public bool aMenuIsActive; 

	private TweenManager tweenManager;
	private float fromWait;
	public float toWait;

	void Awake(){
		// The menu scene has no LevelManager, so the lookup is skipped there; changeMenuState must
		// then be false.
		if (Application.loadedLevel!=0)
		{
			menuActivation = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<MenuActivation>();
		}
		tweenManager = GameObject.FindGameObjectWithTag("TweenManager").GetComponent<TweenManager>();
	}
	
	/// <summary>
	/// Steps run in order: activate tweens, fade out listed objects, move parent and self, then
	/// menu state, enable or disable objects, and time scale.
	/// </summary>
	void OnClick(){
		if (objectToActivate.Count > 0) //Activate all objects in the list
		{
			for (int i = 0; i < objectToActivate.Count; i++)
			{
				objectToActivate[i].enabled = true;
				// Colliders are enabled during the tween so clicks are blocked while the menu
				// moves.
				if (objectToActivate[i].collider)
				{
					objectToActivate[i].collider.enabled = true;
				}
				if (disableColl) //only after button gets pressed
				{
					// Queues SetMenuColliderOff so the collider drops again once the tween
					// finishes.
					setCollider(objectToActivate[i]);
				}
			}
		}

		if (objectsToDeactivate.Count > 0) //Deactivate all objects in the list
		{
			for (int i = 0; i < objectsToDeactivate.Count; i++)
			{
				// Each object listed here must carry a TweenAlpha, otherwise this throws.
				objectsToDeactivate[i].GetComponent<TweenAlpha>().enabled = true;
			}
		}

		if (parentToMove)
		{
			parentToMove.enabled = true;
			parentToMove.collider.enabled = true;
		}

		if (moveSelf)
		{
			moveSelf.enabled = true;
		}

		if (changeMenuState) //for menu animation purposes
		{
			menuActivation.aMenuisActive = aMenuIsActive;
		}

		if (objectToDisable) //disable an object after button-click
		{
			objectToDisable.SetActive(false);
		}

		if (objectToEnable)
		{
			objectToEnable.SetActive(true);
		}

		if (modifyTimescale) //for pausing
		{
			// Applied last so that any tweens started above are already running when time stops.
			Time.timeScale = timeScale;
		}
	}

	public void ChangeTimeScale(){
		if (Application.loadedLevel!=0) //only for ingame menu-buttons
		{
			Time.timeScale = timeScale;
		}
	}

	/// <summary>
	/// Adds a new finish delegate on every click, so repeated clicks queue the same call more than
	/// once.
	/// </summary>
	void setCollider(UITweener script){
		if (script.collider)
		{
			script.collider.enabled = true;
			EventDelegate del = new EventDelegate(tweenManager, "SetMenuColliderOff");
			del.parameters[0].obj = script.collider;
			script.AddOnFinished(del);
		}
	}

	public void MoveSelf(){
		moveSelf.enabled = true;
	}

	public void SetWaitValueBack(UITweener script){
		fromWait = script.delay;
		script.delay = toWait;
		toWait = fromWait;
	}

	public void DisableSelf(){
		this.gameObject.SetActive(false);
	}
}
