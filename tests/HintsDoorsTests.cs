/*
 * Tests the level's hints, doors, switches, torches, collectibles and triggers by driving their
 * Unity messages directly. Each test sets up one script with the parts it looks for and plays
 * frames through Host. Trigger events are sent by name with the player's collider or a fired
 * bullet's collider. The tests then check what the script shows, plays, moves or counts. The base
 * constructor resets Host before this class builds a new Level. Dispose then sets the game's
 * static counters back to their fresh-run values for the next test.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Issue "Hints, doors, switches and collectibles".</summary>
public class HintsDoorsTests : GameTest, IDisposable {
	/// <summary>
	/// Built anew for every test. The GameTest constructor runs first, so the level is built on a
	/// host already reset to time 0 with no objects.
	/// </summary>
	readonly Level level;
	public HintsDoorsTests() { level = Level.Build(); }
	/// <summary>The game's static counters outlive a scene: leave them as a fresh run has them.</summary>
	public void Dispose() { BabyCandleLight.babyCandlesLit = 0; StainedGlassCollect.glassCollected = 0; TorchLightC.TorchesLit = 0; ChestOpenClose.MapFound = false; }

	/// <summary>
	/// The player's collider stands for "the player walked in" in every trigger message below.
	/// </summary>
	Collider P { get { return level.player.collider; } }
	/// <summary>
	/// SendMessage calls the method of that name on every script of the object, as Unity would on a
	/// physics contact, so no physics runs in these tests.
	/// </summary>
	static void Enter(Component c, Collider who) { c.SendMessage("OnTriggerEnter", who); }
	static void Stay(Component c, Collider who) { c.SendMessage("OnTriggerStay", who); }
	/// <summary>
	/// Sends no collider. The BalloonHintC test sends its exit message with the collider itself
	/// instead.
	/// </summary>
	static void Exit(Component c) { c.SendMessage("OnTriggerExit"); }
	/// <summary>
	/// Every test makes this child before its first Host.Frame, so the "Hint 3D" renderer already
	/// exists when the script first runs.
	/// </summary>
	static Renderer Hint3D(Component c) { return Level.Child(c.gameObject, "Hint 3D", typeof(MeshRenderer)).renderer; }
	/// <summary>
	/// Registered as a prefab, so a script that instantiates it leaves a "(Clone)" object that
	/// Shown and GameObject.Find can look up.
	/// </summary>
	static GUIText Text(string name) { return Level.Prefab(name, typeof(GUIText)).guiText; }
	static GUITexture Tex(string name) { return Level.Prefab(name, typeof(GUITexture)).guiTexture; }
	/// <summary>A clone of that GUI prefab shows (Destroy of a GUIText or GUITexture leaves its object).</summary>
	static bool Shown(string name) { GameObject go = GameObject.Find(name + "(Clone)"); return go != null && go.GetComponent<GUIElement>() != null; }
	/// <summary>
	/// The extra components are on the object before T is added, so T can find them as soon as it
	/// is added.
	/// </summary>
	static T Add<T>(string name, params Type[] parts) where T : Component { return Make(name, parts).AddComponent<T>(); }
	/// <summary>
	/// Counts objects by exact name. Spawned copies carry the "(Clone)" suffix.
	/// </summary>
	static int Count(string name) { return Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == name).Length; }
	/// <summary>A HUD object of the level, given the Animation its scene object carries, switched off.</summary>
	static GameObject Hud(string name) { GameObject go = GameObject.Find(name); go.AddComponent<Animation>(); go.guiTexture.enabled = false; return go; }
	/// <summary>
	/// A fresh copy of the player's bullet prefab. Its collider is the fireball that hole, torch
	/// and candle triggers react to.
	/// </summary>
	Collider Bullet() { return ((GameObject)Object.Instantiate(level.player.bullet)).collider; }

	[Fact]
	public void BalloonHintShowsThePadButtonForFiveSeconds() {
		var h = Add<BalloonHint>("Hint");
		Renderer hint = Hint3D(h);
		h.keyboardButton = new Texture(); h.xboxButton = new Texture();
		Host.Frame();
		// With keyboard input off, the hint is expected to pick xboxButton rather than
		// keyboardButton.
		level.player.keyboardInput = false;
		Enter(h, P);
		Assert.True(hint.enabled);
		Assert.Same(h.xboxButton, hint.material.mainTexture);
		// 5.1 s passes the five-second display, with a tenth of a second to spare for frame steps.
		Host.Run(5.1f);
		Assert.False(hint.enabled);
	}

	[Fact]
	public void HintSystem3dShowsTheKeyUntilItsButtonIsPressed() {
		var h = Add<HintSystem3d>("Hint", typeof(MeshRenderer));
		ParticleSystem ps = Level.Child(h.gameObject, "Hint Particle", typeof(ParticleSystem)).particleSystem;
		h.XButton = true; h.keyboardButton = new Texture();
		Host.Frame();
		Enter(h, P);
		Assert.True(h.renderer.enabled);
		Assert.Same(h.keyboardButton, h.renderer.material.mainTexture);
		// Burn is held for exactly one frame. The hint is expected to hide and its particle system
		// to stop looping.
		Host.Press("Burn"); Host.Frame(); Host.Release("Burn");
		Assert.False(h.renderer.enabled);
		Assert.False(ps.loop);
		// After leaving and coming back, the hint is expected to stay hidden, so a used hint does
		// not return.
		Exit(h); Enter(h, P);
		Assert.False(h.renderer.enabled);
	}

	[Fact]
	public void BalloonHintCShowsItsTextAndThePadIconUntilThePlayerLeaves() {
		var h = Add<BalloonHintC>("Hint", typeof(AudioSource));
		h.message1 = Text("M1"); h.message2 = Text("M2"); h.Controls1 = Tex("Pad"); h.Controls2 = Tex("Keys");
		h.messageText1 = "Burn!";
		Host.Frame();
		level.player.keyboardInput = false;
		Enter(h, P);
		Assert.Equal("Burn!", GameObject.Find("M1(Clone)").guiText.text);
		Assert.True(Shown("Pad"));
		Assert.False(Shown("Keys"));
		Assert.True(h.audio.isPlaying);
		// The collider is passed here, unlike with Exit, and a frame is played so the destroyed
		// clones are gone before the check.
		h.SendMessage("OnTriggerExit", P); Host.Frame();
		Assert.False(Shown("M1") || Shown("M2") || Shown("Pad"));
		Enter(h, P);
		// After re-entry there is exactly one "Burn!" text, so the exit left no copy of the first
		// message behind.
		Assert.Single(Object.FindObjectsOfType<GUIText>(), t => t.text == "Burn!");
	}

	[Fact]
	public void HintTextDisplayCShowsTextAndKeyIconUntilExit() {
		var h = Add<HintTextDisplayC>("Hint", typeof(AudioSource));
		h.message1 = Text("M1"); h.message2 = Text("M2"); h.message3 = Text("M3"); h.message1_1 = Text("M11");
		h.Controls1 = Tex("Pad").gameObject; h.Controls2 = Tex("Keys").gameObject;
		h.PS = Make("PS", typeof(ParticleSystem)).particleSystem;
		h.messageText1 = "Jump";
		Host.Frame();
		// keyboardInput keeps the value the level gave it, and the key icon (Controls2) is
		// expected rather than the pad icon.
		Enter(h, P);
		// The text lands on the message1_1 clone, not on message1.
		Assert.Equal("Jump", GameObject.Find("M11(Clone)").guiText.text);
		Assert.True(Shown("Keys"));
		Assert.False(Shown("Pad"));
		Assert.False(h.PS.isPlaying);
		Exit(h); Host.Frame();
		Assert.False(Shown("M1") || Shown("Keys"));
	}

	[Fact]
	public void HintTextDisplayShowsOnceWhileInsideAndHidesOnExit() {
		var h = Add<HintTextDisplay>("Hint");
		h.message1 = Text("M1"); h.Controls1 = Tex("C1"); h.HintSound = new AudioClip();
		Host.Frame();
		// Two stays in a row should still give one display and a single sound played at a point.
		Stay(h, P); Stay(h, P);
		Assert.True(Shown("M1") && Shown("C1"));
		Assert.Single(AudioSource.ClipsPlayedAtPoint);
		Exit(h); Host.Frame();
		Assert.False(Shown("M1") || Shown("C1"));
		// With message1 cleared and message2 set, a second visit followed by exit is expected to
		// leave neither message2 nor the control icon on screen.
		h.message1 = null; h.message2 = Text("M2");
		Stay(h, P); Stay(h, P); Exit(h); Host.Frame();
		Assert.False(Shown("M2") || Shown("C1"));
	}

	[Fact]
	public void HintTextDisplayCNewEnablesItsPiecesWhileInside() {
		var h = Add<HintTextDisplayCNew>("Hint");
		h.message1 = Make("a", typeof(GUIText)).guiText; h.message2 = Make("b", typeof(GUIText)).guiText; h.message3 = Make("c", typeof(GUIText)).guiText;
		h.Controls1 = Make("d", typeof(GUITexture)).guiTexture; h.Controls2 = Make("e", typeof(GUITexture)).guiTexture;
		h.Controls3 = Make("f", typeof(GUITexture)).guiTexture; h.hintBackground = Make("g", typeof(GUITexture)).guiTexture;
		// The first frame is expected to switch every piece off, before any entry.
		Host.Frame();
		Assert.False(h.message1.enabled);
		Enter(h, P);
		Assert.True(h.message1.enabled && h.message3.enabled && h.Controls2.enabled && h.hintBackground.enabled);
		Exit(h);
		Assert.False(h.message2.enabled || h.Controls3.enabled || h.hintBackground.enabled);
	}

	[Fact]
	public void WorldTextDisplayShowsACopyForTwoSeconds() {
		var w = Add<WorldTextDisplay>("Sign");
		w.message1 = Text("M1");
		Host.Frame();
		Enter(w, P);
		Assert.True(Shown("M1"));
		// 2.1 s passes the two-second display.
		Host.Run(2.1f);
		Assert.False(Shown("M1"));
	}

	/// <summary>A door that MoveObject slides to its "Destination" (at x = 5) while activated.</summary>
	static GameObject LinkedDoor(bool on) {
		GameObject door = Make("Door", typeof(activateObject));
		door.GetComponent<activateObject>().activate = on;
		Level.Child(door, "Destination").transform.position = new Vector3(5, 0, 0);
		// At speed 100 the door reaches its destination well within the second the tests wait.
		door.AddComponent<MoveObject>().Speed = 100;
		return door;
	}

	[Fact]
	public void ActivationHoleFireballTurnsTheLinkedDoorOnWhileTheCameraVisitsIt() {
		var hole = Add<ActivationHole>("Hole", typeof(AudioSource));
		Level.Child(hole.gameObject, "Light", typeof(ParticleSystem));
		GameObject door = hole.object1 = LinkedDoor(false);
		Host.Frame();
		Enter(hole, Bullet());
		// One more frame, so the hole's reaction to the fireball has run before the player is
		// checked.
		Host.Frame();
		Assert.True(level.player.GameOver);
		// Timeline expected from the fireball: the camera is on the door by 1.6 s, and the door
		// stands at x = 5 by 2.7 s. By 4.2 s the camera is back on the player, who can move and
		// take damage again.
		Host.Run(1.6f);
		Assert.Same(door.transform, level.cameraAttributes.target);
		Host.Run(1.1f);
		Assert.Equal(new Vector3(5, 0, 0), door.transform.position);
		Host.Run(1.5f);
		Assert.Same(level.player.transform, level.cameraAttributes.target);
		Assert.False(level.player.GameOver);
		Assert.True(level.player.CanDamage);
	}

	[Fact]
	public void ActivationSwitchBurnTurnsTheLinkedObjectsOffAndGivesControlBack() {
		var sw = Add<ActivationSwitch>("Switch", typeof(AudioSource));
		Renderer hint = Hint3D(sw);
		sw.lightColor = Make("L", typeof(ParticleSystem)).particleSystem;
		sw.keyboardButton = new Texture();
		// The linked door starts active, so the switch's job here is to turn it off.
		GameObject door = sw.object1 = LinkedDoor(true);
		Host.Frame();
		Enter(sw, P);
		Assert.Same(sw.keyboardButton, hint.material.mainTexture);
		// One frame of Burn while inside is expected to lock the player and turn the switch light
		// red.
		Tap("Burn");
		Assert.True(level.player.GameOver);
		Assert.Equal(Color.red, sw.lightColor.startColor);
		Host.Run(1.6f);
		Assert.Same(door.transform, level.cameraAttributes.target);
		Host.Run(1.1f);
		Assert.False(door.GetComponent<activateObject>().activate);
		// By 5.3 s in total, the camera is expected back on the player, with control returned and
		// the hint shown again.
		Host.Run(2.6f);
		Assert.Same(level.player.transform, level.cameraAttributes.target);
		Assert.False(level.player.GameOver);
		Assert.True(hint.enabled);
	}

	/// <summary>torch1..3 as the scene holds them, each with its particles, light, sounds and HUD icon.</summary>
	static TorchLightC[] Torches() {
		var torches = new TorchLightC[3];
		for (int i = 0; i < 3; i++) {
			// Named torch1 to torch3 as in the scene. Fill then gives each torch fresh particles,
			// light, sounds and icon.
			torches[i] = Add<TorchLightC>("torch" + (i + 1), typeof(AudioSource));
			Level.Fill(torches[i], torches[i].gameObject);
		}
		return torches;
	}

	[Fact]
	public void TorchLightCIsLitOnceByAFireball() {
		TorchLightC t = Torches()[0];
		Host.Frame();
		// The player enters after the fireball. The torch is expected to be lit once, with its
		// light range at 4.
		Enter(t, Bullet());
		Enter(t, P);
		Assert.True(t.OpenChest);
		Assert.Equal(4f, t.lightOn.range);
		// At 0.8 s the HUD icon is expected to be clear. By 3.3 s the count is 1, the icon is
		// grey, and the TorchUI sound has played three times.
		Host.Run(0.8f);
		Assert.Equal(Color.clear, t.tex.color);
		Host.Run(2.5f);
		Assert.Equal(1, TorchLightC.TorchesLit);
		Assert.Equal(Color.grey, t.tex.color);
		Assert.Equal(3, t.audio.oneShots.FindAll(c => c == t.TorchUI).Count);
	}

	[Fact]
	public void OpenDoorKnocksUntilTheThreeTorchesAreLit() {
		TorchLightC[] torches = Torches();
		var door = Add<OpenDoor>("Door", typeof(AudioSource), typeof(Animation));
		door.doorLocked = new AudioClip();
		Host.Frame();
		Enter(door, P);
		Host.Run(0.3f);
		// Two locked-door sounds in 0.3 s is the knock while the torches are still unlit.
		Assert.Equal(2, door.audio.oneShots.Count);
		foreach (TorchLightC t in torches) Enter(t, P);
		// Once the three torches have had the player enter, two more entries add no sound, and the
		// slow inward opening plays instead.
		Enter(door, P); Enter(door, P);
		Host.Run(0.3f);
		Assert.Equal(2, door.audio.oneShots.Count);
		Assert.True(door.animation.IsPlaying("in-open-slowly"));
	}

	[Fact]
	public void OpenDoorTempleShowsItsMessageUntilTheTorchesAreLitThenOpens() {
		TorchLightC[] torches = Torches();
		var door = Add<OpenDoorTemple>("Temple Door", typeof(Animation));
		door.MapMessageBefore1 = Text("Before"); door.DoorOpen = new AudioClip();
		Host.Frame();
		// A bullet entering is expected not to show the message. Only the player's entry does.
		Enter(door, Bullet());
		Assert.False(Shown("Before"));
		Enter(door, P);
		Assert.True(Shown("Before"));
		Assert.False(door.animation.isPlaying);
		Exit(door); Host.Frame();
		foreach (TorchLightC t in torches) Enter(t, P);
		Enter(door, P);
		Assert.True(door.animation.IsPlaying("in-open-slowly"));
		Assert.Contains(door.DoorOpen, AudioSource.ClipsPlayedAtPoint);
		// After the door has opened, a new visit is expected to show no message.
		Exit(door); Host.Frame(); Enter(door, P);
		Assert.False(Shown("Before"));
	}

	[Fact]
	public void ChestOpenCloseCOpensWhenTheTorchesWereLitAfterItStarted() {
		TorchLightC[] torches = Torches();
		var chest = Add<ChestOpenCloseC>("Chest", typeof(AudioSource), typeof(Animation));
		Level.Fill(chest, chest.gameObject);
		Host.Frame();
		Enter(chest, P);
		Assert.False(chest.animation.isPlaying);
		// The torches are lit by fireballs after the chest has already started and been visited.
		// The next entry is still expected to open it.
		foreach (TorchLightC t in torches) Enter(t, Bullet());
		Enter(chest, P);
		Assert.True(chest.animation.IsPlaying("open"));
		// After 3.5 s the map icon is expected to be grey, with the MapUI sound played three
		// times.
		Host.Run(3.5f);
		Assert.Equal(Color.grey, chest.MapTexture.color);
		Assert.Equal(3, chest.audio.oneShots.FindAll(c => c == chest.MapUI).Count);
	}

	[Fact]
	public void ChestOpenCloseOpensOnceTheIdolsAreLitAndFindsTheMap() {
		// The enabled state of the "Checkmark Idols" HUD texture is what the chest checks. It
		// starts off here, so the first visit only shows the locked message.
		GameObject idols = Hud("Checkmark Idols");
		var chest = Add<ChestOpenClose>("Chest", typeof(Animation));
		Level.Fill(chest, chest.gameObject);
		chest.stainedGlass = Make("Glass");
		chest.stainedGlass.SetActive(false);
		chest.messageText1 = "Locked";
		Host.Frame();
		Enter(chest, P);
		Assert.Equal("Locked", GameObject.Find("message1(Clone)").guiText.text);
		Assert.False(ChestOpenClose.MapFound);
		Exit(chest); Host.Frame();
		idols.guiTexture.enabled = true;
		Enter(chest, P);
		Assert.True(ChestOpenClose.MapFound);
		Assert.True(chest.animation.IsPlaying("open"));
		// Just over a second after opening, the stained glass is expected to be active.
		Host.Run(1.1f);
		Assert.True(chest.stainedGlass.activeSelf);
	}

	[Fact]
	public void OpenDoorTreasurePlaysItsCutsceneAtFiveBabyCandles() {
		var door = Add<OpenDoorTreasure>("Treasure Door", typeof(Animation));
		Light lamp = Level.Child(door.gameObject, "Door Light", typeof(Light)).light;
		Host.Frame();
		// The static count is set after the first frame, so the door must notice the change while
		// running and not only at start.
		BabyCandleLight.babyCandlesLit = 5;
		Host.Frame();
		Assert.True(level.player.GameOver && lamp.enabled);
		// Expected timeline: the player is locked and the door light is on at once. The camera is
		// on the door by 0.6 s, and the door plays open_slowly_inwards by 1.9 s. By 5 s the camera
		// and control are back, the lamp is off, jumping is allowed and smoothTime is 0.2.
		Host.Run(0.6f);
		Assert.Same(door.transform, level.cameraAttributes.target);
		Host.Run(1.3f);
		Assert.True(door.animation.IsPlaying("open_slowly_inwards"));
		Host.Run(3.1f);
		Assert.Same(level.player.transform, level.cameraAttributes.target);
		Assert.False(level.player.GameOver || lamp.enabled);
		Assert.True(level.player.CanJump);
		Assert.Equal(0.2f, level.cameraAttributes.smoothTime);
	}

	[Fact]
	public void DoorOpenNudgesTowardItsDestinationAndBack() {
		var door = Add<Door_Open>("Door");
		door.OriginSpot = Level.Child(door.gameObject, "Origin").transform;
		door.DestinationSpot = Level.Child(door.gameObject, "Destination").transform;
		door.DestinationSpot.position = new Vector3(2, 0, 0);
		door.Trigger = Level.Child(door.gameObject, "Trigger").transform;
		Host.Frame();
		Enter(door, P);
		// With its destination at x = 2, entry is expected to nudge the door to x = 0.5, and exit
		// to bring it back to the origin.
		Assert.Equal(new Vector3(0.5f, 0, 0), door.transform.position);
		Exit(door);
		Assert.Equal(Vector3.zero, door.transform.position);
	}

	[Fact]
	public void DoorCloseShutsOnEntryAndReturnsAfterThePlayerDies() {
		var dc = Add<DoorClose>("Door Close", typeof(AudioSource));
		Transform door = Level.Child(dc.gameObject, "Door").transform;
		Level.Child(dc.gameObject, "Destination").transform.position = new Vector3(0, -3, 0);
		ParticleSystem dust = Level.Child(dc.gameObject, "Door Particle", typeof(ParticleSystem)).particleSystem;
		dust.Stop();
		Host.Frame();
		Enter(dc, P);
		// Within half a second the door is expected to reach the destination at y = -3, with its
		// sound and dust playing.
		Host.Run(0.5f);
		Assert.Equal(new Vector3(0, -3, 0), door.position);
		Assert.True(dc.audio.isPlaying && dust.isPlaying);
		// 100 damage kills the player. About 2 s later the door is expected to be near y = -2, and
		// back at zero 2.1 s after that.
		level.player.DamageAmount(100, true);
		Host.Run(2f);
		Assert.InRange(door.position.y, -2.1f, -1.9f);
		Host.Run(2.1f);
		Assert.True(door.position == Vector3.zero);
	}

	[Fact]
	public void BoReturnsToItsStartWhenSwitchedOff() {
		var b = Add<bo>("Bo");
		Host.Frame();
		b.transform.position = new Vector3(3, 0, 0);
		// Switching the object off is expected to put it back where it was on its first frame.
		b.gameObject.SetActive(false);
		Assert.Equal(Vector3.zero, b.transform.position);
	}

	[Fact]
	public void TorchLightPlacesItsOutsideFlameByItsNameAndHidesTheHintOnExit() {
		// The objects the torch looks up by name all end in "2", matching "torch2". The outside
		// flame is expected 0.5 above the green platform: (3, 2, 0) becomes (3, 2.5, 0).
		Make("Torch Platform Green").transform.position = new Vector3(3, 2, 0);
		Make("TorchOn2", typeof(GUITexture)); Make("lantern2"); Make("Lantern Light 2");
		var t = Add<TorchLight>("torch2");
		Renderer hint = Hint3D(t);
		t.TorchParticleOutside = Make("Outside Flame");
		Host.Frame();
		Assert.Equal(new Vector3(3, 2.5f, 0), t.TorchParticleOutside.transform.position);
		hint.enabled = true;
		Exit(t);
		Assert.False(hint.enabled);
	}

	[Fact]
	public void TorchMagicLightBurnLightsItAndShutsTheDoorsThatShootOpens() {
		var t = Add<TorchMagicLight>("Magic Torch");
		Renderer hint = Hint3D(t);
		Level.Fill(t, t.gameObject);
		t.templeDoorLeft = Make("Left", typeof(Animation)); t.templeDoorRight = Make("Right", typeof(Animation));
		Host.Frame();
		Stay(t, P);
		Assert.True(hint.enabled);
		Assert.Same(t.keyboardButton, hint.material.mainTexture);
		// Burn is held across a frame and a stay. The torch is expected to light with range 12,
		// grant the shot ability and candle fire, and slam the left door shut.
		Host.Press("Burn"); Host.Frame();
		Stay(t, P);
		Host.Release("Burn");
		Assert.True(t.shotAbility && level.player.candleFire);
		Assert.Equal(12f, t.lightOn.range);
		Assert.True(t.templeDoorLeft.animation.IsPlaying("in-slam-shut"));
		// Shoot is then held. The next stay is expected to open the right door outward and mark
		// the doors open.
		Host.Press("Shoot"); Host.Frame();
		Stay(t, P);
		Assert.True(t.templeDoorRight.animation.IsPlaying("out-open-slowly"));
		Assert.True(t.doorsOpen);
	}

	[Fact]
	public void TorchTempleEntranceMoveUpTakesThePlayerInsideBehindAFade() {
		var e = Add<TorchTempleEntrance>("Temple Entrance", typeof(MeshRenderer));
		e.templePosition = Make("Inside").transform;
		e.templePosition.position = new Vector3(20, 5, 0);
		e.keyboardButton = new Texture();
		Host.Frame();
		Assert.False(e.renderer.enabled);
		Stay(e, P);
		Assert.Same(e.keyboardButton, e.renderer.material.mainTexture);
		Host.Press("Move Up"); Host.Frame();
		Stay(e, P);
		Host.Release("Move Up");
		Assert.True(level.player.GameOver);
		// By 0.6 s the player is expected at x = 20 with the fade near full. By 1.1 s the player
		// has control again and the camera smoothing is 0.2.
		Host.Run(0.6f);
		Assert.Equal(20f, level.player.transform.position.x);
		Assert.Equal(1f, level.fade.alpha, 1);
		Host.Run(0.5f);
		Assert.False(level.player.GameOver);
		Assert.Equal(0.2f, level.cameraAttributes.smoothTime);
	}

	[Fact]
	public void TorchTempleEntranceAtTheCaveReleasesTheBatsBeforeThePrompt() {
		var e = Add<TorchTempleEntrance>("Cave Entrance", typeof(MeshRenderer), typeof(AudioSource));
		ParticleSystem bats = Level.Child(e.gameObject, "Bats", typeof(ParticleSystem)).particleSystem;
		// Stopped first, so isPlaying afterwards shows that the entrance itself started them.
		bats.Stop();
		e.releaseBats = true; e.batSound = new AudioClip(); e.keyboardButton = new Texture();
		Host.Frame();
		Stay(e, P);
		Assert.True(bats.isPlaying);
		Assert.Contains(e.batSound, e.audio.oneShots);
		// The bats are expected to stop by 1.6 s, and only then does the keyboard prompt show.
		Host.Run(1.6f);
		Assert.False(bats.isPlaying);
		Assert.Same(e.keyboardButton, e.renderer.material.mainTexture);
	}

	[Fact]
	public void BabyCandleLightBurnLightsItOnceAndTheTenthTicksTheCheckmark() {
		Hud("Baby Candle Icon").guiTexture.enabled = true;
		GameObject check = Hud("Checkmark Idols");
		var c = Add<BabyCandleLight>("Baby Candle", typeof(NJGMapItem));
		Renderer hint = Hint3D(c);
		Level.Fill(c, c.gameObject);
		Host.Frame();
		// Set to 9 so this burn is the tenth. The counter text is expected to read "10" by 1.1 s
		// and the checkmark to be on by 2.1 s.
		BabyCandleLight.babyCandlesLit = 9;
		Enter(c, P);
		Assert.True(hint.enabled);
		Tap("Burn");
		Assert.False(hint.enabled || c.GetComponent<NJGMapItem>().enabled);
		Host.Run(1.1f);
		Assert.Equal("10", GameObject.Find("GUI Text - Baby Candles").guiText.text);
		Host.Run(1f);
		Assert.True(check.guiTexture.enabled);
		// A fireball and a second burn on the same candle should not count again, so the total
		// stays 10.
		Enter(c, Bullet()); Tap("Burn");
		Host.Run(2.1f);
		Assert.Equal(10, BabyCandleLight.babyCandlesLit);
	}

	/// <summary>A glass piece at (x, 1, 0) as the scene holds it, tagged for the glass wall.</summary>
	static StainedGlassCollect Glass(float x) {
		var g = Add<StainedGlassCollect>("Glass", typeof(NJGMapItem));
		// Tagged so the wall can find the glass pieces by tag.
		g.tag = "Stained Glass Collect";
		g.transform.position = new Vector3(x, 1, 0);
		Level.Fill(g, g.gameObject);
		g.glassObject = Make("Glass Mesh", typeof(ParticleSystem));
		return g;
	}

	[Fact]
	public void StainedGlassCollectHealsCountsSavesAndTicksTheCheckmarkAt25() {
		Hud("Glass Collected");
		GameObject check = Hud("Checkmark Glass");
		StainedGlassCollect g = Glass(2);
		StainedGlassCollect.glassCollected = 24;
		Host.Frame();
		// The heal is expected to lift health from 2 to just under 27.
		level.player.healthCur = 2;
		Enter(g, P);
		Assert.InRange(level.player.healthCur, 26.9f, 27f);
		Assert.False(g.glassObject.activeSelf || g.GetComponent<NJGMapItem>().enabled);
		// The pickup saves 1 under this key. StainedGlassWall reads the same key in the next test.
		Assert.Equal(1, PlayerPrefs.GetInt(" - Wax =  ID = 1237"));
		Host.Run(1.1f);
		Assert.Equal("25", GameObject.Find("GUI Text - Glass Collected").guiText.text);
		Assert.True(check.guiTexture.enabled);
	}

	[Fact]
	public void StainedGlassWallHidesThePiecesCollectedBefore() {
		// Both keys are saved as collected, but the test expects only "Piece 1" to be hidden and
		// "Piece 2" to stay shown.
		PlayerPrefs.SetInt(" - Wax =  ID = 323", 1); PlayerPrefs.SetInt(" - Wax =  ID = 1237", 1);
		Glass(0).name = "Glass 1"; Glass(1).name = "Glass 2"; Glass(2).name = "Glass 3"; // no piece for the third
		GameObject[] pieces = { Make("Piece 2", typeof(MeshRenderer)), Make("Piece 1", typeof(MeshRenderer)) };
		foreach (GameObject p in pieces) p.tag = "Glass Wall";
		var wall = Add<StainedGlassWall>("Wall");
		Host.Frame();
		wall.SendMessage("OnBecameVisible");
		Assert.False(pieces[1].renderer.enabled);
		Assert.True(pieces[0].renderer.enabled);
	}

	[Fact]
	public void StainedGlassGetIsPickedUpOnce() {
		var g = Add<StainedGlassGet>("Glass", typeof(AudioSource));
		g.destroyPartical = Make("Burst", typeof(ParticleSystem)).particleSystem;
		g.glassObject = Make("Glass Mesh");
		Host.Frame();
		Stay(g, P);
		Assert.True(g.audio.isPlaying);
		Assert.False(g.glassObject.activeSelf);
		// Sound and mesh are reset by hand. A second stay is expected to leave the sound stopped,
		// so the pickup happens only once.
		g.audio.Stop(); g.glassObject.SetActive(true);
		Stay(g, P);
		Assert.False(g.audio.isPlaying);
	}

	[Fact]
	public void StainGlassStartSpinLightsOnActivateYesAndWarpsThePlayer() {
		TwirlEffect twirl = level.fade.gameObject.AddComponent<TwirlEffect>();
		var s = Add<StainGlassStartSpin>("Portal", typeof(activateObject), typeof(Animation));
		// The portal starts inactive, so entering before activateYes is expected not to take
		// control from the player.
		s.GetComponent<activateObject>().activate = false;
		var balls = new Renderer[4];
		for (int i = 0; i < 4; i++) (balls[i] = Level.Child(s.gameObject, "Lightning Ball " + (i + 1), typeof(LineRenderer)).renderer).enabled = false;
		Level.Fill(s, s.gameObject);
		s.spawnPoint = Make("Spawn");
		s.spawnPoint.transform.position = new Vector3(30, 4, 0);
		Host.Frame();
		Enter(s, P);
		Assert.False(level.player.GameOver);
		s.SendMessage("activateYes");
		// Within 0.8 s of activateYes, the fourth lightning ball is expected to be lit and the
		// portal sound playing.
		Host.Run(0.8f);
		Assert.True(balls[3].enabled && s.PortalSound.isPlaying);
		Enter(s, P);
		Assert.True(level.player.GameOver && twirl.enabled);
		// By 0.6 s after the second entry the player is expected at the spawn's x = 30. By 2.1 s
		// control is back, the twirl is off and its angle is back to 0.
		Host.Run(0.6f);
		Assert.Equal(30f, level.player.transform.position.x);
		Host.Run(1.5f);
		Assert.False(level.player.GameOver || twirl.enabled);
		Assert.Equal(0f, twirl.angle);
	}

	[Fact]
	public void CreateObjectBurnSpawnsOncePerVisitWhileTheSpotIsFree() {
		var c = Add<CreateObject>("Crate Maker", typeof(AudioSource), typeof(ParticleSystem));
		// The crate is expected one unit of z nearer... see below.
		c.transform.position = new Vector3(10, 0, 0);
		Renderer hint = Hint3D(c);
		c.@object = Level.Prefab("Crate", typeof(BoxCollider));
		Host.Frame();
		Stay(c, P);
		Assert.True(hint.enabled);
		// Burn stays held for the rest of the test. Two stays still give a single crate at (10, 0,
		// -2), two units toward negative z from the maker at (10, 0, 0).
		Host.Press("Burn"); Host.Frame();
		Stay(c, P); Stay(c, P);
		Assert.Equal(new Vector3(10, 0, -2), GameObject.Find("Crate(Clone)").transform.position);
		// Leaving and coming back while the spawned crate still stands is expected to spawn
		// nothing new.
		Exit(c); Stay(c, P);
		Assert.Equal(1, Count("Crate(Clone)"));
	}

	[Fact]
	public void LostComputerBurnSpawnsTwoGiftsAndShakesTheCamera() {
		CameraShake shake = level.fade.gameObject.AddComponent<CameraShake>();
		GameObject clock = Make("Lost Clock", typeof(MeshRenderer));
		var lc = Add<LostComputer>("Computer", typeof(AudioSource));
		Hint3D(lc);
		Level.Fill(lc, lc.gameObject);
		lc.@object = Level.Prefab("Gift");
		Host.Frame();
		Host.Press("Burn"); Host.Frame();
		// With Burn held throughout, three visits of two stays each are expected to leave exactly
		// two gifts.
		for (int visit = 0; visit < 3; visit++) { Stay(lc, P); Stay(lc, P); Exit(lc); }
		Assert.Equal(2, Count("Gift(Clone)"));
		Assert.Same(lc.clock0Texture, clock.renderer.material.mainTexture);
		Assert.True(shake.shake_intensity > 0);
	}

	[Fact]
	public void CratePlacementCubeTurnOffHidesTheMarkerWhenACrateArrives() {
		var m = Add<CratePlacementCubeTurnOff>("Marker", typeof(MeshRenderer));
		Host.Frame();
		Enter(m, P);
		// The player's entry should not trigger the marker. A BoxCollider crate should swell it
		// past scale 1, then within 0.5 s hide it and reset its scale.
		Enter(m, Make("Crate", typeof(BoxCollider)).collider);
		Host.Frame();
		Assert.True(m.transform.localScale.x > 1);
		Host.Run(0.5f);
		Assert.False(m.renderer.enabled);
		Assert.Equal(Vector3.one, m.transform.localScale);
	}

	[Fact]
	public void TriggerDisappearRemovesItsCubesOnceTheWaitHasPassed() {
		var t = Add<TriggerDisappear>("Trigger");
		t.activateSound = Make("Sound", typeof(AudioSource)).audio;
		t.cube1 = Make("Cube");
		t.wait = 1;
		Host.Frame();
		Enter(t, P); Host.Frame();
		// Unity's == treats a destroyed object as null, so these checks tell whether cube1 was
		// destroyed. Before the one-second wait, entry must leave it in place.
		Assert.True(t.cube1 != null);
		Host.Run(1f);
		Enter(t, P); Host.Frame();
		Assert.True(t.cube1 == null);
		Assert.True(t.activateSound.isPlaying);
	}

	[Fact]
	public void TriggerEnableShowsItsObjectsOnEntryAfterTheWait() {
		var t = Add<TriggerEnable>("Trigger");
		t.activateSound = Make("Sound", typeof(AudioSource)).audio;
		t.object1 = Make("Bridge");
		t.wait = 1;
		// The first frame is expected to hide object1. Entry before the wait has passed must not
		// show it.
		Host.Frame();
		Assert.False(t.object1.activeSelf);
		Enter(t, P);
		Assert.False(t.object1.activeSelf);
		Host.Run(1f);
		Enter(t, P);
		Assert.True(t.object1.activeSelf && t.activateSound.isPlaying);
	}

	[Fact]
	public void TurnOnTriggerActivatesItsEvent() {
		var t = Add<TurnOnTrigger>("Trigger");
		GameObject ev = Level.Child(t.gameObject, "Event");
		ev.SetActive(false);
		Host.Frame();
		Enter(t, P);
		Assert.True(ev.activeSelf);
	}

	[Fact]
	public void WoodenDoorAnimationKeySevenPlaysInOpenSlowly() {
		var d = Add<wooden_door_animation>("Door", typeof(Animation));
		// The key is never released; pressing 7 for one frame is expected to start the slow inward
		// opening.
		Host.PressKey(KeyCode.Alpha7); Host.Frame();
		Assert.True(d.animation.IsPlaying("in-open-slowly"));
	}
}
