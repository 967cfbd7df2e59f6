/*
 * Initialises Unity Ads whenever an InternetConnectivityChange notification arrives, and counts
 * GameStart notifications, showing an ad from the fourth start onward once one is ready, then
 * resetting the count.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsController : MonoBehaviour {
	public int startGameCounter;
	public bool isTesting = true;

	// Use this for initialization
	void Awake () {
		NotificationCenter.AddListener(HandleInternetConnectivityChange,NotificationType.InternetConnectivityChange);
		NotificationCenter.AddListener(HandleGameStart,NotificationType.GameStart);

	}

	void OnDestroy () {
		NotificationCenter.RemoveListener(HandleInternetConnectivityChange,NotificationType.InternetConnectivityChange);
		NotificationCenter.RemoveListener(HandleGameStart,NotificationType.GameStart);
	}

	void HandleInternetConnectivityChange (Notification note) {
		Debug.Log("initialializing Adverts");
		if (Advertisement.isSupported) {
			Advertisement.allowPrecache = true;
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",isTesting);
		} else {
			Debug.Log ("Platform not supported");
		}
	}

	void HandleGameStart (Notification note) {
		startGameCounter++;
		// The counter keeps growing while no ad is ready, so the first start after one loads shows
		// it; a shown ad resets the count to 0.
		if (Advertisement.isReady () && startGameCounter>3) {
			startGameCounter=0;
			ShowOptions show=new ShowOptions();
			show.pause=true;
			// The callback only logs the result.
			show.resultCallback=delegate(ShowResult result) { Debug.Log("Result "+result.ToString());};
			Advertisement.Show (null, show);
		}
	}
}
