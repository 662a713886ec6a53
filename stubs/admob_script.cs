// A plain stand-in for the AdMob plug-in's script, an ad service that is not rebuilt here:
// each call names the ad asked for and shows none.
using UnityEngine;

public class admob_script : MonoBehaviour {

	public void ShowBannerAd (){
		Debug.Log("Ad asked for: banner");
		}

	public void LoadIntersitialAd (){
		Debug.Log("Ad asked for: interstitial loaded");
		}

	public void ShowIntersitialAd (){
		Debug.Log("Ad asked for: interstitial shown");
		}
	}
