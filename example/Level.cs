// The host part of the start, what Unity does from a scene file: builds gameplay scene 1's objects and
// joins them as the scene would (the scenes themselves are not written). Every behaviour comes from the
// game's scripts and the engine stand-in.
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
	public static GameController controller;
	public static GameObject pauseButton, pauseDialog, gameDialog, nextButton, steering, terrorist, ragdoll;
	public static GameObject[] carControls, uiItems;
	public static Text levelNumber, money, time;
	public static CrossHair crossHair;

	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static Text MakeText(string name, GameObject canvas, bool active = true) => Make(name, canvas, active).AddComponent<Text>();

	/// <summary>Scene 0, the menu, is not built; scenes from 1 are gameplay scene 1.</summary>
	public static void Build(int scene)
	{
		if (scene == 0)
			return;
		GameObject canvas = Make("Canvas");
		pauseButton = Make("PauseButton", canvas);
		pauseDialog = Make("PauseDialog", canvas, false);
		gameDialog = Make("GameDialog", canvas, false);
		gameDialog.AddComponent<Image>().sprite = new Sprite { name = "victory" };
		nextButton = Make("Next", gameDialog, false);
		levelNumber = MakeText("LevelNumber", canvas);
		money = MakeText("Money", gameDialog, false);
		time = MakeText("Time", gameDialog, false);
		MakeText("Minutes", canvas);
		MakeText("Seconds", canvas);
		Make("FuelBackground", canvas);
		Make("Names").AddComponent<SpriteRenderer>();
		carControls = new[] { Make("Race", canvas), Make("Brake", canvas) };
		uiItems = new[] { Make("MiniMapUI", canvas), Make("FuelUI", canvas) };
		steering = Make("Steering", canvas);
		GameObject dialoguePanel = Make("DialoguePanel", canvas, false);

		GameObject manager = Make("_GameManager");
		manager.AddComponent<AudioSource>();
		DialogueManager dialogue = manager.AddComponent<DialogueManager>();
		dialogue.dialoguePanel = dialoguePanel;
		dialogue.dialogueText = MakeText("DialogueText", dialoguePanel);
		controller = manager.AddComponent<GameController>();
		controller.Pausebutton = pauseButton;
		controller.PauseDialoge = pauseDialog;
		controller.Gamedialoge = gameDialog;
		controller.Nextbutton = nextButton;
		controller.TimeUp = new Sprite { name = "timeup" };
		controller.crashed = new Sprite { name = "crashed" };
		controller.TouchSound = new AudioClip { name = "touch" };
		controller.Fail = new AudioClip { name = "fail" };
		controller.Win = new AudioClip { name = "win" };
		controller.level_number = levelNumber;
		controller.MoneyScore = money;
		controller.TimeScore = time;
		controller.BtnCarControls = carControls;
		controller.UiItems = uiItems;
		controller.ControlsUi = new[] { steering };

		terrorist = Make("Terrorist");
		terrorist.tag = "terrorist";
		terrorist.transform.position = new Vector3(0, 0, 10);
		terrorist.transform.localScale = new Vector3(1, 2, 1);
		terrorist.AddComponent<Collider>();
		ragdoll = Make("Ragdoll", terrorist, false);

		GameObject cam = Make("PlayerCamera");
		cam.tag = "MainCamera";
		crossHair = cam.AddComponent<CrossHair>();
		crossHair.crosshair = new Texture2D(64, 64) { name = "crosshair" };
		crossHair.playerCam = cam;
		crossHair.PlayerCamm = cam.AddComponent<Camera>();
		crossHair.playerAnim = cam.AddComponent<Animation>();
		crossHair.a_s = cam.AddComponent<AudioSource>();
		crossHair.personHit = new AudioClip { name = "hit" };
		crossHair.personDeath = new AudioClip { name = "death" };
		crossHair.FireBtn = Make("FireButton", canvas);
		crossHair.flash = Make("Flash", cam, false);
		crossHair.enemyRagdoll = ragdoll;
		crossHair.enemyBody = Make("Body", terrorist);
		crossHair.enemyGun = Make("Gun", terrorist);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			PlayerLoop.Step();
	}
}
