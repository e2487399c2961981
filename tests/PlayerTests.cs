/*
 * Drives the Player of a level built by Level.Build through Host input and simulated time, then
 * asserts on the candle's movement, jumps, shooting, pushing, burning, health, damage and respawn.
 * Most tests begin from Alive, which runs past the spawn's damage-free window so health losses can
 * be measured. The movement, jump and immunity tests build the level directly instead. Health
 * drains all the time, so every health check compares a value taken before an action with one
 * taken after it, and leaves room for the steady drain.
 */
using UnityEngine;
using Xunit;

/// <summary>Issue "Player, camera and HUD": the candle itself.</summary>
public class PlayerTests : GameTest {
	/// <summary>
	/// Counts its Reset calls so the death test can show that a respawn resets a trap in the scene
	/// once. It is created before Level.Build, so it is already in the scene when the level is
	/// built.
	/// </summary>
	class CountedTrap : BaseTrap { public int resets; public override void Reset() { resets++; } }

	static Level Alive() {
		Level level = Level.Build();
		Host.Run(0.6f);                               // past the spawn's half second without damage
		return level;
	}

	[Fact]
	public void WalkingRightMovesTheCandle() {
		Level level = Level.Build();
		// Two frames run before the baseline x is read, so the reading comes after the level's
		// first updates.
		Host.Frames(2);
		float x = level.player.transform.position.x;
		Host.Press("Move Right");
		Host.Run(0.5f);
		Assert.True(level.player.transform.position.x > x);
		// lastInput keeps the last direction pressed: 1 after Move Right here, and 0 after Move
		// Left further down.
		Assert.Equal(1, level.player.lastInput);
		Host.Release("Move Right");
		Host.Frames(5);                                        // the ground damps it to a stop
		Host.Press("Move Left");
		x = level.player.transform.position.x;
		Host.Run(0.5f);
		Assert.True(level.player.transform.position.x < x);
		Assert.Equal(0, level.player.lastInput);
		Assert.Equal(1f, level.player.transform.position.y);   // the ground holds it
	}

	[Fact]
	public void JumpThenDoubleJumpInTheAirButNoThird() {
		Level level = Level.Build();
		Host.Frames(2);
		Tap("Jump");
		Assert.Equal(level.player.jumpSpeed, level.player.velocity.y);
		// Forcing isGrounded off makes the candle count as airborne. The tap at 44 is then a
		// double jump that sets vertical speed back to jumpSpeed. The tap at 47 is a third jump,
		// and it leaves velocity below jumpSpeed because gravity keeps lowering it.
		level.player.GetComponent<CharacterController>().isGrounded = false;
		Host.Run(0.3f);
		Assert.True(level.player.transform.position.y > 1f);
		Assert.True(level.player.velocity.y < level.player.jumpSpeed);
		Tap("Jump");
		Assert.Equal(level.player.jumpSpeed, level.player.velocity.y);
		Host.Run(0.3f);
		Tap("Jump");
		Assert.True(level.player.velocity.y < level.player.jumpSpeed);
	}

	[Fact]
	public void ShootFiresABulletTheWayTheCandleFacesAtACost() {
		Level level = Alive();
		Host.Press("Shoot");
		Host.Frame();
		Assert.Null(GameObject.Find("Bullet(Clone)"));            // no candleFire yet
		// The first press did nothing because candleFire was off. With candleFire on and a very
		// high bulletSpeed, the next frame fires while Move Left sets the facing.
		level.player.candleFire = true;
		level.player.bulletSpeed = 1000;
		Host.Press("Move Left");
		float health = level.player.healthCur;
		Host.Frame();
		Host.Release("Shoot");
		GameObject bullet = GameObject.Find("Bullet(Clone)");
		// One shot leaves shootFuel at 24 and costs about one unit of health. The 0.1 of slack
		// covers that frame's normal drain.
		Assert.Equal(24, level.player.shootFuel);
		Assert.InRange(health - level.player.healthCur, 1f, 1.1f);
		float x = bullet.transform.position.x;
		Host.Run(0.2f);
		// The test only asks that the bullet travels more than 2 units leftward in 0.2 s and ends
		// up left of the candle, which matches its Move Left facing.
		Assert.True(bullet.transform.position.x < x - 2);
		Assert.True(bullet.transform.position.x < level.player.transform.position.x);
	}

