using UnityEngine;

/// <summary>
/// One per scene, on the object named "ADS". Hands every ad request on to AdmobPlugin.
/// </summary>
public class ADSManager : MonoBehaviour {

	public static ADSManager instance;							// The latest one awake, so the current scene's.
	public bool wantVideo;										// Set by the main menu; shows one rewarded video.
	string adUnitId = "ca-app-pub-0000000000000000/0000000000";

	void Awake(){
		instance = this;
	}

	void Update(){
		if (wantVideo) {
			wantVideo = false;
			AdmobPlugin.ShowRewardedVideo (adUnitId, VideoWatched);
		}
	}

	// Only the main menu asks for videos, so the reward goes to its manager.
	void VideoWatched(){
		FindObjectOfType<MainMenuManager> ().AddVideoEarnings ();
	}

	public void CreateInterstital(){
		AdmobPlugin.CreateInterstitial (adUnitId, false);
	}

	public void ShowInterstital(){
		AdmobPlugin.ShowInterstitial ();
	}

	public void ShowAdmobInterstital(){
		AdmobPlugin.ShowInterstitial ();
	}

	public void CreateBannerBottom(){
		AdmobPlugin.CreateBanner (adUnitId, "bottom");
	}

	public void ShowBanner(){
		AdmobPlugin.ShowBanner ();
	}

	public void HideBanner(){
		AdmobPlugin.HideBanner ();
	}

	public void RemoveBanner(){
		AdmobPlugin.DestroyBanner ();
	}
}
