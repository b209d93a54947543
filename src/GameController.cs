/*
 * Runs one level scene. Start reads the zero-based level from PlayerPrefs, shows its number and
 * name sprite, and creates a Timer object with that level's time limit. GameOverMessage is the
 * shared end point: the Timer calls it with 1 (time up), the shooting script with 2 (win), and 3
 * selects the crash dialog. It hides the controls, freezes Time.timeScale, may show an
 * interstitial ad and opens the result dialog. Button handlers pause, resume, restart, advance or
 * go to the menu, and every scene load is preceded by restoring timeScale to 1. Progress, score
 * and elapsed time are kept in PlayerPrefs keys.
 */
using UnityEngine;

using UnityEngine.UI;

public class GameController : MonoBehaviour {
	
	public static bool isGameover;
		
	public GameObject Pausebutton;
	
	public GameObject PauseDialoge;
	
	public GameObject Gamedialoge;
	
	public GameObject Nextbutton;
	
	public Sprite TimeUp;
	
	public Sprite crashed;
	
	public static bool isPaused = false;

	
	public AudioClip TouchSound;
	
	public AudioClip Fail;
	
	public AudioClip Win;
	
	public static int[] timePerLevel;
	
	Timer t;
	
	RaycastHit hit;

	private bool showads;
	
	GameObject Siren;
	
	private bool sirenPlayed;
	
	SpriteRenderer Sp;
	
	public GameObject MissionDialoug;
	
	public Text level_number; 

	private Vector3 StartCameraposition;
	
	public static bool FromReturn;
	
	public Sprite[] Missions;
	
	public GameObject[] BtnCarControls;
	
	public GameObject[] UiItems;
	
	public GameObject[] ControlsUi;  
	
	private int levelNum;
	
	public Text MoneyScore;
	public Text TimeScore;
	
	bool isfocus;

