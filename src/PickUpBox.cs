/*
 * Attaches a container to the crane when it touches a "hook" trigger, and drops it into place and
 * ends the level when it touches "land".
 */
using UnityEngine;

public class PickUpBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("hook") )
        {
            Debug.Log("picking the container");
            transform.GetComponent<Rigidbody>().isKinematic = true;
            // The container is parented to the second child of the hook's parent, at a fixed
            // offset with no rotation. Because it is kinematic, it just follows the crane.
            transform.parent = other.transform.parent.GetChild(1);
            transform.localPosition = new Vector3(-15, -30, 26);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }

        if (other.CompareTag("land") )
        {
            transform.parent = other.transform;
            transform.localPosition = new Vector3(-13.7f, 14.4f, -1.4f);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
            Invoke("GameOver", 1);
        }
    }

    void GameOver()
    {
        GameObject.Find("_GameManager").GetComponent<GameController>().GameOverMessage(2);
    }
}
