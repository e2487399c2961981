/*
 * Builds one level's shared scene: camera, player, HUD, pause menu and end-game menu. All of it is
 * made under an inactive root, and the player and menu scripts get their public fields filled. The
 * root is then activated so Awake runs on a complete scene. Afterwards its children are moved to
 * the top level and the root is destroyed. Tests keep the returned handles to drive the player and
 * read the camera.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The usual level, as a scene would hold it: the main camera (FadeInOut, CameraAttributes), the
/// lantern camera, "Player Spawn", the Player with its parts, the HUD objects, "Game Manager" with
/// script_pauseMenu and "Candle End Game" with script_endGameMenu. Built inactive, its fields set,
/// then switched on, so Awake sees a filled scene as in Unity.
/// </summary>
public class Level {
	public Player player;
	public FadeInOut fade;
	public CameraAttributes cameraAttributes;
	public GameObject spawn, lanternCam;
	public script_pauseMenu pauseMenu;
	public script_endGameMenu endGame;

	public static Level Build() {
		var level = new Level();
		var root = new GameObject("Level");
		// Inactive while building, so no script's Awake runs until every object and field below is
		// in place.
		root.SetActive(false);
		GameObject cam = Child(root, "Main Camera", typeof(Camera), typeof(AudioListener), typeof(FadeInOut), typeof(CameraAttributes));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 2, -10);
		level.fade = cam.GetComponent<FadeInOut>();
		level.cameraAttributes = cam.GetComponent<CameraAttributes>();
		level.lanternCam = Child(root, "Lantern Camera", typeof(Camera), typeof(AudioListener));
		level.lanternCam.tag = "LanternCam";
		level.spawn = Child(root, "Player Spawn");
		level.spawn.transform.position = new Vector3(0, 1, 0);
		Child(root, "Fireball Icon", typeof(GUITexture), typeof(Animation));
		foreach (string hud in new[] { "GUI Text - Fireball Counter", "GUI Text - Glass Collected",
				"GUI Text - Baby Candles", "GUI Text - Baby Candles Label" })
			Child(root, hud, typeof(GUIText));
		// GameObject.Find reads a '/' as a path, as Unity does: "GUI Text - Glass (/25)" is a child.
		Child(Child(root, "GUI Text - Glass ("), "25)", typeof(GUIText));
		Child(Child(root, "GUI Text - Baby Candles ("), "10)", typeof(GUIText));
		foreach (string hud in new[] { "Glass Collected", "Health Frame Background", "Glass Collected Background", "Checkmark Glass",
				"Baby Candle Icon", "Baby Candles Background", "Checkmark Idols" })
			Child(root, hud, typeof(GUITexture));

		GameObject p = Child(root, "Player", typeof(CharacterController), typeof(Animation));
		p.tag = "Player";
		// The player starts grounded.
		p.GetComponent<CharacterController>().isGrounded = true;
		level.player = p.AddComponent<Player>();
		// Fill runs first and only sets fields still null. The player fields assigned below it
		// cover GameObjects and prefabs, which Fill does not make.
		Fill(level.player, p);
		level.player.candleFace = Child(p, "Candle Face", typeof(MeshRenderer));
		level.player.innerMesh = Child(p, "Inner Mesh", typeof(MeshRenderer));
		GameObject light = Child(p, "Candle Light", typeof(Light), typeof(LightEffects), typeof(flamelight));
		light.tag = "Candle Light";
		level.player.bullet = Prefab("Bullet", typeof(Rigidbody), typeof(SphereCollider));
		level.player.bullet.rigidbody.useGravity = false;
		level.player.pushIt = Prefab("Push Box", typeof(Rigidbody), typeof(BoxCollider));
		level.player.graveStone = Prefab("Grave");
		level.player.burnTime = 2; level.player.burnModifier = 3; level.player.burnHealthLose = 1;
		level.player.shotHealthLose = 1; level.player.speedBoast = 10; level.player.camZoomIn = 1; level.player.camZoomOut = 1;

		GameObject manager = Child(root, "Game Manager", typeof(AudioSource));
		manager.tag = "GameManager";
		level.pauseMenu = manager.AddComponent<script_pauseMenu>();
		Fill(level.pauseMenu, manager);
		level.pauseMenu.guiTextObject = Child(root, "GUITextObject", typeof(GUIText));
		level.pauseMenu.menuDescriptions = new[] { "Continue", "Restart", "Quit" };
		// Set to a single frame step.
		level.pauseMenu.inputTimer = Host.FrameStep;

		GameObject end = Child(root, "Candle End Game", typeof(AudioSource), typeof(BoxCollider));
		end.tag = "EndGame";
		end.collider.isTrigger = true;
		end.transform.position = new Vector3(50, 1, 0);
		level.endGame = end.AddComponent<script_endGameMenu>();
		Fill(level.endGame, end);
		// Both menus share one GUITextObject.
		level.endGame.guiTextObject = level.pauseMenu.guiTextObject;
		level.endGame.menuDescriptions = new[] { "Continue", "Replay", "Quit" };
		level.endGame.inputTimer = Host.FrameStep;

		// Activating here runs Awake on the whole scene at once.
		root.SetActive(true);
		// Children move to the top level before the root is destroyed, so they outlive it and sit
		// at the scene root.
		foreach (Transform t in root.transform) t.parent = null;
		UnityEngine.Object.Destroy(root);
		return level;
	}

	public static GameObject Child(GameObject parent, string name, params Type[] components) {
		var go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// The object is handed to Host.Prefab. Tests instantiate the result, and its copies carry
	/// "(Clone)" names.
	/// </summary>
	public static GameObject Prefab(string name, params Type[] components) { return Host.Prefab(new GameObject(name, components)); }

	/// <summary>Gives each unset public GUIText, GUITexture, ParticleSystem, AudioSource or asset field of a script a fresh one.</summary>
	public static void Fill(Component script, GameObject parent) {
		// Only public instance fields are considered. A private field, or a public one of any
		// other type, is left as it is.
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			// A field the test already set is kept, so setting a value before Fill overrides what
			// Fill would make.
			if (f.GetValue(script) != null) continue;
			Type t = f.FieldType;
			// Component fields each get their own child named after the field. For example, an
			// unset AudioSource field "PortalSound" becomes a child "PortalSound" holding a new
			// AudioSource.
			if (typeof(Component).IsAssignableFrom(t) && (t == typeof(GUIText) || t == typeof(GUITexture) || t == typeof(ParticleSystem) || t == typeof(AudioSource) || t == typeof(Light)))
				f.SetValue(script, Child(parent, f.Name, t).GetComponent(t));
			else if (t == typeof(AudioClip) || t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(GUISkin) || t == typeof(Material))
				f.SetValue(script, t == typeof(GUISkin) ? ScriptableObject.CreateInstance<GUISkin>() : (UnityEngine.Object)Activator.CreateInstance(t));
			// An unnamed object is named after its field, such as a new AudioClip in a field
			// "batSound".
			if (f.GetValue(script) is UnityEngine.Object o && o.name == "") o.name = f.Name;
		}
	}
}
