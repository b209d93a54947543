/*
 * Runs a rewind demo: a GUI bar sets the rewind speed and starts or stops rewinding, and keys
 * freeze time, flip custom bools, spawn or destroy cubes and blow up objects under the mouse. Two
 * coroutines keep changing the custom floats and play random animations, and like the object
 * rotation they pause while RewindManager.RewindStarted is true.
 */
using System.Collections;
using UnityEngine;

public class RewindDemoScene : MonoBehaviour
{
    public Ray MyRay;
    public RaycastHit MyRaycastHit;

    public GameObject Cube;
    public GameObject CubeNoRig;
    public GameObject Animan;

    public GameObject MyFloatText;
    public GameObject MyFloatText2;
    public GameObject MyBoolText;
    public GameObject MyBoolText2;
    public GameObject Explosion;

    /// <summary>
    /// Position and size of the draggable info window. GUI.Window returns the moved rect, which is
    /// stored back here every frame.
    /// </summary>
    Rect _windowRect = new Rect(10, 40, 210, 140);
    bool _showGUI;

    void Awake()
    {
    }

    void Start()
    {
        //we set up initial values of our custom float and bool before the RewindManager is initialized,
        //because only in this case they will be properly recorded
        RewindManager.MyRewindFloat[1] = 100;
        RewindManager.MyRewindBool[0] = true;

        // Putting the jump and superman clips on layers 2 and 3 lets them play over lower-layer
        // clips instead of replacing them.
        Animan.transform.GetChild(0).GetComponent<Animation>()["AnimanJump"].layer = 2;
        Animan.transform.GetChild(0).GetComponent<Animation>()["AnimanSuperman"].layer = 3;

        StartCoroutine(YieldFloat());
        StartCoroutine(YieldAnim());
        _showGUI = true;
    }

    // Draw the GUI
    void OnGUI()
    {
        //show/hide info window
        if (GUI.Button(new Rect(10, 10, 100, 20), "Show/Hide Info"))
            _showGUI = !_showGUI;

        //reload scene
        if (GUI.Button(new Rect(120, 10, 100, 20), "Reload scene"))
        {
            // Reloads by build index 0, so this scene must come first in the build list.
            Application.LoadLevel(0);
        }

        //show slider with rewind speed settings and rewind button
        if (!RewindManager.RewindStarted)
        {
            // The speed slider and the Rewind button show only while no rewind is running; during
            // a rewind the same spot shows Stop, so the speed can't be changed mid-rewind.
            RewindManager.RewindSpeed = GUI.HorizontalSlider(new Rect(330, 15, 160, 20), RewindManager.RewindSpeed, 0.1f, 5.0f);
            GUI.Label(new Rect(230, 10, 100, 20), "Rewind speed:");

            if (GUI.Button(new Rect(500, 10, 80, 20), "Rewind"))
                RewindManager.StartRewind();
        }
        //show stop rewind button
        else
        {
            if (GUI.Button(new Rect(500, 10, 80, 20), "Stop"))
                RewindManager.StopRewind();
        }

        //show info window
        if (_showGUI)
        {
            _windowRect = GUI.Window(0, _windowRect, InfoWindow, "Info");
        }
    }

    void InfoWindow(int windowId)
    {
        GUI.FocusWindow(0);
        GUI.Label(new Rect(10, 20, 300, 20), "Hold [S] to rewind time");
        GUI.Label(new Rect(10, 40, 300, 20), "Hold [F] to freeze time");
        GUI.Label(new Rect(10, 60, 300, 20), "[E] - Create an explosion");
        GUI.Label(new Rect(10, 80, 300, 20), "[Q] - Create cube");
        GUI.Label(new Rect(10, 100, 300, 20), "[R] - Switch custom bool");
    }


