// Stand-in for the ad package's interstitial script: the ad service is not rebuilt. It shows no
// ad and only logs that an interstitial was requested.
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour {
	void Start()
	{
		Debug.Log("AdmobInterstitial: interstitial requested (stand-in, no ad shown)");
	}
}
