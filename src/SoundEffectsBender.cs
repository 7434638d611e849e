/*
 * Sends the bender's clips to the AudioManager's single bender source, which is found by tag in
 * Awake. All benders share this one channel, so a new clip stops the one before it. The overloads
 * without a loop flag play once.
 */
using UnityEngine;

public class SoundEffectsBender : SoundEffectsBase
{
    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    public override void PlayClipDefault()
    {
        audioManager.PlaySoundBender(audioClipDefault, false);
    }

    public override void PlayClipDefault(bool loop)
    {
        audioManager.PlaySoundBender(audioClipDefault, loop);
    }

    public override void PlayClipAlternative()
    {
        audioManager.PlaySoundBender(audioClipAlternative, false);
    }

    public override void PlayClipAlternative(bool loop)
    {
        audioManager.PlaySoundBender(audioClipAlternative, loop);
    }

    public override void PlayClipSeverConnection()
    {
        audioManager.PlaySoundBender(audioClipSeverConnection, false);
    }

    public override void PlayClipSeverConnection(bool loop)
    {
        audioManager.PlaySoundBender(audioClipSeverConnection, loop);
    }

}
