using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a mission message on the dialogue panel; its close button hides the panel and lets time
/// run again, which policemanBehaviour froze before showing the message.
/// </summary>
public class DialogueManager : MonoBehaviour {

	public GameObject dialoguePanel;
	
	public Text dialogueText;
	
	public void showDialogue(string message)
	{
		dialoguePanel.SetActive(true);
		
		dialogueText.text = message;
	}
	
	public void OnCloseClick()
	{
		dialoguePanel.SetActive(false);
		
		Time.timeScale = 1;
	}
}
