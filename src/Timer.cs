/*
 * Tracks level time as Time.timeSinceLevelLoad minus a start offset and the accumulated paused
 * time. SetTimeDuration gives the limit, and Start finds the "Minutes" and "Seconds" texts and
 * begins counting. Each Update asks Toggle whether the limit has been reached and, if so, calls
 * GameController's time-up path. Otherwise it shows the remaining time and stores the elapsed
 * whole seconds in PlayerPrefs "time". Both steps stop once GameController.isGameover is set, so
 * time-up fires only once.
 */
using UnityEngine;

using UnityEngine.UI;

public class Timer : MonoBehaviour
{

	private bool  isStarted;
	
	private bool  isPaused;
	
	private double start =-1.0;
	
	private double startTime =-1.0;
	private double seconds =-1.0;
	
	/// <summary>
	/// Marks when pause began; resume adds the gap into paused_seconds.
	/// </summary>
	private double start_paused_seconds = -1;
	
	private double paused_seconds = -1;
	
	private float timeDelay;
	
	GameObject MinutesObj;
	
	GameObject SecondsObj;
	
	GameObject MiliObj;
	
	Text TM;
	
	Text TS;
	
	Text TMM;
	
	GameObject fuel;
	
	int lastchild;
	
	int mytime;
	
	int myt;
	
	public static int incrementedTime;
	
	bool firstTime;
	
	public void  reset()
	{
		isStarted = false;
		
		start_paused_seconds = 0;
		
		paused_seconds = 0;
		
		
		isPaused = false;
		
		// Restarting from now makes the elapsed time read 0.
		start = Time.timeSinceLevelLoad;
		
		startTime = 0;
	}
	
	public void  Start()
	{
		
		MinutesObj=GameObject.Find("Minutes");
		TM=MinutesObj.GetComponent<Text>();
		
		SecondsObj=GameObject.Find("Seconds");
		TS=SecondsObj.GetComponent<Text>();
		
		incrementedTime=0;
		
		firstTime=true;
				
		fuel=GameObject.Find("FuelBackground");
		
		
		reset();
		
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		
		isStarted = true;
		
		isPaused = false;
	}
	
	void Update()
	{
		
		if(Toggle() && !GameController.isGameover)
		{
			
			PlayerPrefs.SetInt("time",(int)seconds);
			
			
			GameObject.Find("_GameManager").GetComponent<GameController>().GameOverMessage(1);			
			
			
		}
		
		
		
		
		if(!isPaused && !GameController.isGameover)
		{
			
			// With a 600 second limit and 75 elapsed, showT is 525, shown as "8" and "45" without
			// zero padding.
			int showT =GameController.timePerLevel[Application.loadedLevel-1]-(int)seconds;
			
			TM.text=(showT/60).ToString();
			
			TS.text=(showT%60).ToString();
			
			PlayerPrefs.SetInt("time",(int)seconds);
		}
	}
	
	public void pause()
	{
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	//--- will resume the timer ---
	public void resume()
	{
		isPaused = false;
		
		
		
		Debug.Log("Resume Called");
		
		// For example, paused at 40 and resumed at 55 adds 15 seconds, which are excluded from the
		// elapsed time.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	//------ will set the time duration--
	public void SetTimeDuration(float t)
	{
		timeDelay = t;
	}
	
	//--- setting increamented time at the game play screen---
	public void Increment(float t)
	{
		// Moving start later reduces the elapsed time. If that would make it negative, the timer
		// restarts at zero instead.
		start += t;
		
		if (start > Time.timeSinceLevelLoad) {
			reset ();
		}
	}
	

	//---decremnting the time at the Ipad play Screen-----
	public void Decrement(float t)
	{
		// Moving start earlier adds elapsed time; start going below zero resets the timer.
		start -= t;
		if (start < 0) {
			reset ();
		}
	}
	
	//------will return the elapsed time-------	
	public int GetElapsedTime ()
	{
		
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		
		return (int)seconds;
	}
	
	//----will return the elapsed seconds-----
	public float GetElapsedSeconds ()
	{
		
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		}
		return (float)seconds;
	}
	
	//--- will check the time elapsed for any time delay---
	public bool Toggle ()
	{
		
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			
			// This is true once every timeDelay seconds. With a delay of 600 it first fires at
			// 600, sets startTime to 600, and would fire again at 1200. It always returns false
			// while paused.
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
		
	}
}
