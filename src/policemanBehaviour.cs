/*
 * Drives a stick-controlled policeman. Each frame it applies gravity through a
 * CharacterController, moves and turns from two CnInputManager sticks, and sets Animator bools for
 * walk, run, fire and idle. State flags are set by input or by Fire and are cleared in the same
 * Update. A trigger tagged blast pauses time and starts a level-specific dialogue or mission step.
 */
using UnityEngine;
using CnControls;

public class policemanBehaviour : MonoBehaviour
{
	private Animator anim;
	bool isWalk;
	bool isRun;
	bool isFire;
	bool isIdle;
	bool startWalk;
	bool startRun;
	public GameObject blastDialogue;
	private AudioSource a_s;
	private int current_level;
	private CharacterController cc;
	Vector3 moveVector;

	GameObject game_controller;
	public GameObject gangster;
    public GameObject fireBtn;

	// Use this for initialization
	void Start ()
	{
		// PlayerPrefs.GetInt returns 0 if the key is unset; this value selects the branch in
		// OnTriggerEnter.
		current_level = PlayerPrefs.GetInt("CurrentLevel");
		this.anim = GetComponent<Animator>();
		cc =GetComponent<CharacterController>();
		a_s = GetComponent<AudioSource>();
		game_controller = GameObject.Find("_GameManager");
	}



	
	// Update is called once per frame
	void Update ()
	{
		// moveVector is reset every frame, so an airborne fall moves at a constant Physics.gravity
		// speed instead of accelerating.
		moveVector = Vector3.zero;
		Debug.Log(cc.isGrounded);
		if(!cc.isGrounded){
			moveVector += Physics.gravity;
		}

		cc.Move(moveVector * Time.deltaTime);
		Vector3 leftStick = new Vector3(CnInputManager.GetAxis("Horizontal"),CnInputManager.GetAxis("Vertical"));
		Vector3 rightStick = new Vector3(CnInputManager.GetAxis("Horizontal1"),CnInputManager.GetAxis("Vertical1"));

		if(leftStick.y == 0){
			isIdle = true;
			a_s.enabled = false;
            fireBtn.SetActive(true);
        }
        // A stick value from 0.1 up to 0.7 walks at 2 units per second, and 0.7 or more runs at
        // 4.8. startWalk and startRun keep the one-time button and audio changes to one per
        // stretch of movement.
        if (leftStick.y >= 0.1 && leftStick.y < 0.7)
        {
			if(!startWalk){
                fireBtn.SetActive(false);
                startWalk = true;
			}
			isWalk = true;
			transform.Translate(Vector3.forward * Time.deltaTime * 2);
		}else if(leftStick.y >= 0.7){
			if(!startRun){
                fireBtn.SetActive(false);
                a_s.enabled = true;
				Debug.Log("running");
				startRun = true;
			}
			isRun= true;
			transform.Translate(Vector3.forward * Time.deltaTime * 4.8f);
		}
		// Only a fully pulled-back stick moves backward; it moves at walking speed but plays the
		// run animation.
		if(leftStick.y <= -1){
			isRun= true;
			startRun = true;
			transform.Translate(-Vector3.forward* Time.deltaTime * 2);
		}

		if(rightStick.x >= 0.1){
			transform.Rotate(0, Time.deltaTime*50, 0);
		}else if(rightStick.x <= -0.1){
			transform.Rotate(0, -Time.deltaTime*50, 0);
		}


		// Each block consumes its flag, so an animation stays on only while its input persists.
		// Clearing startWalk or startRun lets the one-time setup happen again.
		if(isWalk){
			isWalk = false;
			anim.SetBool("iswalk", true);
			isRun = false;
			isFire = false;
			isIdle = false;
		}else{
			anim.SetBool("iswalk", false);
			startWalk = false;
		}

		if(isRun){
			isRun = false;
			anim.SetBool("isrun", true);
			isWalk = false;
			isIdle = false;
			isFire = false;
		}else{
			anim.SetBool("isrun", false);
			startRun = false;
		}


		if(isFire){
			anim.SetBool("isfire", true);
			isFire = false;
			isIdle = false;
			isWalk = false;
			isRun = false;
		}else{
			anim.SetBool("isfire", false);
		}

		if(isIdle){
			anim.SetBool("isidle", true);
			isIdle = false;
			isFire = false;
			isWalk = false;
			isRun = false;
		}else{
			anim.SetBool("isidle", false);
		}
	}

	/// <summary>
	/// Turns the policeman one degree and makes the next Update set isfire for that frame.
	/// </summary>
	public void Fire(){
		transform.Rotate(0, 1, 0);
		isFire = true;
	}

	private void OnTriggerEnter(Collider other) {
		if(other.CompareTag("blast")){
			Time.timeScale = 0;

			// Levels 0, 5 and 9 show the blast dialogue. Levels 1, 4 and 8 show a mission message,
			// hide the object and the named item button, and enable the gangster.
			if(current_level == 0 || current_level == 5 || current_level == 9){
				blastDialogue.SetActive(true);
			}else if(current_level == 1){
				game_controller.GetComponent<DialogueManager>().showDialogue("You have successfully found illegal weapons, now kill weapon dealer");
				other.gameObject.SetActive(false);
				GameObject.Find("Item[Button](Clone)").SetActive(false);
				gangster.SetActive(true);
			}else if(current_level == 4){
				game_controller.GetComponent<DialogueManager>().showDialogue("You have successfully found illegal drugs, now kill drugs dealer");
				other.gameObject.SetActive(false);
				GameObject.Find("Item[Button](Clone)").SetActive(false);
				gangster.SetActive(true);
			}else if(current_level == 8){
				other.gameObject.SetActive(false);
				game_controller.GetComponent<DialogueManager>().showDialogue("You have successfully found illegal gold and diamond, now kill smuggler");
				GameObject.Find("Item[Button](Clone)").SetActive(false);
				gangster.SetActive(true);
			}
			
		}
	}
}
