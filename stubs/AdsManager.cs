// Stand-in for the ad networks that AdsManager joins the game to; it shows no ad and only prints a
// line naming the ad it would show or hide.
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();

	public void Evnonix_AdmobInterstitial()
	{
		MonoBehaviour.print("ad: interstitial shown");
	}

	public void HideBanner()
	{
		MonoBehaviour.print("ad: banner hidden");
	}

	public void Evnonix_UnityApplovinAdmob()
	{
		MonoBehaviour.print("ad: full-screen ad shown");
	}
}
