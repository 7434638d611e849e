/*
 * On click, shows an ad, then saves the level's statistics and loads the next scene, or scene 0
 * after the last. If the ads manager reports adFailed, it proceeds at once and clears the flag;
 * otherwise a coroutine checks each frame until inGame is true.
 */
using UnityEngine;
using System.Collections;

public class NextLevelButton : MonoBehaviour {
    private bool buttonPressed;
    private LP_AdsManager adsManager;
    public float delay = 0.2f;

    void Awake(){
        adsManager = GameObject.FindGameObjectWithTag("AdsManager").GetComponent<LP_AdsManager>();
    }

    void OnClick()
    {
        // buttonPressed is not reset in this class, so the button acts once per scene load.
        if (buttonPressed) return;
        buttonPressed = true;
        adsManager.ShowAd();
        if(adsManager.adFailed)
        {
            adsManager.adFailed = false;
            NextLevel();
        }
        else
        {
		    StartCoroutine(Wait());
        }
    }

    public void NextLevel(){ //used for animation-sync
        GameObject.FindGameObjectWithTag("LevelStatisticsManager").GetComponent<LevelStatisticsManager>().EndLevelSequence();
        if (Application.loadedLevel == Application.levelCount -1)
        {
            Application.LoadLevel(0);
        }
        else{
            Application.LoadLevel(Application.loadedLevel+1);
        }
    }

    IEnumerator Wait()
    { //wait for anim to finish and ad to finish
        while (true) {
            if (adsManager.inGame) //if the ad is done
            {
                NextLevel();
                yield break;
            }
            yield return null;
        }
    }
}
