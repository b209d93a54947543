using UnityEngine;
using UnityEngine.UI;

public class RemoveButton : MonoBehaviour {
    public GameObject removeAdsButton;
    
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

        // This is checked on every frame, so the button hides as soon as RemoveAds is set to 1.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
           removeAdsButton.SetActive(false);
        }
            
	}
}
