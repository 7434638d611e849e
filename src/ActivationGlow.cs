/*
 * Turns the whole glow object on or off when other code asks.
 */
using UnityEngine;

public class ActivationGlow : MonoBehaviour
{
	public void Activation()
	{
		gameObject.SetActive(true);
	}

	public void Deactivation()
	{
		gameObject.SetActive(false);
	}
}
