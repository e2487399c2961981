/*
 * Runs each effect, decoration, sample and test-tool component on objects built with Make,
 * advances time through Host, and checks the transforms, meshes, lines, materials, lights, sounds,
 * URL and object lifetimes that result. Host.Frame, Host.Frames and Host.Run step the same shared
 * clock, so every value is checked at a known elapsed time. Sweep is read with x as the lowest and
 * y as the highest value seen over the given span. The two Near overloads compare vectors and
 * rotations with a tolerance rather than exactly.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityTest;
using Xunit;

/// <summary>Issue "Effects, decoration, samples and test-tool types".</summary>
public class EffectTests : GameTest {
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + " got " + actual);
	}
	static void Near(Quaternion expected, Quaternion actual, float degrees = 0.5f) {
		// The angle between two rotations is 2·acos(|dot|) in degrees. Taking the absolute value
		// treats q and -q as the same rotation. Min(1, …) stops rounding above 1 from making Acos
		// return NaN. For example, a dot of 1 gives 0°.
		float angle = 2 * (float)Math.Acos(Math.Min(1, Math.Abs(Quaternion.Dot(expected, actual)))) * 180 / (float)Math.PI;
		Assert.True(angle <= degrees, "expected " + expected.eulerAngles + " got " + actual.eulerAngles);
	}

	[Fact]
	public void RotateTurnsTenTwentyThirtyDegreesASecond() {
		var rotate = Make("Spinner").AddComponent<Rotate>();
		Host.Frame(1f);
		// After one second of frames the expected rotation is (10, 20, 30) degrees, that is, the
		// per-second rates named in the test.
		Near(Quaternion.Euler(10, 20, 30), rotate.transform.rotation);
	}

	[Fact]
	public void RotateObjectTiltsByAWholeRandomAngleWithinItsRange() {
		var tilt = Make("Rock").AddComponent<rotateObject>();
		Host.Frame();
		Vector3 e = tilt.transform.eulerAngles;
		foreach (float a in new[] { e.x, e.y, e.z }) {
			// Euler angles come back in 0..360, so 357 becomes -3 before the range check.
			float signed = a > 180 ? a - 360 : a;
			Assert.InRange(signed, -5.01f, 4.01f);
			// Comparing each angle with its rounded value to two decimals checks that the random
			// tilt is a whole number of degrees.
			Assert.Equal(Math.Round(signed), signed, 2);
		}
	}

	[Fact]
	public void SpinningObjectKeepsTurningByTheSameStep() {
		var spin = Make("Gear").AddComponent<SpinningObject>();
		Host.Frame();
		Quaternion step = spin.transform.localRotation;
		Host.Frame();
		// The rotation after two frames must be the first frame's step applied twice, so each
		// frame adds the same turn.
		Near(step * step, spin.transform.localRotation);
	}

	[Fact]
	public void ScaleObjectGrowsToMaxScaleThenShrinksToMinScale() {
		var pulse = Make("Cube").AddComponent<ScaleObject>();
		// Sampling spans 200 frame steps, which is enough for a full grow-then-shrink cycle. The
		// test expects the cycle to end on the shrinking side, with growSwitch false.
		Vector2 range = Sweep(() => pulse.transform.localScale.y, 200 * Host.FrameStep);
		Assert.InRange(range.y, 1.3f, 1.32f);
		Assert.InRange(range.x, 0.08f, 0.1f);
		Assert.False(pulse.growSwitch);
	}

	[Fact]
	public void FlagWaveWavesTheMeshAroundItsRestShape() {
		var go = Make("Flag", typeof(MeshFilter));
		Vector3[] rest = { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 1, 0) };
		// Cloning gives the mesh its own array, so rest stays the fixed reference for the later
		// comparisons.
		go.GetComponent<MeshFilter>().mesh.vertices = (Vector3[])rest.Clone();
		go.AddComponent<FlagWave>();
		Host.Run(0.3f);
		Vector3[] first = go.GetComponent<MeshFilter>().mesh.vertices;
		Host.Run(0.3f);
		Vector3[] now = go.GetComponent<MeshFilter>().mesh.vertices;
		// Vertex 1 must differ between 0.3 s and 0.6 s, while every vertex stays within 0.031 of
		// its rest spot.
		Assert.NotEqual(first[1], now[1]);
		for (int i = 0; i < rest.Length; i++) Near(rest[i], now[i], 0.031f);
	}

	[Theory]
	[InlineData(typeof(Lightning))]
	[InlineData(typeof(flagAnimation))]
	public void LinePointsRunFromTheObjectToItsTargetWithJitteredMiddle(Type type) {
		var go = Make("Bolt", typeof(LineRenderer));
		go.transform.position = new Vector3(0, 5, 0);
		go.GetComponent<LineRenderer>().SetVertexCount(5);
		// dynamic lets one test set targetObject on both types, which share no shown base type.
		dynamic line = go.AddComponent(type);
		line.targetObject = Make("Target");
		line.targetObject.transform.position = new Vector3(0, 5, 8);
		Host.Frame();
		// The first frame's positions are copied so that the second read cannot change this
		// snapshot.
		Vector3[] points = (Vector3[])go.GetComponent<LineRenderer>().positions.Clone();
		Host.Frame();
		Vector3[] next = go.GetComponent<LineRenderer>().positions;
		Assert.Equal(new Vector3(0, 5, 0), next[0]);
		Assert.Equal(new Vector3(0, 5, 8), next[4]);
		// The ends sit exactly on the object (y 5) and the target (z 8). The three middle points
		// must move every frame yet stay between them in z and within 1 of y 5.
		for (int i = 1; i < 4; i++) {
			Assert.NotEqual(points[i], next[i]);
			Assert.InRange(next[i].y, 4, 6);
			Assert.InRange(next[i].z, 0, 8);
		}
	}

	[Fact]
	public void CloudFadeFadesTheMaterialOutAndIn() {
		var cloud = Make("Cloud", typeof(MeshRenderer)).AddComponent<CloudFade>();
		Host.Frame();
		cloud.SendMessage("FadeOut");
		// A 3.1 s FadeOut leaves the alpha near 0. A following 1.5 s FadeIn brings it to about
		// half.
		Host.Run(3.1f);
		Assert.InRange(cloud.renderer.material.color.a, 0f, 0.02f);
		cloud.SendMessage("FadeIn");
		Host.Run(1.5f);
		Assert.InRange(cloud.renderer.material.color.a, 0.45f, 0.55f);
	}

	[Fact]
	public void BoxColorPaintsTheBoxWithAColourFromItsList() {
		var box = Make("Box", typeof(MeshRenderer)).AddComponent<BoxColor>();
		box.boxColor = new[] { Color.red, Color.green };
		Host.Frame();
		// Contains only shows that the colour came from the list, so either entry passes.
		Assert.Contains(box.renderer.material.color, box.boxColor);
	}

	[Fact]
	public void ElectricShockwaveSwitchesOffAfterEachEnable() {
		var wave = Make("Shockwave").AddComponent<ElectricShockwave>();
		// The object must still be active at 1.9 s and off by 2.1 s. Re-enabling it must repeat
		// the same timing.
		Host.Run(1.9f);
		Assert.True(wave.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(wave.gameObject.activeSelf);
		wave.gameObject.SetActive(true);
		Host.Run(1.9f);
		Assert.True(wave.gameObject.activeSelf);
		Host.Run(0.2f);
		Assert.False(wave.gameObject.activeSelf);
	}

	[Fact]
	public void DestroyParticleRemovesTheObjectOnceItsParticlesEnd() {
		var go = Make("Puff");
		// The object is kept inactive while the particle system is set up and DestroyParticle is
		// added, so both see the final settings when it activates.
		go.SetActive(false);
		var ps = go.AddComponent<ParticleSystem>();
		ps.loop = false; ps.duration = 1; ps.startLifetime = 0.5f;
		go.AddComponent<DestroyParticle>();
		go.SetActive(true);
		// A duration of 1 plus a lifetime of 0.5 makes 1.5 s, so the object is still alive at 1.2
		// s and gone by 1.7 s.
		Host.Run(1.2f);
		Assert.True(go);
		Host.Run(0.5f);
		Assert.False(go);
	}

	[Fact]
	public void FlockLookAtFacesTheFlockCentre() {
		var flock = Make("Boid Controller", typeof(BoidController));
		flock.transform.position = new Vector3(10, 0, 0);
		Level.Child(flock, "Boid").transform.position = new Vector3(10, 0, 5);
		Level.Child(flock, "Boid").transform.position = new Vector3(10, 0, 15);
		var bird = Make("Bird").AddComponent<FlockLookAt>();
		bird.boidController = flock.transform;
		Host.Frame();
		// The boids at z 5 and z 15 average to (10, 0, 10), not the controller's (10, 0, 0). From
		// the bird at the origin, that gives the direction (1, 0, 1) normalised.
		Near(new Vector3(1, 0, 1).normalized, bird.transform.forward);
	}

	[Fact]
	public void RenderQueueGivesEachListItsQueues() {
		var queue = Make("Queues").AddComponent<RenderQueue>();
		queue.backgroudMaterials = new[] { new Material() };
		queue.opaqueMaterials = new[] { new Material(), new Material() };
		queue.transparentMaterials = new[] { new Material(), new Material(), new Material() };
		Host.Frame();
		// One entry is checked from each list, each at a different index, so mixing up lists or
		// positions would show.
		Assert.Equal(1100, queue.backgroudMaterials[0].renderQueue);
		Assert.Equal(2001, queue.opaqueMaterials[1].renderQueue);
		Assert.Equal(3020, queue.transparentMaterials[2].renderQueue);
	}

	[Fact]
	public void SenbdlCameraOrbitsTheOriginLookingAtIt() {
		var cam = Make("Camera", typeof(Camera)).AddComponent<SENBDLCameraAnimation>();
		Host.Run(2f);
		Vector3 p = cam.transform.position;
		Host.Frame();
		// The radius runs from 15 to 50. At t = 0, cos is 1, giving 15 + 1³·35 = 50.
		float radius = 15f + Mathf.Pow(Mathf.Cos(Time.time * Mathf.PI / 15f) * .5f + .5f, 3f) * 35f;
		Assert.Equal(radius, cam.transform.position.magnitude, 3);
		// Forward equals the negated, normalised position, so the camera faces the origin.
		Near(-cam.transform.position.normalized, cam.transform.forward);
		Assert.NotEqual(p, cam.transform.position);
	}

	[Fact]
	public void SenbdlOrbitingCubeGlowsWithTheInverseOfTheMainCubeColour() {
		var main = Make("Main Cube");
		main.SetActive(false);
		main.AddComponent<SENBDLMainCube>().glowColor = new Color(0.2f, 0.4f, 0.6f, 1f);
		main.SetActive(true);
		var cube = Make("Orbiting Cube", typeof(MeshRenderer), typeof(Light)).AddComponent<SENBDLGlowingOrbitingCube>();
		Host.Frame();
		Color c = cube.light.color;
		Assert.True(c.a > 0);
		// Dividing by alpha compares only the hue, whatever brightness scale the light uses.
		Assert.Equal(0.82f, c.r / c.a, 3);
		Assert.Equal(0.64f, c.g / c.a, 3);
		Assert.Equal(0.46f, c.b / c.a, 3);
		Assert.Equal(c, cube.renderer.material.GetColor("_EmissionColor"));
	}

	[Fact]
	public void MoveSamplePingPongsTwoUnitsAlongXAfterItsDelay() {
		var sample = Make("Sample").AddComponent<MoveSample>();
		Host.Run(0.1f);
		// At 0.1 s the delay still holds x at 0. At 1.15 s x is at 2, and one second later it is
		// back at 0.
		Assert.Equal(0f, sample.transform.position.x);
		Host.Run(1.05f);
		Assert.Equal(2f, sample.transform.position.x, 1);
		Host.Run(1f);
		Assert.Equal(0f, sample.transform.position.x, 1);
	}

	[Fact]
	public void RotateSampleSwingsAQuarterTurnAndBack() {
		var sample = Make("Sample").AddComponent<RotateSample>();
		Host.Run(1.45f);
		// A 1° tolerance allows for the tween's easing near the end of each swing.
		Near(Quaternion.Euler(90, 0, 0), sample.transform.rotation, 1f);
		Host.Run(1f);
		Near(Quaternion.identity, sample.transform.rotation, 1f);
	}

	[Fact]
	public void SampleInfoLinkButtonOpensTheAddress() {
		Make("Info").AddComponent<SampleInfo>();
		Host.Frame();
		// No address is opened before a click. The button is then clicked by its label, which is
		// the address itself.
		Assert.Null(Host.OpenedURL);
		Host.Click("http://itween.pixelplacement.com");
		Host.Frame();
		Assert.Equal("http://itween.pixelplacement.com", Host.OpenedURL);
	}

	[Theory]
	[InlineData(typeof(CollisionSound), 3f, true)]
	[InlineData(typeof(CollisionSound), 0.5f, false)]
	[InlineData(typeof(CollisionSoundPlayer), 0.5f, true)]
	public void ImpactPlaysTheClip(Type type, float speed, bool plays) {
		var crate = Make("Crate", typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource));
		crate.AddComponent(type);
		// Only the downward speed differs between cases. CollisionSound plays at 3 but not at 0.5,
		// while CollisionSoundPlayer plays even at 0.5.
		crate.rigidbody.velocity = new Vector3(0, -speed, 0);
		crate.SendMessage("OnCollisionEnter", new Collision(Make("Floor", typeof(BoxCollider)).collider));
		Assert.Equal(plays, crate.audio.isPlaying);
	}

	[Fact]
	public void TestResultSucceedsOnlyInStateSuccess() {
		// Every TestResultState value is tried, so any state other than Success that reports
		// IsSuccess fails the test.
		foreach (TestResultState state in Enum.GetValues(typeof(TestResultState))) {
			ITestResult result = new TestResult { ResultState = state };
			Assert.Equal(state == TestResultState.Success, result.IsSuccess);
		}
	}
}
