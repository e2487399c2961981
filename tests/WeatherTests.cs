/*
 * Tests weather, lava, wind and spawner components on hand-built objects, delivering trigger
 * events with SendMessage and advancing time with Host. Positions and velocities are checked at
 * set times, traced from the speeds and distances each test assigns. Named collects clones by
 * name, and Sweep records the range of a value over a span of time. Damage checks subtract a
 * health reading taken before the event, as in the other hazard tests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Issue "Weather, lava and spawners".</summary>
public class WeatherTests : GameTest {
	/// <summary>
	/// Finds every live GameObject with exactly this name by searching Transforms, since each
	/// GameObject has one.
	/// </summary>
	static GameObject[] Named(string name) { return Object.FindObjectsOfType<Transform>().Where(t => t.name == name).Select(t => t.gameObject).ToArray(); }

	/// <summary>A Player that damage reaches (past the half second of safety after its spawn).</summary>
	static Player DamageablePlayer() {
		Player player = Level.Build().player;
		Host.Run(0.6f);
		return player;
	}

	[Fact]
	public void LavaMoveRisesWithTheDoorOnEntryAndReturnsAfterThePlayersDeath() {
		Player player = Level.Build().player;
		// The lava root is meant to rise to its Destination child at (0, 5, 0), and the door from
		// (10, 0, 0) to its end point at (10, 3, 0).
		GameObject root = Make("Lava"), door = Make("Door", typeof(AudioSource)), doorEnd = Make("Door Destination", typeof(ParticleSystem));
		Level.Child(root, "Destination").transform.position = new Vector3(0, 5, 0);
		door.transform.position = new Vector3(10, 0, 0);
		doorEnd.transform.position = new Vector3(10, 3, 0);
		GameObject platform = Make("Platform", typeof(activateObject), typeof(MoveObject));
		Level.Child(platform, "Destination");
		GameObject lava = Level.Child(root, "Lava Surface", typeof(AudioSource), typeof(BoxCollider), typeof(activateObject));
		var move = lava.AddComponent<LavaMove>();
		move.Speed = 2; move.door = door; move.doorDestination = doorEnd.transform; move.object1 = platform; move.reset = false;
		// A second LavaMove, with none of door, platform or speed assigned, runs during the same
		// frames.
		GameObject bare = Make("Bare Lava");
		Level.Child(bare, "Destination").transform.position = Vector3.up;
		Level.Child(bare, "Lava Surface", typeof(activateObject)).AddComponent<LavaMove>();
		Host.Frame();
		// Entry raises the root to 5 and the door to 3 within 3 s and activates the platform.
		// After the Player dies, both have moved back 2 units within 3 s, and after 3.1 s more
		// they are at their starting points with the platform deactivated.
		lava.SendMessage("OnTriggerEnter", player.collider);
		Host.Run(3f);
		Assert.Equal(new Vector3(0, 5, 0), root.transform.position);
		Assert.Equal(new Vector3(10, 3, 0), door.transform.position);
		Assert.True(door.audio.isPlaying);
		Assert.True(platform.GetComponent<activateObject>().activate);
		player.DamageAmount(999, false);
		Host.Run(3f);
		Assert.InRange(root.transform.position.y, 2.9f, 3.1f);
		Assert.InRange(door.transform.position.y, 0.9f, 1.1f);
		Host.Run(3.1f);
		Assert.True(root.transform.position == Vector3.zero);
		Assert.True(door.transform.position == new Vector3(10, 0, 0));
		Assert.False(platform.GetComponent<activateObject>().activate);
	}

	[Fact]
	public void LavaRaisePulsesItsHeightOnAFixedBottomAndTheMeltTriggerFollows() {
		GameObject lava = Make("Lava");
		lava.transform.position = new Vector3(0, 1, 0);
		lava.transform.localScale = new Vector3(4, 2, 4);
		Transform melt = Level.Child(lava, "Melt Trigger").transform;
		var raise = lava.AddComponent<LavaRaise>();
		// The lava starts at y = 1 with height 2, so its bottom is at 0. The y scale reaches about
		// 4 at 1 s and about 1 at 3 s. Through both, the bottom stays at 0 and the melt trigger
		// stays 3 above the centre.
		raise.rate = Mathf.PI / 2; raise.height = 2;
		Host.Run(1f);
		Assert.InRange(lava.transform.localScale.y, 3.9f, 4f);
		Assert.Equal(0f, lava.transform.position.y - lava.transform.localScale.y / 2, 4);
		Assert.Equal(lava.transform.position.y + 3, melt.position.y, 4);
		Host.Run(2f);
		Assert.InRange(lava.transform.localScale.y, 1f, 1.05f);
		Assert.Equal(0f, lava.transform.position.y - lava.transform.localScale.y / 2, 4);
		Assert.Equal(lava.transform.position.y + 3, melt.position.y, 4);
	}

	[Fact]
	public void LavaRisePlaysItsAnimationAtSpeed() {
		var anim = Make("Lava", typeof(Animation)).GetComponent<Animation>();
		anim.clip = new AnimationClip { name = "Lava Rise", length = 10 };
		// At Speed 2 the clip has advanced about 2 s after one second.
		anim.gameObject.AddComponent<LavaRise>().Speed = 2;
		Host.Run(1f);
		Assert.True(anim.IsPlaying("Lava Rise"));
		Assert.InRange(anim["Lava Rise"].time, 1.9f, 2f);
	}

	[Fact]
	public void RainDropFallsToItsDestinationThenResetsUnderTheCloud() {
		GameObject cloud = Make("Cloud", typeof(AudioSource), typeof(MeshRenderer));
		cloud.transform.position = new Vector3(0, 10, 0);
		GameObject drop = Make("Rain Drop", typeof(BoxCollider));
		drop.transform.position = new Vector3(0, 10.5f, 0.25f);
		var rain = cloud.AddComponent<Rain>();
		rain.Cloud = cloud.transform; rain.tj = drop.transform; rain.raindrops = Level.Child(drop, "Drops", typeof(ParticleSystem)).particleSystem;
		rain.cloudOrigin = Level.Child(cloud, "Origin").transform;
		rain.cloudDestination = Level.Child(cloud, "End").transform;
		rain.cloudDestination.position = new Vector3(4, 10, 0);
		// The drop starts 10.5 above its destination. At rainSpeed 50 it lands within 0.5 s, and
		// while it waits there its collider and emission are off. After the pause it jumps back to
		// the cloud plus (0, 0.5, 0.25), by which time the cloud has moved right, and then it
		// falls again.
		rain.rainDestination = new Vector3(0, 0, 0.25f); rain.rainSpeed = 50; rain.pause = 0.5f; rain.cloudSpeed = 1;
		Host.Run(0.5f);
		Assert.Equal(rain.rainDestination, drop.transform.position);
		Assert.False(drop.collider.enabled);
		Assert.False(rain.raindrops.enableEmission);
		for (int i = 0; i < 60 && drop.transform.position.y < 5; i++) Host.Frame();
		Assert.True(cloud.transform.position.x > 0);
		Assert.True(cloud.transform.position + new Vector3(0, 0.5f, 0.25f) == drop.transform.position);
		Assert.True(drop.collider.enabled);
		Assert.True(cloud.audio.isPlaying);
		Host.Run(0.1f);
		Assert.True(drop.transform.position.y < cloud.transform.position.y);
	}

	[Fact]
	public void RainNewDropsFallAtRainSpeedAndAreDestroyedAfterDestroyTime() {
		GameObject cloud = Make("Rain Cloud", typeof(AudioSource), typeof(MeshRenderer));
		cloud.transform.position = new Vector3(0, 10, 0);
		var rain = cloud.AddComponent<RainNew>();
		rain.Rain = Level.Prefab("Rain Collision", typeof(Rigidbody), typeof(ParticleSystem), typeof(SphereCollider));
		rain.Rain.rigidbody.useGravity = false;
		rain.destroyTime = 1.5f;
		Host.Frame();
		GameObject first = Named("Rain Collision(Clone)").Single();
		Assert.Equal(new Vector3(0, 10, 0.25f), first.transform.position);
		// The first clone appears under the cloud at z offset 0.25 with startLifetime 1.125. It
		// falls to y = 8.5 in 0.5 s, that is 3 units per second.
		Assert.Equal(1.125f, first.particleSystem.startLifetime);
		Host.Run(0.5f);
		Assert.Equal(8.5f, first.transform.position.y, 1);
		Host.Run(1.1f);
		// With destroyTime 1.5 the first clone is gone by 1.6 s, and exactly one newer clone is
		// present.
		Assert.True(first == null);
		Assert.Single(Named("Rain Collision(Clone)"));
	}

	[Fact]
	public void RainDamageJSDamagesThePlayerOnEachEntry() {
		Player player = DamageablePlayer();
		GameObject drop = Make("Rain Drop", typeof(SphereCollider));
		drop.AddComponent<RainDamageJS>().damageAmount = 2;
		Host.Frame();
		float health = player.healthCur;
		drop.SendMessage("OnTriggerEnter", player.collider);
		drop.SendMessage("OnTriggerEnter", player.collider);
		// Each entry costs the full 2, with no rate limit between them.
		Assert.Equal(health - 4, player.healthCur);
	}

	[Fact]
	public void RainSafeZoneShieldsThePlayerInsideAndStopsRainClones() {
		Player player = DamageablePlayer();
		GameObject zone = Make("Shelter", typeof(BoxCollider), typeof(RainSafeZone));
		GameObject drop = Make("Rain Drop", typeof(SphereCollider));
		drop.AddComponent<RainDamageJS>().damageAmount = 2;
		var clone = (GameObject)Object.Instantiate(Level.Prefab("Rain Collision", typeof(ParticleSystem), typeof(SphereCollider)));
		Host.Frame();
		// Inside the shelter a drop does no damage and the rain clone's particles stop. After the
		// Player leaves, a drop costs 2 again.
		zone.SendMessage("OnTriggerEnter", player.collider);
		zone.SendMessage("OnTriggerEnter", clone.collider);
		float health = player.healthCur;
		drop.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(health, player.healthCur);
		Assert.False(clone.particleSystem.isPlaying);
		zone.SendMessage("OnTriggerExit", player.collider);
		drop.SendMessage("OnTriggerEnter", player.collider);
		Assert.Equal(health - 2, player.healthCur);
	}

	[Fact]
	public void RainMoveSwingsTheCloudTravelDistanceEachWay() {
		GameObject cloud = Make("Rain Cloud", typeof(Rigidbody));
		cloud.rigidbody.useGravity = false;
		var move = cloud.AddComponent<RainMove>();
		move.Speed = 2; move.travelDistance = 3;
		// Over 8 s, with travelDistance 3, the cloud's x swings from about -3 to about +3.
		Vector2 range = Sweep(() => cloud.transform.position.x, 8f);
		Assert.InRange(range.x, -3.1f, -3f);
		Assert.InRange(range.y, 3f, 3.1f);
	}

	[Fact]
	public void MoveRainCloudMovesTheCloudBetweenItsEnds() {
		GameObject mover = Make("Cloud Mover");
		var move = mover.AddComponent<MoveRainCloud>();
		move.Cloud = Level.Child(mover, "Cloud").transform;
		move.CloudOrigin = Level.Child(mover, "Origin").transform;
		move.CloudDestination = Level.Child(mover, "End").transform;
		move.Cloud.position = new Vector3(1, 0, 0);
		move.CloudDestination.position = new Vector3(2, 0, 0);
		move.Speed = 5;
		// The cloud starts at x = 1, the origin is at 0 and the end at 2. Over 2.5 s at Speed 5
		// its x covers exactly 0 to 2, and it ends with no parent.
		Vector2 range = Sweep(() => move.Cloud.position.x, 2.5f);
		Assert.True(range == new Vector2(0, 2));
		Assert.Null(move.Cloud.parent);
	}

	[Theory]
	[InlineData(typeof(Wind), 0, -4f)]
	[InlineData(typeof(WindVertical), 1, 4f)]
	public void WindLaunchesGustClonesAlongItsAxisAtSpeed(Type type, int axis, float speed) {
		GameObject emitter = Make("Wind Horizontal");
		GameObject point = Level.Child(emitter, "Spawn Point", typeof(ParticleSystem));
		point.transform.position = new Vector3(2, 3, 0);
		dynamic wind = emitter.AddComponent(type);
		wind.wind = Level.Prefab("Wind", typeof(Rigidbody), typeof(ParticleSystem), typeof(BoxCollider));
		wind.wind.rigidbody.useGravity = false;
		wind.spawnPoint = point.transform; wind.Speed = speed;
		Host.Frame();
		Assert.Empty(Named("Wind(Clone)"));
		Host.Run(1.05f);
		GameObject gust = Named("Wind(Clone)").Single();
		Assert.Equal(speed, gust.rigidbody.velocity[axis]);
		Assert.Equal(speed < 0 ? 3.14f : 0f, gust.particleSystem.startRotation);
		Vector3 start = gust.transform.position;
		Assert.Equal(type == typeof(Wind) ? 0 : -0.5f, start.z, 4);
		Host.Run(0.5f);
		Assert.Equal(start[axis] + speed * 0.5f, gust.transform.position[axis], 1);
	}

	[Fact]
	public void WindDestroyEndsAGustThatHitsAWindEndOnceItsParticlesDie() {
		GameObject gust = Make("Wind(Clone)", typeof(ParticleSystem), typeof(AudioSource), typeof(BoxCollider), typeof(WindDestroy));
		gust.particleSystem.duration = 1; gust.particleSystem.startLifetime = 0.5f;
		GameObject end = Make("Wind Horizontal", typeof(BoxCollider));
		Host.Run(0.5f);
		Assert.True(gust.audio.volume >= 0.5f);
		// Hitting a "Wind Horizontal" collider disables the gust's collider. The gust still exists
		// at 0.4 s and is gone by 1.6 s, after its particles (duration 1, lifetime 0.5) finish.
		gust.SendMessage("OnTriggerEnter", end.collider);
		Assert.False(gust.collider.enabled);
		Host.Run(0.4f);
		Assert.True(gust != null);
		Host.Run(1.2f);
		Assert.True(gust == null);
	}

	[Fact]
	public void WindDamageJSDamagesEveryThreeQuartersOfASecondInsideAndPutsOutFireballs() {
		Player player = DamageablePlayer();
		GameObject zone = Make("Wind Damage", typeof(BoxCollider));
		zone.AddComponent<WindDamageJS>().damageAmount = 5;
		var fireball = (GameObject)Object.Instantiate(Level.Prefab("Bullet", typeof(SphereCollider), typeof(ParticleSystem), typeof(Light)));
		Host.Frame();
		// A bullet entering the zone loses its particles, collider and light.
		zone.SendMessage("OnTriggerEnter", fireball.collider);
		Assert.False(fireball.particleSystem.isPlaying || fireball.collider.enabled || fireball.light.enabled);
		float health = player.healthCur;
		// Entry, one frame, exit, re-entry and an unrelated fireball exit add up, over 1 s, to
		// about 11: two ticks of 5, at entry and at 0.75 s, plus 1 of drain. The quick exit and
		// re-entry add no extra tick, and after the final exit only the drain of about 1 remains.
		zone.SendMessage("OnTriggerEnter", player.collider);
		Host.Frame();
		zone.SendMessage("OnTriggerExit", player.collider);
		zone.SendMessage("OnTriggerEnter", player.collider);
		zone.SendMessage("OnTriggerExit", fireball.collider);
		Host.Run(1f);
		Assert.InRange(health - player.healthCur, 10.9f, 11.1f);
		zone.SendMessage("OnTriggerExit", player.collider);
		health = player.healthCur;
		Host.Run(1f);
		Assert.InRange(health - player.healthCur, 0.9f, 1.1f);
	}

	[Fact]
	public void WindPushCarriesThePlayerWhileInside() {
		Player player = Level.Build().player;
		GameObject wind = Make("Wind Push", typeof(BoxCollider), typeof(WindPush));
		Host.Frame();
		wind.SendMessage("OnTriggerEnter", player.collider);
		// Entry parents the Player to the wind, so moving the wind by 3 moves the Player by 3.
		// Another collider leaving keeps the parent, and only the Player's own exit clears it.
		Vector3 at = player.transform.position;
		wind.transform.position += new Vector3(3, 0, 0);
		Assert.True(at + new Vector3(3, 0, 0) == player.transform.position);
		wind.SendMessage("OnTriggerExit", Make("Leaf", typeof(BoxCollider)).collider);
		Assert.Same(wind.transform, player.transform.parent);
		wind.SendMessage("OnTriggerExit", player.collider);
		Assert.Null(player.transform.parent);
	}

	[Fact]
	public void WindVelocityZoneHoldsTheBalloonsSpeedWhileInside() {
		GameObject balloon = Make("Balloon", typeof(Rigidbody), typeof(SphereCollider), typeof(BalloonMove));
		balloon.tag = "Balloon";
		balloon.GetComponent<BalloonMove>().spawnPoint = Level.Child(balloon, "Balloon Spawn").transform;
		GameObject zone = Make("Wind Zone", typeof(ParticleSystem), typeof(AudioSource), typeof(BoxCollider));
		zone.AddComponent<WindVelocityZone>().windSpeed = 3;
		Host.Frame();
		// While inside, the balloon's x velocity is held at windSpeed 3. Within 1 s of leaving it
		// has fallen to between 0 and 1.
		zone.SendMessage("OnTriggerEnter", balloon.collider);
		Host.Run(1f);
		Assert.Equal(3f, balloon.GetComponent<BalloonMove>().velocity.x);
		zone.SendMessage("OnTriggerExit", balloon.collider);
		Host.Run(1f);
		Assert.InRange(balloon.GetComponent<BalloonMove>().velocity.x, 0f, 1f);
	}

	[Theory]
	[InlineData(typeof(Spawner), 1f, 4)]
	[InlineData(typeof(SpawnerNew), 0f, 3)]
	public void SpawnerMakesClonesAtTheSpawnPointOnItsTimerAndCollectsThem(Type type, float variance, int count) {
		GameObject barrel = Level.Prefab("Barrel", typeof(BoxCollider)), crate = Level.Prefab("Crate", typeof(BoxCollider));
		GameObject spawner = Make("Spawner", typeof(BoxCollider));
		GameObject point = Make("Spawn Point");
		point.transform.position = new Vector3(5, 8, 0);
		dynamic script = spawner.AddComponent(type);
		// In 3.5 s, Spawner with variance 1 makes 4 clones and SpawnerNew with variance 0 makes 3,
		// all placed at the spawn point. A clone entering the spawner is destroyed, and the
		// point's own collider is left in place.
		script.object1 = barrel; script.object2 = crate; script.spawnPoint = point.transform; script.timerVariance = variance;
		Host.Run(3.5f);
		GameObject[] clones = Named("Barrel(Clone)").Concat(Named("Crate(Clone)")).ToArray();
		Assert.Equal(count, clones.Length);
		Assert.All(clones, c => Assert.Equal(point.transform.position, c.transform.position));
		spawner.SendMessage("OnTriggerEnter", clones[0].collider);
		spawner.SendMessage("OnTriggerEnter", point.AddComponent<BoxCollider>());
		Host.Frame();
		Assert.True(clones[0] == null);
		Assert.True(point != null);
	}

	[Fact]
	public void PhysicsObjectTurnOnOffDropsTheObjectAfterItsTimer() {
		Player player = Level.Build().player;
		GameObject rock = Make("Rock", typeof(Animation), typeof(Rigidbody));
		rock.animation.clip = new AnimationClip { name = "Shake", length = 1 };
		rock.rigidbody.isKinematic = true; rock.rigidbody.useGravity = false;
		GameObject trigger = Level.Child(rock, "Trigger", typeof(AudioSource), typeof(BoxCollider), typeof(PhysicsObjectTurnOnOff));
		Host.Frame();
		// Entry plays the trigger's sound and the rock's animation, with the rock still kinematic.
		// By 0.3 s it becomes non-kinematic, and it falls below y = -0.5 by 0.8 s.
		trigger.SendMessage("OnTriggerEnter", player.collider);
		Assert.True(trigger.audio.isPlaying && rock.animation.isPlaying);
		Assert.True(rock.rigidbody.isKinematic);
		Host.Run(0.3f);
		Assert.False(rock.rigidbody.isKinematic);
		Host.Run(0.5f);
		Assert.True(rock.transform.position.y < -0.5f);
	}
}
