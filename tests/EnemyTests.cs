/*
 * Builds a level with Scene, spawns enemies, bosses and hazards with Spawn, and drives them with
 * trigger and collision messages plus timed Host steps, checking movement, shooting, damage,
 * death, boss stages, scripted scares, present pickups, ice freezes and the lighthouse. Spawn
 * gives every spawned script the same components and children. It also fills each unset public
 * GameObject field with a prefab named after that field, which is why the tests look up names such
 * as "bullet(Clone)" and "destroyParticle(Clone)". Scene adds the CameraShake and the "Candle
 * Character" animation that the damage and scare tests read. XmasTreeFight.presentsCollected is
 * static, so its count is shared by every tree.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Issue "Enemies and bosses".</summary>
public class EnemyTests : GameTest {
	/// <summary>An enemy-like object at a spot: body, sound, particles, animation, "Face"/"Model" children,
	/// each unset GameObject field a prefab of that name, the other assets filled.</summary>
	static T Spawn<T>(string name, Vector3 at) where T : Component { return (T)Spawn(typeof(T), name, at); }
	static Component Spawn(Type type, string name, Vector3 at) {
		var go = Make(name, typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(ParticleSystem), typeof(Animation), typeof(Light), typeof(MeshRenderer));
		go.transform.position = at;
		// Gravity is off, so the body keeps the height it is placed at and patrol positions are
		// read along x only.
		go.rigidbody.useGravity = false;
		Level.Child(go, "Face"); Level.Child(go, "Model", typeof(Animation));
		Component script = go.AddComponent(type);
		// Only public instance GameObject fields that are still null get a prefab, so values the
		// script sets itself are kept. Each prefab is named after its field.
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(GameObject) && f.GetValue(script) == null)
				f.SetValue(script, Level.Prefab(f.Name, typeof(Rigidbody), typeof(ParticleSystem), typeof(GUIText), typeof(TextMesh)));
		Level.Fill(script, go);
		return script;
	}
	/// <summary>
	/// Each call makes a fresh copy of the Bullet prefab, so hits that destroy their bullet do not
	/// affect later ones.
	/// </summary>
	static GameObject Bullet() { return (GameObject)Object.Instantiate(Level.Prefab("Bullet", typeof(SphereCollider), typeof(ParticleSystem))); }
	static Level Scene() {
		Level level = Level.Build();
		level.fade.gameObject.AddComponent<CameraShake>();
		Level.Child(level.player.gameObject, "Candle Character", typeof(Animation)).transform.localScale = new Vector3(20, 20, 20);
		return level;
	}

	[Theory]
	[InlineData(typeof(AI_Fire_Enemy))]
	[InlineData(typeof(AI_Ice_Enemy))]
	[InlineData(typeof(AI_Water_Enemy))]
	public void EnemyPatrolsAroundItsStart(Type type) {
		Scene();
		Component enemy = Spawn(type, "Enemy", new Vector3(10, 1, 0));
		// Starting at x 10, a 4 s sweep must reach about 12 and 8, so the patrol swings roughly 2
		// units each way. No bullet may appear from this spot.
		Vector2 range = Sweep(() => enemy.transform.position.x, 4f);
		Assert.InRange(range.y, 12f, 12.2f);
		Assert.InRange(range.x, 7.8f, 8f);
		Assert.Null(GameObject.Find("bullet(Clone)"));
	}

	[Theory]
	[InlineData(typeof(AI_Fire_Enemy))]
	[InlineData(typeof(AI_Ice_Enemy))]
	[InlineData(typeof(AI_Water_Enemy))]
	public void EnemyShootsAtThePlayerAheadWithinRange(Type type) {
		Scene();
		Component enemy = Spawn(type, "Enemy", new Vector3(-3, 1, 0));
		// From x -3 no shot exists at 0.2 s, but one does by 0.3 s. Its velocity is toward +x, the
		// enemy's collider is off and its sound plays.
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("bullet(Clone)"));
		Host.Run(0.1f);
		GameObject shot = GameObject.Find("bullet(Clone)");
		Assert.NotNull(shot);
		Assert.True(shot.rigidbody.velocity.x > 0);
		Assert.False(enemy.collider.enabled);
		Assert.True(enemy.audio.isPlaying);
	}

	[Fact]
	public void FireEnemyIsDestroyedAtScaleSixtyFiveHundredths() {
		Scene();
		var enemy = Spawn<AI_Fire_Enemy>("Enemy", new Vector3(10, 1, 0));
		Host.Frame();
		// Setting the scale straight to 0.65 is enough to destroy the enemy on the next frame,
		// leaving the destroyParticle prefab behind.
		enemy.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
		Host.Frame();
		Assert.False(enemy);
		Assert.NotNull(GameObject.Find("destroyParticle(Clone)"));
	}

	[Fact]
	public void IceEnemyShrinksPerBulletHitAndDiesAtSixtyFiveHundredths() {
		Scene();
		var enemy = Spawn<AI_Ice_Enemy>("Enemy", new Vector3(10, 1, 0));
		enemy.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		Host.Frame();
		GameObject bullet = Bullet();
		enemy.SendMessage("OnTriggerEnter", bullet.collider);
		Host.Frame();
		Assert.False(bullet);
		// Each hit takes 0.025 off the scale: 0.7 → 0.675 → 0.65 → 0.625. The enemy is gone after
		// the third hit's frame.
		Assert.Equal(0.675f, enemy.transform.localScale.x, 4);
		Assert.True(enemy.hitParticle.isPlaying);
		enemy.SendMessage("OnTriggerEnter", Bullet().collider);
		enemy.SendMessage("OnTriggerEnter", Bullet().collider);
		Host.Frame();
		Assert.False(enemy);
		Assert.NotNull(GameObject.Find("destroyParticle(Clone)"));
	}

	[Fact]
	public void IceEnemyFreezesThePlayerOnTouch() {
		Level level = Scene();
		var enemy = Spawn<AI_Ice_Enemy>("Enemy", new Vector3(10, 1, 0));
		Host.Frame();
		enemy.SendMessage("OnTriggerEnter", level.player.collider);
		// The freeze blocks jumping but leaves CanMove true. It also marks the candle as scared
		// and parents an ice block whose world x scale is 0.9.
		Assert.True(level.player.CanMove);
		Assert.False(level.player.CanJump);
		Assert.True(level.player.candleScared);
		Transform block = level.player.transform.Find("iceBlock(Clone)");
		Assert.NotNull(block);
		Assert.Equal(0.9f, block.lossyScale.x, 4);
	}

	[Fact]
	public void WaterEnemyLosesOneOfFiveHealthPerBulletAndLeavesDebris() {
		Scene();
		var enemy = Spawn<AI_Water_Enemy>("Enemy", new Vector3(10, 1, 0));
		Host.Frame();
		enemy.SendMessage("OnTriggerEnter", Bullet().collider);
		enemy.SendMessage("OnTriggerEnter", Bullet().collider);
		// Two hits sent in the same frame lower health only once, from 5 to 4. The four hits
		// spaced 0.25 s apart then take it to 0.
		Assert.Equal(4, enemy.health);
		Assert.Contains(enemy.waterEnemyHit, AudioSource.ClipsPlayedAtPoint);
		for (int i = 0; i < 4; i++) {
			Host.Run(0.25f);
			enemy.SendMessage("OnTriggerEnter", Bullet().collider);
		}
		// The enemy survives the frame of its last hit and is removed on the next, when
		// waterDebris appears.
		Assert.True(enemy);
		Host.Frame();
		Assert.False(enemy);
		Assert.NotNull(GameObject.Find("waterDebris(Clone)"));
	}

	[Fact]
	public void SmokeMonsterDriftsThenFleesWhenTouched() {
		Level level = Scene();
		var go = Make("Smoke Monster");
		// The object stays inactive while its fields are set, so the monster starts with them in
		// place.
		go.SetActive(false);
		var monster = go.AddComponent<AI_SmokeMonster>();
		monster.Speed = 10;
		monster.DestinationSpot = Make("Destination").transform;
		monster.DestinationSpot.position = new Vector3(10, 0, 0);
		monster.OriginSpot = Make("Origin").transform;
		monster.scram = Make("Scram").transform;
		monster.scram.position = new Vector3(-100, 0, 0);
		monster.monsterSound = new AudioClip();
		go.SetActive(true);
		Host.Frames(5);
		// At Speed 10 the monster drifts 0.1 per frame, reaching 0.5 after five frames.
		Assert.Equal(0.5f, go.transform.position.x, 3);
		go.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Frames(2);
		// Once touched, it moves from 0.5 to -1.5, that is, 2 units in two frames toward the scram
		// spot at -100, and plays its sound at a point.
		Assert.Equal(-1.5f, go.transform.position.x, 3);
		Assert.Contains(monster.monsterSound, AudioSource.ClipsPlayedAtPoint);
	}

	[Fact]
	public void SkeletonPlaysIdle() {
		var skeleton = Make("Skeleton", typeof(Animation)).AddComponent<AI_Skeleton>();
		// The second skeleton carries its Animation on a "Bones" child rather than on itself, and
		// both must play "idle".
		GameObject bones = Level.Child(Make("Skeleton 2"), "Bones", typeof(Animation));
		bones.transform.parent.gameObject.AddComponent<AI_Skeleton>();
		Host.Frame();
		Assert.True(skeleton.animation.IsPlaying("idle"));
		Assert.True(bones.animation.IsPlaying("idle"));
	}

	static AI_Water_Boss1 Boss1() {
		var boss = Spawn<AI_Water_Boss1>("Water Boss", new Vector3(20, 1, 0));
		// A short stage time of 2 and resting time of 1 keep the fight's timeline within a few
		// seconds.
		boss.stageTime = 2; boss.restingTime = 1;
		boss.heart = Level.Child(boss.gameObject, "Heart", typeof(MeshRenderer), typeof(SphereCollider), typeof(AudioSource), typeof(ParticleSystem));
		boss.heart.AddComponent<WaterBossDamage1>();
		// The barrier fields are set by name through reflection to plain objects, whose active
		// state is what the tests read.
		foreach (string part in new[] { "barrierLeft", "barrierRight", "barrierRightTop" }) typeof(AI_Water_Boss1).GetField(part).SetValue(boss, Make(part));
		return boss;
	}

	[Fact]
	public void WaterBoss1EntryStartsAFightOfAttackAndRestStages() {
		Level level = Scene();
		var boss = Boss1();
		Host.Frame();
		boss.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.True(boss.barrierLeft.activeSelf);
		Assert.True(boss.roarSound.isPlaying);
		// At 2.5 s after entry the health bar is drawn and the boss is attacking. By 4 s it rests,
		// with bullets and a water spout spawned. By 5 s it attacks again.
		Host.Run(2.5f);
		Assert.Contains("scrollbar", GUI.Drawn);
		Assert.False(boss.bossResting);
		Host.Run(1.5f);
		Assert.True(boss.bossResting);
		Assert.NotNull(GameObject.Find("bullet(Clone)"));
		Assert.NotNull(GameObject.Find("waterSpout(Clone)"));
		Host.Run(1f);
		Assert.False(boss.bossResting);
	}

	[Fact]
	public void WaterBossHeartHitDuringRestCostsOneHealthAndShakesTheCamera() {
		Level level = Scene();
		var boss = Boss1();
		Host.Frame();
		boss.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Run(2.5f);
		// A heart hit during the attack stage is ignored, so health stays at its starting 10. The
		// same hit during rest costs 1, shakes the camera and plays the damage animation.
		boss.heart.SendMessage("OnCollisionEnter", new Collision(Bullet().collider));
		Assert.Equal(10, boss.bossHealth);
		Host.Run(1.5f);
		Assert.True(boss.heart.renderer.enabled);
		boss.heart.SendMessage("OnCollisionEnter", new Collision(Bullet().collider));
		Assert.Equal(9, boss.bossHealth);
		Assert.True(level.fade.GetComponent<CameraShake>().shake_intensity > 0);
		Assert.True(boss.animation.IsPlaying("Water Boss Take Damage"));
	}

	[Fact]
	public void WaterBossOrbRedCostsOneAndBlueHealsOne() {
		Level level = Scene();
		var boss = Boss1();
		var orb = Level.Child(boss.gameObject, "Orb", typeof(MeshRenderer), typeof(SphereCollider), typeof(AudioSource), typeof(ParticleSystem));
		orb.AddComponent<WaterBossDamage>();
		// A fixed seed makes the orb's colour sequence repeat from run to run. The loop stops once
		// both red and blue have been seen, or after 40 frames.
		UnityEngine.Random.seed = 7;
		Host.Frame();
		bool red = false, blue = false;
		for (int i = 0; i < 40 && !(red && blue); i++) {
			Host.Frame();
			Color c = orb.renderer.material.color;
			int health = boss.bossHealth;
			orb.SendMessage("OnCollisionEnter", new Collision(Bullet().collider));
			// A red orb costs one health and any other colour heals one. The final assert requires
			// that blue was among the colours seen.
			Assert.Equal(health + (c == Color.red ? -1 : 1), boss.bossHealth);
			red |= c == Color.red; blue |= c == Color.blue;
		}
		Assert.True(red && blue);
	}

	[Fact]
	public void WaterBoss1DiesAtZeroHealth() {
		Level level = Scene();
		var boss = Boss1();
		Host.Frame();
		boss.SendMessage("OnTriggerEnter", level.player.collider);
		// After 4 s the boss is resting, so the heart hit takes health from 1 to 0. The player
		// cannot be damaged until the boss is deactivated and the explosion appears 1.8 s later.
		Host.Run(4f);
		boss.bossHealth = 1;
		boss.heart.SendMessage("OnCollisionEnter", new Collision(Bullet().collider));
		Host.Frame();
		Assert.False(level.player.CanDamage);
		Host.Run(1.8f);
		Assert.False(boss.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("bossDeathExplosion(Clone)"));
		Assert.True(level.player.CanDamage);
	}

	[Fact]
	public void PlayerDeathRestartsTheWaterBoss1Fight() {
		Level level = Scene();
		var boss = Boss1();
		Host.Frame();
		boss.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Run(2.5f);
		boss.bossHealth = 6;
		// The player's death restores the boss to 10 health and drops the barrier within three
		// frames. A new entry two seconds later raises the barrier again.
		level.player.healthCur = 0;
		Host.Frames(3);
		Assert.Equal(10, boss.bossHealth);
		Assert.False(boss.barrierLeft.activeSelf);
		Host.Run(2f);
		boss.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.True(boss.barrierLeft.activeSelf);
	}

	[Fact]
	public void WaterBossFightShowsItsHealthBarAndDiesAtZero() {
		Level level = Scene();
		var boss = Spawn<AI_Water_Boss>("Water Boss", new Vector3(20, 1, 0));
		boss.fightText = Make("Fight Text", typeof(TextMesh));
		boss.door = Make("Door", typeof(Animation), typeof(AudioSource));
		Host.Frame();
		// The health bar is absent before entry. After 1.6 s the "Survive!" text is hidden and the
		// bar and bullets appear.
		Assert.DoesNotContain("scrollbar", GUI.Drawn);
		boss.SendMessage("OnTriggerEnter", level.player.collider);
		Assert.Equal("Survive!", boss.fightText.GetComponent<TextMesh>().text);
		Assert.True(boss.door.animation.IsPlaying("slam_shut_outwards"));
		Host.Run(1.6f);
		Assert.False(boss.fightText.activeSelf);
		Assert.Contains("scrollbar", GUI.Drawn);
		Assert.NotNull(GameObject.Find("bullet(Clone)"));
		boss.bossHealth = 0;
		Host.Run(1.8f);
		Assert.True(boss.fightText.activeSelf);
		Assert.Equal("Boss Is Dead!", boss.fightText.GetComponent<TextMesh>().text);
		// Sweep's highest value of 0 means every sample had zero particle speed, and then neither
		// the text nor the bar in any sample.
		Assert.Equal(0, Sweep(() => boss.particleSystem.startSpeed, 5f).y);
		Assert.Equal(0, Sweep(() => boss.fightText.activeSelf || GUI.Drawn.Contains("scrollbar") ? 1 : 0, 10f).y);
	}

	[Theory]
	[InlineData(typeof(SmokeMonsterIntro))]
	[InlineData(typeof(SmokeMonsterFight1))]
	public void SmokeMonsterScareLocksThePlayerThenGivesCameraAndControlBack(Type type) {
		Level level = Scene();
		Component monster = Spawn(type, "Smoke Monster", new Vector3(5, 1, 0));
		Level.Child(monster.gameObject, "Destination").transform.position = new Vector3(20, 1, 0);
		Level.Child(monster.gameObject, "Charge Spot").transform.position = new Vector3(0, 1, 0);
		((dynamic)monster).Speed = 4f;
		Animation candle = level.player.transform.Find("Candle Character").animation;
		CameraShake shake = level.fade.GetComponent<CameraShake>();
		Host.Frame();
		monster.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Frames(2);
		Assert.True(level.player.GameOver);
		Assert.False(level.player.CanDamage);
		// Two frames after the touch the player is locked in GameOver, cannot be damaged and the
		// camera follows the monster.
		Assert.Equal(monster.transform, level.cameraAttributes.target);
		bool scared = false, shaken = false, knocked = false;
		// Ninety steps of 0.1 s make a 9 s window. The flags record whether the scare animation,
		// the shake or a knockback faster than -5 on x ever happened.
		for (int i = 0; i < 90; i++) {
			Host.Run(0.1f);
			scared |= candle.IsPlaying("Candle Scare R");
			shaken |= shake.shake_intensity > 0;
			knocked |= level.player.trapVelocity.x < -5;
		}
		Assert.True(scared && shaken);
		// Only SmokeMonsterIntro knocks the player back. By the end both types return the camera
		// and control and leave the monster past x 10.
		Assert.Equal(type == typeof(SmokeMonsterIntro), knocked);
		Assert.Equal(level.player.transform, level.cameraAttributes.target);
		Assert.False(level.player.GameOver);
		Assert.True(level.player.CanDamage);
		Assert.True(monster.transform.position.x > 10, monster.transform.position.ToString());
	}

	[Fact]
	public void XmasPresentsCountTowardTheGoalThenTheBoatShows() {
		Level level = Scene();
		var tree = Spawn<XmasTreeFight>("Tree - Fighting Xmas", new Vector3(30, 1, 0));
		tree.presentsNeeded = 2;
		tree.cannonScript = Make("Cannons");
		tree.boat = Make("Boat");
		Host.Frame();
		Assert.False(tree.boat.activeSelf);
		tree.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Run(2.1f);
		Assert.True(tree.cannonScript.activeSelf);
		// Each present is a root box with a "Pickup" child holding XmasPresent, and touching the
		// child removes the whole box.
		Func<GameObject> present = () => {
			GameObject box = Make("Present", typeof(BoxCollider));
			Level.Child(box, "Pickup").AddComponent<XmasPresent>();
			return box;
		};
		GameObject first = present();
		Host.Frame();
		first.transform.GetChild(0).SendMessage("OnTriggerEnter", level.player.collider);
		Host.Frame();
		Assert.False(first);
		Assert.Equal(1, XmasTreeFight.presentsCollected);
		// The player's death resets the static count to 0 and switches the cannons off. With
		// presentsNeeded at 2, two pickups after re-entry show the boat and stop the cannons.
		level.player.healthCur = 0;
		Host.Frames(2);
		Assert.Equal(0, XmasTreeFight.presentsCollected);
		Assert.False(tree.cannonScript.activeSelf);
		Host.Run(2f);
		tree.SendMessage("OnTriggerEnter", level.player.collider);
		foreach (GameObject p in new[] { present(), present() }) p.transform.GetChild(0).SendMessage("OnTriggerEnter", level.player.collider);
		Host.Frame();
		Assert.True(tree.boat.activeSelf);
		Assert.False(tree.cannonScript.activeSelf);
	}

	[Fact]
	public void IceFreezeCandleFreezesThePlayerInAnIceBlock() {
		Level level = Scene();
		var candle = Spawn<IceFreezeCandle>("Ice Candle", new Vector3(3, 1, 0));
		Host.Frame();
		candle.SendMessage("OnCollisionEnter", new Collision(level.player.collider));
		Assert.True(level.player.CanMove);
		Assert.False(level.player.CanJump);
		Transform block = level.player.transform.Find("iceBlock(Clone)");
		Assert.NotNull(block);
		// The ice block's world scale is 0.9 on x and 1 on y.
		Assert.Equal(0.9f, block.lossyScale.x, 4);
		Assert.Equal(1f, block.lossyScale.y, 4);
	}

	[Fact]
	public void IceFreezeBreakFreesThePlayerOnBurnOrAfterFiveSeconds() {
		Level level = Scene();
		var candle = Spawn<IceFreezeCandle>("Ice Candle", new Vector3(3, 1, 0));
		candle.iceBlock.AddComponent<IceFreezeBreak>().destroyParticle = Level.Prefab("Shards");
		Host.Frame();
		candle.SendMessage("OnCollisionEnter", new Collision(level.player.collider));
		Host.Run(1f);
		// Holding Burn while the player stays in the block breaks it at once, allowing jumping
		// again. A second freeze then ends on its own between 4.8 s and 5.1 s, leaving the Shards
		// prefab.
		Host.Press("Burn");
		level.player.transform.Find("iceBlock(Clone)").SendMessage("OnTriggerStay", level.player.collider);
		Host.Release("Burn");
		Host.Frame();
		Assert.Null(level.player.transform.Find("iceBlock(Clone)"));
		Assert.False(level.player.CanMove);
		Assert.True(level.player.CanJump);
		candle.SendMessage("OnCollisionEnter", new Collision(level.player.collider));
		Host.Run(4.8f);
		Assert.True(level.player.CanMove);
		Host.Run(0.3f);
		Assert.False(level.player.CanMove);
		Assert.Null(level.player.transform.Find("iceBlock(Clone)"));
		Assert.NotNull(GameObject.Find("Shards(Clone)"));
	}

	[Fact]
	public void LighthouseSpotsOnlyAnUnhiddenPlayer() {
		Level level = Scene();
		var light = Spawn<LighthouseSpotlight>("Lighthouse Light", new Vector3(5, 1, 0));
		light.object1 = Make("Gate", typeof(activateObject));
		light.object1.GetComponent<activateObject>().activate = false;
		Level.Child(light.object1, "Destination");
		light.object1.AddComponent<MoveObject>();
		Host.Frame();
		level.player.Hidden = true;
		light.SendMessage("OnTriggerEnter", level.player.collider);
		// While the player is hidden, 1.5 s in the beam does nothing. Unhidden, the gate activates
		// within 1.1 s and the found texture shows. Leaving the beam deactivates the gate within
		// 1.1 s.
		Host.Run(1.5f);
		Assert.False(light.object1.GetComponent<activateObject>().activate);
		level.player.Hidden = false;
		light.SendMessage("OnTriggerEnter", level.player.collider);
		Host.Run(1.1f);
		Assert.True(light.object1.GetComponent<activateObject>().activate);
		Assert.Equal(light.foundTexture, light.renderer.material.mainTexture);
		light.SendMessage("OnTriggerExit", level.player.collider);
		Host.Run(1.1f);
		Assert.False(light.object1.GetComponent<activateObject>().activate);
		// A second spotlight with no object1 must get through a frame, since any exception thrown
		// there fails the test.
		Spawn<LighthouseSpotlight>("Lighthouse Light 2", Vector3.zero).object1 = null;
		Host.Frame();
	}
}
