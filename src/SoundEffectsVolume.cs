/*
 * Mirrors the sound effects setting in enableSprite: Awake hides it if the saved
 * VolumeSoundEffects is 0, and each click has the AudioManager change that volume and flips the
 * sprite.
 */
using UnityEngine;

public class SoundEffectsVolume : MonoBehaviour {

    public UI2DSprite enableSprite;

	void Awake () {
		if (PlayerPrefs.HasKey("VolumeSoundEffects"))
		{
			if(PlayerPrefs.GetFloat("VolumeSoundEffects") == 0f)
			{
				enableSprite.enabled = false;
			}
			else
			{
				enableSprite.enabled = true;
			}
		}
	}
	

	void OnClick(){
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().ChangeVolumeSoundEffects();
        enableSprite.enabled = !enableSprite.enabled;
    }
}
