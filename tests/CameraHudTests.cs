using UnityEngine;
using Xunit;

/// <summary>Issue "Player, camera and HUD": the candle's lights, the HUD and the cameras.</summary>
public class CameraHudTests : GameTest {
	/// <summary>
	/// Makes a GUITexture prefab by name; the HUD tests then look for its instances by that name
	/// followed by (Clone).
	/// </summary>
	static GameObject Button(string name) { return Level.Prefab(name, typeof(GUITexture)); }

	/// <summary>
	/// Passes when the distance between the vectors is under within; the failure message prints
	/// both.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within) { Assert.True((expected - actual).magnitude < within, expected + " vs " + actual); }

	[Fact]
	public void LightEffectsFlickersGrowsWhileBurningAndDimsOnDamage() {
		var fx = Make("Candle Glow", typeof(Light)).AddComponent<LightEffects>();
		// The 0.6 s burn run is longer than burnAdjustTime 0.5 and the 1.1 s run is longer than
		// damageAdjustTime 1, so each band is checked after its adjustment time has passed.
		fx.rangeBurnMin = 11; fx.rangeModMax = 2; fx.rangeModDuration = 0.5f;
		fx.rangeBurnMod = 1.5f; fx.burnAdjustTime = 0.5f; fx.damageRangeMod = 0.5f; fx.damageAdjustTime = 1;
		Host.Run(0.3f);
		Assert.InRange(fx.light.range, 10f, 11f);
		fx.StartBurning();
		Host.Run(0.6f);
		Assert.InRange(fx.light.range, 15.5f, 16.5f);
		fx.Damage();
		Host.Frame();
		Assert.InRange(fx.light.range, 7.5f, 8.5f);
		fx.StopBurning();
		Host.Run(1.1f);
		Assert.InRange(fx.light.range, 10f, 11f);
	}

	[Fact]
	public void FlamelightFlickersDimsWhenHiddenBlinksOnDamageAndFlaresOnBurn() {
		Level level = Level.Build();
		Player p = level.player;
		var flame = p.GetComponentInChildren<flamelight>();
		Host.Run(0.6f);
		Assert.InRange(flame.light.range, flame.minIntensity, flame.maxIntensity);
		// While hidden the range must go below zero, and a hit must show as a range of exactly 0
		// on the next frame.
		p.Hidden = true;
		Host.Frame();
		Assert.True(flame.light.range < 0);
		p.Hidden = false;
		p.DamageAmount(1, false);
		Host.Frame();
		Assert.Equal(0f, flame.light.range);
		Host.Run(0.3f);
		Tap("Burn");                                           // read as Player.bIsBurning by name
		Host.Frame();
		Assert.True(flame.light.range > flame.maxIntensity + 1);
	}

	[Fact]
	public void FlameParticlesFollowTheCandlesJump() {
		Level level = Level.Build();
		GameObject emitter = Make("Flame", typeof(ParticleSystem));
		// With emission off and a start speed of 0, the one particle emitted by hand moves only if
		// the script carries it, so its height has to track the candle's rise.
		emitter.particleSystem.enableEmission = false;
		emitter.particleSystem.startSpeed = 0;
		emitter.AddComponent<FlameParticleEffects>().player = level.player;
		Host.Frames(2);
		emitter.particleSystem.Emit(1);
		float y = level.player.transform.position.y;
		Tap("Jump");
		level.player.GetComponent<CharacterController>().isGrounded = false;
		Host.Run(0.3f);
		var particles = new ParticleSystem.Particle[1];
		emitter.particleSystem.GetParticles(particles);
		float rise = level.player.transform.position.y - y;
		Assert.True(rise > 1);
		Assert.InRange(particles[0].position.y, rise - 0.4f, rise + 0.4f);
	}

	[Fact]
	public void LivesDisplayClearsLifeIconsAsPlayerLivesCountUp() {
		Level level = Level.Build();
		var lives = level.player.gameObject.AddComponent<LivesDisplayC>();
		lives.Life1 = Make("Life 1", typeof(GUITexture)).guiTexture;
		lives.Life2 = Make("Life 2", typeof(GUITexture)).guiTexture;
		Host.Frame();
		Assert.Equal(Color.clear, lives.Life2.color);
		Assert.NotEqual(Color.clear, lives.Life1.color);
		level.player.PlayerLives = 2;
		Host.Frame();
		Assert.Equal(Color.clear, lives.Life1.color);
	}

