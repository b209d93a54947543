/*
 * Level-play checks: each test sets PlayerPrefs, calls LoadLevel1 and reaches the level's dialogs,
 * texts and control groups through Level, then calls GameController, CrossHair, Timer or BusInput
 * methods directly and checks dialogs, sounds, ad counts and stored values. Frames' second
 * argument is the frame length in seconds, as the clock readings show: eight 0.25 s frames take
 * 10:00 to 9:58.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	[Fact]
	public void BusButtonsSetAndClearTheirFlags()
	{
		// speed, rev_speed and brake are statics that the matching End call sets back to 0; the
		// front camera hides for forward and shows again for reverse.
		BusInput bus = Make("Bus").AddComponent<BusInput>();
		bus.FrontCamera = Make("FrontCamera");
		bus.ForwardRace();
		Assert.Equal(1, BusInput.speed);
		Assert.False(bus.FrontCamera.activeSelf);
		bus.EndForwardRace();
		bus.ReverseRace();
		Assert.Equal((0, -1), (BusInput.speed, BusInput.rev_speed));
		Assert.True(bus.FrontCamera.activeSelf);
		bus.EndReverseRace();
		bus.Brake();
		Assert.Equal((0, 1), (BusInput.rev_speed, BusInput.brake));
		bus.EndBrake();
		Assert.Equal(0, BusInput.brake);
	}

	[Fact]
	public void FiveShotsKillTheTerroristAndWinTheLevel()
	{
		LoadLevel1();
		CrossHair cross = Level.crossHair;
		// The 64 by 64 crosshair rect starts at (608, 328), so its centre is (640, 360).
		Assert.Equal(new Rect(608, 328, 64, 64), GUI.drawn.Single(d => d.what == "crosshair").rect);
		for (int shot = 1; shot <= 5; shot++)
		{
			// Each shot shows the flash and blocks firing; three frames later the flash is off and
			// a hit sound plays, the fifth playing death and hiding body and gun, and 60 more
			// frames lift the block.
			cross.Fire();
			Assert.True(cross.flash.activeSelf && CrossHair.cantFire);
			Assert.Equal("ShootStraight", cross.playerAnim.playing);
			Frames(3);
			Assert.False(cross.flash.activeSelf);
			Assert.Equal(shot < 5 ? "hit" : "death", LastSound(cross.gameObject));
			Assert.Equal(shot < 5, cross.enemyBody.activeSelf || cross.enemyGun.activeSelf);
			Frames(60);
			Assert.False(CrossHair.cantFire);
		}
		// The kill frees the ragdoll to the scene root and removes the crosshair, but the dialog
		// with Next only shows within the next 20 frames.
		Assert.True(Level.ragdoll.activeSelf);
		Assert.Null(Level.ragdoll.transform.parent);
		Assert.DoesNotContain(GUI.drawn, d => d.what == "crosshair");
		Assert.False(Level.gameDialog.activeSelf);
		Frames(20);
		Assert.True(Level.gameDialog.activeSelf);
		Assert.True(Level.nextButton.activeSelf);
	}

	[Fact]
	public void DetectInRangeSeesPreyWithin30Units()
	{
		GameObject hunter = Make("Hunter");
		hunter.AddComponent<Collider>();
		hunter.AddComponent<DetectInRange>();
		GameObject prey = Make("Prey", z: 20, tag: "prey");
		prey.AddComponent<Collider>();
		Frames(1);
		Assert.True(DetectInRange.isinRange);
		prey.transform.position = new Vector3(0, 0, 40);
		Frames(1);
		Assert.False(DetectInRange.isinRange);
	}

	[Fact]
	public void LevelStartShowsNumberCountdownAndNameArt()
	{
		// The analytics list and banner flag are statics, so they are cleared first. Stored level
		// 3 shows as 4, and the clock starts at 10 and 0 with seconds unpadded.
		GoogleAnalytics.instance.sent.Clear();
		MoPubAds.bannerHidden = false;
		PlayerPrefs.SetInt("CurrentLevel", 3);
		LoadLevel1();
		Assert.True(MoPubAds.bannerHidden);
		Assert.Equal(GameAnalytics_Views.Game_Play, GoogleAnalytics.instance.sent.Single());
		Assert.Equal("4", Level.levelNumber.text);
		Assert.Equal(("10", "0"), (TextOf("Minutes"), TextOf("Seconds")));
		Assert.Equal("l0", GameObject.Find("Names").GetComponent<SpriteRenderer>().sprite.name);
	}

	/// <summary>
	/// Rows give the game-over kind, stored level, RemoveAds flag and expected sprite, Next button,
	/// levels count, score, sound and interstitials shown: kinds 1 and 3 fail and leave 2500 and
	/// levels 3, kind 2 wins 1000 more; a win raises levels from 3 to 4 at level 2 and 10 but not
	/// 0, Next hides at level 10, and RemoveAds 1 stops the interstitial.
	/// </summary>
	[Theory]
	[InlineData(1, 2, 0, "timeup", false, 3, "2500", "fail", 1)]
	[InlineData(2, 2, 0, "victory", true, 4, "3500", "win", 1)]
	[InlineData(2, 0, 1, "victory", true, 3, "3500", "win", 0)]
	[InlineData(2, 10, 0, "victory", false, 4, "3500", "win", 1)]
	[InlineData(3, 2, 0, "crashed", false, 3, "2500", "fail", 1)]
	public void GameOverShowsItsDialogAndFreezesTheLevel(int num, int level, int removeAds, string sprite, bool next, int levels, string score, string sound, int ads)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		PlayerPrefs.SetInt("levels", 3);
		PlayerPrefs.SetInt("Score", 2500);
		PlayerPrefs.SetInt("RemoveAds", removeAds);
		GameController controller = LoadLevel1();
		// Twelve 0.25 s frames are the 3 s the dialog reports; the ad count is read after them so
		// only the game over's own show is compared.
		Frames(12, 0.25f);
		int shown = MoPubAds.shown;
		controller.GameOverMessage(num);
		Frames(1);
		Assert.True(Level.gameDialog.activeSelf);
		Assert.Equal(sprite, Level.gameDialog.GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.Equal(next, Level.nextButton.activeSelf);
		Assert.Equal(levels, PlayerPrefs.GetInt("levels"));
		Assert.Equal((score, "3 Sec"), (Level.money.text, Level.time.text));
		Assert.Equal(sound, LastSound(controller.gameObject));
		Assert.Equal(shown + ads, MoPubAds.shown);
		Assert.Equal(0, Time.timeScale);
		Assert.All(Level.carControls.Concat(Level.uiItems).Append(Level.pauseButton), g => Assert.False(g.activeSelf));
	}

	[Fact]
	public void PauseAndResumeStopAndRunTheLevel()
	{
		GameController controller = LoadLevel1();
		controller.PauseBtnClick();
		Frames(100);
		Assert.True(Level.pauseDialog.activeSelf && GameController.isPaused);
		Assert.All(Level.carControls.Concat(Level.uiItems).Append(Level.pauseButton), g => Assert.False(g.activeSelf));
		Assert.Equal("0", TextOf("Seconds"));
		controller.OnResumeClick();
		// Eight 0.25 s frames after resuming take 2 s off 10:00, while the 100 paused frames took
		// nothing.
		Frames(8, 0.25f);
		Assert.False(Level.pauseDialog.activeSelf || GameController.isPaused);
		Assert.All(Level.carControls.Concat(Level.uiItems).Append(Level.pauseButton), g => Assert.True(g.activeSelf));
		Assert.Equal(("9", "58"), (TextOf("Minutes"), TextOf("Seconds")));
		Assert.Equal("touch", LastSound(controller.gameObject));
	}

	[Fact]
	public void RestartNextAndMenuLoadTheirLevelsRunning()
	{
		GameController first = LoadLevel1();
		first.GameOverMessage(3);
		first.OnRestartClick();
		Assert.NotSame(first, Level.controller);
		Frames(2);
		Level.controller.GameOverMessage(2);
		Level.controller.OnNextClick();
		Frames(2, 0.25f);
		Frames(8, 0.25f);
		Assert.Equal(("2", 1f), (Level.levelNumber.text, Time.timeScale));
		Assert.Equal(("9", "58"), (TextOf("Minutes"), TextOf("Seconds")));
		Level.controller.OnMenuClick();
		Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("rateus"), PlayerPrefs.GetInt("ad_flag")));
		Assert.True(GameController.FromReturn);
	}

	[Fact]
	public void PauseMenuAdButtonsShowTheInterstitialUnlessAdsAreRemoved()
	{
		// FromReturn is cleared first so the menu-ad call is seen setting it; with RemoveAds 1 no
		// interstitial is counted, with 0 one is.
		GameController controller = LoadLevel1();
		int shown = MoPubAds.shown;
		GameController.FromReturn = false;
		PlayerPrefs.SetInt("RemoveAds", 1);
		controller.ShowAdMenuPause();
		Assert.True(GameController.FromReturn);
		Assert.Equal(shown, MoPubAds.shown);
		PlayerPrefs.SetInt("RemoveAds", 0);
		controller.ShowAdRestartPause();
		Assert.Equal(shown + 1, MoPubAds.shown);
	}

	[Fact]
	public void CarControlsUiItemsAndSteeringHideAndShow()
	{
		GameController controller = LoadLevel1();
		// Steering is not among carControls, and the basic-UI pair covers both carControls and
		// uiItems.
		controller.HideCarControls();
		Assert.All(Level.carControls, g => Assert.False(g.activeSelf));
		Assert.All(Level.uiItems, g => Assert.True(g.activeSelf));
		controller.ShowCarControls();
		controller.HideSteering();
		Assert.All(Level.carControls, g => Assert.True(g.activeSelf));
		Assert.False(Level.steering.activeSelf);
		controller.HideBasicUI();
		Assert.All(Level.carControls.Concat(Level.uiItems), g => Assert.False(g.activeSelf));
		controller.ShowBasicUI();
		Assert.All(Level.carControls.Concat(Level.uiItems), g => Assert.True(g.activeSelf));
	}

	[Fact]
	public void TimerShowsTheTimeLeftAndEndsTheLevelOnce()
	{
		GameController controller = LoadLevel1();
		// 125 one-second frames leave 475 s, shown as 7 and 55, and store 125; the level ends on
		// the 600th second, and with time restarted the fail sound still plays only once.
		Frames(125, 1f);
		Assert.Equal(("7", "55", 125), (TextOf("Minutes"), TextOf("Seconds"), PlayerPrefs.GetInt("time")));
		Frames(474, 1f);
		Assert.False(GameController.isGameover);
		Frames(1, 1f);
		Assert.True(GameController.isGameover);
		Assert.Equal("timeup", Level.gameDialog.GetComponent<UnityEngine.UI.Image>().sprite.name);
		Time.timeScale = 1;
		Frames(10, 1f);
		Assert.Single(controller.GetComponent<AudioSource>().played, c => c.name == "fail");
	}

	[Fact]
	public void TimerLeavesOutPausesAndShiftsItsStart()
	{
		LoadLevel1();
		Timer timer = GameObject.Find("TimerGame").GetComponent<Timer>();
		Frames(10, 1f);
		// The 20 paused seconds are left out, so elapsed is 10 and then 15; Increment(5) then
		// Decrement(2) take 15 to 12, so Increment shifts the start later, and Increment(100) past
		// the present reads 0 rather than negative.
		timer.pause();
		Frames(20, 1f);
		Assert.Equal(10f, timer.GetElapsedSeconds(), 2);
		timer.resume();
		Frames(5, 1f);
		Assert.Equal(15, timer.GetElapsedTime());
		timer.Increment(5);
		timer.Decrement(2);
		Assert.Equal(12f, timer.GetElapsedSeconds(), 2);
		timer.Increment(100);
		Assert.Equal(0f, timer.GetElapsedSeconds());
	}
}
