using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a wire-cutting bomb puzzle. Start picks a safe index, and each wire method compares its own
/// index (red 0, green 1, blue 2) with it. A wrong wire plays the blast sound, shows the explosion
/// and ragdoll, and hides the player body. Every choice closes the dialogue, sets the time scale to
/// 1 and starts TaskOver. Two seconds later, TaskOver either shows the gangster and a dialogue and
/// disables this object, or requests game over message 3.
/// </summary>
public class TimeBombBlast : MonoBehaviour {

	int num;
	int blast;
	public GameObject BombDialogue, Explosion, ragdollObj, playerBody, gangster;
	public AudioSource a_s;
	public AudioClip blast_sound;
	GameObject controller_obj;


	// Use this for initialization
	void Start () {
		controller_obj = GameObject.Find("_GameManager");
		// The int overload of Random.Range excludes its max, so num is 0, 1 or 2.
		num = Random.Range(0,3);
		Debug.Log(num);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RedWire()
	{
		BombDialogue.SetActive(false);
		if(num == 0)
		{
			Debug.Log("Cleared");
			blast = 0;
		}
		else
			{
				Debug.Log("Blasttttt");
				a_s.PlayOneShot(blast_sound);
				Explosion.SetActive(true);
				blast = 1;
				ragdollObj.SetActive(true);
				playerBody.SetActive(false);
			}
		// WaitForSeconds counts scaled time, so the scale is restored before TaskOver waits.
		Time.timeScale = 1;
		StartCoroutine(TaskOver(blast));
	}

	public void GreenWire()
	{
		if(num == 1)
		{
			blast = 0;
		}
		else
			{
				
				a_s.PlayOneShot(blast_sound);
				Explosion.SetActive(true);
				blast = 1;
				ragdollObj.SetActive(true);
				playerBody.SetActive(false);
			}
		BombDialogue.SetActive(false);
		Time.timeScale = 1;
		StartCoroutine(TaskOver(blast));
	}

	public void BlueWire()
	{
		if(num == 2)
		{
			blast = 0;
		}
		else
			{
				
				a_s.PlayOneShot(blast_sound);
				Explosion.SetActive(true);
				blast = 1;
				ragdollObj.SetActive(true);
				playerBody.SetActive(false);
			}
		BombDialogue.SetActive(false);
		Time.timeScale = 1;
		StartCoroutine(TaskOver(blast));
	}

	IEnumerator TaskOver(int i)//if i = 0 then its safe else blasted
	{
		yield return new WaitForSeconds(2f);
		if(i == 0)
		{
			
			gangster.SetActive(true);
			GameObject.Find("Item[Button](Clone)").SetActive(false);
			controller_obj.GetComponent<DialogueManager>().showDialogue("You have sucessfully difused this bomb, now kill smuggler");
			gameObject.SetActive(false);
			
		}
		
		else if (i == 1)
		{
			controller_obj.GetComponent<GameController>().GameOverMessage(3);
		}
	}
}
