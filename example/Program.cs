// The start: plays Unity's part for the opening scenes and the first level. It registers the scenes in build order,
// plays frames, presses the keys a player would, and prints what happens.
using System;
using System.Reflection;
using Object = UnityEngine.Object;
using UnityEngine;

static class Program {
	static string scene = "";

	static void Main() {
		Host.AddScene(0, "UnityLogo", () => { MainCamera(); new GameObject("Unity Logo").AddComponent<UnityLogoScreen>(); });
		Host.AddScene(1, "CompanyScreen", () => { MainCamera(); Scripted<CompanyScreen>("Company Screen"); });
		Host.AddScene(2, "MainMenu", MainMenuScene);
		Host.AddScene(3, "Credits", () => { MainCamera(); Scripted<Credits>("Credits"); });
		Host.AddScene(4, "Level 1", FirstLevel);

		Host.LoadLevel(0);
		Play(5.5f);                                   // the logo fades in, waits, fades out
		Play(1f);
		Tap("Jump");                                  // skip the company screen
		Play(2.5f);
		Key(KeyCode.DownArrow); Key(KeyCode.DownArrow);   // Adventure -> Brightness -> Credits
		Tap("Jump");
		Play(2.5f);
		Key(KeyCode.Escape);                          // back from the credits
		Play(2.5f);
		Tap("Jump");                                  // Adventure: the first level
		Play(2.5f);
		Console.WriteLine($"[{Time.time,5:F1}s] hold Move Right");
		Host.Press("Move Right");
		Play(1f);
		Host.Release("Move Right");
		Tap("Jump");
		Play(2.5f);
	}

