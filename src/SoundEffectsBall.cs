/*
 * Sends the ball's three clips to the AudioManager's single ball source, which is found by the
 * AudioManager tag in Awake. The overloads without a loop flag play once. Because there is only
 * one ball source, each call cuts off whatever the ball was playing.
 */
using UnityEngine;

public class SoundEffectsBall : SoundEffectsBase
{
    private void Awake()
    {
        audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
    }

    public override void PlayClipDefault()
    {
        audioManager.PlaySoundBall(audioClipDefault, false);
    }

    public override void PlayClipDefault(bool loop)
    {
        audioManager.PlaySoundBall(audioClipDefault, loop);
    }

    public override void PlayClipAlternative()
    {
        audioManager.PlaySoundBall(audioClipAlternative, false);
    }

    public override void PlayClipAlternative(bool loop)
    {
        audioManager.PlaySoundBall(audioClipAlternative, loop);
    }

    public override void PlayClipSeverConnection()
    {
        audioManager.PlaySoundBall(audioClipSeverConnection, false);
    }

    public override void PlayClipSeverConnection(bool loop)
    {
        audioManager.PlaySoundBall(audioClipSeverConnection, loop);
    }

}
