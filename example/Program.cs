// The start: plays Unity's part for the opening scenes. It registers the scenes in build order,
// plays frames, presses the keys a player would, and prints what happens.
using System;
using Object = UnityEngine.Object;
using UnityEngine;

static class Program {
	static string scene = "";

	static void Main() {
		Host.AddScene(0, "UnityLogo", () => { MainCamera(); new GameObject("Unity Logo").AddComponent<UnityLogoScreen>(); });
		Host.AddScene(1, "CompanyScreen", () => { MainCamera(); Scripted<CompanyScreen>("Company Screen"); });
		Host.AddScene(2, "MainMenu", MainMenuScene);
		Host.AddScene(3, "Credits", () => { MainCamera(); Scripted<Credits>("Credits"); });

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
		Console.WriteLine("Quit asked: " + Host.QuitRequested);
	}

	static void MainCamera() {
		var cam = new GameObject("Main Camera", typeof(Camera), typeof(FadeInOut));
		cam.tag = "MainCamera";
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

	/// <summary>Plays frames for the given seconds, printing each scene load and the camera fade.</summary>
	static void Play(float seconds) {
		float end = Time.time + seconds, nextReport = Time.time;
		while (Time.time < end) {
			Host.Frame();
			if (Application.loadedLevelName != scene) {
				scene = Application.loadedLevelName;
				Console.WriteLine($"[{Time.time,5:F1}s] scene loaded: {Application.loadedLevel} \"{scene}\"");
				nextReport = Time.time;
			}
			if (Time.time >= nextReport) {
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
