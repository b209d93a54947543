using UnityEngine;
using System;

public class RewardVideos : MonoBehaviour {
    public GameObject rewardScreen;
    public GameObject playobj, reversebtn;

    
    void Awake () {
        // The publisher id has to be replaced with a real one before the ads can serve.
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 1);
    }
	
	void Start () {
        Heyzap.HZIncentivizedAd.Fetch();
        // The reward only happens when the video is fully watched. It hides the reward screen and
        // shows the play and reverse buttons.
        Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            if (adState.Equals("incentivized_result_complete"))
            {
                // The user has watched the entire video and should be given a reward.
                rewardScreen.SetActive(false);
                playobj.SetActive(true);
                reversebtn.SetActive(true);
            }
            if (adState.Equals("incentivized_result_incomplete"))
            {
                // The user did not watch the entire video and should not be given a reward.
            }
        }; // end of listener
        // register the listener
        Heyzap.HZIncentivizedAd.SetDisplayListener(listener);

	}

    /// <summary>
    /// Turning down the video puts the time scale back to 1 and shows game-over message 3. That is
    /// the same message as falling into the sea.
    /// </summary>
    public void skipVideoWatch()
    {
        rewardScreen.SetActive(false);
        Time.timeScale = 1f;
        GameObject.Find("_GameManager").GetComponent<GameController>().GameOverMessage(3);
    }

    public void watchVideo()
    {
        // If no ad has loaded, tapping does nothing.
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show();
        }
        else
        {
          
        }
    }
}
