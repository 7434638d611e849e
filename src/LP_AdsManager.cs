// Stand-in for the ad network, which is not here (see README).
using UnityEngine;

/// <summary>
/// Stand-in for the ad network, which is not here: no ad is ever ready, so each request reports its
/// failure at once and play goes on. Kept across scenes like the statistics manager.
/// </summary>
public class LP_AdsManager : MonoBehaviour {

	public bool adFailed;
	public bool inGame = true;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void ShowAd()
	{
		System.Console.WriteLine("[ads] no ad ready");
		adFailed = true;
	}

	public void ShowIncentive()
	{
		System.Console.WriteLine("[ads] no rewarded ad ready");
		adFailed = true;
	}
}
