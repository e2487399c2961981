/*
 * Tests the start-up flow: the FadeInOut camera fade, the logo and company splash screens, the
 * credits, and the two menu components. Each test reads Application.loadedLevel or loadedLevelName
 * after simulated time. Scenes registers four empty scenes by index and name, so a load can be
 * checked either way. A scene change in these tests shows up about two seconds after the
 * triggering action, which is why most of them run 2.1 s before asserting.
 */
using UnityEngine;
using Xunit;

/// <summary>Issue "Start": splash screens, main menus, credits and the camera fade.</summary>
public class StartTests : GameTest {
	static void Scenes() {
		Host.AddScene(1, "CompanyScreen", () => { });
		Host.AddScene(2, "MainMenu", () => { });
		Host.AddScene(3, "Credits", () => { });
		Host.AddScene(4, "Level 1", () => { });
	}

	[Fact]
	public void FadeInOutMovesAlphaAtFadeSpeed() {
		FadeInOut fade = MainCamera();
		fade.fadeSpeed = 1f;
		fade.fadeIn();
		Host.Run(0.5f);
		// With fadeSpeed 1, alpha falls about 0.5 in half a second and reaches 0 within 1.1 s.
		// fadeOut then takes it back up to 1 at the same rate.
		Assert.InRange(fade.alpha, 0.45f, 0.55f);
		Host.Run(0.6f);
		Assert.Equal(0f, fade.alpha);
		// fadeOut is reached by message name, the same way a component without a reference to
		// FadeInOut could call it.
		fade.gameObject.SendMessage("fadeOut");
		Host.Run(1.1f);
		Assert.Equal(1f, fade.alpha);
	}

	[Fact]
	public void UnityLogoScreenLoadsTheNextSceneAfterItsFade() {
		Scenes();
		Host.LoadLevel(0);
		FadeInOut fade = MainCamera();
		Make("Logo").AddComponent<UnityLogoScreen>();
		Host.Run(2.5f);
		// After 2.5 s the fade-in is complete but nothing has loaded yet. The next scene arrives
		// within a further 2.6 s.
		Assert.Equal(0f, fade.alpha);
		Host.Run(2.6f);
		// Scene 0 was loaded first, so the next scene is index 1, CompanyScreen.
		Assert.Equal("CompanyScreen", Application.loadedLevelName);
	}

