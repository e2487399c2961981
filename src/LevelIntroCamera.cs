/*
 * Plays a camera tour at level start. Start runs as a coroutine and points the main camera's
 * CameraAttributes target in turn at each scene object named "Camera 1" to "Camera 20", then hands
 * the target back to the player. The follow is slowed to smoothTime 3 for the tour, and the saved
 * value is restored afterwards. The scene must contain "Player" and a "MainCamera"-tagged camera
 * with CameraAttributes, or Start fails before the tour begins.
 */
using System.Collections;
using UnityEngine;

public class LevelIntroCamera : MonoBehaviour {
	private Camera MainCamera;
	private CameraAttributes camMainScript;
	private GameObject player;
	private object playerScript;
	private float camSmoothTimeOriginal;
	private GameObject Point1;
	private GameObject Point2;
	private GameObject Point3;
	private GameObject Point4;
	private GameObject Point5;
	private GameObject Point6;
	private GameObject Point7;
	private GameObject Point8;
	private GameObject Point9;
	private GameObject Point10;
	private GameObject Point11;
	private GameObject Point12;
	private GameObject Point13;
	private GameObject Point14;
	private GameObject Point15;
	private GameObject Point16;
	private GameObject Point17;
	private GameObject Point18;
	private GameObject Point19;
	private GameObject Point20;

	public virtual void playAudio() {
		audio.Play();
	}

	public virtual IEnumerator Start() {
		Point1 = GameObject.Find("Camera 1");
		Point2 = GameObject.Find("Camera 2");
		Point3 = GameObject.Find("Camera 3");
		Point4 = GameObject.Find("Camera 4");
		Point5 = GameObject.Find("Camera 5");
		Point6 = GameObject.Find("Camera 6");
		Point7 = GameObject.Find("Camera 7");
		Point8 = GameObject.Find("Camera 8");
		Point9 = GameObject.Find("Camera 9");
		Point10 = GameObject.Find("Camera 10");
		Point11 = GameObject.Find("Camera 11");
		Point12 = GameObject.Find("Camera 12");
		Point13 = GameObject.Find("Camera 13");
		Point14 = GameObject.Find("Camera 14");
		Point15 = GameObject.Find("Camera 15");
		Point16 = GameObject.Find("Camera 16");
		Point17 = GameObject.Find("Camera 17");
		Point18 = GameObject.Find("Camera 18");
		Point19 = GameObject.Find("Camera 19");
		Point20 = GameObject.Find("Camera 20");
		player = GameObject.Find("Player");
		playerScript = player.GetComponent("Player");
		MainCamera = GameObject.FindWithTag("MainCamera").camera;
		camMainScript = (CameraAttributes)MainCamera.GetComponent("CameraAttributes");
		camSmoothTimeOriginal = camMainScript.smoothTime;
		camMainScript.smoothTime = 3;

		// Points are visited in numeric order. A name that Find did not locate is null and is
		// skipped with no wait, so five found points give a tour of 5 × 3.5 = 17.5 seconds.
		GameObject[] points = {
			Point1, Point2, Point3, Point4, Point5,
			Point6, Point7, Point8, Point9, Point10,
			Point11, Point12, Point13, Point14, Point15,
			Point16, Point17, Point18, Point19, Point20
		};
		foreach (GameObject point in points) {
			if (point != null) {
				camMainScript.target = point.transform;
				yield return new WaitForSeconds(3.5f);
			}
		}

		// This is reached only after every present point has had its full wait.
		camMainScript.target = player.transform;
		camMainScript.smoothTime = camSmoothTimeOriginal;
	}
}