	[Fact]
	public void PushSpawnsAShortLivedPusherThatMovesAway() {
		Level level = Alive();
		// lastInput 1 faces the candle right, so the pusher's x velocity must be positive.
		level.player.lastInput = 1;
		Host.Press("Push");
		Host.Frame();
		Host.Release("Push");
		GameObject box = GameObject.Find("Push Box(Clone)");
		Assert.True(box.rigidbody.velocity.x > 0);
		Host.Run(0.2f);
		// Unity's overloaded == reports a destroyed object as null, so this passes once the pusher
		// has been removed within 0.2 s.
		Assert.True(box == null);
	}

	[Fact]
	public void BurnSpeedsWidensTheViewAndDrainsFasterThenCoolsDown() {
		Level level = Alive();
		Player p = level.player;
		p.camZoomOut = 3;
		Camera cam = level.fade.camera;
		float fov = cam.fieldOfView, health = p.healthCur;
		Tap("Burn");
		// Burn raises maxSpeed from 20 to 30. The check at 98 shows it back at 20 after about 2.1
		// s.
		Assert.Equal(30f, p.maxSpeed);
		Host.Run(1f);
		Assert.True(cam.fieldOfView > fov);
		Assert.InRange(health - p.healthCur, 1f + 3f, 1f + 3.1f);  // burnHealthLose, then burnModifier a second
		Host.Run(1.1f);
		Assert.Equal(20f, p.maxSpeed);
		// The cooldown runs past the end of the burn, so a tap here is ignored. Waiting 0.6 s more
		// lets the next tap raise maxSpeed to 30 again.
		Tap("Burn");                                           // cooling down
		Assert.Equal(20f, p.maxSpeed);
		Host.Run(0.6f);
		Tap("Burn");
		Assert.Equal(30f, p.maxSpeed);
	}

	[Fact]
	public void HealthDrainsEachFrameAndTheCandleMelts() {
		Level level = Alive();
		Player p = level.player;
		float health = p.healthCur, height = p.innerMesh.transform.localScale.y;
		Host.Run(1f);
		// About one unit of health is lost per second of play, within a tolerance of 0.02.
		Assert.InRange(health - p.healthCur, 0.98f, 1.02f);
		Assert.True(p.innerMesh.transform.localScale.y < height);
		p.healthCur = p.healthMax / 2;
		Host.Frame();
		// Setting health to half the maximum leaves the inner mesh at about three quarters of the
		// height measured near full health.
		Assert.InRange(p.innerMesh.transform.localScale.y, 0.74f * height, 0.76f * height);
	}

	[Fact]
	public void DamageAmountHurtsUnlessCanDamageIsOff() {
		Level level = Level.Build();
		Host.Frame();
		Player p = level.player;
		float health = p.healthCur;
		p.DamageAmount(5, false);                              // just spawned: CanDamage is off
		Assert.Equal(health, p.healthCur);
		Host.Run(0.6f);
		health = p.healthCur;
		// After 0.6 s the immunity has ended, so the 5-point hit is subtracted exactly.
		p.DamageAmount(5, false);
		Assert.Equal(health - 5, p.healthCur);
	}

	[Fact]
	public void DeathLeavesAGraveFadesAndRespawnsWithTrapsReset() {
		var trap = new GameObject("Trap").AddComponent<CountedTrap>();
		Level level = Level.Build();
		Player p = level.player;
		// Three seconds let the camera fade finish at alpha 0, so the rise in alpha after death
		// can be seen.
		Host.Run(3f);
		Assert.Equal(0f, level.fade.alpha);
		// The candle is moved away from the spawn, so the position check at 150 proves that the
		// respawn moved it back.
		p.transform.position = new Vector3(8, 1, 0);
		p.DamageAmount(100, false);
		Assert.True(p.bIsDead);
		Host.Run(0.5f);
		Assert.NotNull(GameObject.Find("Grave(Clone)"));
		Assert.True(level.fade.alpha > 0);
		// The reset count is taken after death, so the +1 at 151 counts only the reset caused by
		// the respawn.
		int resets = trap.resets;
		Host.Run(1.1f);
		Assert.False(p.bIsDead);
		// One death leaves PlayerLives at 2.
		Assert.Equal(2, p.PlayerLives);
		Assert.Equal(level.spawn.transform.position, p.transform.position);
		Assert.Equal(resets + 1, trap.resets);
		// Health returns close to healthMax. The 0.2 of slack covers the drain since the respawn.
		Assert.InRange(p.healthCur, p.healthMax - 0.2f, p.healthMax);
	}
}