	/// <summary>
	/// Adds playerHUD to the pause menu's object, lets Level.Fill wire its fields, then gives it
	/// the four button prefabs for the PC and Xbox prompts.
	/// </summary>
	static playerHUD Hud(Level level) {
		GameObject manager = level.pauseMenu.gameObject;
		var hud = manager.AddComponent<playerHUD>();
		Level.Fill(hud, manager);
		hud.fireballPCButton = Button("Fireball PC Button");
		hud.fireballXboxButton = Button("Fireball Xbox Button");
		hud.mapPCButton = Button("Map PC Button");
		hud.mapXboxButton = Button("Map Xbox Button");
		return hud;
	}

	[Fact]
	public void PlayerHudShowsCountersFrameAndPromptsForTheInputInUse() {
		Level level = Level.Build();
		Hud(level);
		Host.Frame();
		// With no axis input yet, the counter reads 25 and the PC map prompt exists while no
		// fireball prompt does.
		Assert.Equal("25", GameObject.Find("GUI Text - Fireball Counter").guiText.text);
		Assert.Contains("texture:healthFrame", GUI.Drawn);
		Assert.NotNull(GameObject.Find("Map PC Button(Clone)"));
		Assert.Null(GameObject.Find("Fireball PC Button(Clone)"));
		level.player.candleFire = true;
		Host.SetAxis("Horizontal", 1);                         // the pad's stick
		Host.Frame();
		// After candleFire and stick input both Xbox prompts exist, the PC map prompt is gone and
		// the fireball icon's animation runs.
		Assert.NotNull(GameObject.Find("Fireball Xbox Button(Clone)"));
		Assert.NotNull(GameObject.Find("Map Xbox Button(Clone)"));
		Assert.Null(GameObject.Find("Map PC Button(Clone)"));
		Assert.True(GameObject.Find("Fireball Icon").animation.IsPlaying("UI Fireball Animation"));
	}

	[Fact]
	public void PlayerHudWarnsOfLowHealthExceptWhilePausedAndHidesOnGameOver() {
		Level level = Level.Build();
		playerHUD hud = Hud(level);
		Host.Run(0.6f);
		Assert.False(hud.lowHealthAudio.isPlaying);
		// The warning sound is silent after the opening 0.6 s and starts once health is set to 10.
		level.player.healthCur = 10;
		Host.Frame();
		Assert.True(hud.lowHealthAudio.isPlaying);
		Tap("Pause");                                          // script_pauseMenu.paused, read by the HUD
		Assert.True(level.pauseMenu.paused);
		Assert.False(hud.lowHealthAudio.isPlaying);
		Tap("Pause");
		// Game over must remove the counter and frame objects and stop the health frame texture
		// being drawn.
		level.player.GameOver = true;
		Host.Frame();
		Assert.Null(GameObject.Find("GUI Text - Fireball Counter"));
		Assert.Null(GameObject.Find("Health Frame Background"));
		Assert.DoesNotContain("texture:healthFrame", GUI.Drawn);
	}

	[Fact]
	public void HealthBarWidthFollowsHealth() {
		Level level = Level.Build();
		GameObject manager = level.pauseMenu.gameObject;
		Level.Fill(manager.AddComponent<playerHealthBar>(), manager);
		Host.Run(0.6f);
		level.player.healthCur = level.player.healthMax / 2;
		Host.Frame();
		float scale = Screen.width / 640f;
		Assert.InRange(GUI.DrawnAt["texture:healthBar"].width, 49 * scale, 50 * scale);
	}

	[Fact]
	public void MinimapScaleScalesTheGuiFrom640By400() {
		var minimap = Make("Minimap").AddComponent<MinimapScale>();
		Host.Frame();
		minimap.SendMessage("OnGUI");                          // GUI.matrix is reset after each script's OnGUI
		Assert.Equal(Screen.width / 640f, GUI.matrix.m00);
		Assert.Equal(Screen.height / 400f, GUI.matrix.m11);
	}

	[Fact]
	public void MinimapActivateHidesTheWorldMapWhileGameOver() {
		Level level = Level.Build();
		GameObject minimap = Make("Minimap");
		GameObject map = minimap;
		// Walks Level.Child down the four names from the minimap and keeps the WorldMap object as
		// map.
		foreach (string part in new[] { "UI Root", "Camera", "Anchor", "WorldMap" }) map = Level.Child(map, part);
		minimap.AddComponent<Minimapactivate>();
		Host.Frame();
		level.player.GameOver = true;
		Host.Frame();
		Assert.False(map.activeSelf);
		level.player.GameOver = false;
		Host.Frame();
		Assert.True(map.activeSelf);
	}

