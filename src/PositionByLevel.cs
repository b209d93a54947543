/*
 * Places the object at the spawn transform whose index is the saved "CurrentLevel" value, which is
 * 0 when nothing is saved.
 */
using UnityEngine;

public class PositionByLevel : MonoBehaviour {
    public Transform[] positions;
    int current_level;
	// Use this for initialization
	void Start () {
        current_level = PlayerPrefs.GetInt("CurrentLevel");
        Debug.Log("current levelnum"+ current_level);
        transform.position = positions[current_level].position;
        transform.rotation = positions[current_level].rotation;
    }
}
