using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, running time and no saved prefs.</summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Application.levelBuilder = null;
		Application.LoadLevel(0);
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll();
	}

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	protected static void Frames(int count, float deltaTime = 0.02f)
	{
		for (int i = 0; i < count; i++)
			PlayerLoop.Step(deltaTime);
	}

	/// <summary>Gameplay scene 1, as the game loads it, after its first two frames; quarter-second frames keep
	/// the timer's sums exact.</summary>
	protected static GameController LoadLevel1()
	{
		Application.levelBuilder = Level.Build;
		Application.LoadLevel(1);
		Frames(2, 0.25f);
		return Level.controller;
	}

	protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

	protected static string LastSound(GameObject g) => g.GetComponent<AudioSource>().played.Last().name;
}
