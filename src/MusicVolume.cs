/*
 * Mirrors the music setting in enableSprite: Awake hides it if the saved VolumeMusic is 0, and
 * each click has the AudioManager change music volume and flips the sprite.
 */
using UnityEngine;

public class MusicVolume : MonoBehaviour {

    public UI2DSprite enableSprite;

	void Awake () {
		if (PlayerPrefs.HasKey("VolumeMusic"))
		{
			if (PlayerPrefs.GetFloat("VolumeMusic") == 0f)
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
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>().ChangeVolumeMusic();
        enableSprite.enabled = !enableSprite.enabled;
    }
}
