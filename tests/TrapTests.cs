/*
 * Tests each trap and hazard component on small objects built with Make, Level.Child and
 * Level.Prefab. Trigger and collision events are delivered with SendMessage instead of waiting for
 * physics contact, and time is advanced through Host. Tests involving the Player start from Ready
 * or Level.Build, read damage as a difference in healthCur, and read knockback from
 * Player.trapVelocity. Tnt, Jet and Projectile assemble traps with several parts, using small
 * speeds and distances so travel times can be worked out exactly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Issue "Traps and hazards".</summary>
public class TrapTests : GameTest {
	/// <summary>A trap of the level that counts the resets the Player's respawn gives it.</summary>
	class CountingTrap : BaseTrap { public int resets; public override void Reset() { resets++; } }

	/// <summary>The level, played past the half second of respawn in which the Player can't be damaged.</summary>
	static Player Ready() { Player p = Level.Build().player; Host.Run(0.6f); return p; }
	/// <summary>
	/// Counts live objects with exactly this name; clones carry the "(Clone)" suffix. Destroyed
	/// objects are no longer found, so the count falls when a clone is removed.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }
	/// <summary>
	/// Sets the position with z = 0 and returns the same object, so it can wrap Make or Level.Child
	/// inline.
	/// </summary>
	static GameObject At(GameObject go, float x, float y = 0) { go.transform.position = new Vector3(x, y, 0); return go; }

	[Fact]
	public void CrushPlatformKillsThePlayerWhoseRespawnResetsEveryTrap() {
		Player player = Ready();
		var counter = Make("Trap", typeof(CountingTrap)).GetComponent<CountingTrap>();
		GameObject crush = Make("Crush Platform", typeof(BoxCollider), typeof(CrushPlatC));
		Host.Frame();
		// Contact sets health straight to 0. Two seconds later the respawn has reset the counting
		// trap once and the Player is alive again.
		crush.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(0, player.healthCur);
		Host.Run(2f);
		Assert.Equal(1, counter.resets);
		Assert.False(player.bIsDead);
	}

	[Fact]
	public void DynamiteDamagesThePlayerByItsAmount() {
		Player player = Ready();
		GameObject dynamite = Make("Dynamite", typeof(BoxCollider), typeof(DynamiteDamage));
		dynamite.GetComponent<DynamiteDamage>().damageAmount = 4;
		Host.Frame();
		float health = player.healthCur;
		dynamite.SendMessage("OnTriggerEnter", player.collider);
		// The third argument of Assert.Equal is the number of decimal places compared.
		Assert.Equal(health - 4, player.healthCur, 3);
	}

	/// <summary>
	/// Both halves start at x = 0, with destinations at -2 and +2. At Speed 10 each half needs 0.2
	/// s to arrive.
	/// </summary>
	static TNTBlast Tnt() {
		GameObject tnt = Make("TNT");
		var blast = tnt.AddComponent<TNTBlast>();
		blast.Speed = 10;
		Func<string, float, Type[], Transform> part = (n, x, c) => At(Level.Child(tnt, n, c), x).transform;
		blast.BlastLeft = part("Blast Left", 0, new[] { typeof(BoxCollider), typeof(DynamitePushC) });
		blast.BlastRight = part("Blast Right", 0, new[] { typeof(BoxCollider), typeof(DynamitePushC) });
		blast.BlastOrigin = part("Origin", 0, new Type[0]);
		blast.BlastDestinationL = part("Destination L", -2, new Type[0]);
		blast.BlastDestinationR = part("Destination R", 2, new Type[0]);
		return blast;
	}

	[Fact]
	public void BlastHalvesPushThePlayerDiagonallyAway() {
		Player player = Level.Build().player;
		TNTBlast tnt = Tnt();
		Host.Frame();
		tnt.BlastLeft.SendMessage("OnTriggerEnter", player.collider);
		// The left half knocks the Player to (-6, 6) and the right half to (6, 6): diagonally up
		// and away from the blast.
		Assert.Equal(new Vector3(-6, 6, 0), player.trapVelocity);
		tnt.BlastRight.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(new Vector3(6, 6, 0), player.trapVelocity);
	}

	[Fact]
	public void BlastHalvesFlyToTheirDestinationsAndDropTheirChildren() {
		TNTBlast tnt = Tnt();
		Transform debris = Level.Child(tnt.BlastLeft.gameObject, "Debris").transform;
		// After 0.1 s Origin has been detached from the TNT while the debris still rides on
		// BlastLeft. By 0.4 s both halves sit at their destinations and the debris has been
		// dropped.
		Host.Run(0.1f);
		Assert.Null(tnt.BlastOrigin.parent);
		Assert.Equal(tnt.BlastLeft, debris.parent);
		Host.Run(0.3f);
		Assert.Equal(new Vector3(-2, 0, 0), tnt.BlastLeft.position);
		Assert.Equal(new Vector3(2, 0, 0), tnt.BlastRight.position);
		Assert.Null(debris.parent);
	}

	[Fact]
	public void TntBalloonBobsUpThenDown() {
		GameObject balloon = Make("TNT Balloon", typeof(Rigidbody), typeof(Animation), typeof(TNTBalloonAnimate));
		balloon.rigidbody.useGravity = false;
		Host.Run(0.5f);
		// The balloon rises at 2 after 0.5 s and is sinking at -2 by 1.2 s.
		Assert.Equal(2, balloon.rigidbody.velocity.y);
		Assert.True(balloon.animation.IsPlaying("TNT Balloon Animation"));
		Host.Run(0.7f);
		Assert.Equal(-2, balloon.rigidbody.velocity.y);
	}

	[Fact]
	public void DustDevilSwingsAndKnocksThePlayerUpAndAside() {
		Player player = Ready();
		GameObject devil = Make("Dust Devil", typeof(Rigidbody), typeof(BoxCollider), typeof(DustDevil));
		devil.rigidbody.useGravity = false;
		Host.Run(0.5f);
		Assert.Equal(2, devil.rigidbody.velocity.x);
		Host.Run(0.6f);
		Assert.Equal(-2, devil.rigidbody.velocity.x);
		float health = player.healthCur;
		devil.SendMessage("OnTriggerEnter", player.collider);
		// Only the size of the sideways push (15) is checked, not its direction. The upward push
		// is 15 and the damage is 25.
		Assert.Equal(15, Mathf.Abs(player.trapVelocity.x));
		Assert.Equal(15, player.trapVelocity.y);
		Assert.Equal(health - 25, player.healthCur, 3);
	}

	/// <summary>
	/// Builds a jet with particles, audio, a collider, a light, an activateObject switch and the
	/// trap script, plus a child start-particle named by start.
	/// </summary>
	static GameObject Jet(Type type, string start) {
		GameObject jet = Make(type.Name, typeof(ParticleSystem), typeof(AudioSource), typeof(BoxCollider), typeof(Light), typeof(activateObject), type);
		Level.Child(jet, start, typeof(ParticleSystem));
		return jet;
	}

	[Theory]
	[InlineData(typeof(FlameTrap), "Flame Start Particle")]
	[InlineData(typeof(WaterSpoutTrap), "Water Start Particle")]
	public void JetRunsItsCycleAndDamagesThePlayerInsideAtItsRate(Type type, string start) {
		Player player = Ready();
		GameObject jet = Jet(type, start);
		dynamic trap = jet.GetComponent(type);
		trap.damage = 3;
		// The collider starts off. At 1.4 s it is still off while the start particle emits at rate
		// 8, and by 1.6 s it is on.
		jet.collider.enabled = false;
		Host.Run(1.4f);
		Assert.False(jet.collider.enabled);
		Assert.Equal(8, jet.transform.Find(start).particleSystem.emissionRate);
		Host.Run(0.2f);
		Assert.True(jet.collider.enabled);
		float health = player.healthCur;
		// Two stays in the same frame cost a single tick of 3, so damage is limited by rate. After
		// 0.55 s a second tick costs 3 more, and 0.55 s of normal drain gives the 6.55 total.
		jet.SendMessage("OnTriggerStay", player.collider);
		jet.SendMessage("OnTriggerStay", player.collider);
		Assert.Equal(health - 3, player.healthCur, 3);
		Host.Run(0.55f);
		jet.SendMessage("OnTriggerStay", player.collider);
		Assert.Equal(health - 6.55f, player.healthCur, 1);
		Host.Run(0.5f);
		// Half a second later the jet has shut off again, with its collider disabled and emission
		// at 0.
		Assert.False(jet.collider.enabled);
		Assert.Equal(0, jet.particleSystem.emissionRate);
	}

	[Theory]
	[InlineData(typeof(FlameTrap), "Flame Start Particle")]
	[InlineData(typeof(WaterSpoutTrap), "Water Start Particle")]
	public void JetWithoutOffTimeFollowsItsSwitch(Type type, string start) {
		GameObject jet = Jet(type, start);
		Level.Build();
		dynamic trap = jet.GetComponent(type);
		// With TimeOff 0 the jet follows its switch: activateNo turns off the collider and
		// emission, and activateYes restores the emission rate of 30 set beforehand.
		trap.TimeOff = 0f;
		jet.particleSystem.emissionRate = 30;
		Host.Frame();
		jet.SendMessage("activateNo");
		Host.Frame();
		Assert.False(jet.collider.enabled);
		Assert.Equal(0, jet.particleSystem.emissionRate);
		jet.SendMessage("activateYes");
		Host.Frame();
		Assert.True(jet.collider.enabled);
		Assert.Equal(30, jet.particleSystem.emissionRate);
	}

	[Theory]
	[InlineData(typeof(WaterSpoutDamage))]
	[InlineData(typeof(FireDamage))]
	public void DamageZoneHurtsThePlayerInsideOncePerRate(Type type) {
		Player player = Ready();
		GameObject zone = Make("Zone", typeof(BoxCollider), type);
		Host.Frame();
		float health = player.healthCur;
		zone.SendMessage("OnTriggerStay", player.collider);
		zone.SendMessage("OnTriggerStay", player.collider);
		// With the default damage, two stays in one frame cost one tick of 5. After 0.55 s another
		// tick plus 0.55 of drain makes 10.55.
		Assert.Equal(health - 5, player.healthCur, 3);
		Host.Run(0.55f);
		zone.SendMessage("OnTriggerStay", player.collider);
		Assert.Equal(health - 10.55f, player.healthCur, 1);
	}

	[Fact]
	public void HeatDrainsEveryHalfSecondWhileInsideAndStopsOnExit() {
		Player player = Ready();
		GameObject heat = Make("Heat", typeof(BoxCollider), typeof(AudioSource), typeof(HeatDamageJS));
		heat.GetComponent<HeatDamageJS>().damage = 3;
		Host.Frame();
		float health = player.healthCur;
		// With damage 3, 0.75 s inside costs 6.75: two ticks of 3 plus 0.75 of drain. After exit,
		// the next second costs only the 1 unit of drain, for 7.75 in total.
		heat.SendMessage("OnTriggerEnter", player.collider);
		Assert.True(player.candleHurting);
		Host.Run(0.75f);
		Assert.Equal(health - 6.75f, player.healthCur, 1);
		Assert.True(player.MeltParticleSystem.isPlaying);
		heat.SendMessage("OnTriggerExit", player.collider);
		Host.Run(1f);
		Assert.Equal(health - 7.75f, player.healthCur, 1);
		Assert.False(player.candleHurting);
	}

	[Fact]
	public void KillCollisionSetsHealthToZero() {
		Player player = Ready();
		GameObject kill = Make("Spikes", typeof(BoxCollider), typeof(KillPlayerCollision));
		Host.Frame();
		kill.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(0, player.healthCur);
	}

	[Fact]
	public void FireballHitBoxDamagesThePlayerAndStopsBullets() {
		Player player = Ready();
		GameObject box = Make("Fireball Hit Box", typeof(BoxCollider), typeof(FireballDamageJS));
		box.GetComponent<FireballDamageJS>().damageAmount = 4;
		// The same hit box that damages the Player disables a bullet's particles and collider, and
		// sets its light range to 0.
		var bullet = (GameObject)Object.Instantiate(Level.Prefab("Bullet", typeof(ParticleSystem), typeof(SphereCollider), typeof(Light)));
		Host.Frame();
		float health = player.healthCur;
		box.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(health - 4, player.healthCur, 3);
		box.SendMessage("OnTriggerEnter", bullet.collider);
		Assert.False(bullet.particleSystem.isPlaying);
		Assert.False(bullet.collider.enabled);
		Assert.Equal(0, bullet.light.range);
	}

	[Fact]
	public void BurnableIsLitByABulletPutOutByWaterAndBurnsOutWithADrop() {
		Level.Build();
		GameObject crate = Make("Crate", typeof(Rigidbody), typeof(MeshRenderer), typeof(BoxCollider));
		GameObject burn = Level.Child(crate, "Burn", typeof(AudioSource), typeof(FireDestroy));
		var fire = burn.GetComponent<FireDestroy>();
		Level.Fill(fire, burn);
		fire.fireDamage = Level.Child(burn, "Fire Damage", typeof(BoxCollider));
		fire.spawnShard = true;
		fire.fireOrb = Level.Prefab("Fire Orb");
		fire.otherObject = Level.Prefab("Glass Shard");
		var bullet = (GameObject)Object.Instantiate(Level.Prefab("Bullet", typeof(SphereCollider)));
		GameObject water = Make("Water", typeof(BoxCollider));
		Host.Frame();
		// The fire damage object starts inactive until a bullet lights the burnable.
		Assert.False(fire.fireDamage.activeSelf);
		burn.SendMessage("OnTriggerEnter", bullet.collider);
		Host.Run(6f);
		Assert.True(fire.fire.isPlaying && fire.fireLight.enabled && fire.fireDamage.activeSelf);
		// Water puts the fire out: light off, fire damage inactive, emission rate 0.
		burn.SendMessage("OnTriggerEnter", water.collider);
		Host.Run(0.5f);
		Assert.False(fire.fireLight.enabled || fire.fireDamage.activeSelf);
		Assert.Equal(0, fire.fire.emissionRate);
		// Relit and doused again after 5 s, the crate is still rendered. Only the uninterrupted 9
		// s burn after 575 destroys it.
		burn.SendMessage("OnTriggerEnter", bullet.collider);
		Host.Run(5f);
		burn.SendMessage("OnTriggerEnter", water.collider);
		Host.Run(0.5f);
		Assert.True(crate.renderer.enabled);
		burn.SendMessage("OnTriggerEnter", bullet.collider);
		Host.Run(9f);
		Assert.True(crate == null);
		// With spawnShard set, exactly one drop appears, either a Fire Orb or a Glass Shard.
		Assert.Equal(1, Count("Fire Orb(Clone)") + Count("Glass Shard(Clone)"));
	}

	[Fact]
	public void FireballLoopsFromOriginToDestination() {
		GameObject path = Make("Fireball Path");
		var loop = path.AddComponent<Fireball>();
		loop.Speed = 4;
		loop.FireOrigin = Level.Child(path, "Origin").transform;
		loop.FireDestination = At(Level.Child(path, "Destination"), 2).transform;
		loop.Fire = loop.fireball = Level.Child(path, "Fire", typeof(AudioSource)).transform;
		// At Speed 4 from x = 0 to 2, the fire is at x = 1 after 0.25 s. It reaches 2 at 0.5 s and
		// starts again from the origin, so at 0.55 s it is at 0.05 × 4 = 0.2.
		Host.Run(0.25f);
		Assert.Null(loop.FireDestination.parent);
		Assert.Equal(1, loop.Fire.position.x, 3);
		Host.Run(0.3f);
		Assert.Equal(0.2f, loop.Fire.position.x, 3);
	}

	[Fact]
	public void FireballLauncherLaunchesClonesAtItsSpeed() {
		GameObject launcher = Make("Fireball Horizontal");
		GameObject swirl = Level.Child(launcher, "Spawn Point", typeof(ParticleSystem));
		// playOnAwake is off, so the swirl playing proves that the launcher started it.
		swirl.particleSystem.playOnAwake = false;
		var spawner = launcher.AddComponent<FireballNew>();
		spawner.Speed = -4;
		spawner.spawnPoint = At(swirl, 3, 1).transform;
		spawner.fireball = Level.Prefab("Fireball", typeof(Rigidbody), typeof(ParticleSystem));
		spawner.fireball.rigidbody.useGravity = false;
		Host.Frame();
		Assert.True(swirl.particleSystem.isPlaying);
		Host.Run(0.3f);
		GameObject clone = GameObject.Find("Fireball(Clone)");
		// Clones take the launcher's Speed as x velocity. A negative speed gives startRotation
		// 3.14.
		Assert.Equal(-4, clone.rigidbody.velocity.x);
		Assert.Equal(3.14f, clone.particleSystem.startRotation);
	}

	[Fact]
	public void FlyingFireballFadesAtTheOtherLauncherAndEndsWithItsParticles() {
		GameObject prefab = Level.Prefab("Fireball", typeof(ParticleSystem), typeof(AudioSource), typeof(Halo), typeof(SphereCollider), typeof(FireballDestroy));
		prefab.particleSystem.duration = 1;
		prefab.particleSystem.startLifetime = 0.5f;
		var ball = (GameObject)Object.Instantiate(prefab);
		Host.Run(0.5f);
		// Audio volume is 0.5 after 0.5 s of flight.
		Assert.Equal(0.5f, ball.audio.volume, 3);
		// Meeting a "Fireball Vertical" collider turns off the halo and collider, and the volume
		// then starts falling. The clone is gone once its particles (duration 1, lifetime 0.5)
		// have finished.
		ball.SendMessage("OnTriggerEnter", Make("Fireball Vertical", typeof(BoxCollider)).collider);
		Assert.False(((Halo)ball.GetComponent("Halo")).enabled || ball.collider.enabled);
		Host.Frame();
		Assert.True(ball.audio.volume < 0.5f);
		Host.Run(1.2f);
		Assert.True(ball == null);
	}

	[Fact]
	public void IcicleTriggerMayDropThreeIcicles() {
		Player player = Level.Build().player;
		GameObject drop = At(Make("Ice Drop", typeof(BoxCollider), typeof(IceDrop)), 0, 5);
		drop.GetComponent<IceDrop>().iceDrop = Level.Prefab("Icicle", typeof(Rigidbody));
		Host.Frame();
		// An icicle does not appear on every entry, so the trigger is re-entered up to 60 times
		// until one does. The drop then yields three icicles at x = 0.4, 0 and -0.4, each with a y
		// scale between 1 and 3.
		for (int i = 0; i < 60 && Count("Icicle(Clone)") == 0; i++) drop.SendMessage("OnTriggerEnter", player.collider);
		Host.Run(1.3f);
		var icicles = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "Icicle(Clone)").ToArray();
		Assert.Equal(new[] { 0.4f, 0, -0.4f }, icicles.Select(t => t.position.x));
		Assert.All(icicles, t => Assert.InRange(t.localScale.y, 1, 3));
	}

	[Fact]
	public void IceSlidePushesAMovingPlayerOnAndReleasesOnExit() {
		Player player = Level.Build().player;
		GameObject ice = Make("Ice", typeof(BoxCollider), typeof(IceSlide));
		Host.Frame();
		// The sign of the Player's x velocity picks the slide direction: -5 gives -3 and 5 gives
		// 3. playerOnIce is read by name through UnityRuntimeServices.GetProperty.
		player.velocity.x = -5;
		ice.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(-3, player.trapVelocity.x);
		Assert.Equal(true, UnityRuntimeServices.GetProperty(player, "playerOnIce"));
		player.velocity.x = 5;
		ice.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(3, player.trapVelocity.x);
		ice.SendMessage("OnTriggerExit", player.collider);
		Assert.Equal(false, UnityRuntimeServices.GetProperty(player, "playerOnIce"));
	}

	[Fact]
	public void IceBlockShrinksPerBulletAndBreaksAtZero() {
		Level.Build();
		GameObject block = Make("Ice Block", typeof(BoxCollider), typeof(AudioSource), typeof(IceBlockDestroy));
		var ice = block.GetComponent<IceBlockDestroy>();
		ice.hitParticle = Level.Child(block, "Hit", typeof(ParticleSystem)).particleSystem;
		ice.destroyParticle = Level.Prefab("Ice Break");
		GameObject bulletPrefab = Level.Prefab("Bullet", typeof(SphereCollider), typeof(ParticleSystem));
		Host.Frame();
		// Each bullet is destroyed in the frame it hits. The block's x scale shrinks by 0.1 per
		// hit (0.9, then 0.8), and the third hit breaks it, leaving one Ice Break clone.
		for (int hit = 1; hit <= 3; hit++) {
			var bullet = (GameObject)Object.Instantiate(bulletPrefab);
			block.SendMessage("OnCollisionEnter", new Collision(bullet.collider));
			Host.Frame();
			Assert.True(bullet == null);
			if (hit < 3) Assert.Equal(1 - 0.1f * hit, block.transform.localScale.x, 3);
		}
		Assert.True(block == null);
		Assert.Equal(1, Count("Ice Break(Clone)"));
	}

	[Fact]
	public void CannonFiresAtThePlayerInRangeUntilSwitchedOff() {
		Level.Build();
		GameObject cannon = At(Make("Cannon", typeof(AudioSource), typeof(activateObject), typeof(Cannon)), 3);
		var gun = cannon.GetComponent<Cannon>();
		gun.fireRange = 20;
		gun.bullet = Level.Prefab("Cannon Ball", typeof(Rigidbody));
		gun.bullet.rigidbody.useGravity = false;
		// With the Player in range, no ball is fired in the first 0.9 s and two have been fired by
		// 2.1 s, moving upward. After activateNo no more appear over 2 s.
		Host.Run(0.9f);
		Assert.Equal(0, Count("Cannon Ball(Clone)"));
		Host.Run(1.2f);
		Assert.Equal(2, Count("Cannon Ball(Clone)"));
		Assert.True(GameObject.Find("Cannon Ball(Clone)").rigidbody.velocity.y > 0);
		cannon.SendMessage("activateNo");
		Host.Run(2f);
		Assert.Equal(2, Count("Cannon Ball(Clone)"));
	}

	/// <summary>
	/// Builds a projectile clone whose script fires Sparks on its end. The particle duration and
	/// lifetime of 0.5 s each let the clone outlive its hit for a short while.
	/// </summary>
	static GameObject Projectile(Type type, float time) {
		GameObject prefab = Level.Prefab("Shot", typeof(ParticleSystem), typeof(SphereCollider), typeof(MeshRenderer), typeof(Light), type);
		prefab.particleSystem.duration = 0.5f;
		prefab.particleSystem.startLifetime = 0.5f;
		dynamic script = prefab.GetComponent(type);
		script.time = time;
		script.destroyParticle = Level.Prefab("Sparks");
		return (GameObject)Object.Instantiate(prefab);
	}

	[Theory]
	[InlineData(typeof(CollisionDestroy))]
	[InlineData(typeof(CollisionDestroyTossCandle))]
	public void ProjectileImpactSpawnsParticlesAndEndsIt(Type type) {
		GameObject shot = Projectile(type, 10);
		Host.Frame();
		shot.SendMessage("OnCollisionEnter", new Collision(Make("Wall", typeof(BoxCollider)).collider));
		Assert.Equal(1, Count("Sparks(Clone)"));
		Assert.False(shot.collider.enabled);
		Host.Run(1.5f);
		// Passes whether the shot has been destroyed or only deactivated by 1.5 s after the
		// impact.
		Assert.False(shot && shot.activeInHierarchy);
	}

	[Theory]
	[InlineData(typeof(CollisionDestroy))]
	[InlineData(typeof(CollisionDestroyTossCandle))]
	public void ProjectileTimesOutWithItsParticles(Type type) {
		// With time 0.5 the shot is still present at 0.4 s, gone by 0.6 s, and has left one Sparks
		// clone.
		GameObject shot = Projectile(type, 0.5f);
		Host.Run(0.4f);
		Assert.True(shot != null);
		Host.Run(0.2f);
		Assert.True(shot == null);
		Assert.Equal(1, Count("Sparks(Clone)"));
	}

	[Fact]
	public void TossedCandleKnocksThePlayerBackThenVanishes() {
		Player player = Level.Build().player;
		GameObject toss = Make("Candle Toss(Clone)", typeof(BoxCollider), typeof(TossCandle));
		Host.Frame();
		// The toss knocks the Player by 15 sideways and 15 up, and removes itself within 0.15 s.
		toss.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(15, Mathf.Abs(player.trapVelocity.x));
		Assert.Equal(15, player.trapVelocity.y);
		Host.Run(0.15f);
		Assert.True(toss == null);
	}

	[Fact]
	public void SpinPlatformFlingsAPlayerStillOnItAfterItsTimer() {
		Player player = Level.Build().player;
		GameObject platform = Make("Spin Platform", typeof(AudioSource), typeof(Animation));
		GameObject trigger = Level.Child(platform, "Trigger", typeof(BoxCollider));
		var spin = trigger.AddComponent<SpinPlatform>();
		spin.eyeL = Level.Child(platform, "Eye L", typeof(ParticleSystem)).transform;
		spin.eyeR = Level.Child(platform, "Eye R", typeof(ParticleSystem)).transform;
		Host.Frame();
		// Entering and leaving at once means no fling has happened after 1 s. A second entry
		// starts eye emission, and the loop waits up to 120 frames for it to stop. The platform's
		// sound then plays and the Player is flung by 15 and 15.
		trigger.SendMessage("OnTriggerEnter", player.collider);
		trigger.SendMessage("OnTriggerExit", player.collider);
		Host.Run(1f);
		Assert.Equal(Vector3.zero, player.trapVelocity);
		Host.Run(0.2f);
		trigger.SendMessage("OnTriggerEnter", player.collider);
		Assert.True(spin.eyeL.particleSystem.enableEmission);
		for (int i = 0; i < 120 && spin.eyeL.particleSystem.enableEmission; i++) Host.Frame();
		Assert.True(platform.audio.isPlaying);
		Assert.Equal(15, Mathf.Abs(player.trapVelocity.x));
		Assert.Equal(15, player.trapVelocity.y);
	}

	[Theory]
	[InlineData("Player")]
	[InlineData("Fire Damage")]
	public void RopeLitByBurnOrFireBurnsAndIsDestroyed(string by) {
		Player player = Level.Build().player;
		GameObject rope = Make("Rope", typeof(MeshRenderer));
		GameObject flames = Level.Child(rope, "Rope Flames", typeof(ParticleSystem), typeof(Light), typeof(AudioSource), typeof(BoxCollider));
		GameObject fireTrigger = Level.Child(rope, "Rope Fire Trigger", typeof(ParticleSystem), typeof(BoxCollider));
		fireTrigger.SetActive(false);
		var burn = flames.AddComponent<ropeBurn>();
		Level.Fill(burn, flames);
		Host.Frame();
		// The rope is lit either by the Player tapping Burn while inside or by a collider named
		// "Fire Damage". The fire trigger is active by 1.6 s and the rope is destroyed by 3.6 s.
		flames.SendMessage("OnTriggerEnter", by == "Player" ? player.collider : Make(by, typeof(BoxCollider)).collider);
		if (by == "Player") Tap("Burn"); else Host.Frame();
		Assert.True(flames.particleSystem.isPlaying && flames.light.enabled);
		Host.Run(1.6f);
		Assert.True(fireTrigger.activeSelf);
		Host.Run(2f);
		Assert.True(rope == null);
	}
}
