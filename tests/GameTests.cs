/*
 * The tests play the game end to end: each one feeds text commands to Program.Run and then checks
 * scene objects found by name, PlayerPrefs, the console output and files on disk. The constructor
 * resets shared state before every test, so each test begins from a first run in the menu. Play
 * runs command lines in order, and Load changes scene and waits out the fade. Console, the prefs
 * file and the engine are process-wide, so the assembly attribute turns off parallel runs to keep
 * tests from sharing that state.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example's scenes and commands, as a player would.
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for each test, so this writer collects only the current test's
	/// output, and the Contains checks search everything written since the constructor ran.
	/// </summary>
	StringWriter output = new StringWriter();

	// Every test starts the game on a first run, in the menu scene, signed out, with its output kept.
	public GameTests () {
		// Removing the saved prefs is what makes the first-run defaults appear, such as deviceID,
		// controlType 4 and level1e unlocked.
		File.Delete("playerprefs.txt");
		// All assertions on reported events ("object=...&"), "Ad shown" and "Quit" read from this
		// redirected writer.
		Console.SetOut(output);
		// Starting signed out lets the Google Play test show that a tap signs the player in.
		PlayGamesPlatform.Activate().SignOut();
		Engine.Start(Scenes.names, Scenes.Build);
		// One frame runs before any test body, so the menu scene's startup values are already set
		// when the first asserts read them.
		Engine.Frame();
	}

	/// <summary>
	/// The getter runs Find on every access, so after a scene load it returns the new scene's
	/// object and not one from the scene before.
	/// </summary>
	static DBUI ui { get { return Program.Find<DBUI>("DBUI"); } }
	static DBPlayer player { get { return Program.Find<DBPlayer>("aPlayer"); } }

	/// <summary>
	/// Each line is one command, such as "tap Method arg", "wait seconds" or "enter tag x y z", and
	/// the lines run strictly in order.
	/// </summary>
	static void Play (params string[] lines) {
		foreach (string line in lines) {
			Program.Run(line);
		}
	}

	// Loads a scene and waits out its fade.
	static void Load (string scene) {
		Application.LoadLevel(scene);
		// 2.2 s outlasts the fade: the first test still sees "Fade" at 1.9 s and sees "Playing" by
		// 2.1 s.
		Play("wait 2.2");
	}

	[Fact]
	public void StartingASceneSetsTheFirstRunDefaultsAndFadesIn () {
		Assert.Matches("deviceID=[A-Za-z0-9]{8}", File.ReadAllText("playerprefs.txt"));
		Assert.Equal(4, PlayerPrefs.GetInt("controlType"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1e"));
		Assert.Equal("0", ui.gemText.text);
		Assert.Equal("Version: 1.025", ui.versiontext.text);
		Assert.Equal("", ui.ingameleveltext.text);
		Assert.True(ui.mainmenucanvas.activeSelf);
		Assert.False(ui.pausecanvas.activeSelf || ui.control4canvas.activeSelf);
		// At 1.9 s the scene is still fading in, and 0.2 s later it is playing.
		Play("wait 1.9");
		Assert.Equal("Fade", ui.gameState);
		Play("wait 0.2");
		Assert.Equal("Playing", ui.gameState);

		// The control type picked in the menu carries into the level, where control canvas 2 shows
		// in place of canvas 4.
		Play("tap SetControlType 2");
		Load("level2h");
		Assert.Equal("Level 2 - difficulty (hard)", ui.ingameleveltext.text);
		Assert.True(ui.control2canvas.activeSelf && ui.pausecanvas.activeSelf);
		Assert.False(ui.control4canvas.activeSelf || ui.mainmenucanvas.activeSelf);
	}

	[Fact]
	public void ANewerBuildOnTheServerShowsTheUpdateButtonFromTheNextLoad () {
		// The server build (1030) is newer than the running one (1025), but the button only
		// appears after the next scene load.
		Assert.Equal(1030, PlayerPrefs.GetInt("latestGameBuild"));
		Assert.False(ui.updatebutton.activeSelf);
		Load("level0");
		Assert.True(ui.updatebutton.activeSelf);
		Play("tap UpdateThisGame", "tap RateThisGame");
		Assert.Contains("object=update&", output.ToString());
		Assert.Contains("object=rate&", output.ToString());
		Assert.Contains("OpenURL: market://details?id=", output.ToString());

		// When the stored server build matches the running build, the button stays hidden after a
		// load.
		PlayerPrefs.SetInt("latestGameBuild", 1025);
		Load("level0");
		Assert.False(ui.updatebutton.activeSelf);
	}

	[Fact]
	public void AnUnlockedLevelLoadsAndALockedOneClearsTheLoadingText () {
		Text loading = Program.Find<Text>("LoadingLevel");
		loading.text = "Loading Level 1 (Easy) ...";
		// On a first run level 2 at difficulty 1 is locked, so the loading text is cleared and the
		// menu scene stays loaded.
		Play("tap SetLevelSelected 2", "tap SetDifficultySelected 1", "tap LoadLevelDiff");
		Assert.Equal("", loading.text);
		Assert.Equal("level0", Application.loadedLevelName);

		Play("tap ShowLevelsMenu", "tap SetLevelSelected 1");
		Assert.True(ui.levelcanvas.activeSelf);
		// This calls the method directly, so the text is checked before the next frame runs, and
		// the scene changes only after that frame.
		ui.LoadLevelDiff();
		Assert.Equal("Loading Level 1 (Easy) ...", loading.text);
		Engine.Frame();
		Assert.Equal("level1e", Application.loadedLevelName);
	}

	[Fact]
	public void LoadLevelLoadsAnUnlockedLevelUpToThreeByBuildIndex () {
		// Locked level 2 stays in the menu. Level 4 also stays there even once unlocked, because
		// it is above three. Level 2 loads after it is unlocked.
		Play("tap LoadLevel 2");
		Assert.Equal("level0", Application.loadedLevelName);
		PlayerPrefs.SetInt("level4", 1);
		Play("tap LoadLevel 4");
		Assert.Equal("level0", Application.loadedLevelName);
		PlayerPrefs.SetInt("level2", 1);
		Play("tap LoadLevel 2");
		Assert.Equal("level2", Application.loadedLevelName);

		Load("level0");
		// A click at screen point (30, 50) in the menu loads level1.
		Play("click 30 50");
		Assert.Equal("level1", Application.loadedLevelName);
	}

	[Fact]
	public void ResumeGameInTheMenuLoadsTheHardestUnlockedStage () {
		Play("tap ResumeGame");
		Assert.Equal("level1e", Application.loadedLevelName);
		// With easy level 3 and normal level 2 both unlocked, resume picks level2, so a normal
		// stage counts above a later easy one.
		PlayerPrefs.SetInt("level3e", 1);
		PlayerPrefs.SetInt("level2", 1);
		Load("level0");
		Play("tap ResumeGame");
		Assert.Equal("level2", Application.loadedLevelName);
	}

	[Fact]
	public void DifficultyButtonsShowCompletedUnlockedAndLockedStages () {
		// A stored time of 95 on level1e marks easy as completed (green). Normal is unlocked but
		// has no time (orange), and hard and insane are locked (grey, 75/255).
		PlayerPrefs.SetInt("level1etime", 95);
		PlayerPrefs.SetInt("level1", 1);
		Play("tap SetLevelSelected 1", "open leveldifficultycanvas");
		Color grey = new Color(75f / 255f, 75f / 255, 75f / 255, 1f);
		Assert.Equal(new Color(0.4f, 0.6f, 0.4f, 1f), Program.Find<Image>("CompletedEasy").color);
		Assert.Equal(new Color(0.75f, 0.55f, 0.2f, 1f), Program.Find<Image>("CompletedNormal").color);
		Assert.Equal(grey, Program.Find<Image>("CompletedHard").color);
		Assert.Equal(grey, Program.Find<Image>("CompletedInsane").color);
	}

	[Fact]
	public void SteeringSetsTheAxesAndTheAxesAndTheWindPushTheBall () {
		Load("level1e");
		movement axes = Program.Find<movement>("aPlayer");
		Rigidbody ball = Program.Find<Rigidbody>("aPlayer");
		// The second tap overrides the first, which leaves horizontal 0 and vertical 1.
		Play("tap MoveRightUp", "tap MoveRightN");
		Assert.Equal(0f, axes.moveHorizontal);
		Assert.Equal(1f, axes.moveVertical);
		Play("wait 1", "tap CancelBothDirections");
		// After one second of forward input the ball moves at about 1 unit/s on z.
		Assert.InRange(ball.velocity.z, 0.9f, 1.1f);
		Assert.True(ball.transform.position.z > 0.4f);

		// The booster's position (5, 0, 0) acts as the wind, and after one second the ball's x
		// speed is near 5. Leaving the zone sets the wind back to zero.
		Play("enter boosterzona 5 0 0", "wait 1");
		Assert.InRange(ball.velocity.x, 4.5f, 5.5f);
		Play("exit boosterzona");
		Assert.Equal(new Vector3(), player.aktualniVitr);

		// Switching to control type 3 drops the vertical axis set by the button, and from then on
		// the stick drives the axes.
		Play("tap MoveDown", "tap SetControlType 3");
		Assert.Equal(3, PlayerPrefs.GetInt("controlType"));
		Assert.Equal(0f, axes.moveVertical);
		Play("stick -1 0");
		Assert.Equal(-1f, axes.moveHorizontal);
		Play("stick 0 0");
	}

	[Fact]
	public void EscapePausesAndResumesOnlyWhilePlayingInALevel () {
		// Escape does nothing in the menu scene, and does nothing 0.1 s into a level while it
		// still fades.
		Play("wait 2.2", "key escape");
		Assert.False(ui.paused);
		Application.LoadLevel("level1e");
		Play("wait 0.1", "key escape");
		Assert.False(ui.paused);

		// Once the level is playing, escape pauses it with timeScale 0, shows the menu canvas and
		// hides the control canvas.
		Play("wait 2.2", "key escape");
		Assert.True(ui.paused && ui.mainmenucanvas.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(ui.control4canvas.activeSelf);
		Play("open settingscanvas", "tap ResumeGame");
		Assert.False(ui.paused || ui.settingscanvas.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(ui.control4canvas.activeSelf);
		// After resuming, escape leaves the settings canvas showing.
		Play("key escape");
		Assert.True(ui.settingscanvas.activeSelf);

		// Escape after the level-completed trigger still leaves the game paused at timeScale 0.
		Play("key escape", "enter levelcompleted", "key escape");
		Assert.True(ui.paused);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void CratesMoveTheCheckpointLightTheirLedsAndReportTheirTags () {
		Load("level1e");
		string[] crates = { "zelenabedna", "zlutabedna", "azurovabedna", "modrabedna", "bilabedna", "oranzovabedna", "fialovabedna" };
		for (int i = 0; i < crates.Length; i++) {
			// Crate i entered at (i, 0, 0) moves the checkpoint to (i, 2, 0), which is its
			// position raised by 2, and reports the crate's tag.
			Play("enter " + crates[i] + " " + i + " 0 0");
			Assert.Equal(new Vector3(i, 2f, 0f), player.latestCheckpoint);
			Assert.Contains("object=" + crates[i] + "&", output.ToString());
		}
		// The red crate takes its position exactly, with no raise.
		Play("enter cervenabedna 9 9 9");
		Assert.Equal(new Vector3(9f, 9f, 9f), player.latestCheckpoint);
		// A yellow crate named BednaZlutaX leaves the checkpoint where it was.
		Play("enter zlutabedna 1 1 1 BednaZlutaX", "wait 0.2");
		Assert.Equal(new Vector3(9f, 9f, 9f), player.latestCheckpoint);
		Assert.Equal(Color.green, player.zelenaled.GetComponent<Renderer>().material.color);
		Assert.Equal(player.texturaCervena, player.cervenaled.GetComponent<Renderer>().material.mainTexture);
		Assert.Null(GameObject.Find("zelenabedna"));
	}

	[Fact]
	public void GemsCameraZonesAndGhostsDoTheirWork () {
		Load("level1e");
		// One gem updates the counter text and saves totalGems=1 to the prefs file.
		Play("enter diamond");
		Assert.Equal("1", ui.gemText.text);
		Assert.Contains("totalGems=1", File.ReadAllText("playerprefs.txt"));
		// The zone's x coordinate, 300, becomes the main camera's far clip plane.
		Play("enter camerarangeghost 300 0 0");
		Assert.Equal(300f, Camera.main.farClipPlane);
		// A ghost moves the checkpoint to its own position and reports its name.
		Play("enter ghost 4 4 4 Ghost1");
		Assert.Equal(new Vector3(4f, 4f, 4f), player.latestCheckpoint);
		Assert.Contains("object=Ghost1&", output.ToString());
	}

	[Fact]
	public void TheTimePickUpRunsTheGameAtHalfSpeedForFiveSeconds () {
		Load("level1e");
		Play("enter time");
		Assert.True(player.timeAndRise);
		Assert.Equal(0.5f, Time.timeScale);
		// A second pickup at 8 s restarts the effect and removes the object. The effect is still
		// on at 8.2 s and off by 10.2 s, when full speed returns.
		Play("wait 8", "enter time", "wait 0.2");
		Assert.Null(GameObject.Find("time"));
		Assert.True(player.timeAndRise);
		Play("wait 2");
		Assert.False(player.timeAndRise);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void DeathFadesOutRespawnsAtTheCheckpointAtRestAndFadesBack () {
		Load("level1e");
		// The death plays a fade. After 2.1 s the ball sits at the ghost checkpoint (4, 4, 4) with
		// zero velocity, and after another 2.1 s play resumes.
		Play("enter ghost 4 4 4", "tap MoveRight", "wait 1", "tap CancelBothDirections", "enter deathground");
		Assert.Equal("Fade", ui.gameState);
		Play("wait 2.1");
		Assert.Equal(new Vector3(4f, 4f, 4f), player.transform.position);
		Assert.Equal(new Vector3(), Program.Find<Rigidbody>("aPlayer").velocity);
		Assert.Contains("object=Death&", output.ToString());
		Play("wait 2.1");
		Assert.Equal("Playing", ui.gameState);
	}

	[Fact]
	public void AnAdShowsOnDeathPast45SecondsUntilTheRemoveAdsPurchase () {
		Load("level1e");
		// A death in the first seconds of the level shows no ad. After 45 more seconds the next
		// death reports DeathAd and shows one.
		Play("enter deathground", "wait 4.2");
		Assert.DoesNotContain("Ad shown", output.ToString());
		Play("wait 45", "enter deathground", "wait 4.2");
		Assert.Contains("object=DeathAd&", output.ToString());
		Assert.Contains("Ad shown", output.ToString());

		// The tap command leaves DBA at 0, and only the direct call stores DBA=1 and reports
		// RmvAdsOk.
		Play("tap RemoveAdsPurchaseCompleted");
		Assert.Equal(0, ui.DBA);
		ui.RemoveAdsPurchaseCompleted();
		Assert.Equal(1, PlayerPrefs.GetInt("DBA"));
		Assert.Contains("object=RmvAdsOk&", output.ToString());
		// After the purchase a late death reports DeathPurchased, and over the whole test exactly
		// one ad was shown.
		Play("wait 46", "enter deathground", "wait 4.2");
		Assert.Contains("object=DeathPurchased&", output.ToString());
		Assert.Single(output.ToString().Split('\n'), line => line == "Ad shown");
	}

	[Fact]
	public void CompletingANormalLevelSavesTheBestTimeStarsAndUnlocksHard () {
		string[] stars = { "***", "**", "*" };
		int[] minutes = { 5, 7, 8 };
		for (int i = 0; i < 3; i++) {
			Load("level2");
			// The elapsed time is set after the load: 5, 7 and 8 minutes earn 3, 2 and 1 stars.
			Time.timeSinceLevelLoad = minutes[i] * 60 + 0.2f;
			Play("enter levelcompleted");
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("Total Time: " + minutes[i] + ":00\n\n" + stars[i] + "\nLevel 2 - Hard UNLOCKED", ui.levelCompletedText.text);
		}
		// The slower later runs do not overwrite the best time (300 s) or the best star count (3).
		Assert.Equal(300, PlayerPrefs.GetInt("level2time"));
		Assert.Equal(3, PlayerPrefs.GetInt("level2stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2h"));
		Play("tap ReplayLevel");
		Assert.Equal("level2", Application.loadedLevelName);
		Assert.Equal("Fade", ui.gameState);

		Load("level4");
		// 500 s on level4 earns 1 star.
		Time.timeSinceLevelLoad = 500f;
		Play("enter levelcompleted");
		Assert.Equal(1, PlayerPrefs.GetInt("level4stars"));
		Load("level1h");
		// Finishing the hard stage unlocks insane (level1i), and the next-level tap returns to the
		// menu scene.
		Play("enter levelcompleted", "tap LoadNextLevel");
		Assert.Equal(1, PlayerPrefs.GetInt("level1i"));
		Assert.Equal("level0", Application.loadedLevelName);
	}

	[Fact]
	public void CompletingAnEasyLevelUnlocksNormalAndChainsToTheNextEasyLevel () {
		Load("level1e");
		Play("enter levelcompleted");
		// Finishing easy level 1 unlocks easy level 2 and normal level 1, and the next-level tap
		// goes on to level2e.
		Assert.Equal(1, PlayerPrefs.GetInt("level2e"));
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
		Assert.EndsWith("Level 1 - Normal UNLOCKED", ui.levelCompletedText.text);
		Play("tap LoadNextLevel");
		Assert.Equal("level2e", Application.loadedLevelName);
	}

	[Fact]
	public void GooglePlaySignsInShowsAchievementsAndTheLeaderboardAndSignsOut () {
		// Showing achievements signs in first and stores google=1.
		Play("tap ShowAchievents");
		Assert.Equal(1, PlayerPrefs.GetInt("google"));
		Assert.Contains("Google Play achievements", output.ToString());
		Play("tap GooglePlaySignOut");
		Assert.False(Social.localUser.authenticated);

		Load("level1e");
		// After the sign-out, loading a level leaves the player signed in again.
		Assert.True(Social.localUser.authenticated);
		Time.timeSinceLevelLoad = 100f;
		Play("enter levelcompleted", "tap ShowLeaderboards");
		// A 100 s finish is posted as 100 × 1000 = 100000, and the level achievement reaches 100.
		Assert.Contains("Google Play leaderboard 'LEADERBOARD_ID_LEVEL1E': 100000", output.ToString());
		Assert.Equal(100, PlayGamesPlatform.Activate().achievements["ACHIEVEMENT_ID_LEVEL1E"]);
	}

	[Fact]
	public void BallColoursOneToFourTintAllSixLightsAndOthersLeaveThem () {
		// Colours 1 to 4 go to all six lights. Colour 5 leaves them at colour 4, which is why the
		// check uses Math.Min(i, 4).
		Color[] colours = { new Color(1f, 111f / 255f, 0f), new Color(0f, 71f / 255f, 1f), new Color(0f, 160f / 255f, 1f), new Color(62f / 255f, 1f, 0f) };
		DBPlayer p = player;
		Light[] lights = { p.light1, p.light2, p.light3, p.light4, p.light5, p.light6 };
		for (int i = 1; i <= 5; i++) {
			Play("tap ChangeBallColor " + i);
			Assert.Equal(i, PlayerPrefs.GetInt("activeshopball"));
			Assert.All(lights, light => Assert.Equal(colours[Math.Min(i, 4) - 1], light.color));
		}
	}

	[Fact]
	public void EventsReachTheGameServerLog () {
		Load("level2h");
		// The search walks up from the test output directory to the first folder that holds
		// "stubs", and events.log sits there.
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "stubs"))) {
			root = Path.GetDirectoryName(root.TrimEnd('/'));
		}
		Assert.Contains("deviceID=" + PlayerPrefs.GetString("deviceID") + " level=10 control=4 object=start buildVersionNumber=1025 levelName=level2h DBA=0",
			File.ReadAllText(Path.Combine(root, "events.log")));
	}

	[Fact]
	public void AppOverReportsExitAndQuits () {
		Play("tap AppOver");
		Assert.Contains("object=exit&", output.ToString());
		Assert.Contains("Quit", output.ToString());
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheFrameRateIsDrawnOnlyWhileOn () {
		Play("tap ToggleFPS");
		// The label shows 'FPS: 50' while the toggle is on, and no FPS text is drawn once it is
		// off.
		Assert.Contains(Engine.drawn, line => line.StartsWith("label 'FPS: 50'"));
		Play("tap ToggleFPS");
		Assert.DoesNotContain(Engine.drawn, line => line.Contains("FPS"));
	}

	[Fact]
	public void TheEnemyIdlesChasesAttacksCoolsDownTakesHitsAndSinksWhenDead () {
		// A mob 30 units away stays idle. Moved to 6 units, it chases at its set speed, attacks by
		// 2.1 s and is done within another second.
		Play("mob 30 0 0", "wait 0.5");
		Mob mob = Program.Find<Mob>("Mob");
		Assert.Equal("idle", mob.mobStatus);
		mob.transform.position = new Vector3(6f, 0f, 0f);
		Play("wait 0.1");
		Assert.Equal("chase", mob.mobStatus);
		Assert.Equal(mob.speed, mob.rb.velocity.magnitude, 3);
		Play("wait 2.1");
		Assert.Equal("attacking", mob.mobStatus);
		Play("wait 1");
		Assert.NotEqual("attacking", mob.mobStatus);
		// The attack takes mob.damage off the player's 10 health and starts the after-attack
		// cooldown.
		Assert.Equal(10 - mob.damage, player.GetComponent<Fighter>().health);
		Assert.True(mob.waitAfterAttackAct > 0f);

		// A hit of 2.9 leaves the mob at 8 health. The cooldown stays frozen for the 0.9 s of
		// stun, and the stun has ended by 1.1 s.
		Play("hit 2.9", "stun 1");
		Assert.Equal(8, mob.health);
		float cooldown = mob.waitAfterAttackAct;
		Play("wait 0.9");
		Assert.Equal(cooldown, mob.waitAfterAttackAct);
		Play("wait 0.2");
		Assert.Equal(0, mob.stunTime);

		// An overkill hit stops at 0 health. The mob reaches "death" within a second, sinks to y
		// −2.1 by 8 s, and is removed 17 s later.
		Play("hit 20");
		Assert.Equal(0, mob.health);
		Play("wait 1");
		Assert.Equal("death", mob.mobStatus);
		Play("wait 8");
		Assert.Equal(-2.1f, mob.transform.position.y, 3);
		Play("wait 17");
		Assert.Null(GameObject.Find("Mob"));
	}

	[Fact]
	public void TwirlAndVortexHandTheirValuesToTheirMaterialEachFrame () {
		// After one effect command each, the twirl material holds angle 50 and center/radius (0.5,
		// 0.5, 0.3, 0.3), and the vortex material holds radius 0.4.
		Play("effect twirl", "effect vortex");
		GameObject cam = Camera.main.gameObject;
		Assert.Equal(50f, cam.GetComponent<UnityStandardAssets.ImageEffects.Twirl>().material.values["_Angle"]);
		Assert.Equal(new Vector4(0.5f, 0.5f, 0.3f, 0.3f), cam.GetComponent<UnityStandardAssets.ImageEffects.Twirl>().material.values["_CenterRadius"]);
		Assert.Equal(new Vector4(0.5f, 0.5f, 0.4f, 0.4f), cam.GetComponent<UnityStandardAssets.ImageEffects.Vortex>().material.values["_CenterRadius"]);
	}
}