	static GameObject MainCamera(params Type[] more) {
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(FadeInOut));
		foreach (Type t in more) cam.AddComponent(t);
		cam.tag = "MainCamera";
		return cam;
	}

	static T Scripted<T>(string name) where T : Component {
		var go = new GameObject(name, typeof(AudioSource));
		go.audio.clip = new AudioClip { name = name + " Music", length = 60 };
		return go.AddComponent<T>();
	}

	static void MainMenuScene() {
		MainCamera();
		var template = new GameObject("GUITextObject", typeof(GUIText));
		template.SetActive(false);
		var menu = Scripted<MainMenuNew>("Main Menu");
		menu.guiTextObject = template;
		menu.menuDescriptions = new[] { "Adventure", "Brightness", "Credits", "Quit" };
		menu.Yellowcolor = new Color(1, 0.9f, 0.2f);
		menu.Whitecolor = Color.white;
		menu.inputTimer = Host.FrameStep;
		menu.firstLevel = 4;
	}

	/// <summary>The first level: cameras, spawn, HUD, the candle with its parts, the pause menu and the level-end candle.</summary>
	static void FirstLevel() {
		var root = new GameObject("Level 1");
		root.SetActive(false);                        // filled first, then woken as a loaded scene is
		Part(root, "Player Spawn");                   // on the floor, at the origin
		Part(root, MainCamera(typeof(AudioListener), typeof(CameraAttributes)));
		Part(root, "Lantern Camera", typeof(Camera), typeof(AudioListener)).tag = "LanternCam";
		Part(root, "Fireball Icon", typeof(GUITexture), typeof(Animation));
		foreach (string name in new[] { "GUI Text - Fireball Counter", "GUI Text - Glass Collected" }) Part(root, name, typeof(GUIText));
		Part(Part(root, "GUI Text - Glass ("), "25)", typeof(GUIText));   // Find("GUI Text - Glass (/25)") reads a path
		foreach (string name in new[] { "Glass Collected", "Health Frame Background" }) Part(root, name, typeof(GUITexture));
		GameObject candle = Part(root, "Player", typeof(CharacterController), typeof(Animation));
		candle.tag = "Player";
		Player player = Fill(candle.AddComponent<Player>());
		player.candleFace = Part(candle, "Candle Face", typeof(MeshRenderer));
		player.innerMesh = Part(candle, "Inner Mesh", typeof(MeshRenderer));
		Part(candle, "Candle Light", typeof(Light), typeof(LightEffects), typeof(flamelight)).tag = "Candle Light";
		GameObject manager = Part(root, "Game Manager", typeof(AudioSource));
		manager.tag = "GameManager";
		Fill(manager.AddComponent<script_pauseMenu>()).menuDescriptions = new[] { "Continue", "Restart", "Quit" };
		playerHUD hud = Fill(manager.AddComponent<playerHUD>());
		hud.fireballPCButton = hud.fireballXboxButton = hud.mapPCButton = hud.mapXboxButton = Host.Prefab(new GameObject("Button Prompt", typeof(GUITexture)));
		Fill(Part(root, "Candle End Game", typeof(AudioSource)).AddComponent<script_endGameMenu>()).menuDescriptions = new[] { "Continue", "Replay", "Quit" };
		root.SetActive(true);
		root.transform.DetachChildren();
		Object.Destroy(root);
	}

	static GameObject Part(GameObject parent, string name, params Type[] components) { return Part(parent, new GameObject(name, components)); }
	static GameObject Part(GameObject parent, GameObject part) { part.transform.parent = parent.transform; return part; }

	/// <summary>Gives a script's unset sound, particle, GUI element and art fields a blank one of their own, as the scene's art would.</summary>
	static T Fill<T>(T script) where T : Component {
		foreach (FieldInfo f in typeof(T).GetFields()) {
			Type t = f.FieldType;
			if (f.GetValue(script) != null) continue;
			if (t == typeof(AudioSource) || t == typeof(ParticleSystem) || t == typeof(GUIText) || t == typeof(GUITexture))
				f.SetValue(script, Part(script.gameObject, f.Name, t).GetComponent(t));
			else if (t == typeof(GUISkin)) f.SetValue(script, ScriptableObject.CreateInstance<GUISkin>());
			else if (t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Texture2D)) f.SetValue(script, Activator.CreateInstance(t));
		}
		return script;
	}

	/// <summary>Plays frames for the given seconds, printing each scene load and the camera fade.</summary>
	static void Play(float seconds) {
		float end = Time.time + seconds, nextReport = Time.time;
		while (Time.time < end) {
			var feet = Object.FindObjectOfType<CharacterController>();
			if (feet) {                               // the level's floor is y = 0: the host's physics
				if (feet.transform.position.y < 0) feet.transform.position = Vector3.Scale(feet.transform.position, new Vector3(1, 0, 1));
				feet.isGrounded = feet.transform.position.y <= 0;
			}
			Host.Frame();
			if (Application.loadedLevelName != scene) {
				scene = Application.loadedLevelName;
				Console.WriteLine($"[{Time.time,5:F1}s] scene loaded: {Application.loadedLevel} \"{scene}\"");
				nextReport = Time.time + 0.01f;            // once the new scene has started
			}
			var candle = Object.FindObjectOfType<Player>();
			if (Time.time >= nextReport && candle) {
				Vector3 at = candle.transform.position;
				Console.WriteLine($"[{Time.time,5:F1}s]   candle at ({at.x:F2}, {at.y:F2}), health {candle.healthCur:F1} of {candle.healthMax}, wax height {candle.curScale:P0}");
				nextReport += 0.5f;
			} else if (Time.time >= nextReport) {
				var fade = Object.FindObjectOfType<FadeInOut>();
				var menu = Object.FindObjectOfType<MainMenuNew>();
				Console.WriteLine($"[{Time.time,5:F1}s]   fade alpha {(fade ? fade.alpha : 0):F2}" +
					(menu ? $", menu selection: {menu.menuDescriptions[menu.currentMenuSelection]}" : ""));
				nextReport += 0.5f;
			}
		}
	}

	static void Tap(string button) {
		Console.WriteLine($"[{Time.time,5:F1}s] press {button}");
		Host.Press(button); Host.Frame(); Host.Release(button);
	}

	static void Key(KeyCode key) {
		Console.WriteLine($"[{Time.time,5:F1}s] press {key}");
		Host.PressKey(key); Host.Frame(); Host.ReleaseKey(key);
		Play(0.5f);
	}
}
