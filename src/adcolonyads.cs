/*
 * Grants one reward roll for each AdColony video that is shown.
 */
using UnityEngine;

public class Adcolonyads : MonoBehaviour {
    public SpinWheel spw;
    // Use this for initialization
    void Start () {
        spw=GameObject.Find ("wheelSprite").GetComponent<SpinWheel> ();
        // Configure is also called in Awake and again in Adplay.
        AdColony.Configure ("1.6", "YOUR_ADCOLONY_APP_ID",
            new string[]{ "YOUR_ADCOLONY_ZONE_ID" });
	}
	void Awake() {
		AdColony.Configure ("1.6", "YOUR_ADCOLONY_APP_ID",
			new string[]{ "YOUR_ADCOLONY_ZONE_ID" });
	}
    public void Adplay()
    {
        // The reward is stored in PlayerPrefs as soon as the show call is made, with no check of
        // how the video ended; with no video available, nothing is granted.
        if (AdColony.IsVideoAvailable ("YOUR_ADCOLONY_ZONE_ID")) {
			AdColony.ShowVideoAd("YOUR_ADCOLONY_ZONE_ID");
            MainMaintains.MainMenuScense.RewardRoll++;
            spw.RollHave();
		} else {
			AdColony.Configure ("1.6", "YOUR_ADCOLONY_APP_ID", new string[] {
				"YOUR_ADCOLONY_ZONE_ID"
			});
		}

    }

}