	[Fact]
	public void CameraAttributesFollowsThePlayerSmoothlyWithItsOffset() {
		Level level = Level.Build();
		Transform cam = level.cameraAttributes.transform;
		Host.Run(0.6f);
		level.player.transform.position = new Vector3(6, 1, 0);
		Host.Run(0.1f);
		// After 0.1 s the camera's x must lie between 0.5 and 5.5, partway toward the player;
		// after 2 s more it rests at the player plus (0, 2, -10).
		Assert.InRange(cam.position.x, 0.5f, 5.5f);
		Host.Run(2f);
		Near(new Vector3(6, 3, -10), cam.position, 0.05f);
	}

	[Fact]
	public void CameraShakeJittersTheRotationThenDecays() {
		Level level = Level.Build();
		var shake = level.fade.gameObject.AddComponent<CameraShake>();
		Host.Frame();
		((CameraShake)level.fade.GetComponent("CameraShake")).Shake();
		Host.Frame();
		Assert.NotEqual(Quaternion.identity, shake.transform.rotation);
		// Forty frames let the intensity run out; one more frame then must leave the rotation
		// unchanged.
		Host.Frames(40);
		Assert.True(shake.shake_intensity <= 0);
		Quaternion last = shake.transform.rotation;
		Host.Frame();
		Assert.Equal(last, shake.transform.rotation);
	}

	[Fact]
	public void SmoothFollowSettlesBehindLantern2AndLooksAtIt() {
		GameObject lantern = Make("lantern2");
		lantern.transform.position = new Vector3(0, 2, 0);
		// A 90 degree yaw points the lantern's forward along +x, so settling at (-10, 7, 0) means
		// 10 units behind it and 5 above.
		lantern.transform.rotation = Quaternion.Euler(0, 90, 0);
		var cam = Make("Follow Camera").AddComponent<SmoothFollow>();
		Host.Run(3f);
		Near(new Vector3(-10, 7, 0), cam.transform.position, 0.1f);
		Near((lantern.transform.position - cam.transform.position).normalized, cam.transform.forward, 0.01f);
	}

	[Fact]
	public void SmoothLookAtTurnsGraduallyTowardItsTarget() {
		var look = Make("Spotlight").AddComponent<SmoothLookAt>();
		look.target = Make("Target").transform;
		look.target.position = new Vector3(10, 0, 0);
		Host.Frame();
		// Turning a tenth of the way from +z toward +x is 9 degrees, and sin 9° ≈ 0.156 lies
		// inside the checked band.
		float dot = Vector3.Dot(look.transform.forward, Vector3.right);
		Assert.InRange(dot, 0.1f, 0.2f);                       // a tenth of the 90 degrees
		Host.Run(2f);
		Near(Vector3.right, look.transform.forward, 0.01f);
	}

	[Fact]
	public void LookatCameraFacesTheMainCamera() {
		FadeInOut cam = MainCamera();
		cam.transform.position = new Vector3(3, 4, -10);
		var sign = Make("Sign").AddComponent<LookatCamera>();
		sign.transform.position = new Vector3(3, 4, 0);
		Host.Frame();
		// From the sign at (3, 4, 0) the camera lies along -z, and after it moves to (13, 4, 0)
		// along +x, so the sign's forward must point straight at it each time.
		Near(new Vector3(0, 0, -1), sign.transform.forward, 0.001f);
		cam.transform.position = new Vector3(13, 4, 0);
		Host.Frame();
		Near(Vector3.right, sign.transform.forward, 0.001f);
	}

	[Fact]
	public void HideAreaHidesThePlayerOnlyWhileInside() {
		Level level = Level.Build();
		var area = Make("Hide Area", typeof(BoxCollider)).AddComponent<HideArea>();
		Host.Frame();
		// A rock's collider must leave Hidden false; only the player's own collider hides the
		// player and, on exit, shows it again.
		area.SendMessage("OnTriggerEnter", Make("Rock", typeof(BoxCollider)).collider);
		Assert.False(level.player.Hidden);
		area.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.True(level.player.Hidden);
		area.SendMessage("OnTriggerExit", level.player.collider);
		Assert.False(level.player.Hidden);
	}

	[Fact]
	public void LightChangeColoursTheCandleLightWhileThePlayerIsInside() {
		Level level = Level.Build();
		Light candle = GameObject.FindGameObjectWithTag("Candle Light").light;
		var zone = Make("Blue Cave", typeof(BoxCollider)).AddComponent<LightChange>();
		zone.areaColor = Color.blue;
		Host.Frame();
		// Entry must set the tagged candle light to the zone's colour, and exit must leave it
		// white.
		zone.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.Equal(Color.blue, candle.color);
		zone.SendMessage("OnTriggerExit", level.player.collider);
		Assert.Equal(Color.white, candle.color);
	}
}
