/*
 * Each frame, checks whether the vehicle has slowed down over a spot tagged "parking"; if so, it
 * hides the spot, turns off its minimap item, freezes the body, shows fadeObject and calls
 * SwitchControls. Hitting anything tagged "sea" switches off the vehicle's colliders and ends the
 * game a second later.
 */
using UnityEngine;

public class Parking : MonoBehaviour {
    RaycastHit hit;
    public GameObject fadeObject;
    Rigidbody rg;
    public MeshCollider body_collider;
    public GameObject wheel_colliders;
    // Use this for initialization
    void Start () {
        rg = GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update () {

        // Casts straight down along the vehicle's own down axis, so the spot has to lie beneath
        // it.
        if (Physics.Raycast(transform.position, -transform.up, out hit))
        {
        
            if (hit.collider.CompareTag("parking") )
            {

            
                    // Below 5.5 units per second counts as stopped. The spot is deactivated first,
                    // so later raycasts no longer hit it and this block runs once per spot.
                    if (rg.velocity.magnitude < 5.5f)
                {
                    hit.collider.gameObject.SetActive(false);
                    hit.collider.transform.parent.gameObject.GetComponent<bl_MiniMapItem>().enabled = false;
                    rg.isKinematic = true;
                    fadeObject.SetActive(true);
                    GetComponent<ShiftControls>().SwitchControls();
                }
            }
                
           
        }
        

    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.collider.CompareTag("sea"))
        {
            body_collider.enabled = false;
            wheel_colliders.SetActive(false);
            Invoke("gameOver", 1);
            Debug.Log("colliding on sea area");
        }
    }

    void gameOver()
    {
        GameObject.Find("_GameManager").GetComponent<GameController>().GameOverMessage(3);
    }
}