    void Update()
    {
        // Freezing lasts only while F is held: key down freezes and key up unfreezes.
        if (Input.GetKeyDown(KeyCode.F))
            RewindManager.FreezeAll();

        if (Input.GetKeyUp(KeyCode.F))
            RewindManager.UnfreezeAll();

        //switch custom bool
        if (Input.GetKeyDown(KeyCode.R))
        {
            RewindManager.MyRewindBool[0] = !RewindManager.MyRewindBool[0];
            RewindManager.MyRewindBool[1] = !RewindManager.MyRewindBool[1];
        }

        //show custom float and bool values
        MyFloatText.GetComponent<TextMesh>().text = "Custom float 1 = " + RewindManager.MyRewindFloat[0].ToString("0.0");
        MyFloatText2.GetComponent<TextMesh>().text = "Custom float 2 = " + RewindManager.MyRewindFloat[1].ToString("0.0");
        MyBoolText.GetComponent<TextMesh>().text = "Custom bool 1 = " + RewindManager.MyRewindBool[0].ToString();
        MyBoolText2.GetComponent<TextMesh>().text = "Custom bool 2 = " + RewindManager.MyRewindBool[1].ToString();

        //raycasts for explosion and for creating/destroying of cubes
        MyRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Everything below acts on the point under the mouse, and only when the ray hits a
        // collider.
        if(Physics.Raycast(MyRay,out MyRaycastHit))
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                Explosion.transform.position = MyRaycastHit.point + new Vector3(0, 0.1f, 0);
                Explosion.GetComponent<ParticleSystem>().Play();

                // Pushes each object in the rewind list with force 3000 from the hit point, out to
                // a radius of 100. Entries that are null or have no Rigidbody are skipped.
                foreach (var rigObj in RewindManager.RewindObj.GetComponent<RewindManager>().RewUnits)
                {
                    if (rigObj != null && rigObj.GetComponent<Rigidbody>())
                        rigObj.GetComponent<Rigidbody>().AddExplosionForce(3000, MyRaycastHit.point, 100);
                }
            }
            if (Input.GetKeyDown(KeyCode.Q))
            {
                // The cube is spawned 5 units above the hit so it falls, and is renamed to plain
                // "Cube" so the D check below can find it.
                GameObject newCube = (GameObject)Instantiate(Cube, MyRaycastHit.point + new Vector3(0, 5, 0), Quaternion.identity);
                newCube.name = "Cube";
            }
            if (Input.GetKeyDown(KeyCode.D) && MyRaycastHit.collider.name == "Cube")
                Destroy(MyRaycastHit.collider.gameObject);
        }

        //rotate objects
        if (!RewindManager.RewindStarted)
        {
            // CubeNoRig turns 30 degrees per second and its child 60 degrees per second the
            // opposite way relative to it. All rotation stops during a rewind.
            CubeNoRig.transform.Rotate(Vector3.down * Time.deltaTime * 30);
            CubeNoRig.transform.GetChild(0).transform.Rotate(Vector3.up * Time.deltaTime * 60);
            Animan.transform.Rotate(Vector3.down * Time.deltaTime * 30);

        }
    }

    //just play animations at random intervals
    IEnumerator YieldAnim()
    {
        while (true)
        {
            if (!RewindManager.RewindStarted)
            {
                // The integer form of Random.Range excludes its maximum, so the wait is 2 to 5
                // whole seconds and the coin flip below gives 0 or 1 with equal chance.
                yield return new WaitForSeconds(Random.Range(2, 6));

                if (Random.Range(0, 2) == 0)
                {
                    Animan.transform.GetChild(0).GetComponent<Animation>().Play("AnimanJump");
                    RewindManager.RecAnimationPoint(Animan.transform.GetChild(0).gameObject, "AnimanJump", RewindTimeData.PlType.Play);
                }
                else
                {
                    Animan.transform.GetChild(0).GetComponent<Animation>().CrossFade("AnimanSuperman");
                    RewindManager.RecAnimationPoint(Animan.transform.GetChild(0).gameObject, "AnimanSuperman", RewindTimeData.PlType.Play);
                }
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    //change custom float values
    IEnumerator YieldFloat()
    {
        while (true)
        {
            if (!RewindManager.RewindStarted)
            {
                // Every 0.1 seconds float 0 rises by 0.1 and float 1 falls by 0.1, so float 1 goes
                // from its seeded 100 to about 99 after one second.
                yield return new WaitForSeconds(0.1f);
                RewindManager.MyRewindFloat[0] += 0.1f;
                RewindManager.MyRewindFloat[1] -= 0.1f;
            }
            else
            {
                // This tiny wait resumes on the next frame, so during a rewind the loop checks
                // once per frame.
                yield return new WaitForSeconds(0.0001f);
            }
        }
    }
}
