/*
 * Tests menus, score counter, world map, level intro and editor tools. Most tests make their
 * scripts by hand, and some take the shared player, camera and end-game menu from Level.Build.
 * Frames are played either at Host's step or at one fixed step. Input comes from pressing keys,
 * buttons and axes through Host around those frames. Results are read from clones found by name,
 * from PlayerPrefs, and from the scripts' public fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue "Menus, level start and level end": the prototype menu, score counter, world map, level intro and tools.</summary>
public class LevelFlowTests : GameTest {
	// script_baseMenu fades in FixedUpdate, so these frames are one fixed step long.
	static void Ticks(int n) { for (int i = 0; i < n; i++) Host.Frame(Time.fixedDeltaTime); }
	/// <summary>
	/// Press, one step, release, one step. The key is down for exactly one step and up again before
	/// the next tap.
	/// </summary>
	static void TapTick(KeyCode key) { Host.PressKey(key); Ticks(1); Host.ReleaseKey(key); Ticks(1); }

	[Fact]
	public void BaseMenuOpensOnReturnNavigatesWithWAndSSetsBrightnessAndFadesOutOnConfirm() {
		GameObject go = Make("Menu", typeof(AudioSource));
		var menu = go.AddComponent<script_baseMenu>();
		menu.guiTextObject = Make("GUITextObject", typeof(GUIText));
		menu.backgroundTextureObject = Make("Background", typeof(GUITexture)).guiTexture;
		menu.menuDescriptions = new[] { "Play", "Options", "Quit" };
		// Two steps before Return, so the menu has started before it reads input.
		Ticks(2);
		Host.PressKey(KeyCode.Return); Host.Frame(0.05f); Host.ReleaseKey(KeyCode.Return); Ticks(1); // 20 fps: two fixed steps
		Assert.NotNull(GameObject.Find("GUITextObject(Clone): Options"));
		Assert.False(menu.fadeOut);
		// 110 steps are expected to finish the fade-in, leaving neither fade running.
		Ticks(110);
		Assert.False(menu.fadeIn);
		Assert.False(menu.fadeOut);
		// From selection 0 in a three-item list, W is expected to wrap to 2, and S from 2 to wrap
		// back to 0.
		TapTick(KeyCode.W);
		Assert.Equal(2, menu.currentMenuSelection);
		Ticks(10);
		TapTick(KeyCode.S);
		Assert.Equal(0, menu.currentMenuSelection);
		Ticks(10);
		// Five steps of full right on "Horizontal" are expected to raise the ambient light's red
		// to 35/255.
		Host.SetAxis("Horizontal", 1); Ticks(5); Host.SetAxis("Horizontal", 0); Ticks(1);
		Assert.Equal(35f / 255, RenderSettings.ambientLight.r, 4);
		TapTick(KeyCode.Return);
		Assert.True(menu.fadeOut);
		// After confirming, 60 steps are expected to clear the menu lines and bring the menu's
		// audio volume to 0.
		Ticks(60);
		Assert.Null(GameObject.Find("GUITextObject(Clone): Options"));
		Assert.Equal(0f, go.audio.volume);
		// Return after the fade-out is expected to bring the menu back, with "Options" at height
		// 0.55.
		TapTick(KeyCode.Return);
		Assert.Equal(0.55f, GameObject.Find("GUITextObject(Clone): Options").transform.position.y, 4);
	}

	[Fact]
	public void CounterCountsUpToTheGameScoreOnceTheLevelIsOver() {
		Level level = Level.Build();
		GUIText text = Make("Counter", typeof(GUIText)).guiText;
		text.enabled = false;
		var counter = text.gameObject.AddComponent<Counter>();
		// Before the level ends, the counter is expected to stay hidden at "0".
		Host.Run(1.5f);
		Assert.Equal("0", text.text);
		Assert.False(text.enabled);
		level.endGame.GameScore = 500;
		level.endGame.gameOver = true;
		// With a score of 500, one second in should show a value strictly between 0 and 500. Four
		// seconds more should show exactly 500 and stop updating.
		Host.Run(1);
		Assert.True(text.enabled);
		Assert.InRange(int.Parse(text.text), 1, 499);
		Host.Run(4);
		Assert.Equal("500", text.text);
		Assert.True(counter.stopUpdate);
	}

	static WorldMap Marker(int number, bool unlocked) {
		GameObject go = Make("Level " + number, typeof(MeshRenderer));
		// Inactive while its fields are set, so the map's Awake sees them filled.
		go.SetActive(false);
		var map = go.AddComponent<WorldMap>();
		Level.Fill(map, go);
		map.flame.Stop();
		map.lightOn.gameObject.SetActive(false);
		map.level = number; map.levelUnlocked = unlocked;
		map.oneStarScore = 20000; map.twoStarScore = 35000; map.threeStarScore = 60000;
		// Each level's saved score is 40000. That lies between twoStarScore 35000 and
		// threeStarScore 60000, which is why two stars and one unchecked star are expected on
		// hover.
		PlayerPrefs.SetInt("score" + number, 40000);
		go.SetActive(true);
		return map;
	}

	[Fact]
	public void WorldMapShowsTheSavedResultsAndStarsOnHoverAndLightsUnlockedLevels() {
		WorldMap map = Marker(2, true), locked = Marker(3, false);
		PlayerPrefs.SetInt("lives2", 3); PlayerPrefs.SetInt("idols2", 7); PlayerPrefs.SetInt("map2", 1);
		Host.Frame();
		Assert.True(map.flame.isPlaying && map.lightOn.gameObject.activeSelf);
		Assert.False(locked.flame.isPlaying); Assert.False(locked.lightOn.gameObject.activeSelf);
		map.SendMessage("OnMouseEnter");
		Host.Frame();
		Assert.Equal(Color.red, map.renderer.material.color);
		Assert.Equal("40000", GameObject.Find("HighScoreDisplay(Clone)").guiText.text);
		Assert.Equal("3", GameObject.Find("LivesDisplay(Clone)").guiText.text);
		Assert.Equal("7", GameObject.Find("TorchDisplay(Clone)").guiText.text);
		Assert.Equal("1", GameObject.Find("MapDisplay(Clone)").guiText.text);
		GUITexture[] shown = Object.FindObjectsOfType<GUITexture>();
		Assert.Equal(2, shown.Count(t => t.name == "star(Clone)"));
		Assert.Equal(1, shown.Count(t => t.name == "starUnchecked(Clone)"));
		map.SendMessage("OnMouseExit");
		Host.Frame();
		// The object is found but its GUIText is gone, which is how a destroyed GUIText shows
		// here.
		Assert.Null(GameObject.Find("HighScoreDisplay(Clone)").guiText);
		Assert.DoesNotContain(Object.FindObjectsOfType<GUITexture>(), t => t.name.EndsWith("(Clone)"));
		Assert.Equal(Color.white, map.renderer.material.color);
	}

	[Fact]
	public void AvatarWalksBetweenUnlockedNodesKeyOneUnlocksTheNextAndShootUnlocksAll() {
		var nodes = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 3; i++) {
			nodes.Add(Make("Node " + i, typeof(MeshRenderer), typeof(script_pathNode)));
			// Nodes at x = 0, 5 and 10. At speed 10, one second is enough to cover the 5 units
			// between neighbors.
			nodes[i].transform.position = new Vector3(5 * i, 0, 0);
		}
		var avatar = Make("Avatar").AddComponent<script_avatarController>();
		avatar._speed = 10;
		var path = Make("Path").AddComponent<script_pathController>();
		path.nodes = nodes; path._avatar = avatar.gameObject;
		Host.Frame();
		// Node 1 is still locked, so holding right is expected to leave the avatar at node 0.
		Host.SetAxis("Horizontal", 1); Host.Run(1); Host.SetAxis("Horizontal", 0);
		Assert.Equal(Vector3.zero, avatar.transform.position);
		// Key 1 is expected to unlock node 1, colour it green and let the avatar walk there.
		Tap(KeyCode.Alpha1); Host.Run(1);
		Assert.Equal(nodes[1].transform.position, avatar.transform.position);
		Assert.Equal(Color.green, nodes[1].renderer.material.color);
		Host.SetAxis("Horizontal", -1); Host.Run(1); Host.SetAxis("Horizontal", 0);
		Assert.Equal(Vector3.zero, avatar.transform.position);
		Assert.False(nodes[2].GetComponent<script_pathNode>().IsUnlocked());
		// One frame of Shoot is expected to unlock every node, including node 2, which was still
		// locked.
		Tap("Shoot");
		Assert.True(nodes.All(n => n.GetComponent<script_pathNode>().IsUnlocked()));
	}

	[Fact]
	public void StartLevelLocksThePlayerShowsAndFadesTheMessagesThenHandsBackControl() {
		Level level = Level.Build();
		GameObject go = Make("Start Level");
		go.SetActive(false);
		var intro = go.AddComponent<StartLevel>();
		Level.Fill(intro, go);
		intro.messageText1 = "Level 1"; intro.messageText2 = "Find the candles";
		go.SetActive(true);
		Host.Frame();
		Assert.True(level.player.GameOver);
		Assert.False(level.player.CanDamage);
		GUIText title = GameObject.Find("message1(Clone)").guiText;
		Assert.Equal("Find the candles", GameObject.Find("message2(Clone)").guiText.text);
		// At 2.5 s the title is expected about half faded. By 5.1 s it is gone, and the player can
		// move and take damage again.
		Host.Run(2.5f);
		Assert.Equal("Level 1", title.text);
		Assert.InRange(title.material.color.a, 0.45f, 0.55f);
		Host.Run(2.6f);
		Assert.Null(GameObject.Find("message1(Clone)").guiText);
		Assert.False(level.player.GameOver);
		Assert.True(level.player.CanDamage);
	}

	[Fact]
	public void IntroTextDisplayShowsTheCaptionsInTurn() {
		GameObject go = Make("Intro");
		var intro = go.AddComponent<IntroTextDisplay>();
		intro.message1 = Make("Line 1", typeof(GUIText)).guiText;
		intro.message2 = Make("Line 2", typeof(GUIText)).guiText;
		// Expected captions: the second line at 3.1 s, the first line empty at 6.1 s, the closing
		// line at 66.1 s and empty again 3 s later.
		Host.Run(3.1f);
		Assert.Equal("the land basked in the light.", intro.message2.text);
		Host.Run(3);
		Assert.Null(intro.message1.text);
		Host.Run(60);
		Assert.Equal("Find the lost candles and bring back life", intro.message1.text);
		Host.Run(3);
		Assert.Null(intro.message1.text);
	}

	[Fact]
	public void ScrollingTextLightsTheIntroCandleAfterTwoSeconds() {
		GameObject go = Make("Text", typeof(GUIText));
		var text = go.AddComponent<ScrollingText>();
		text.candleLight = Make("Light", typeof(Light)).light;
		text.candleFlame = Make("Flame", typeof(ParticleSystem)).particleSystem;
		Host.Frame();
		// The candle starts dark. After 2.1 s its light range is expected to be 16 and the flame
		// emitting.
		Assert.Equal(0f, text.candleLight.range);
		Assert.False(text.candleFlame.enableEmission);
		Host.Run(2.1f);
		Assert.Equal(16f, text.candleLight.range);
		Assert.True(text.candleFlame.enableEmission);
	}

	[Fact]
	public void LevelIntroCameraToursTheCameraPointsThenReturnsToThePlayer() {
		Level level = Level.Build();
		// Only "Camera 1" and "Camera 5" exist, and the tour is expected to target them by name.
		Transform one = Make("Camera 1").transform, five = Make("Camera 5").transform;
		Host.Run(0.6f); // past the Player's respawn smoothing
		float smoothing = level.cameraAttributes.smoothTime;
		Make("Intro Camera").AddComponent<LevelIntroCamera>();
		Host.Frame();
		Assert.Same(one, level.cameraAttributes.target);
		// During the tour smoothTime is expected at 3. After 7.1 s the camera is back on the
		// player with the smoothing read before the tour.
		Assert.Equal(3f, level.cameraAttributes.smoothTime);
		Host.Run(3.6f);
		Assert.Same(five, level.cameraAttributes.target);
		Host.Run(3.5f);
		Assert.Same(level.player.transform, level.cameraAttributes.target);
		Assert.Equal(smoothing, level.cameraAttributes.smoothTime);
	}

	[Fact]
	public void IntroLevelMusicPlaysOnlyWhenPlayAudioIsCalled() {
		GameObject go = Make("Music", typeof(AudioSource));
		go.AddComponent<IntroLevelMusic>();
		Host.Frames(2);
		Assert.False(go.audio.isPlaying);
		go.SendMessage("playAudio");
		Assert.True(go.audio.isPlaying);
	}

	[Fact]
	public void PreGameOverBurnEndsTheLevelAndTurnsOnTheEndGame() {
		GameObject go = Make("Goal", typeof(Animation), typeof(BoxCollider));
		go.SetActive(false);
		var goal = go.AddComponent<PreGameOver>();
		Level.Fill(goal, go);
		goal.EndGame = Make("End Game Camera");
		goal.EndGame.SetActive(false);
		go.SetActive(true);
		Collider player = Make("Player", typeof(CharacterController)).collider;
		Host.Frame();
		// The collider belongs to a separate "Player" object with a CharacterController, not the
		// Level player.
		go.SendMessage("OnTriggerStay", player);
		Assert.NotNull(GameObject.Find("PressKeyToEnd1(Clone)").guiText);
		Host.Press("Burn"); Host.Frame();
		go.SendMessage("OnTriggerStay", player);
		Host.Frame();
		Assert.True(goal.gameOver);
		Assert.Null(GameObject.Find("PressKeyToEnd1(Clone)").guiText);
		Assert.Contains(goal.LevelCompleteAudio, AudioSource.ClipsPlayedAtPoint);
		Assert.True(goal.CandleParticle.isPlaying);
		// The end-game camera is expected to stay off at 3 s after the burn and to be on by 3.6 s.
		Host.Run(3);
		Assert.False(goal.EndGame.activeSelf);
		Host.Run(0.6f);
		Assert.True(goal.EndGame.activeSelf);
	}

	[Fact]
	public void BackgroundSkyboxFitsTheTextureToTheScreenHeight() {
		GameObject go = Make("Sky", typeof(GUITexture));
		go.guiTexture.texture = new Texture2D(512, 256);
		go.AddComponent<BackgroundSkybox>();
		Host.Frame();
		// The 512×256 texture scaled to height 800 is 1600 wide, and x = 640 - 800 centers it on
		// 640.
		Assert.Equal(new Rect(640 - 800, 0, 1600, 800), go.guiTexture.pixelInset);
	}

	[Fact]
	public void KeyboardArrowsMoveTheGridSelectionAndReturnLogsIt() {
		var keys = Make("Keyboard").AddComponent<Keyboard>();
		Host.Frame();
		// Up from the start is expected to select 3. Two Downs and Return are then expected to log
		// "Button 2 pressed.".
		Tap(KeyCode.UpArrow); Host.Frame();
		Assert.Equal(3, keys.selGridInt);
		Tap(KeyCode.DownArrow); Host.Frame();
		Tap(KeyCode.DownArrow); Host.Frame();
		Tap(KeyCode.Return); Host.Frame();
		Assert.Equal("Button 2 pressed.", Host.Log.Last());
		// A click on "Grid 3" is expected to set the selection to 2.
		Host.Click("Grid 3"); Host.Frame();
		Assert.Equal(2, keys.selGridInt);
	}
}
