using UnityEngine;

public class rotateCam : MonoBehaviour {

	public GameObject centeralObject;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

/// <summary>
/// Mirrors the particle system's simulation space to an on-screen toggle.
/// </summary>
public class spaceparticles : MonoBehaviour {
	
	public ParticleSystem myparticles;
	public bool uselocal;
	
	// Use this for initialization
	void Start ()
	{
		myparticles = GetComponent<ParticleSystem>();
		// Starts from the space set in the inspector, so the toggle first shows that setting.
		uselocal = myparticles.simulationSpace == ParticleSystemSimulationSpace.Local;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reapplied every frame so a change made by the OnGUI toggle takes effect on the next
		// Update.
		if (uselocal) {
			myparticles.simulationSpace = ParticleSystemSimulationSpace.Local;
		}
		else {
			myparticles.simulationSpace = ParticleSystemSimulationSpace.World;
		}

	}
	void OnGUI()
	{
		uselocal = GUI.Toggle(new Rect(10, 60, 200, 30), uselocal, "Uselocal Space");
	}
}

public class translate : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}

public class waypointtutorial : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
