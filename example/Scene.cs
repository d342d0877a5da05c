/*
 * Builds a small shooting scene by hand and drives it as text. The scene holds ten level objects,
 * a main camera with zoom and scope, two guns with fifteen bullet images each, a player box, an
 * enemy whose body and head boxes hang under a child named Plane, an alert zone and a back wall.
 * Run maps one command to a script call, a touch or a trigger message, runs one 0.02 s frame, and
 * returns State's one-line summary. Building a new Scene clears the engine's objects and clock, so
 * it replaces any earlier scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scene the engine would load, built by hand with the fields its inspector would fill. Run turns
// one typed command into the touch or button press the scripts answer, then runs a frame.
public class Scene {
	public const string Commands = "fire | rifle | sniper | zoom | drag DX DY | enter | leave | wait S";
	public GameObject[] Levels = new GameObject[10];
	public levelController level;
	public Camera view;
	public zoom zoom;
	public Image crossHair;
	public shoot rifle, sniper;
	public whichGun guns;
	public GameObject enemy;
	public trigger zone;
	public Collider player;

	public Scene () {
		// This must run before any GameObject is made, because each new object joins the engine's
		// list; it also resets the clock to 0.
		Engine.NewScene ();
		level = new GameObject ("Level Controller").AddComponent<levelController> ();
		for (int i = 0; i < Levels.Length; i++)
			Levels[i] = new GameObject ("Level" + (i + 1));
		level.Levels = Levels;
		// Camera.main returns the camera of the first active object with this tag, so the tag is
		// how the scripts find this view.
		var main = new GameObject ("Main Camera") { tag = "MainCamera" };
		view = main.AddComponent<Camera> ();
		zoom = main.AddComponent<zoom> ();
		main.AddComponent<smoothRotations> ();
		zoom.camera1 = new GameObject ("camera1-Gun").AddComponent<Camera> ();
		zoom.zoomedImage = new GameObject ("Scope");
		crossHair = new GameObject ("CrossHair").AddComponent<Image> ();
		crossHair.color = new Color32 (255, 255, 255, 255);
		var blood = new GameObject ("Blood");
		// Instantiate copies activeSelf, so copies of this object start inactive too.
		blood.SetActive (false);
		rifle = Gun ("Rifle", blood);
		sniper = Gun ("Sniper", blood);
		guns = new GameObject ("Guns").AddComponent<whichGun> ();
		guns.rifle = rifle.gameObject;
		guns.sniper = sniper.gameObject;
		// Player and Alert Zone are on layer 12, and Raycast skips any layer whose bit is not in
		// its mask. The blood that the tests find at z 9.8 shows that shots pass both the zone,
		// whose near face is at z 5, and this box around the camera at the origin.
		player = Box ("Player", "FPS", 12, null, new Vector3 (0, 0, 0), new Vector3 (1, 2, 1));
		enemy = new GameObject ("Terrorist");
		enemy.transform.position = new Vector3 (0, 0, 10);
		enemy.AddComponent<Animation> ();
		enemy.AddComponent<animationPlay> ();
		var plane = new GameObject ("Plane");
		plane.transform.parent = enemy.transform;
		// The body spans y −0.7 to 0.7 and z 9.8 to 10.2, and the head above it spans y 0.7 to
		// 1.1. Both hang under Plane, so removing Plane removes both.
		Box ("Body", "Terrorist", 0, plane.transform, new Vector3 (0, 0, 10), new Vector3 (0.8f, 1.4f, 0.4f));
		Box ("Head", "TerroristHead", 0, plane.transform, new Vector3 (0, 0.9f, 10), new Vector3 (0.4f, 0.4f, 0.4f));
		zone = Box ("Alert Zone", "Untagged", 12, enemy.transform, new Vector3 (0, 0, 10), new Vector3 (10, 4, 10)).gameObject.AddComponent<trigger> ();
		// A shot that misses the enemy ends on this wall, which is 40 wide and 20 high at z 30.
		Box ("Wall", "Untagged", 0, null, new Vector3 (0, 0, 30), new Vector3 (40, 20, 1));
	}

	/// <summary>
	/// Every clip on a gun lasts 3 s of game time, which is the wait the tests expect before an
	/// emptied gun fires again.
	/// </summary>
	static shoot Gun (string name, GameObject blood) {
		var gun = new GameObject (name);
		gun.AddComponent<Animation> ().length = 3;
		gun.AddComponent<AudioSource> ();
		var s = gun.AddComponent<shoot> ();
		s.dust = gun.AddComponent<ParticleSystem> ();
		s.blood = blood;
		s.fireSound = new AudioClip ();
		s.bullets = new Image[15];
		for (int i = 0; i < s.bullets.Length; i++)
			s.bullets[i] = new GameObject (name + " Bullet" + i).AddComponent<Image> ();
		return s;
	}

	static Collider Box (string name, string tag, int layer, Transform parent, Vector3 position, Vector3 size) {
		var box = new GameObject (name) { tag = tag, layer = layer };
		box.transform.parent = parent;
		box.transform.position = position;
		var c = box.AddComponent<Collider> ();
		c.size = size;
		return c;
	}

	// One frame of 50 a second, with the touches the screen holds during it.
	public void Frame (params Touch[] touches) {
		Engine.Frame (0.02f, touches);
	}

	public string Run (string command) {
		// Empty entries are dropped, so extra spaces are harmless and a blank line falls to the
		// default case.
		var w = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var touches = new Touch[0];
		switch (w.Length > 0 ? w[0] : "") {
		case "fire":
			rifle.fire (rifle.gameObject);
			sniper.fire (sniper.gameObject);
			break;
		case "rifle":
			guns.Rifle ();
			break;
		case "sniper":
			guns.Sniper ();
			break;
		case "zoom":
			zoom.zoomIn ();
			break;
		case "drag":
			// This is one touch at the screen centre (800×480 halved), with the drag as its delta,
			// held only for the frame at the end of Run. A missing or non-numeric argument throws.
			touches = new[] { new Touch { position = new Vector2 (400, 240), deltaPosition = new Vector2 (float.Parse (w[1]), float.Parse (w[2])) } };
			break;
		case "enter":
			Engine.Send (zone, "OnTriggerEnter", player);
			break;
		case "leave":
			Engine.Send (zone, "OnTriggerExit", player);
			break;
		case "wait":
			// This loop runs round(S×50)−1 frames, and the frame below adds one more. For example,
			// wait 2.9 gives 145 frames, exactly 2.9 s, and wait 0 still runs one frame.
			for (int i = 1; i < Math.Round (float.Parse (w[1]) * 50); i++)
				Frame ();
			break;
		default:
			Console.WriteLine ("commands: " + Commands);
			break;
		}
		Frame (touches);
		return State ();
	}

	public string State () {
		var gun = rifle.gameObject.activeSelf ? rifle : sniper;
		var a = view.transform.localEulerAngles;
		var c = crossHair.color;
		return $"level {Array.FindIndex (Levels, l => l.activeSelf) + 1} | {gun.gameObject.name} {gun.bullets.Count (b => b.enabled)} bullets"
			+ $" | fov {view.fieldOfView} scope {(zoom.zoomedImage.activeSelf ? "on" : "off")} | view {a.x:0.0} {a.y:0.0}"
			+ $" | crosshair {c.r:0.00} {c.g:0.00} {c.b:0.00} | Plane {(enemy.transform.FindChild ("Plane") != null ? "stands" : "gone")}";
	}
}
