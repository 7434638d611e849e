/*
 * Base for sound effect components. It holds three clips and the AudioManager, and its virtual
 * play methods do nothing unless a subclass overrides them, so callers can use any subclass
 * through this type.
 */
using UnityEngine;

public class SoundEffectsBase : MonoBehaviour
{

    public AudioManager audioManager;

    public AudioClip audioClipDefault;
    public AudioClip audioClipAlternative;
    public AudioClip audioClipSeverConnection;

    public virtual void PlayClipDefault()
    {

    }

    public virtual void PlayClipDefault(bool loop)
    {

    }

    public virtual void PlayClipAlternative()
    {

    }

    public virtual void PlayClipAlternative(bool loop)
    {

    }

    public virtual void PlayClipSeverConnection()
    {

    }

    public virtual void PlayClipSeverConnection(bool loop)
    {

    }

}
