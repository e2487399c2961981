using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Issue "Hints, doors, switches and collectibles".</summary>
public class HintsDoorsTests : GameTest {
	readonly Level level;
	public HintsDoorsTests() { level = Level.Build(); }

	Collider P { get { return level.player.collider; } }
	static void Enter(Component c, Collider who) { c.SendMessage("OnTriggerEnter", who); }
	static void Stay(Component c, Collider who) { c.SendMessage("OnTriggerStay", who); }
	static void Exit(Component c) { c.SendMessage("OnTriggerExit"); }
	static Renderer Hint3D(Component c) { return Level.Child(c.gameObject, "Hint 3D", typeof(MeshRenderer)).renderer; }
	static GUIText Text(string name) { return Level.Prefab(name, typeof(GUIText)).guiText; }
	static GUITexture Tex(string name) { return Level.Prefab(name, typeof(GUITexture)).guiTexture; }
	/// <summary>A clone of that GUI prefab shows (Destroy of a GUIText or GUITexture leaves its object).</summary>
	static bool Shown(string name) { GameObject go = GameObject.Find(name + "(Clone)"); return go != null && go.GetComponent<GUIElement>() != null; }
	static T Add<T>(string name, params Type[] parts) where T : Component { return Make(name, parts).AddComponent<T>(); }
	Collider Bullet() { return ((GameObject)Object.Instantiate(level.player.bullet)).collider; }

	[Fact]
	public void BalloonHintShowsThePadButtonForFiveSeconds() {
		var h = Add<BalloonHint>("Hint");
		Renderer hint = Hint3D(h);
		h.keyboardButton = new Texture(); h.xboxButton = new Texture();
		Host.Frame();
		level.player.keyboardInput = false;
		Enter(h, P);
		Assert.True(hint.enabled);
		Assert.Same(h.xboxButton, hint.material.mainTexture);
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
		Host.Press("Burn"); Host.Frame(); Host.Release("Burn");
		Assert.False(h.renderer.enabled);
		Assert.False(ps.loop);
		Exit(h); Enter(h, P);
		Assert.False(h.renderer.enabled);
	}

	[Fact]
	public void BalloonHintCShowsItsTextAndThePadIcon() {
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
	}

	[Fact]
	public void HintTextDisplayCShowsTextAndKeyIconUntilExit() {
		var h = Add<HintTextDisplayC>("Hint", typeof(AudioSource));
		h.message1 = Text("M1"); h.message2 = Text("M2"); h.message3 = Text("M3"); h.message1_1 = Text("M11");
		h.Controls1 = Tex("Pad").gameObject; h.Controls2 = Tex("Keys").gameObject;
		h.PS = Make("PS", typeof(ParticleSystem)).particleSystem;
		h.messageText1 = "Jump";
		Host.Frame();
		Enter(h, P);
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
		Stay(h, P); Stay(h, P);
		Assert.True(Shown("M1") && Shown("C1"));
		Assert.Single(AudioSource.ClipsPlayedAtPoint);
		Exit(h); Host.Frame();
		Assert.False(Shown("M1") || Shown("C1"));
	}

	[Fact]
	public void HintTextDisplayCNewEnablesItsPiecesWhileInside() {
		var h = Add<HintTextDisplayCNew>("Hint");
		h.message1 = Make("a", typeof(GUIText)).guiText; h.message2 = Make("b", typeof(GUIText)).guiText; h.message3 = Make("c", typeof(GUIText)).guiText;
		h.Controls1 = Make("d", typeof(GUITexture)).guiTexture; h.Controls2 = Make("e", typeof(GUITexture)).guiTexture;
		h.Controls3 = Make("f", typeof(GUITexture)).guiTexture; h.hintBackground = Make("g", typeof(GUITexture)).guiTexture;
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
		Host.Run(2.1f);
		Assert.False(Shown("M1"));
	}

	/// <summary>A door that MoveObject slides to its "Destination" (at x = 5) while activated.</summary>
	static GameObject LinkedDoor(bool on) {
		GameObject door = Make("Door", typeof(activateObject));
		door.GetComponent<activateObject>().activate = on;
		Level.Child(door, "Destination").transform.position = new Vector3(5, 0, 0);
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
		Host.Frame();
		Assert.True(level.player.GameOver);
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
		GameObject door = sw.object1 = LinkedDoor(true);
		Host.Frame();
		Enter(sw, P);
		Assert.Same(sw.keyboardButton, hint.material.mainTexture);
		Tap("Burn");
		Assert.True(level.player.GameOver);
		Assert.Equal(Color.red, sw.lightColor.startColor);
		Host.Run(1.6f);
		Assert.Same(door.transform, level.cameraAttributes.target);
		Host.Run(1.1f);
		Assert.False(door.GetComponent<activateObject>().activate);
		Host.Run(2.6f);
		Assert.Same(level.player.transform, level.cameraAttributes.target);
		Assert.False(level.player.GameOver);
		Assert.True(hint.enabled);
	}
}
