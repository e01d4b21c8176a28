/*
 * Answers the rating prompt by saving a value under RateApp. Rating also opens the review page,
 * and feedback opens an email composer.
 */
using UnityEngine;
using Prime31.WinPhoneEssentials;

public class Rateapp : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Ranqueado()
	{
		PlayerPrefs.SetInt ("RateApp",7);
		PlayerPrefs.Save ();
		Sharing.showMarketplaceReviewPage ();
	}
	
	public void FeedBack()
	{
		PlayerPrefs.SetInt ("RateApp", 0);
		PlayerPrefs.Save ();
		// The email body is only the current platform name.
		Sharing.showEmailComposer("IceStack Feedback", "" + Application.platform, "feedback@studio.example");
	}
	
	public void Later()
	{
		PlayerPrefs.SetInt ("RateApp", 0);
		PlayerPrefs.Save ();
	}
}
