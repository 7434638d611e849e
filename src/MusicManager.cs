/*
 * Keeps the music object alive across scene loads and starts its audio in Start.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	private void Start()
    {
        DontDestroyOnLoad(gameObject);
        audio.Play();
    }
}
