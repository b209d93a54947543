/*
 * Drives a crane from three UI scrollbars every frame: one turns the whole body, one slides the
 * trolley along local z, and one lengthens or shortens the cord. Each scrollbar works as a lever
 * centred on 0.5, where nothing moves, and Neutral sets the first two back to that centre.
 * onButtonDown only plays the crane sound.
 */
using UnityEngine;
using UnityEngine.UI;
public class PortCraneHandler : MonoBehaviour {

    public Transform FullBody, Slider, cord;
    public Scrollbar Scroll_Fullbody, Scroll_Scroller, Scroll_Cord;
    public AudioSource a_s;
    public AudioClip crane_sound;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Scroll_Fullbody.value < 0.5f)
        {
            // Speed grows with distance from the centre: a value of 0.2 turns 30 × 0.8 = 24
            // degrees per second, and a value of 0.8 turns 24 degrees per second the other way.
            FullBody.Rotate(0, Time.deltaTime*30f*(1-Scroll_Fullbody.value) , 0);
        }
        else if (Scroll_Fullbody.value > 0.5f)
        {
            FullBody.Rotate(0, -Time.deltaTime * 30f * Scroll_Fullbody.value, 0);
        }

      

        if (Scroll_Scroller.value > 0.5f)
        {
            // Moves by value + 0.1 each frame, not each second, and only while z is under 274, so
            // z can pass 274 by one step. The lower stop is 10.
            if(Slider.transform.localPosition.z < 274)
            Slider.transform.localPosition = new Vector3(Slider.transform.localPosition.x, Slider.transform.localPosition.y, Slider.transform.localPosition.z + (Scroll_Scroller.value + 0.1f));

        }
        else if(Scroll_Scroller.value <0.5f)
        {
            if(Slider.transform.localPosition.z > 10)
            Slider.transform.localPosition = new Vector3(Slider.transform.localPosition.x, Slider.transform.localPosition.y, Slider.transform.localPosition.z - (1f - Scroll_Scroller.value + 0.1f));
        }



        if (Scroll_Cord.value > 0.5f)
        {
            if(cord.transform.localScale.y <2.2f)
            {
                // Each frame the cord's y scale grows by 0.6 while it is under 2.2, or shrinks by
                // 0.5 while it is over 1.3. Its second child's y scale is set to 0.5 or 1 to
                // match.
                cord.transform.localScale = new Vector3(cord.transform.localScale.x, cord.transform.localScale.y + 0.6f, cord.transform.localScale.z);
                cord.GetChild(1).localScale = new Vector3(cord.GetChild(1).localScale.x, 0.5f, cord.GetChild(1).localScale.z);
            }
                

        }
        else if (Scroll_Cord.value < 0.5f)
        {
            if(cord.transform.localScale.y > 1.3f)
            {
                cord.transform.localScale = new Vector3(cord.transform.localScale.x, cord.transform.localScale.y - 0.5f, cord.transform.localScale.z);
                cord.GetChild(1).localScale = new Vector3(cord.GetChild(1).localScale.x, 1f, cord.GetChild(1).localScale.z);

            }
        }

    }

    public void Neutral()
    {
        Scroll_Fullbody.value = 0.5f;
        Scroll_Scroller.value = 0.5f;
    }

    

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("container"))
        {
            Debug.Log("entered in trigger");
        }
    }

    public void onButtonDown()
    {
        a_s.PlayOneShot(crane_sound);
    }
}