	void Awake()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnGP);
		
		MoPubAds.hideBanner();
		
		
		GoogleAnalytics.instance.SendlogForView(GameAnalytics_Views.Game_Play);
	}
	
	
	void Start () {
	
	
		levelNum = PlayerPrefs.GetInt("CurrentLevel");
		
		// CurrentLevel is zero-based, so level 0 displays as "1".
		level_number.text = (levelNum+1).ToString();

		
		RenderSettings.fogDensity = 0f;
		
		StartCameraposition = transform.position;
		
		isGameover = false;
		
		// Eleven limits of 600 seconds each, indexed by scene index minus one, so scene 1 reads
		// entry 0. It must be filled before CreateTimer runs.
		timePerLevel = new int[11]{600,600,600,600,600,600,600,600,600,600,600};

		CreateTimer();
	
		
		MoneyScore.fontSize=18;
		
		TimeScore.fontSize=18;
		
		MoveTheLevelNumber();
		
	}
	
	
	private void MoveTheLevelNumber()
	{
		
		Sp=GameObject.Find("Names").GetComponent<SpriteRenderer>();
		
		// Scene 3, for example, loads the sprite "Names/l2".
		Sp.sprite=(Sprite)Resources.Load("Names/l"+(Application.loadedLevel-1),typeof(Sprite));
			
	}
	
	
	
	private void MoveBack()
	{
	
	}
	
	
	// Update is called once per frame
	void Update () {
	
		// Nothing here shows the button again; only OnResumeClick does.
		if(PauseDialoge.activeSelf || Gamedialoge.activeSelf)
		{
			Pausebutton.SetActive(false);
		}
		
		
	}
	
	
	//Will Create the timer
	void CreateTimer()
	{
		GameObject myTimer= new GameObject("TimerGame");
		
		t=myTimer.AddComponent<Timer>();
		
		t.SetTimeDuration(timePerLevel[Application.loadedLevel-1]);
		t.Start();
	}
	
	
	void RateUS()
	{
	    // The counter climbs 0, 1, 2 and then stays at 2.
	    if(PlayerPrefs.GetInt("rateus")<2){  // Number of times it can be shown
		PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus")+1);
			}

		
		PlayerPrefs.SetInt("ad_flag",2);
}
	
	public void HideSteering()
	{
		foreach(GameObject g in ControlsUi)
		{
			g.SetActive(false);
		}
	}
	
	
	private void ShowSteering()
	{
	}
	
	//Called when level finished 
	public void GameOverMessage(int num)
	{
		HideBasicUI();
		isGameover=true;
		GetComponent<AudioSource>().Stop();
		gameObject.GetComponent<AudioSource>().Stop();
		// Freezes play; OnRestartClick, OnMenuClick and OnNextClick set it back to 1 before loading a scene.
		Time.timeScale= 0;
		
		// A missing RemoveAds key reads as 0, so the ad shows unless the key was set to a non-zero
		// value.
		if(PlayerPrefs.GetInt("RemoveAds")==0)
			MoPubAds.showAd(MoPubAds._interstitialOnGP);
		
		// Any num other than 1, 2 or 3 still hides the UI and freezes time but opens no dialog.
		if(num==1)
		{
			Debug.Log("in invoke");
		TimesUp();
		
			GetComponent<AudioSource>().PlayOneShot(Fail);
		
		}
		
		if(num==2)
		{
			GameComplete();
			
			GetComponent<AudioSource>().PlayOneShot(Win);
		}
		
		if(num==3)
		{
			gameCrashed();
			
			GetComponent<AudioSource>().PlayOneShot(Fail);
		}
		
	}
	
	
	//function called when the game overd cause of the time up
	private void TimesUp()
	{
		
		Debug.Log("before dialogue");
		
		Gamedialoge.SetActive(true);
		
		Gamedialoge.GetComponent<Image>().sprite=TimeUp;
		
		Nextbutton.SetActive(false);
		
		showTimeScore();
		
		MoneyScore.text=PlayerPrefs.GetInt("Score").ToString();
		
	}
	
	//function called when level gets completed
	private void GameComplete()
	{
		// This unlocks one more level only when the player is at the frontier. With levels 3 and
		// CurrentLevel 2, 3 <= 3 raises levels to 4. Replaying level 0 with levels 4 gives 4 <= 1,
		// so nothing changes.
		if(PlayerPrefs.GetInt("levels")<=PlayerPrefs.GetInt("CurrentLevel")+1)
		{
			PlayerPrefs.SetInt("levels",PlayerPrefs.GetInt("levels")+1);
		}
		Gamedialoge.SetActive(true);
				Debug.Log("after dialogue");

		// Freezes the Timer's elapsed seconds at the finish.
		t.pause();
		
		// Next is offered for levels 0 to 9; level 10 uses the last of the eleven time entries.
		if(PlayerPrefs.GetInt("CurrentLevel")<10)
		{
			Nextbutton.SetActive(true);
		}
		else
		{
			Nextbutton.SetActive(false);
		}
		
		
		
		showTimeScore();
		
		MoneyScore.text= ScoreCalculate().ToString();
		
		
	}

	//function called when car hits any kind of trafic object
	private void gameCrashed()
	{
		t.pause();
		
		Gamedialoge.SetActive(true);
		
		Gamedialoge.GetComponent<Image>().sprite=crashed;
		
		Nextbutton.SetActive(false);
		
		showTimeScore();
		
		MoneyScore.text= PlayerPrefs.GetInt("Score").ToString();
		
	}
	
	//function called at the game complete time
	private int ScoreCalculate()
	{
		
		// Adds 1000 to the stored score each win. A stored 0 gives 1000, and a stored 2500 gives
		// 3500, which is saved back.
		int tempScore= PlayerPrefs.GetInt("Score")==0?1000:1000+PlayerPrefs.GetInt("Score");
		
		PlayerPrefs.SetInt("Score",tempScore);
		
		return tempScore;	
	}
	
	//Called at the game over time
	private void showTimeScore()
	{
		TimeScore.gameObject.SetActive(true);
		
		MoneyScore.gameObject.SetActive(true);
		
		
		// "time" holds whole elapsed seconds that the Timer writes each frame, so 75 shows as "75
		// Sec".
		TimeScore.text=PlayerPrefs.GetInt("time").ToString()+" Sec";
	}
	
	public void HideCarControls()
	{
		
		foreach(GameObject g in BtnCarControls)
		{
			g.SetActive(false);
		}
		
		
	}
	
	public void ShowCarControls()
	{
		foreach (GameObject g in BtnCarControls)
		{
			g.SetActive(true);
		}
	}
	
	void HideUiItems()
	{
		
		// Only the first two entries are touched, so UiItems needs at least two elements.
		for(int i=0;i<2;i++)
		{
			UiItems[i].SetActive(false);
		}
		
	}
	
	void ShowUiItems()
	{
		for (int i =0; i < 2; i++) {
			UiItems[i].SetActive(true);
		}
	}
	
	public void HideBasicUI()
	{
		HideCarControls();
		HideUiItems();
	}
	
	public void ShowBasicUI()
	{
		ShowCarControls();
		ShowUiItems();
	}
	
	
	//--------Button Events code------restart,next,pause,resume,menu----------
	public void OnRestartClick()
	{
	
		GetComponent<AudioSource>().PlayOneShot(TouchSound);
		
		// Loading a scene does not reset timeScale, so it is restored here to undo the freeze from
		// a pause or game over.
		Time.timeScale=1;
		
		Application.LoadLevel(Application.loadedLevel);
			
	}
	
	
	public void OnResumeClick()
	{
		ShowBasicUI();
		
		GetComponent<AudioSource>().PlayOneShot(TouchSound);
		
		Pausebutton.SetActive(true);
				
		PauseDialoge.SetActive(false);
		
		Time.timeScale=1;
		
		isPaused=false;
	}
	
	
	public void OnMenuClick()
	{
		// The flag is static, so it survives the load of scene 0.
		FromReturn=true;
		GetComponent<AudioSource>().PlayOneShot(TouchSound);
		
		RateUS();
		
		Time.timeScale=1;
		
		Application.LoadLevel(0);
	}
	
	
	public void OnNextClick()
	{
		GetComponent<AudioSource>().PlayOneShot(TouchSound);
		
		// The same scene is reloaded; Start then reads the advanced CurrentLevel for the displayed
		// number.
		PlayerPrefs.SetInt("CurrentLevel",PlayerPrefs.GetInt("CurrentLevel")+1);
		
		Time.timeScale=1;
		
		Application.LoadLevel(Application.loadedLevel);
	}


	
	public void PauseBtnClick()
	{
		HideBasicUI();
		GetComponent<AudioSource>().PlayOneShot(TouchSound);
		
		PauseDialoge.SetActive(true);
		
		Time.timeScale=0;
		
		isPaused=true;

}
	
	#region Showad events
	public void ShowAdMenuPause()
{
	if(PlayerPrefs.GetInt("RemoveAds")==0)
		MoPubAds.showAd(MoPubAds._interstitialOnGP);

		FromReturn=true;
}
	
	
	
	public void ShowAdRestartPause()
	{
		if(PlayerPrefs.GetInt("RemoveAds")==0)
		MoPubAds.showAd(MoPubAds._interstitialOnGP);

	}
	
	#endregion
	
}
