/*
 * Fires a hitscan shot for the player and drives one enemy's death. Fire, a public handler, shows
 * the muzzle flash, plays the shoot animation, blocks refire through cantFire for 1.2 seconds and
 * sets triggerFire. On the next Update a ray is cast from the screen centre, and each hit on a
 * "terrorist" collider costs one health point. When health drops below zero the enemy body is
 * swapped for a ragdoll, and GameController's win path runs 1.5 seconds later. OnGUI draws a
 * centred crosshair until that happens.
 */
using UnityEngine;
using System.Collections;

public class CrossHair : MonoBehaviour {
	
	public Texture2D crosshair;
	
	public GameObject playerCam;
	
	public Animation playerAnim;
	
	Ray ray;
	
	RaycastHit hit;
	
	public static bool  triggerFire;
	
	public GameObject FireBtn;
	
	public GameObject enemyRagdoll;
	
	public GameObject enemyBody;
	
	public GameObject enemyGun;
	
	/// <summary>
	/// Starts at 4 and dies only below zero, so the fifth hit kills: 4, 3, 2, 1, 0, then -1.
	/// </summary>
	private int enemyHealth=4;
	
	private bool isHitted;
	
	public Camera PlayerCamm;
	
	public AudioSource a_s;
	
	public AudioClip personHit;
	
	public AudioClip personDeath;
	
	public static bool cantFire;
	
	public GameObject flash;
	
	private bool gameover;
	
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
		if(triggerFire)
		{
			
			// Cleared first, so one Fire call yields exactly one raycast.
			triggerFire=false;
			
						// Viewport (0.5, 0.5) is the screen centre, the same point the crosshair
						// marks.
						ray=PlayerCamm.ViewportPointToRay(new Vector3(0.5f,0.5f,0f));
						isHitted=Physics.Raycast(ray,out hit);
			
			if(isHitted)
			{
				Debug.Log(hit.collider.gameObject.name);
				
				if(hit.collider.CompareTag("terrorist"))
				{
					Debug.Log("hit terrorist");
						enemyHealth -- ;
											
					a_s.PlayOneShot(personHit);
				
						Debug.DrawLine(playerCam.transform.position,hit.point,Color.red);
					
						if(enemyHealth<0)
						{
							
							a_s.PlayOneShot(personDeath);
							
							
							enemyBody.SetActive(false);
							
							enemyGun.SetActive(false);
							//Activate the terroist ragdoll
							
							enemyRagdoll.transform.parent=null;
							
							enemyRagdoll.SetActive(true);
							
							gameover=true;
							
							// Delayed through Invoke, which runs on scaled time; 2 selects the
							// level-complete branch of GameOverMessage.
							Invoke("callGameOver",1.5f);
						}
				}
			}
		
		
		}
		
	}
	
	void OnGUI()
	{
		
		if(!gameover)
		{
			
		// Integer division centres the texture. For example, a 1920-wide screen and a 64-wide
		// crosshair give 960 - 32 = 928.
		float posX=Screen.width/2-crosshair.width/2;
		
		float posY=Screen.height/2-crosshair.height/2;
		
		GUI.DrawTexture(new Rect(posX,posY,crosshair.width,crosshair.height),crosshair);
		
		
		}
		
	}
	
	public void Fire()
	{
			
			flash.SetActive(true);
		
			// Hides the flash again after 0.05 seconds.
			Invoke("FlashEnable",0.05f);
						
			cantFire=true;
			
			
			triggerFire=true;
		
			playerAnim.Stop();
			
			playerAnim.Play("ShootStraight");
			
			StartCoroutine(FireFalse());			
	
	}
	
	
	IEnumerator FireFalse()
	{
		yield return new WaitForSeconds(1.2f);
		
		cantFire=false;
	}
	
	
	
	private void callGameOver()
	{
	GameObject.Find("_GameManager").GetComponent<GameController>().GameOverMessage(2);	
	}
	
	
	private void FlashEnable()
	{
	
	flash.SetActive(false);
	
	}
	
}
