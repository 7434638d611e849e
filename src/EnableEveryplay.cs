using UnityEngine;

public class EnableEveryplay : MonoBehaviour {
	
	public UI2DSprite enableSprite; //necessary to remove the off sprite

	void OnClick()
	{
		// Recording starts on click; the collider is turned off so it cannot be restarted from
		// this button.
		Everyplay.StartRecording(); //turn recording on
		enableSprite.enabled = true; //remove off sprite
		collider.enabled = false; //deactivate
	}
	
	//following functions are used in buttons from your Everyplay to trigger their actions
	public void EveryplayCOM()
	{
		Everyplay.Show();
	}
	
	public void EveryplayWatch()
	{
		Everyplay.PlayLastRecording();
	}
	
	public void EveryplayShare()
	{
		Everyplay.ShowSharingModal();
	}
}
