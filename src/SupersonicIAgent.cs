/// <summary>
/// Ad service interface; each init method must be called only once for a given user id.
/// </summary>
public interface SupersonicIAgent
{
	void start();

	void onResume();

	void onPause();

	//common functionality
	// set user age
	void setAge(int age);

	//set user gender
	void setGender(string gender);
	
	/**
	 * Rewarded Video API
	 */
	
	// init - make sure to initialize only once
	void initRewardedVideo(string userId);
	
	// show rewarded video
	void showRewardedVideo();
	
	// check if there are available ads to show
	bool isRewardedVideoAvailable();
	
	/**
	 * Interstitial API
	 */
	
	// Start intersitial - make sure to initialize only once
	void initInterstitial(string userId);
	
	// Show intersitial
	void showInterstitial();
	
	// TRUE if an AD to show false otherwise
	bool isInterstitialAdAvailalbe();
	
	/**
	 * offerwall API
	 */
	// start offerwall - make sure to initialize only once
	void initOfferwall(string userId);
	
	// show offerwall
	void showOfferwall();
	
	// TRUE if an AD to show false otherwise
	bool isOfferwallAvailable();
	
	// Start getOfferwallCredits operation
	void getOfferwallCredits();
}
