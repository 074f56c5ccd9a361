/*
 * Drives whole scenes through Host.Run lines, as a player would. The tests check the printed
 * console text, GUI.drawn, PlayerPrefs and script fields. The constructor puts the engine's
 * globals back before each test: a new prefs file, a captured console, normal time, no pending
 * tap, no quit, and the scene builder. Each test then loads its own scene. Run returns only what
 * its lines printed, so each check sees a single step's output.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, through the scenes the start builds and the input lines it takes;
// then the branches those jobs rest on.
public class JobTests : IDisposable {
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// GetTempFileName creates an empty file, which PlayerPrefs reads as no keys. Dispose
		// deletes it.
		PlayerPrefs.path = Path.GetTempFileName();
		// Every play, stop, ad and load line lands in this writer.
		Console.SetOut(output);
		// A test that ended paused would otherwise leave the time scale at 0.
		Time.timeScale = 1;
		GUI.tap = null;
		Application.quit = false;
		Application.Build = Scenes.Build;
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
	}

	// Runs the input lines and returns what they printed.
	string Run(params string[] lines)
	{
		// The writer only grows, so the new text starts at its old length.
		var start = output.ToString().Length;
		foreach (var line in lines)
			Host.Run(line);
		return output.ToString().Substring(start);
	}

	static T Get<T>(string name) where T : Component
	{
		return Host.Find(name).GetComponent<T>();
	}

	static bool Drawn(string draw)
	{
		// A prefix match lets a check leave out the trailing rect numbers.
		return GUI.drawn.Any(d => d.StartsWith(draw));
	}

	static int Count(string text, string line)
	{
		// Trimming lets indented Show lines count too.
		return text.Split('\n').Count(l => l.Trim() == line);
	}

	[Fact]
	public void MenuSettingsSwitchSoundAndMusicAndLast()
	{
		Application.Load(0);
		// "wait 0.04" is two frames, and Start runs in the first.
		Assert.Contains("play menu_music", Run("wait 0.04"));
		var off = Run("tap 50 600", "wait 0.04", "tap 50 700", "wait 0.04");
		// 1 is the muted setting: no click plays while it holds, and the next tap sets 0 and
		// clicks.
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Contains("stop menu_music", off);
		Assert.DoesNotContain("play click", off);
		var on = Run("tap 50 600", "wait 0.04");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Contains("play click", on);
		// The reload reads "Music 1" back from the file, so the menu music stays silent.
		Application.Load(0);
		Assert.DoesNotContain("play menu_music", Run("wait 0.04"));
		Assert.Contains("Music 1", File.ReadAllLines(PlayerPrefs.path));
		// The click is played before the music restarts.
		Assert.Equal("play click\nplay menu_music\n", Run("tap 50 700", "wait 0.04"));
	}

	[Fact]
	public void LevelPickerLoadsAnUnlockedLevelAndOnlyClicksALockedOne()
	{
		// Unlocks level 3 before the menu reads the prefs.
		PlayerPrefs.SetInt("Level3", 1);
		Application.Load(0);
		Run("wait 0.04", "tap 900 400", "wait 0.04");
		Assert.Equal(20, GUI.drawn.Count(d => d.StartsWith("button level_btn")));
		// The buttons are 160 by 159, with level 3 two columns right of level 1 at x 320.
		Assert.True(Drawn("button level_btn \"1\" 0 162 160 159") && Drawn("button level_btn \"3\" 320 162"));
		Assert.True(Drawn("button level_btn_locked \"5\" 640 162") && Drawn("button level_btn_locked \"20\" 800 479"));
		// The tap at (700, 240) lands on the locked level 5 button (x 640 to 800). It only clicks,
		// with no load even after a second.
		Assert.Equal("play click\n", Run("tap 700 240", "wait 1"));
		// The tap hits level 3 (x 320 to 480). The load comes after more than 0.4 s but within 0.6
		// s.
		var load = Run("tap 400 240", "wait 0.4");
		Assert.Equal("play click\nad: admob banner hidden\n", load);
		Assert.Contains("load level 3 Level3", Run("wait 0.2"));
	}

	[Fact]
	public void LevelStartHoldsTheClockAndHudForFiveSeconds()
	{
		Application.Load(1);
		// For the first second nothing is drawn and Controls stays off.
		Assert.Contains("play level_music", Run("wait 1"));
		Assert.False(Host.Find("Controls").active);
		Assert.Empty(GUI.drawn);
		Assert.Equal(60, Get<GameControl>("GameControl").time_);
		Run("wait 4.4");
		Assert.True(Host.Find("Controls").active);
		// After 5.4 s the clock shows 00:59, so it counts down from time_ 60 once the hold is
		// over.
		Assert.True(Drawn("label \"00:59\" 1020 20") && Drawn("label \"0\" 0 90") && Drawn("label \"0\" 0 20"));
	}

	[Fact]
	public void DroppingAListedItemScoresAndPutsItAway()
	{
		Application.Load(1);
		// 5.1 s is just past the start hold. Most tests below wait this long first.
		Run("wait 5.1");
		var drop = Run("trigger Box Cheese");
		var control = Get<GameControl>("GameControl");
		// One cheese gives 10 points, one item, and marks slot 0.
		Assert.Equal(new[] { 10, 1, 1 }, new[] { control.points_, control.item_num, control.item_drop_chk[0] });
		Assert.False(Host.Find("Cheese").active);
		Assert.Equal("play points\nplay drop\n", drop);
		// A drop right after the last one prints nothing. The same cheese again, 0.3 s later, also
		// prints nothing. Bread after the pause scores, giving 20.
		Assert.Equal("", Run("trigger Box Bread"));
		Assert.Equal("", Run("wait 0.3", "trigger Box Cheese"));
		Run("trigger Box Bread");
		Assert.Equal(new[] { 20, 2 }, new[] { control.points_, control.item_num });
	}

	[Fact]
	public void AWrongDropUsesAChance()
	{
		Application.Load(1);
		// Chance_ goes from 2 to 1. The game goes on and the rat keeps its idle state.
		Run("wait 5.1", "trigger Box Bone", "wait 0.1");
		Assert.Equal(1, Get<GameControl>("GameControl").Chance_);
		Assert.False(Get<GameControl>("GameControl").gameOver_);
		Assert.Equal("Base Layer.idle", Get<Animator>("Rat").state);
	}

	[Fact]
	public void TheRatDiesOnAWrongDropWithNoChanceLeftAndOnTheCocoon()
	{
		foreach (var wrong in new[] { "Bone", "Cocoon" })
		{
			Application.Load(1);
			// Set before any frame runs. Bone needs no chances left to kill, while the cocoon
			// kills with 2.
			Get<GameControl>("GameControl").Chance_ = wrong == "Bone" ? 0 : 2;
			Run("wait 5.1", "trigger Box " + wrong, "wait 0.1");
			Assert.True(Get<GameControl>("GameControl").youlose_);
			Assert.Equal("Base Layer.dead", Get<Animator>("Rat").state);
		}
	}

	[Fact]
	public void LosingOnTimeOutKillsTheRatAndShowsTheFailScreen()
	{
		Application.Load(1);
		// Moving the rat off the origin makes the enemy's position check below meaningful. 65.1 s
		// covers the 5 s hold and the 60 s clock.
		Run("move Rat 1 0 2", "wait 0.04");
		var loss = Run("wait 65.1");
		Assert.Equal(new[] { "ad: heyzap start YOUR_HEYZAP_PUBLISHER_ID", "ad: heyzap interstitial", "play lose", "play dead" }, loss.Split('\n').Where(l => l != "").ToArray());
		Assert.True(Host.Find("Enemy").active);
		Assert.Equal(Host.Find("Rat").transform.position, Host.Find("Enemy").transform.position);
		// The loss pulls the camera back from its distance of 2 to 4.
		Assert.Equal(4, Get<CameraFollow>("Main Camera").distance);
		Assert.False(Drawn("texture fail_bg"));
		// The fail screen waits 4 more seconds.
		Run("wait 4");
		Assert.True(Drawn("texture fail_bg") && Drawn("button menu_btn \"\" 503 449") && Drawn("button retry_btn \"\" 660 449"));
		// Retry at x 700 (button from 660) reloads level 1. Menu at x 550 (button from 503) loads
		// the menu.
		Assert.Contains("load level 1 Level1", Run("tap 700 490", "wait 0.04"));
		Assert.Contains("load level 0 Menu", Run("wait 5.1", "trigger Box Cocoon", "wait 4.1", "tap 550 490", "wait 0.04"));
	}

	[Fact]
	public void WinningScoresTheBonusKeepsTheBestAndLoadsTheNextLevel()
	{
		Application.Load(1);
		Assert.Contains("play win", Run("wait 5.1", "trigger Box Cheese", "wait 0.3", "trigger Box Bread", "wait 0.3", "trigger Box Apple", "wait 0.04"));
		// Total 5930 is 30 points plus a 5900 bonus. With empty prefs it is also the best score.
		Assert.True(Drawn("label \"Points: 30\"") && Drawn("label \"Time Bonus: 5900\""));
		Assert.True(Drawn("label \"Total Points: 5930\"") && Drawn("label \"Highest Points: 5930\""));
		Assert.Equal(5930, PlayerPrefs.GetInt("p_level1"));
		// Three seconds after the win, Level2 is unlocked and level 2 is loaded.
		Run("wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void WinningLevel20ShowsBothEndTitlesThenTheMenu()
	{
		Application.Load(20);
		// Level 20 shows texture1_, then texture2_ in its place, then the menu, and unlocks no
		// Level21.
		Run("wait 5.1", "trigger Box Cheese", "wait 0.3", "trigger Box Bread", "wait 0.3", "trigger Box Apple", "wait 5.1");
		Assert.True(Drawn("texture texture1_"));
		Run("wait 6");
		Assert.True(Drawn("texture texture2_") && !Drawn("texture texture1_"));
		Assert.Equal(20, Application.loadedLevel);
		Run("wait 4");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("Level21"));
	}

	[Fact]
	public void PauseStopsTimeAndResumesRetriesOrGoesToTheMenu()
	{
		Application.Load(1);
		// The pause button is at (1200, 740). Pausing also starts an ad load.
		var pause = Run("wait 5.1", "tap 1200 740", "wait 1");
		var control = Get<GameControl>("GameControl");
		Assert.Contains("ad: adcontroller init YOUR_AD_SECTION_ID\nad: adcontroller load\n", pause);
		// Only about 0.1 s of clock runs before the pause, and the paused second doesn't count, so
		// more than 59.8 is left.
		Assert.True(control.pause_ && Time.timeScale == 0 && control.time_ > 59.8f);
		Assert.True(Drawn("button menu_btn \"\" 445 449") && Drawn("button retry_btn \"\" 582 449") && Drawn("button resume_btn \"\" 718 449"));
		// Resume at x 770. The second that follows runs the clock below 59.2.
		Run("tap 770 490", "wait 1");
		Assert.True(!control.pause_ && Time.timeScale == 1 && control.time_ < 59.2f);
		// Retry is at x 640 and menu at x 500. Leaving a pause by the menu or by Escape puts the
		// time scale back to 1.
		Assert.Contains("load level 1 Level1", Run("tap 1200 740", "wait 0.04", "tap 640 490", "wait 0.04"));
		Assert.Contains("load level 0 Menu", Run("wait 5.1", "tap 1200 740", "wait 0.04", "tap 500 490", "wait 0.04"));
		Assert.Equal(1, Time.timeScale);
		Application.Load(1);
		Assert.Contains("load level 0 Menu", Run("wait 5.1", "tap 1200 740", "wait 0.04", "key Escape", "wait 0.04"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseHoldsTheWaitBeforeTheFailScreen()
	{
		Application.Load(1);
		// Ten paused seconds don't shorten the 4 s wait, since WaitForSeconds counts scaled time.
		// The fail screen appears only 4 s after resuming.
		Run("wait 5.1", "trigger Box Cocoon", "tap 1200 740", "wait 10", "tap 770 490", "wait 0.04");
		Assert.False(Drawn("texture fail_bg"));
		Run("wait 4");
		Assert.True(Drawn("texture fail_bg"));
	}

	[Fact]
	public void EscapeLeavesThePickerThenQuitsAndLeavesALevel()
	{
		Application.Load(0);
		// The first Escape closes the picker back to the main menu. A second Escape quits.
		Run("wait 0.04", "tap 900 400", "wait 0.04", "key Escape", "wait 0.04");
		Assert.True(Get<MainUI>("MainUI").main_bool);
		Assert.False(Application.quit);
		Assert.Contains("quit", Run("key Escape", "wait 0.04"));
		Assert.True(Application.quit);
		// Cleared because Host's wait loop stops stepping once quit is set.
		Application.quit = false;
		Application.Load(1);
		Assert.Contains("load level 0 Menu", Run("key Escape", "wait 0.04"));
	}

	[Fact]
	public void PointsPopupStartsLowAndOpaqueThenRisesAndFades()
	{
		Application.Load(1);
		Assert.Contains("play points", Run("wait 5.1", "trigger Box Cheese"));
		var points = Host.Find("Points");
		// The popup starts at local y -2, fully opaque. Three seconds later it is near 0.5 and
		// fully faded.
		Assert.Equal(-2, points.transform.localPosition.y);
		Assert.Equal(1, points.renderer.material.color.a);
		Run("wait 3");
		Assert.InRange(points.transform.localPosition.y, 0.5f, 0.52f);
		Assert.True(points.renderer.material.color.a <= 0);
	}

	[Fact]
	public void ConveyorRatCarriesAnItemFromPickToDrop()
	{
		Application.Load(1);
		var rat = Host.Find("MainRat");
		var carrier = rat.GetComponent<MainRat>();
		// Passing walldrop and then wallPick leaves the rat facing yaw 0 and carrying a clone. The
		// clone is a child of the rat, at scale 0.2, and in the scene.
		Run("wait 0.04", "trigger MainRat walldrop", "trigger MainRat wallPick");
		Assert.Equal(0, rat.transform.eulerAngles.y);
		var item = carrier.item_;
		Assert.Contains(item.name, carrier.items.Select(i => i.name + "(Clone)"));
		Assert.Same(rat.transform, item.transform.parent);
		Assert.Equal(0.2f, item.transform.localScale.x);
		Assert.Contains(item, Application.objects);
		Run("trigger MainRat walldrop");
		// The next walldrop turns the rat to yaw 180 and removes the clone. The begin bool is set
		// for one frame.
		Assert.Equal(180, rat.transform.eulerAngles.y, 3);
		Assert.DoesNotContain(item, Application.objects);
		Assert.True(carrier.anim.GetBool("begin"));
		Assert.Equal("Base Layer.idle02", carrier.anim.state);
		Run("wait 0.04");
		Assert.False(carrier.anim.GetBool("begin"));
	}

	[Fact]
	public void PlayerRatLoopsTheRunClipStopsItAtIdleAndDiesOnce()
	{
		Application.Load(1);
		// The run clip lasts 1 s, so it plays once in 0.9 s and once more by 1.1 s.
		Assert.Equal(1, Count(Run("anim Rat run", "wait 0.9"), "play run"));
		Assert.Equal(1, Count(Run("wait 0.2"), "play run"));
		Assert.Equal("stop run\n", Run("anim Rat idle04", "wait 0.04"));
		Assert.Equal(1, Count(Run("anim Rat dead", "wait 2"), "play dead"));
	}

	[Fact]
	public void EnemyTurnsByYawOnlyAndAttacksWithinReach()
	{
		Application.Load(1);
		// Moved while still inactive. After one active frame the enemy faces the camera by yaw
		// alone.
		Run("wait 0.04", "move Enemy 3 0 10");
		var enemy = Host.Find("Enemy");
		enemy.active = true;
		Run("wait 0.04");
		var to = Host.Find("Main Camera").transform.position - enemy.transform.position;
		var yaw = (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI) + 360;
		Assert.Equal(new[] { 0, yaw, 0 }, new[] { enemy.transform.eulerAngles.x, enemy.transform.eulerAngles.y, enemy.transform.eulerAngles.z }, new FloatNear());
		Assert.False(enemy.GetComponent<Animator>().GetBool("Attack"));
		// With the rat at the origin the camera sits near (0, 1, -1.73). From (3, 0, 10) that is
		// about 12.1 away, beyond t_dis 5. From (0, 0, 1) it is about 2.9, close enough to attack.
		Run("move Enemy 0 0 1", "wait 0.04");
		Assert.True(enemy.GetComponent<Animator>().GetBool("Attack"));
	}

	[Fact]
	public void LookAtTurnsItsObjectToFaceTheCamera()
	{
		Application.Load(1);
		Run("move Points 2 0 3", "wait 0.04");
		var points = Host.Find("Points").transform;
		var to = Host.Find("Main Camera").transform.position - points.position;
		Assert.True((points.forward - to * (1 / to.magnitude)).magnitude < 0.001f);
	}

	[Fact]
	public void DragSoundStopsTheSpinOnTheCocoonThenEasesTheDrag()
	{
		Application.Load(1);
		Run("wait 0.04");
		var body = Host.Find("Cheese").rigidbody;
		body.angularVelocity = new Vector3(1, 2, 3);
		Run("collide Cheese Bread");
		Assert.Equal(2, body.angularVelocity.y);
		Run("collide Cheese Cocoon");
		// The cocoon stops the spin and sets the drag to 100. It eases to 60 after two frames and
		// is back at 0.05 after five more.
		Assert.Equal(new[] { 0f, 100 }, new[] { body.angularVelocity.magnitude, body.angularDrag });
		Run("wait 0.04");
		Assert.Equal(60, body.angularDrag, 3);
		Run("wait 0.1");
		Assert.Equal(0.05f, body.angularDrag);
	}

	[Fact]
	public void AdsShowAtTheMenuAndChartboostOnEveryEscapeRelease()
	{
		Application.Load(0);
		var start = Run("wait 0.1");
		foreach (var ad in new[] { "admob interstitial shown", "chartboost init YOUR_CHARTBOOST_APP_ID", "chartboost interstitial Default", "heyzap start YOUR_HEYZAP_PUBLISHER_ID", "heyzap interstitial" })
			Assert.Equal(1, Count(start, "ad: " + ad));
		// One 0.02 s frame makes the key "down". The next makes it "up", and only then does the
		// interstitial show.
		var escape = Run("tap 900 400", "wait 0.04", "key Escape", "wait 0.02");
		Assert.DoesNotContain("chartboost", escape);
		Assert.Equal("ad: chartboost interstitial Default\n", Run("wait 0.02"));
	}

	// Angles compared in degrees, a full turn apart counting as equal.
	class FloatNear : System.Collections.Generic.IEqualityComparer<float> {
		/// <summary>
		/// The gap is folded into a half turn: 359.995 against 0.001 gives 359.994, then 0.006,
		/// which counts as equal.
		/// </summary>
		public bool Equals(float a, float b) { var d = Math.Abs(a - b) % 360; return Math.Min(d, 360 - d) < 0.01f; }
		/// <summary>
		/// A constant hash leaves every comparison to Equals.
		/// </summary>
		public int GetHashCode(float f) { return 0; }
	}
}
