// The start: loads gameplay scene 1, plays it as a player would and prints what the player sees.
using System;
using UnityEngine;

static class Program
{
	static string Countdown() => GameObject.Find("Minutes").GetComponent<UnityEngine.UI.Text>().text + ":" + GameObject.Find("Seconds").GetComponent<UnityEngine.UI.Text>().text.PadLeft(2, '0');

	static void Show(string when) => Console.WriteLine($"[{when}] level {Level.levelNumber.text}, {Countdown()} left, level name art {GameObject.Find("Names").GetComponent<SpriteRenderer>().sprite?.name}");

	static void Main()
	{
		Application.levelBuilder = Level.Build;
		Application.LoadLevel(1);
		Level.Frames(2);
		Show("start");
		Level.Frames(250);
		Show("5 s later");
		for (int shot = 1; shot <= 5; shot++)
		{
			Level.crossHair.Fire();
			Level.Frames(1);
			Console.WriteLine($"shot {shot}: the terrorist is {(Level.crossHair.enemyBody.activeSelf ? "standing" : "down, ragdoll " + (Level.ragdoll.activeSelf ? "shown" : "hidden"))}");
			while (CrossHair.cantFire)
				Level.Frames(1);
		}
		Level.Frames(100);
		Console.WriteLine($"victory dialog {(Level.gameDialog.activeSelf ? "shown" : "hidden")} ({Level.gameDialog.GetComponent<UnityEngine.UI.Image>().sprite.name}), Next {(Level.nextButton.activeSelf ? "shown" : "hidden")}, time {Level.time.text}, score {Level.money.text}, time scale {Time.timeScale}");
		Level.controller.OnNextClick();
		Level.Frames(2);
		Show("after Next");
		Level.Frames(100);
		Show("2 s later");
	}
}
