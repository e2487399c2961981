using System;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh host (no objects, time 0, no input, empty prefs), and the few
/// builders the scenes share.
/// </summary>
public abstract class GameTest {
	protected GameTest() { Host.Reset(); }

	protected static GameObject Make(string name, params Type[] components) { return new GameObject(name, components); }

	/// <summary>The "Main Camera" tagged MainCamera, with its fade.</summary>
	protected static FadeInOut MainCamera() {
		var cam = Make("Main Camera", typeof(Camera), typeof(AudioListener), typeof(FadeInOut));
		cam.tag = "MainCamera";
		return cam.GetComponent<FadeInOut>();
	}

	/// <summary>Plays frames for the given seconds; x is the lowest value read after a frame, y the highest.</summary>
	protected static Vector2 Sweep(Func<float> read, float seconds) {
		float min = float.MaxValue, max = float.MinValue;
		for (int i = 0; i < seconds / Host.FrameStep; i++) { Host.Frame(); min = Math.Min(min, read()); max = Math.Max(max, read()); }
		return new Vector2(min, max);
	}

	protected static void Tap(string button) { Host.Press(button); Host.Frame(); Host.Release(button); }
	protected static void Tap(KeyCode key) { Host.PressKey(key); Host.Frame(); Host.ReleaseKey(key); }
}
