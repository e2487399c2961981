/*
 * Builds platforms, call boxes, ice, barrels, balloons and boats from bare game objects, runs
 * simulated time, and checks positions, velocities, colliders, sounds and particle state. The
 * small factories supply the named children each component looks up. Plat and TurnOnPlat make the
 * two moving-platform kinds, Box gives a trigger its audio and Hint 3D child, and Balloon makes a
 * tagged balloon without gravity. Tests that involve the full player call Level.Build first, and
 * the others make a bare Player object. Trigger events are delivered by SendMessage with a
 * collider rather than through physics contacts.
 */
using UnityEngine;
using Xunit;

/// <summary>Issue "Platforms and vehicles": moving platforms, call boxes, ice, balloon, river and boat.</summary>
public class PlatformTests : GameTest {
	/// <summary>
	/// Places the object in the z = 0 plane and returns it so that calls can be chained.
	/// </summary>
	static GameObject At(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y, 0); return go; }

	/// <summary>A MovePlat with the children its Start looks up; the destination 4 units to the right.</summary>
	static MovePlat Plat(float waitTime) {
		// At Speed 2, each 4-unit leg takes 2 seconds, which the timing test builds on.
		var go = Make("Moving Platform", typeof(AudioSource));
		foreach (string n in new[] { "Platform Collision", "Call Box 1", "Call Box 2" }) Level.Child(go, n, typeof(BoxCollider));
		At(Level.Child(go, "Destination"), 4, 0);
		var plat = go.AddComponent<MovePlat>();
		plat.Speed = 2; plat.waitTime = waitTime;
		return plat;
	}

	static MovePlatTurnOn TurnOnPlat() {
		var go = Make("Turn On Platform", typeof(AudioSource));
		var plat = go.AddComponent<MovePlatTurnOn>();
		// The destination is 3 units up, so at Speed 3 half a second moves the platform about 1.5
		// units.
		plat.DestinationSpot = At(Level.Child(go, "Destination"), 0, 3).transform;
		plat.ActivateBox = Level.Child(go, "Activate Box").transform;
		plat.directionLight1 = Level.Child(go, "Light 1", typeof(ParticleSystem)).particleSystem;
		plat.plaformDirLight = Level.Child(go, "Light 2", typeof(ParticleSystem)).particleSystem;
		plat.Speed = 3; plat.waitTime = 1;
		return plat;
	}

	/// <summary>A box the player can stand in, with its "Hint 3D" child.</summary>
	static GameObject Box(GameObject go) {
		go.AddComponent<AudioSource>();
		Level.Child(go, "Hint 3D", typeof(MeshRenderer));
		return go;
	}

	static BalloonMove Balloon(float x) {
		var go = At(Make("Balloon", typeof(Rigidbody), typeof(BoxCollider), typeof(Animation)), x, 0);
		go.tag = "Balloon";
		go.rigidbody.useGravity = false;
		var move = go.AddComponent<BalloonMove>();
		move.spawnPoint = Level.Child(go, "Balloon Spawn").transform;
		return move;
	}

	[Fact]
	public void MovePlatGoesToItsDestinationPausesThenComesBack() {
		// The platform travels out in 2 s and is stopped and silent at x 4. It is still there at
		// 2.9 s, inside the 1-second wait. By 3.9 s it has switched and come back about 1.8 units
		// to x near 2.2, with sound playing. By 5.2 s it is home at the origin.
		MovePlat plat = Plat(1);
		Host.Run(2.1f);
		Assert.Equal(new Vector3(4, 0, 0), plat.transform.position);
		Assert.False(plat.audio.isPlaying);
		Host.Run(0.8f);
		Assert.Equal(4f, plat.transform.position.x);
		Host.Run(1f);
		Assert.True(plat.Switch);
		Assert.InRange(plat.transform.position.x, 1.5f, 2.5f);
		Assert.True(plat.audio.isPlaying);
		Host.Run(1.3f);
		Assert.Equal(Vector3.zero, plat.transform.position);
	}

	[Fact]
	public void MovePlatTurnOnMovesOnlyOnceActivated() {
		MovePlatTurnOn plat = TurnOnPlat();
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, plat.transform.position);
		// Until platformActivated is set, the platform stays put; after that, half a second brings
		// it near y 1.5 and turns the first light green.
		plat.platformActivated = true;
		Host.Run(0.5f);
		Assert.InRange(plat.transform.position.y, 1.4f, 1.6f);
		Assert.Equal(Color.green, plat.directionLight1.startColor);
	}

	[Fact]
	public void MovePlatNEWDrivesThePlatformByVelocity() {
		var platform = Make("Platform", typeof(Rigidbody));
		platform.rigidbody.useGravity = false;
		var mover = Make("Platform Rail").AddComponent<MovePlatNEW>();
		mover.Platform = platform.transform;
		mover.Speed = new Vector2(2, 1);
		// The platform's velocity is taken straight from Speed, so one second at (2, 1) moves x by
		// about 2.
		Host.Run(1f);
		Assert.Equal(new Vector3(2, 1, 0), platform.rigidbody.velocity);
		Assert.InRange(platform.transform.position.x, 1.9f, 2.05f);
	}

	[Fact]
	public void MovingPlatformRotatingOrbitsItsPoint() {
		// Starting 2 units right of a pivot at the origin, one second is expected to carry the
		// platform a quarter turn to about (0, 2).
		var rotating = At(Make("Rotating Platform"), 2, 0).AddComponent<MovingPlatform_Rotating>();
		rotating.distance = Make("Pivot").transform;
		rotating.Speed = 0.9f;
		Host.Run(1f);
		Assert.True(Vector3.Distance(new Vector3(0, 2, 0), rotating.transform.position) < 0.1f);
	}

	[Fact]
	public void MoveObjectGoesToItsDestinationWhileActivatedAndBackWhenNot() {
		Make("Player");
		var wall = Make("Moving Wall", typeof(activateObject));
		At(Level.Child(wall, "Destination"), 0, 3);
		wall.AddComponent<MoveObject>().Speed = 3;
		// The wall is switched off first so it starts idle; the activateYes and activateNo
		// messages then send it 3 units up and back, each within 1.1 s at Speed 3.
		wall.GetComponent<activateObject>().activate = false;
		Host.Run(0.5f);
		Assert.Equal(Vector3.zero, wall.transform.position);
		wall.SendMessage("activateYes");
		Host.Run(1.1f);
		Assert.Equal(new Vector3(0, 3, 0), wall.transform.position);
		wall.SendMessage("activateNo");
		Host.Run(1.1f);
		Assert.Equal(Vector3.zero, wall.transform.position);
	}

	[Fact]
	public void CrushPlatGoesDownToItsDestinationAndBack() {
		var go = Make("Crush Platform");
		var crush = go.AddComponent<CrushPlat>();
		crush.OriginSpot = Level.Child(go, "Origin").transform;
		crush.DestinationSpot = At(Level.Child(go, "Destination"), 0, -1).transform;
		crush.Speed = 5;
		// Tracks the lowest point over 48 frames: the platform must reach the destination at -1
		// and be back near the origin by the end.
		float lowest = 0;
		for (int i = 0; i < 48; i++) { Host.Frame(); lowest = Mathf.Min(lowest, go.transform.position.y); }
		Assert.Equal(-1f, lowest, 3);
		Assert.InRange(go.transform.position.y, -0.1f, 0f);
	}

	[Fact]
	public void PlatformCallBoxesSetTheWayOfTheirMovePlat() {
		Level level = Level.Build();
		// A 10-second wait keeps the platform from turning round by itself during the test.
		MovePlat plat = Plat(10);
		GameObject box1 = Box(plat.transform.Find("Call Box 1").gameObject), box2 = Box(plat.transform.Find("Call Box 2").gameObject);
		foreach (GameObject box in new[] { box1, box2 }) { var call = box.AddComponent<PlatformCall>(); call.platform = plat.gameObject; Level.Fill(call, box); }
		Host.Run(1f);
		// Entering box 1 shows the keyboard hint texture; Burn then sets Switch, plays one sound
		// and sends the platform back toward its start.
		box1.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.Same(box1.GetComponent<PlatformCall>().keyboardButton, box1.transform.Find("Hint 3D").renderer.material.mainTexture);
		Host.Press("Burn"); Host.Frame(); Host.Release("Burn");
		Assert.True(plat.Switch);
		Assert.Single(box1.audio.oneShots);
		box1.SendMessage("OnTriggerExit", level.player.collider);
		float x = plat.transform.position.x;
		Host.Run(0.5f);
		Assert.True(plat.transform.position.x < x);
		// Burn in box 2 clears Switch, which sends the platform toward its destination again.
		box2.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Press("Burn"); Host.Frame();
		Assert.False(plat.Switch);
	}

	[Fact]
	public void PlatformCallActivateRestoresTheSpeedAndSwitchesThePlatformOnOnce() {
		Level level = Level.Build();
		MovePlatTurnOn plat = TurnOnPlat();
		GameObject box = Box(Make("Call Box", typeof(BoxCollider)));
		var call = box.AddComponent<PlatformCallActivate>();
		call.platform = plat.gameObject;
		Level.Fill(call, box);
		Host.Frame();
		// The activator sets the platform's Speed to zero on its first frame; Burn in the box
		// restores the stored 3, sets platformActivated, hides the hint and plays a single sound.
		Assert.Equal(0f, plat.Speed);
		box.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Frame();
		Assert.True(box.transform.Find("Hint 3D").renderer.enabled);
		Host.Press("Burn"); Host.Frames(5);
		Assert.Equal(3f, plat.Speed);
		Assert.True(plat.platformActivated);
		Assert.False(box.transform.Find("Hint 3D").renderer.enabled);
		Assert.Single(box.audio.oneShots);
	}

	[Fact]
	public void PlatformCollisionReverseDirectionCheckSendsThePlatformToItsDestination() {
		MovePlat plat = Plat(10);
		var check = Level.Child(plat.gameObject, "Reverse Check", typeof(BoxCollider));
		check.AddComponent<PlatformCollisionReverseDirectionCheck>();
		Host.Frame();
		// A player entering the check clears Switch, so the platform heads to its destination.
		plat.Switch = true;
		check.SendMessage("OnTriggerEnter", Make("Player", typeof(CharacterController)).collider);
		Assert.False(plat.Switch);
	}

	[Fact]
	public void PlatformSwitchDirectionStopsThePlatformThenReversesIt() {
		var platform = Make("Platform", typeof(Rigidbody), typeof(BoxCollider));
		platform.rigidbody.useGravity = false;
		var rail = Make("Platform Rail");
		var mover = rail.AddComponent<MovePlatNEW>();
		mover.Platform = platform.transform; mover.Speed = new Vector2(2, 0); mover.Pause = 1;
		GameObject stop = Level.Child(rail, "End Stop", typeof(BoxCollider));
		stop.AddComponent<PlatformSwitchDirection>();
		Host.Frame();
		// Each hit on the end stop sets the platform's velocity to zero, then after the 1-second
		// Pause flips the sign of Speed.x: 2 becomes -2, then 2 again.
		foreach (float way in new[] { -2f, 2f }) {
			stop.SendMessage("OnTriggerEnter", platform.collider);
			Host.Frame();
			Assert.Equal(Vector3.zero, platform.rigidbody.velocity);
			Host.Run(1.05f);
			Assert.Equal(new Vector2(way, 0), mover.Speed);
		}
	}

	[Fact]
	public void IcePlatformShrinksUnderThePlayerLosesItsColliderAndRegrows() {
		var player = Make("Player", typeof(CharacterController));
		var ice = Make("Ice Platform", typeof(BoxCollider));
		Animation shrink = Level.Child(ice, "Platform", typeof(Animation), typeof(MeshRenderer)).animation;
		var trigger = Level.Child(ice, "Melt Trigger", typeof(BoxCollider), typeof(AudioSource));
		trigger.AddComponent<IcePlatform>();
		Host.Frame();
		// Entering starts the shrink animation. The ice collider is still on at 0.8 s, off by 0.95
		// s, and stays off while the player remains. After the player exits, it is back on within
		// 1.5 s with the sound stopped.
		trigger.SendMessage("OnTriggerEnter", player.collider);
		Assert.True(shrink.IsPlaying("Ice Platform Shrink Animation"));
		Host.Run(0.8f);
		Assert.True(ice.collider.enabled);
		Host.Run(0.15f);
		Assert.False(ice.collider.enabled);
		Host.Run(1.2f);
		Assert.False(ice.collider.enabled);
		trigger.SendMessage("OnTriggerExit", player.collider);
		Host.Run(1.5f);
		Assert.True(ice.collider.enabled);
		Assert.False(trigger.audio.isPlaying);
	}

	[Fact]
	public void CrumblingPlatKeepsItsWorldHeightAtHalf() {
		var parent = Make("Crumbling Platform");
		var plat = Level.Child(parent, "Crumble").AddComponent<CrumblingPlat>();
		// Whether the parent's y scale is 2 or 0.25, the child's world height is expected to stay
		// 0.5, so its local scale must become 0.25 or 2 in turn.
		foreach (float scale in new[] { 2f, 0.25f }) {
			parent.transform.localScale = new Vector3(1, scale, 1);
			Host.Frame();
			Assert.Equal(0.5f, plat.transform.lossyScale.y, 4);
		}
	}

	[Fact]
	public void BalloonMoveFallsWithDragAtMostFourAndHoldsWhenFrozen() {
		Make("Player");
		BalloonMove move = Balloon(0);
		move.velocity = new Vector3(1, 0, 0);
		Host.Frames(2);
		// Two frames in, drag has taken x from 1 to 0.96 and y has picked up -0.2; after 2 s the
		// speed is capped at 4, almost all of it downward.
		Assert.Equal(new Vector3(0.96f, -0.2f, 0), move.rigidbody.velocity);
		Host.Run(2f);
		Assert.Equal(4f, move.velocity.magnitude, 3);
		Assert.True(move.velocity.y < -3.9f);
		// Freezing makes the body kinematic and holds its position.
		move.FreezeBalloon = true;
		Host.Frames(2);
		Vector3 held = move.transform.position;
		Host.Run(0.5f);
		Assert.True(move.rigidbody.isKinematic);
		Assert.Equal(held, move.transform.position);
	}

	[Fact]
	public void BalloonStickTakesThePlayerAboardAndBurnLiftsTheBalloon() {
		Level level = Level.Build();
		BalloonMove move = Balloon(0);
		var basket = Level.Child(move.gameObject, "Balloon Trigger", typeof(BoxCollider), typeof(AudioSource));
		var stick = basket.AddComponent<BalloonStick>();
		Level.Fill(stick, basket);
		Host.Frame();
		// Entering the basket parents the player to it, leaves movement on and sets the camera
		// smoothTime to 0.5.
		basket.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.Same(basket.transform, level.player.transform.parent);
		Assert.True(level.player.CanMove);
		Assert.Equal(0.5f, level.cameraAttributes.smoothTime);
		// Stopped here, so a playing particle system afterwards shows that Burn started it.
		level.player.DamageParticleSystem.Stop();
		Host.Press("Burn");
		Host.Run(1f);
		Assert.True(move.velocity.y > 0);
		Assert.True(move.transform.position.y > 0);
		Assert.True(level.player.DamageParticleSystem.isPlaying);
		// Holding Burn gives exactly one one-shot, the CandleBurn clip; after release, the Balloon
		// Pulse animation keeps running.
		Assert.Equal(new[] { stick.CandleBurn }, basket.audio.oneShots);
		Host.Release("Burn");
		Host.Run(1f);
		Assert.True(move.animation["Balloon Pulse"].time > 0.3f);
	}

	[Fact]
	public void BalloonCallBringsAFarBalloonToItsSpawnPoint() {
		Level level = Level.Build();
		BalloonMove move = Balloon(10);
		// The frozen balloon at x 10 is left alone. Moved to x 40, it is brought to the spawn
		// point 5 units up, takes that spawn point as its own, and loses its collider for about a
		// second.
		move.FreezeBalloon = true;
		var station = Box(Make("Balloon Call", typeof(BoxCollider)));
		Level.Child(station, "Fireworks", typeof(ParticleSystem), typeof(Light));
		Level.Child(station, "Smoke Particle System", typeof(ParticleSystem));
		Level.Child(Level.Child(station, "lantern", typeof(MeshRenderer)), "Point light", typeof(Light));
		Transform spawn = At(Level.Child(station, "SpawnPoint"), 0, 5).transform;
		Level.Fill(station.AddComponent<BalloonCall>(), station);
		Host.Press("Burn");
		Host.Frame();
		station.SendMessage("OnTriggerStay", level.player.collider);
		Assert.Equal(10f, move.transform.position.x);
		At(move.gameObject, 40, 0);
		Host.Frame();
		station.SendMessage("OnTriggerStay", level.player.collider);
		Assert.Equal(spawn.position, move.transform.position);
		Assert.Same(spawn, move.spawnPoint);
		Assert.False(move.collider.enabled);
		Host.Run(1.05f);
		Assert.True(move.collider.enabled);
	}

	[Fact]
	public void BalloonPlatformBobsOnASine() {
		Make("Player");
		var bob = At(Make("Balloon Platform"), 0, 2).AddComponent<BalloonPlatform>();
		// With bobSpeed pi/2 and amplitude 1.5 around y 2, the sine peaks at 1 s (2 + 1.5 = 3.5)
		// and bottoms out at 3 s (2 - 1.5 = 0.5).
		bob.bobSpeed = Mathf.PI / 2; bob.amplitude = 1.5f;
		Host.Run(1f);
		Assert.Equal(3.5f, bob.transform.position.y, 3);
		Host.Run(2f);
		Assert.Equal(0.5f, bob.transform.position.y, 3);
	}

	[Fact]
	public void BalloonCrashStoryShakesFadesAndMovesThePlayerToTheSpawnPoint() {
		Level level = Level.Build();
		CameraShake shake = level.fade.gameObject.AddComponent<CameraShake>();
		var zone = Make("Crash Zone", typeof(BoxCollider));
		var story = zone.AddComponent<balloonCrashStory>();
		Level.Fill(story, zone);
		story.spawnPoint = At(Make("Crash Spawn"), -20, 3);
		Host.Frame();
		// A balloon entering the zone starts the thunder and the shake. By 4.6 s the screen is
		// fully faded, the crash sound plays and the player is at the spawn's x of -20. 2.5 s
		// later the fade is lifting.
		zone.SendMessage("OnTriggerEnter", Balloon(0).collider);
		Assert.True(story.thunder.isPlaying);
		Assert.True(shake.shake_intensity > 0);
		Host.Run(4.6f);
		Assert.Equal(1f, level.fade.alpha);
		Assert.True(story.balloonCrash.isPlaying);
		Assert.Equal(-20f, level.player.transform.position.x);
		Host.Run(2.5f);
		Assert.True(level.fade.alpha < 1f);
	}

	[Fact]
	public void SkyBarrierPushesTheBalloonBack() {
		Make("Player");
		BalloonMove move = Balloon(0);
		var barrier = Make("Sky Barrier", typeof(BoxCollider), typeof(AudioSource));
		var bounce = barrier.AddComponent<skyBarrierBounceBack>();
		bounce.pushHorizontal = -3; bounce.bumpSound = barrier.audio;
		Host.Frame();
		// A balloon staying in the barrier gets an x velocity of pushHorizontal, -3, and the bump
		// sound plays; half a second later it has moved past -0.5.
		barrier.SendMessage("OnTriggerStay", move.collider);
		Assert.Equal(-3f, move.velocity.x);
		Assert.True(barrier.audio.isPlaying);
		Host.Run(0.5f);
		Assert.True(move.transform.position.x < -0.5f);
	}

	[Fact]
	public void CloudBarrierWarningBlinksThreeTimesEveryFewSeconds() {
		Renderer cloud = Make("Barrier Cloud", typeof(MeshRenderer)).renderer;
		cloud.gameObject.AddComponent<CloudBarrierWarning>();
		// Counts off-to-on changes of the renderer over the given time, one per blink.
		int Blinks(float seconds) {
			int count = 0; bool was = false;
			for (float t = 0; t < seconds; t += Host.FrameStep) { Host.Frame(); if (cloud.enabled && !was) count++; was = cloud.enabled; }
			return count;
		}
		// A burst of three blinks in 0.35 s ends with the cloud hidden, and a later burst within
		// 4.3 s shows that the pattern repeats.
		Assert.Equal(3, Blinks(0.35f));
		Assert.False(cloud.enabled);
		Assert.True(Blinks(4.3f) >= 3);
	}

	[Fact]
	public void BarrelFloatingSinksUnderThePlayerAndSpringsBack() {
		var player = Make("Player", typeof(CharacterController));
		var barrel = Make("Barrel", typeof(Rigidbody));
		barrel.rigidbody.useGravity = false;
		var top = Level.Child(barrel, "Float Trigger", typeof(BoxCollider));
		top.AddComponent<BarrelFloating>();
		Host.Frame();
		// Standing on the barrel pushes it below -0.5 within 0.5 s; after the player leaves, it
		// must spring back above its starting height of 0 at some point within 180 frames.
		top.SendMessage("OnTriggerEnter", player.collider);
		Host.Run(0.5f);
		float sunk = barrel.transform.position.y;
		Assert.True(sunk < -0.5f);
		top.SendMessage("OnTriggerExit", player.collider);
		float highest = sunk;
		for (int i = 0; i < 180; i++) { Host.Frame(); highest = Mathf.Max(highest, barrel.transform.position.y); }
		Assert.True(highest > 0);
	}

	[Fact]
	public void RiverVelocityGivesEnteringBarrelsTheRiverSpeed() {
		var river = Make("River", typeof(BoxCollider));
		river.AddComponent<RiverVelocity>().riverSpeed = 3;
		// The barrel is a prefab clone; its x velocity is set to the river speed of 3 with y kept,
		// while the log is left untouched.
		var barrel = (GameObject)Object.Instantiate(Level.Prefab("Barrel River", typeof(Rigidbody), typeof(BoxCollider)));
		var log = Make("Log", typeof(Rigidbody), typeof(BoxCollider));
		barrel.rigidbody.velocity = log.rigidbody.velocity = new Vector3(0, -1, 0);
		river.SendMessage("OnTriggerEnter", barrel.collider);
		river.SendMessage("OnTriggerEnter", log.collider);
		Assert.Equal(new Vector3(3, -1, 0), barrel.rigidbody.velocity);
		Assert.Equal(new Vector3(0, -1, 0), log.rigidbody.velocity);
	}

	[Fact]
	public void RiverBarrelVelocityCarriesThePlayerAlong() {
		Level level = Level.Build();
		var barrel = Make("Barrel River", typeof(Rigidbody));
		barrel.rigidbody.useGravity = false;
		barrel.rigidbody.velocity = new Vector3(-2, 0, 0);
		var top = Level.Child(barrel, "Ride Trigger", typeof(BoxCollider));
		top.AddComponent<RiverBarrelVelocity>();
		Host.Frame();
		top.SendMessage("OnTriggerStay", level.player.collider);
		// Riding a barrel that moves at x -2 is expected to give the player a trapVelocity x of
		// -2.1, which moves the player left on the next frame.
		Assert.Equal(-2.1f, level.player.trapVelocity.x, 4);
		float x = level.player.transform.position.x;
		Host.Frame();
		Assert.True(level.player.transform.position.x < x);
	}

	[Fact]
	public void BoatMoveBobsDriftsWithDragAndIsClamped() {
		Make("Player");
		var boat = At(Make("Boat", typeof(Rigidbody)), 0, 1);
		boat.rigidbody.useGravity = false;
		var move = boat.AddComponent<BoatMove>();
		move.velocity = new Vector3(10, 0, 0);
		move.bobSpeed = Mathf.PI / 2; move.amplitude = 0.5f;
		Host.Frames(2);
		// Two frames in, drag takes the body from 10 to 9.95 while the stored velocity is clamped
		// to 3.5. The bob, with amplitude 0.5 and bobSpeed pi/2, lifts y from 1 to 1.5 at one
		// second. Ten seconds later, the stored x velocity has settled at -2.45.
		Assert.Equal(9.95f, boat.rigidbody.velocity.x);
		Assert.Equal(3.5f, move.velocity.x);
		Host.Run(1f - 2 * Host.FrameStep);
		Assert.Equal(1.5f, boat.transform.position.y, 2);
		Host.Run(10f);
		Assert.Equal(-2.45f, move.velocity.x, 2);
	}

	[Fact]
	public void BoatStickTakesThePlayerAboardAndBurnPushesTheBoatForward() {
		Level level = Level.Build();
		var boat = Make("Boat", typeof(Rigidbody), typeof(Animation));
		boat.rigidbody.useGravity = false;
		var move = boat.AddComponent<BoatMove>();
		var seat = Level.Child(boat, "Boat Trigger", typeof(BoxCollider), typeof(AudioSource));
		var stick = seat.AddComponent<BoatStick>();
		stick.smoke = Level.Child(boat, "Smoke", typeof(ParticleSystem));
		stick.fire = Level.Child(boat, "Fire", typeof(ParticleSystem));
		Host.Frame();
		// Boarding parents the player to the seat and sets FOV_Max. Three seconds of Burn push the
		// boat past 2 units per second, with smoke emission at 50 and the seat's sound playing.
		seat.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.Same(seat.transform, level.player.transform.parent);
		Assert.True(level.player.FOV_Max);
		Host.Press("Burn");
		Host.Run(3f);
		Assert.True(move.velocity.x > 2f);
		Assert.True(boat.transform.position.x > 0);
		Assert.Equal(50f, stick.smoke.particleSystem.emissionRate);
		Assert.True(seat.audio.isPlaying);
	}
}
