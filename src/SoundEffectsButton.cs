/*
 * When OnClick is called, plays the default clip through the AudioManager's shared pool; the other
 * play methods stay empty.
 */
using UnityEngine;

public class SoundEffectsButton : SoundEffectsBase
{
    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    public override void PlayClipDefault()
    {
        audioManager.PlaySound(audioClipDefault);
    }

    private void OnClick()
    {
        PlayClipDefault();
    }

}
