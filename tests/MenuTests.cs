/*
 * Drives the pause menus, the in-level menu variants and end-of-level candle scoring through
 * simulated frames, key taps and axis input, then checks time scale, menu selection, the loaded
 * scene and saved preferences. Each test starts from Scenes, which registers MainMenu and Level 1
 * and then loads the level. Option finds a spawned menu line by its text, and After spaces taps 25
 * frames apart. Burned builds on Scenes to take a level through the end-game candle. Menu needs a
 * built level because it turns off that level's own pause menu before adding another menu
 * component.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue "Menus, level start and level end".</summary>
public class MenuTests : GameTest {
	/// <summary>
	/// Counts runs of the Level 1 scene body so tests can tell a reload from a resume; Scenes
	/// resets it to zero.
	/// </summary>
	static int loads;
	/// <summary>"Level 1" (build index 3) as the usual level, plus what the end-game candle's Start and celebration use.</summary>
	static Level Scenes() {
		loads = 0;
		Level level = null;
		Host.AddScene(2, "MainMenu", () => { });
		// Each run builds the level, adds the three TorchOn objects and bumps loads, so Restart
		// and Replay show up as a second load.
		Host.AddScene(3, "Level 1", () => { loads++; level = Level.Build(); foreach (string t in new[] { "TorchOn1", "TorchOn2", "TorchOn3" }) Make(t); });
		Host.LoadLevel(3);
		// Added once the level exists, because Level.Build runs inside the scene callback; the two
		// frames that follow let the scene's components start with it in place.
		level.endGame.gameObject.AddComponent<Animation>();
		Host.Frames(2);
		return level;
	}
	/// <summary>
	/// Menu lines are clones named after their text, so a closed menu yields null, which tests use
	/// to check that the lines are gone.
	/// </summary>
	static GameObject Option(string text) { return GameObject.Find("GUITextObject(Clone): " + text); }
	/// <summary>
	/// Waits 25 frames before tapping, so consecutive menu steps are spaced apart rather than
	/// pressed back to back.
	/// </summary>
	static void After(KeyCode key) { Host.Frames(25); Tap(key); }

	[Fact]
	public void PauseMenuShowsDeathsWrapsSelectionAndContinueResumes() {
		Level level = Scenes();
		level.player.PlayerLives = 4;
		Tap("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("4", Option("livesUsedDisplayClone").guiText.text);
		Assert.Equal("Restart", Option("Restart").guiText.text);
		// From Continue at index 0, Up wraps to the last option, 2, and Down then wraps back to 0.
		After(KeyCode.UpArrow);
		Assert.Equal(2, level.pauseMenu.currentMenuSelection);
		After(KeyCode.DownArrow);
		Assert.Equal(0, level.pauseMenu.currentMenuSelection);
		// Jump confirms Continue: time resumes, the lines are removed and loads stays 1, so the
		// level was not reloaded.
		Tap("Jump");
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Option("Continue"));
		Assert.Equal(1, loads);
		Tap(KeyCode.F12);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Theory]
	[InlineData(1, 2, "Level 1")]
	[InlineData(2, 1, "MainMenu")]
	public void PauseMenuRestartReloadsAndQuitLoadsTheMainMenu(int downs, int expectedLoads, string scene) {
		Level level = Scenes();
		StainedGlassCollect.glassCollected = 7;
		Tap("Pause");
		// One Down selects Restart, which reloads Level 1 for a second load; two select Quit,
		// which opens MainMenu; in both cases collected glass resets and time resumes.
		for (int i = 0; i < downs; i++) After(KeyCode.DownArrow);
		Tap(KeyCode.Return);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(expectedLoads, loads);
		Assert.Equal(0, StainedGlassCollect.glassCollected);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuBrightnessMovesTheAmbientLightAndIsKept() {
		Level level = Scenes();
		// Putting Brightness at index 1 lets a single Down reach it.
		level.pauseMenu.menuDescriptions = new[] { "Continue", "Brightness", "Quit" };
		Tap("Pause");
		After(KeyCode.DownArrow);
		Host.Frames(12);
		// One Move Right step is expected to store a brightness of 51; the slider then sets the
		// value directly, and the ambient red channel follows as value/255, for example 80/255.
		Tap("Move Right");
		Assert.Equal(51f, PlayerPrefs.GetFloat("brightness"));
		Host.Slide(80); Host.Frames(2);
		Assert.Equal(80f, PlayerPrefs.GetFloat("brightness"));
		Assert.Equal(80f / 255, RenderSettings.ambientLight.r, 4);
	}

	/// <summary>
	/// Sets lives, health as a fraction of healthMax, lit candles, glass and the map flag, then
	/// enters the end-game trigger with the player, taps Burn and runs 12 seconds so scoring and
	/// the end menu can finish.
	/// </summary>
	static Level Burned(int lives, float health, int candles, int glass, bool map) {
		Level level = Scenes();
		level.player.PlayerLives = lives;
		level.player.healthCur = level.player.healthMax * health;
		BabyCandleLight.babyCandlesLit = candles; StainedGlassCollect.glassCollected = glass; ChestOpenClose.MapFound = map;
		level.endGame.SendMessage("OnTriggerEnter", level.player.collider);
		Tap("Burn");
		Host.Run(12);
		return level;
	}

	[Fact]
	public void EndGameBurnScoresTheLevelShowsStarsAndSavesTheBest() {
		PlayerPrefs.SetInt("Level 1 - Score = ", 30000);
		Level level = Burned(3, 1, 10, 25, true);
		Assert.True(level.player.GameOver);
		Assert.InRange(level.endGame.GameScore, 67400, 67499); // 67500 at full health, less what the Burn cost
		// The new score beats the stored 30000, so it replaces the best, and deaths and idols are
		// saved under keys of the same "Level 1 - ..." form.
		Assert.Equal(level.endGame.GameScore, PlayerPrefs.GetInt("Level 1 - Score = "));
		Assert.Equal(3, PlayerPrefs.GetInt("Level 1 - Deaths = "));
		Assert.Equal(10, PlayerPrefs.GetInt("Level 1 - Idols = "));
		// one star for the old best, three for this run, three for the new best
		Assert.Equal(7, Object.FindObjectsOfType<GUITexture>().Count(t => t.name == "star(Clone)"));
		// Once the game is over, Pause must not stop time.
		Tap("Pause");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EndGameKeepsAHigherBestAndCountsLowHealthAndMoreDeaths() {
		PlayerPrefs.SetInt("Level 1 - Score = ", 30000);
		Level level = Burned(6, 0.5f, 0, 3, false);
		Assert.InRange(level.endGame.GameScore, 7700, 7735); // 9 / (3 + 6 + (1 - 0.5)) * 5000 + 3 * 1000 = 7736
		// A score near 7,700 is below the stored 30000, so the best is kept.
		Assert.Equal(30000, PlayerPrefs.GetInt("Level 1 - Score = "));
	}

	[Theory]
	[InlineData(0, "Continue", 2)]
	[InlineData(1, "Replay", 3)]
	[InlineData(2, "Quit", 2)]
	public void EndGameMenuContinueReplayAndQuit(int downs, string option, int scene) {
		// One life, full health and nothing collected, because only the menu matters here.
		Level level = Burned(1, 1, 0, 0, false);
		Assert.Equal(option, Option(option).guiText.text);
		Host.SetAxis("Vertical", 1); Host.Frame(); Host.SetAxis("Vertical", 0);
		Assert.Equal(2, level.endGame.currentMenuSelection); // the stick pushed up wraps to the last
		// The menu starts at 2, so the first Down wraps to 0 and downs + 1 presses land on index
		// downs. Continue and Quit open MainMenu at index 2, while Replay reloads Level 1 and so
		// counts a second load.
		for (int i = 0; i <= downs; i++) After(KeyCode.DownArrow);
		After(KeyCode.Return);
		Assert.Equal(scene, Application.loadedLevel);
		Assert.Equal(scene == 3 ? 2 : 1, loads);
	}

	static dynamic Menu(System.Type type, Level level) {
		// The level's own pause menu is turned off so that only the menu under test answers Pause.
		level.pauseMenu.enabled = false;
		GameObject go = Make(type.Name, typeof(AudioSource));
		// The object is kept inactive while the component is added and filled, so the component
		// does not wake before its fields are set; activation and two frames then start it.
		go.SetActive(false);
		dynamic menu = go.AddComponent(type);
		Level.Fill(menu, go);
		// These two variants also need a text prefab, their option list with Brightness at index
		// 1, and an input delay of one frame step.
		if (type == typeof(script_mainMenu) || type == typeof(mainMenuNEW)) {
			menu.guiTextObject = Make("GUITextObject", typeof(GUIText));
			menu.menuDescriptions = new[] { "Continue", "Brightness", "Quit" };
			menu.inputTimer = Host.FrameStep;
		}
		go.SetActive(true);
		Host.Frames(2);
		return menu;
	}

	[Theory]
	[InlineData(typeof(script_mainMenu))]
	[InlineData(typeof(mainMenuNEW))]
	public void InLevelPauseMenuWrapsSetsBrightnessResumesAndIsBlockedAtLevelEnd(System.Type type) {
		Level level = Scenes();
		dynamic menu = Menu(type, level);
		Tap("Pause");
		Assert.Equal(0f, Time.timeScale);
		// Up wraps 0 to 2, the stick moves 2 to 1, and three Downs go 1, 2, 0, 1, landing on
		// Brightness for the slider; one Up then reaches Continue, and Return resumes.
		After(KeyCode.UpArrow);
		Assert.Equal(2, menu.currentMenuSelection);
		Host.Frames(25); Host.SetAxis("Vertical", 1); Host.Frame(); Host.SetAxis("Vertical", 0);
		Assert.Equal(1, menu.currentMenuSelection); // the stick pushed up moves up
		After(KeyCode.DownArrow); After(KeyCode.DownArrow); After(KeyCode.DownArrow);
		Host.Slide(50); Host.Frames(2);
		Assert.Equal(50f / 255, RenderSettings.ambientLight.r, 4);
		After(KeyCode.UpArrow); After(KeyCode.Return);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Option("Continue"));
		// With the level over, Pause must leave time running.
		level.endGame.gameOver = true;
		Tap("Pause");
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Taps and then advances a frame, so the release is seen before the next input.
	/// </summary>
	static void TapUp(string button) { Tap(button); Host.Frame(); }

	[Theory]
	[InlineData("Jump", 3)]
	[InlineData("Shoot", 0)]
	public void IngameMenuPausesSetsBrightnessResumesAndJumpOrShootLeave(string button, int scene) {
		Level level = Scenes();
		Menu(typeof(IngameMenu), level);
		TapUp("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Restart", GameObject.Find("retry(Clone)").guiText.text);
		// Holding Move Right for five frames is expected to bring the ambient red channel to
		// 35/255.
		Host.Press("Move Right"); Host.Frames(5); Host.Release("Move Right"); Host.Frame();
		Assert.Equal(35f / 255, RenderSettings.ambientLight.r, 4);
		TapUp("Pause");
		Assert.Equal(1f, Time.timeScale);
		// After resuming, the retry object can still be found but no longer has a text component.
		Assert.Null(GameObject.Find("retry(Clone)").guiText);
		TapUp("Pause");
		// While paused, Jump reloads Level 1 at index 3 and Shoot loads index 0, and both restore
		// time.
		Tap(button);
		Assert.Equal(scene, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData(typeof(IngameMenuNEW), "Restart", 3)]
	[InlineData(typeof(IngameMenuNEW2), "Quit", 0)]
	public void IngameMenuNewButtonsResumeSetBrightnessAndLeave(System.Type type, string button, int scene) {
		Level level = Scenes();
		dynamic menu = Menu(type, level);
		// The volume is set to 0.8 so the test can check that resuming, by button or by Pause,
		// hands it back unchanged.
		AudioSource music = menu.audio; music.volume = 0.8f;
		TapUp("Pause");
		Assert.True(menu.paused);
		Assert.Equal(0f, Time.timeScale);
		Host.Click("Continue"); Host.Frame();
		Assert.False(menu.paused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.8f, music.volume);
		TapUp("Pause"); TapUp("Pause");
		Assert.Equal(0.8f, music.volume);
		TapUp("Pause");
		Host.Slide(50); Host.Frames(2);
		Assert.Equal(50f / 255, RenderSettings.ambientLight.r, 4);
		// One variant's Restart button reloads Level 1 at index 3, and the other's Quit loads
		// index 0.
		Host.Click(button); Host.Frame();
		Assert.Equal(scene, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}
}