	[Fact]
	public void UnityLogoScreenEscapeLoadsTheMainMenu() {
		Scenes();
		MainCamera();
		Make("Logo").AddComponent<UnityLogoScreen>();
		Host.Frame();
		// Escape skips the remaining splash screens and goes straight to MainMenu.
		Tap(KeyCode.Escape);
		Host.Run(2.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CompanyScreenPlaysMusicThenLoadsTheNextScene() {
		Scenes();
		Host.LoadLevel(1);
		MainCamera();
		var screen = Make("Company", typeof(AudioSource)).AddComponent<CompanyScreen>();
		Host.Frame();
		Assert.True(screen.audio.isPlaying);
		Host.Run(9.5f);
		// At 9.5 s the company screen is still the loaded scene (index 1). Index 2 has loaded by
		// 12.1 s.
		Assert.Equal(1, Application.loadedLevel);
		Host.Run(2.6f);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void CompanyScreenJumpStopsTheMusicAndLoadsTheMainMenu() {
		Scenes();
		MainCamera();
		AudioSource music = Make("Company", typeof(AudioSource)).AddComponent<CompanyScreen>().audio;
		Host.Frame();
		Tap("Jump");
		Host.Run(2.1f);
		// The Jump skip stops the music as well as loading MainMenu.
		Assert.False(music.isPlaying);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsEndOnContactWithStopCredits() {
		Scenes();
		MainCamera();
		var credits = Make("Credits", typeof(AudioSource)).AddComponent<Credits>();
		credits.stopCredits = Make("Stop", typeof(BoxCollider));
		var other = Make("Other", typeof(BoxCollider));
		Host.Frame();
		// A collider other than stopCredits leaves the loaded scene unchanged. Only contact with
		// stopCredits leads to MainMenu.
		credits.SendMessage("OnTriggerEnter", other.collider);
		Host.Run(2.1f);
		Assert.Equal("", Application.loadedLevelName);
		credits.SendMessage("OnTriggerEnter", credits.stopCredits.collider);
		Host.Run(2.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuItemRecoloursOnHoverAndStartsLevelOneOnClick() {
		Scenes();
		var item = Make("Start", typeof(MeshRenderer), typeof(AudioSource)).AddComponent<MainMenu>();
		item.MainCamera = MainCamera().camera;
		// cYellow is set to red so the two colours can be told apart: hovering shows cWhite, and
		// leaving shows cYellow.
		item.cWhite = Color.white; item.cYellow = Color.red;
		Host.Frame();
		item.SendMessage("OnMouseEnter");
		Assert.Equal(Color.white, item.renderer.material.color);
		item.SendMessage("OnMouseExit");
		Assert.Equal(Color.red, item.renderer.material.color);
		item.SendMessage("OnMouseDown");
		// A click silences the item's audio at once. Scene index 1 loads after the fade.
		Assert.Equal(0f, item.audio.volume);
		Host.Run(2.1f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuQuitItemQuits() {
		var item = Make("Quit", typeof(MeshRenderer), typeof(AudioSource)).AddComponent<MainMenu>();
		item.isQuit = true;
		Host.Frame();
		item.SendMessage("OnMouseDown");
		// An item with isQuit requests quitting on the click itself, without waiting for any time
		// to pass.
		Assert.True(Host.QuitRequested);
	}

	/// <summary>
	/// Builds a MainMenuNew from a GUIText template with the given labels. firstLevel 4 points
	/// Adventure at "Level 1", and two frames pass before the menu is returned.
	/// </summary>
	static MainMenuNew MenuNew(params string[] options) {
		MainCamera();
		var template = Make("GUITextObject", typeof(GUIText));
		var menu = Make("Menu", typeof(AudioSource)).AddComponent<MainMenuNew>();
		menu.guiTextObject = template;
		menu.menuDescriptions = options;
		menu.inputTimer = 1f;
		menu.firstLevel = 4;
		Host.Frames(2);
		return menu;
	}

	[Fact]
	public void MainMenuNewSelectionWrapsAndBrightnessIsKept() {
		Scenes();
		MainMenuNew menu = MenuNew("Adventure", "Brightness", "Credits");
		Tap(KeyCode.UpArrow); Host.Frame();
		// Up from entry 0 wraps to the last entry, 2, and Down from 2 wraps back to 0.
		Assert.Equal(2, menu.currentMenuSelection);
		Tap(KeyCode.DownArrow); Host.Frame();
		Assert.Equal(0, menu.currentMenuSelection);
		Tap(KeyCode.DownArrow); Host.Frame();
		// Down selects Brightness (index 1). Holding Move Right for two frames stores 41 under
		// "brightness" and sets the ambient light to 41/255 grey.
		Host.Press("Move Right"); Host.Frames(2); Host.Release("Move Right");
		Assert.Equal(41f, PlayerPrefs.GetFloat("brightness"));
		Assert.Equal(new Color(41f / 255, 41f / 255, 41f / 255, 1f), RenderSettings.ambientLight);
	}

	[Fact]
	public void MainMenuNewAdventureLoadsTheFirstLevel() {
		Scenes();
		MenuNew("Adventure", "Credits");
		Tap("Jump");
		Host.Run(2.1f);
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void MainMenuNewCreditsLoadsTheCredits() {
		Scenes();
		MainMenuNew menu = MenuNew("Adventure", "Credits");
		Tap(KeyCode.DownArrow); Host.Frame();
		Tap("Jump");
		Host.Run(2.1f);
		Assert.Equal("Credits", Application.loadedLevelName);
	}

	[Fact]
	public void MainMenuNewConfirmsNothingForAnUnknownLabelAndQuitQuits() {
		Scenes();
		MainMenuNew menu = MenuNew("Options", "Quit");
		// ConfirmSelection returns true even for the unrecognised label "Options". It loads no
		// scene and does not quit, while confirming "Quit" does quit.
		Assert.True(menu.ConfirmSelection());
		Host.Run(2.1f);
		Assert.Equal("", Application.loadedLevelName);
		Assert.False(Host.QuitRequested);
		Tap(KeyCode.DownArrow); Host.Frame();
		Tap("Jump");
		Assert.True(Host.QuitRequested);
	}
}
