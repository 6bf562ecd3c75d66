using UnityEngine.Advertisements;

//Shows the game's ads through Unity Ads
public class Ads {
	//The ids from the Unity Ads dashboard
	private const string gameId = "YOUR_GAME_ID";
	private const string interstitialId = "video";
	private static Ads instance;

	private Ads() {
		Advertisement.Initialize(gameId);
	}
	//The one Ads, made on first use
	public static Ads GetInstance() {
		if (instance == null) {
			instance = new Ads();
		}
		return instance;
	}
	//Show an interstitial if one is ready
	public void ShowInterstitialFirst() {
		if (Advertisement.IsReady(interstitialId)) {
			Advertisement.Show(interstitialId);
		}
	}
}
