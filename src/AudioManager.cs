/*
 * Plays sound effects through a pool of AudioSources, plus one source for the ball and one for the
 * bender, and keeps music and effect volumes in PlayerPrefs. Start writes default volumes on first
 * run and applies the effects volume to every pooled source. It then finds the music source by the
 * LevelMusic tag and caps its volume at 0.2. The two Change methods switch their volume between
 * off and full level and store the result.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    public AudioSource musicSource;
    public AudioSource ballAudioSource;
    public AudioSource benderAudioSource;

    public List<AudioSource> aSourcePool = new List<AudioSource>();
	
	private void Start()
    {
        if (!PlayerPrefs.HasKey("VolumeMusic") || !PlayerPrefs.HasKey("VolumeSoundEffects"))
        {
            PlayerPrefs.SetFloat("VolumeMusic", 0.2f);
            PlayerPrefs.SetFloat("VolumeSoundEffects", 1);
            PlayerPrefs.Save();
        }

        for (int i = 0; i < aSourcePool.Count; i++)
        {
            aSourcePool[i].volume = PlayerPrefs.GetFloat("VolumeSoundEffects");
        }

        musicSource = GameObject.FindGameObjectWithTag("LevelMusic").GetComponent<AudioSource>();

        musicSource.volume = PlayerPrefs.GetFloat("VolumeMusic");

        // Capping music at 0.2 matches ChangeVolumeMusic, which subtracts 0.2, so the toggle only
        // flips between 0 and 0.2.
        if (musicSource.volume > 0.20f)
        {
            PlayerPrefs.SetFloat("VolumeMusic", 0.2f);
            musicSource.volume = PlayerPrefs.GetFloat("VolumeMusic");
        }
    }

    public void PlaySound(AudioClip clip)
    {
        for (int i = 0; i < aSourcePool.Count; i++)
        {
            if (!aSourcePool[i].isPlaying)
            {
                aSourcePool[i].clip = clip;
                aSourcePool[i].Play();
                return;
            }
        }

        // When every pooled source is busy, the first one is cut off and reused; this needs the
        // pool to hold at least one source.
        aSourcePool[0].clip = clip;
        aSourcePool[0].Play();
    }

    public void PlaySoundBall(AudioClip clip, bool loop)
    {
        ballAudioSource.loop = loop;
        ballAudioSource.clip = clip;
        ballAudioSource.Play();
    }

    public void PlaySoundBender(AudioClip clip, bool loop)
    {
        benderAudioSource.loop = loop;
        benderAudioSource.clip = clip;
        benderAudioSource.Play();
    }

    public void ChangeVolumeSoundEffects()
    {
        for (int i = 0; i < aSourcePool.Count; i++)
        {
            // Switches each source between 0 and 1: |0 - 1| = 1 and |1 - 1| = 0.
            aSourcePool[i].volume = Mathf.Abs(aSourcePool[i].volume - 1.0f);
        }

        // The first source's volume stands for the whole pool when saved.
        PlayerPrefs.SetFloat("VolumeSoundEffects", aSourcePool[0].volume);
    }

    public void ChangeVolumeMusic()
    {
        // Switches music between 0.2 and 0: |0.2 - 0.2| = 0 and |0 - 0.2| = 0.2.
        musicSource.volume = Mathf.Abs(musicSource.volume - 0.20f);
        PlayerPrefs.SetFloat("VolumeMusic", musicSource.volume);
    }

}
