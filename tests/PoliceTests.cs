/*
 * Police-mission checks: tests build a minimap icon, a reward screen, a time bomb or a
 * joystick-driven policeman from named objects, step frames, and check what each script shows,
 * hides or writes to the dialogue text. Objects a script should reveal start inactive through
 * Hidden, so turning on shows in activeSelf. The bomb test writes TimeBombBlast's private num by
 * reflection to fix which wire is safe.
 */
using System;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PoliceTests : SceneTest
{
	static GameObject MapIcon()
	{
		// A map item added beside a minimap yields a button clone after one frame; the tests keep
		// it to see whether a mission hides it.
		Make("MiniMap").AddComponent<bl_MiniMap>();
		Make("Target").AddComponent<bl_MiniMapItem>();
		Frames(1);
		return GameObject.Find("Item[Button](Clone)");
	}

	static string Message() => GameObject.Find("_GameManager").GetComponent<DialogueManager>().dialogueText.text;

	static GameObject Hidden(string name)
	{
		GameObject g = Make(name);
		g.SetActive(false);
		return g;
	}

	[Fact]
	public void PositionByLevelPutsThePlayerAtTheLevelsStart()
	{
		// CurrentLevel 1 picks positions[1], so the player takes that transform's position and its
		// 90-degree turn about y.
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PositionByLevel player = Make("Player").AddComponent<PositionByLevel>();
		player.positions = new[] { Make("Start0", 1).transform, Make("Start1", 2, 0, 3).transform };
		player.positions[1].rotation = Quaternion.Euler(0, 90, 0);
		Frames(1);
		Assert.Equal(new Vector3(2, 0, 3), player.transform.position);
		Assert.Equal(Quaternion.Euler(0, 90, 0), player.transform.rotation);
	}

	[Fact]
	public void RemoveAdsButtonHidesOnceAdsAreRemoved()
	{
		RemoveButton remove = Make("Menu").AddComponent<RemoveButton>();
		remove.removeAdsButton = Make("RemoveAdsButton");
		Frames(1);
		Assert.True(remove.removeAdsButton.activeSelf);
		PlayerPrefs.SetInt("RemoveAds", 1);
		Frames(1);
		Assert.False(remove.removeAdsButton.activeSelf);
	}

	static RewardVideos Reward()
	{
		RewardVideos reward = Make("Reward").AddComponent<RewardVideos>();
		reward.rewardScreen = Make("RewardScreen");
		reward.playobj = Hidden("Play");
		reward.reversebtn = Hidden("Reverse");
		Frames(1);
		return reward;
	}

	[Fact]
	public void AWatchedVideoRewardsAndWithNoneLoadedWatchingDoesNothing()
	{
		// The first call closes the screen and shows both buttons; a second call after putting
		// them back leaves them as they are.
		RewardVideos reward = Reward();
		reward.watchVideo();
		Assert.False(reward.rewardScreen.activeSelf);
		Assert.True(reward.playobj.activeSelf && reward.reversebtn.activeSelf);
		reward.rewardScreen.SetActive(true);
		reward.playobj.SetActive(false);
		reward.watchVideo();
		Assert.True(reward.rewardScreen.activeSelf);
		Assert.False(reward.playobj.activeSelf);
	}

	[Fact]
	public void SkippingTheVideoEndsInACrash()
	{
		LoadLevel1();
		RewardVideos reward = Reward();
		Time.timeScale = 0;
		reward.skipVideoWatch();
		Assert.False(reward.rewardScreen.activeSelf);
		Assert.Equal("crashed", Level.gameDialog.GetComponent<Image>().sprite.name);
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(1, 0)]
	[InlineData(0, 1)]
	[InlineData(0, 2)]
	public void TheSafeWireFreesTheGangsterAndAWrongOneBlasts(int safe, int cut)
	{
		LoadLevel1();
		GameObject icon = MapIcon();
		TimeBombBlast bomb = Make("Bomb").AddComponent<TimeBombBlast>();
		bomb.BombDialogue = Make("BombDialogue");
		bomb.Explosion = Hidden("Explosion");
		bomb.ragdollObj = Hidden("Ragdoll");
		bomb.playerBody = Make("PlayerBody");
		bomb.gangster = Hidden("Gangster");
		bomb.a_s = bomb.gameObject.AddComponent<AudioSource>();
		bomb.blast_sound = new AudioClip { name = "blast" };
		// timeScale 0 before the bomb starts, so the cut can be seen putting it back to 1.
		Time.timeScale = 0;
		Frames(1);
		// Index 0, 1 or 2 names the safe wire in the same order as the red, green and blue array
		// the cut is taken from.
		typeof(TimeBombBlast).GetField("num", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(bomb, safe);
		new Action[] { bomb.RedWire, bomb.GreenWire, bomb.BlueWire }[cut]();
		bool blast = safe != cut;
		Assert.False(bomb.BombDialogue.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(blast, bomb.Explosion.activeSelf && bomb.ragdollObj.activeSelf && !bomb.playerBody.activeSelf);
		// The outcome lands between 99 and 101 frames after the cut: a blast opens the game-over
		// dialog, a defusal shows the gangster, hides bomb and icon and sets the message.
		Frames(99);
		Assert.True(bomb.gameObject.activeSelf && icon.activeSelf && !Level.gameDialog.activeSelf);
		Frames(2);
		Assert.Equal(blast, Level.gameDialog.activeSelf);
		Assert.Equal(!blast, bomb.gangster.activeSelf && !icon.activeSelf && !bomb.gameObject.activeSelf);
		Assert.Equal(blast ? null : "You have sucessfully difused this bomb, now kill smuggler", Message());
	}

	static policemanBehaviour Policeman(SimpleJoystick left, SimpleJoystick right)
	{
		// The man starts 0.5 above the height of 1 where he is found at rest, and the right
		// stick's own axis names keep its input apart from the left stick's.
		GameObject ground = Make("Ground", 0, -0.5f, 0);
		ground.transform.localScale = new Vector3(100, 1, 100);
		ground.AddComponent<Collider>();
		GameObject man = Make("Policeman", 0, 1.5f, 0);
		man.transform.localScale = new Vector3(1, 2, 1);
		man.AddComponent<CharacterController>();
		man.AddComponent<Animator>();
		man.AddComponent<AudioSource>();
		policemanBehaviour police = man.AddComponent<policemanBehaviour>();
		police.blastDialogue = Hidden("BlastDialogue");
		police.gangster = Hidden("Gangster");
		police.fireBtn = Make("FireButton");
		right.HorizontalAxisName = "Horizontal1";
		right.VerticalAxisName = "Vertical1";
		return police;
	}

	static string Flags(policemanBehaviour police)
	{
		Animator anim = police.GetComponent<Animator>();
		// Set animator bools are joined by name, then +fire when the fire button shows and +steps
		// when the audio source is on, as in isrun+steps.
		string flags = "";
		foreach (string flag in new[] { "iswalk", "isrun", "isfire", "isidle" })
			if (anim.GetBool(flag))
				flags += flag;
		return flags + (police.fireBtn.activeSelf ? "+fire" : "") + (police.GetComponent<AudioSource>().enabled ? "+steps" : "");
	}

	[Fact]
	public void SticksWalkRunBackUpAndTurnThePoliceman()
	{
		SimpleJoystick left = Make("LeftStick").AddComponent<SimpleJoystick>(), right = Make("RightStick").AddComponent<SimpleJoystick>();
		policemanBehaviour police = Policeman(left, right);
		Transform man = police.transform;
		Frames(10);
		Assert.Equal(1f, man.position.y);
		Assert.Equal("isidle+fire", Flags(police));
		police.Fire();
		Frames(1);
		Assert.Equal("isfire+fire", Flags(police));
		// The walk and run flags hold on every frame while the stick stays in the band.
		left.Drag(new Vector3(0, 0.5f));
		Frames(49);
		Assert.Equal("iswalk", Flags(police));
		Assert.Equal(1.96f, man.position.z, 0.01f);
		// Full forward runs with step sounds; 51 more frames add 4.896, 0.096 a frame.
		left.Drag(new Vector3(0, 1));
		Frames(50);
		Assert.Equal("isrun+steps", Flags(police));
		Frames(1);
		Assert.Equal("isrun+steps", Flags(police));
		Assert.Equal(6.856f, man.position.z, 0.01f);
		// Full back also runs, but 50 frames go back only 2, the same 0.04 a frame as walking.
		left.Drag(new Vector3(0, -1));
		Frames(50);
		Assert.Equal("isrun+steps", Flags(police));
		Assert.Equal(4.856f, man.position.z, 0.01f);
		// Releasing the left stick and pushing the right one sideways only turns him; the heading
		// is measured from +z toward +x in degrees.
		left.Drag(Vector3.zero);
		right.Drag(new Vector3(1, 0));
		Frames(50);
		// 50 degrees from the stick and 1 from Fire.
		Assert.Equal(51f, MathF.Atan2(man.forward.x, man.forward.z) * 180 / MathF.PI, 0.01f);
	}

	/// <summary>
	/// Level 0 shows the blast dialogue and leaves the rest as it was; levels 1, 4 and 8 instead
	/// set a message, reveal the gangster and hide the trigger and map icon.
	/// </summary>
	[Theory]
	[InlineData(0, null)]
	[InlineData(1, "You have successfully found illegal weapons, now kill weapon dealer")]
	[InlineData(4, "You have successfully found illegal drugs, now kill drugs dealer")]
	[InlineData(8, "You have successfully found illegal gold and diamond, now kill smuggler")]
	public void TheBlastTriggerDoesWhatTheLevelSays(int level, string message)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		LoadLevel1();
		GameObject icon = MapIcon();
		SimpleJoystick left = Make("LeftStick").AddComponent<SimpleJoystick>();
		policemanBehaviour police = Policeman(left, Make("RightStick").AddComponent<SimpleJoystick>());
		GameObject blast = Make("Blast", 0, 1, 4, "blast");
		blast.AddComponent<Collider>().isTrigger = true;
		// Walking at 0.04 a frame reaches the trigger 4 ahead; meeting it stops time with him
		// between 3 and 3.1 along z.
		left.Drag(new Vector3(0, 0.5f));
		Frames(100);
		Assert.Equal(0f, Time.timeScale);
		Assert.InRange(police.transform.position.z, 3f, 3.1f);
		Assert.Equal(message == null, police.blastDialogue.activeSelf);
		Assert.Equal(message == null, blast.activeSelf && icon.activeSelf && !police.gangster.activeSelf);
		Assert.Equal(message, Message());
		if (message != null)
		{
			GameObject.Find("_GameManager").GetComponent<DialogueManager>().OnCloseClick();
			Assert.Null(GameObject.Find("DialoguePanel"));
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
