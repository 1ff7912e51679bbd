/*
 * Builds a small scene from the stub engine: a player with collider, rigidbody and control
 * components, child hands, and a crate with a child pickup sphere under a world object. It then
 * broadcasts Awake and Start to the whole scene. Frame loads one frame's input, sends
 * OnCollisionStay to the player, broadcasts Update then FixedUpdate, and clears the input. Main
 * places the crate's pickup on the player, plays a fixed sequence of inputs one frame each, and
 * prints the state after each frame.
 */
using UnityEngine;

public class Scene {
	public GameObject player, hands, crate;
	public SphereCollider pickup;

	public Scene () {
		// GameObject.all is static, so without this clear the objects of an earlier Scene, such as
		// a previous test's, would also get this scene's messages.
		GameObject.all.Clear();
		var world = new GameObject("World") { tag = "_World" };
		player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>();
		player.AddComponent<PlayerController>();
		player.AddComponent<LookAtMouse>();
		player.AddComponent<LockMouse>();
		hands = new GameObject("Hands");
		hands.transform.parent = player.transform;
		hands.AddComponent<BoxCollider>();
		hands.AddComponent<IgnoreCollisionWithPlayer>();
		crate = new GameObject("Crate");
		crate.transform.parent = world.transform;
		crate.transform.position = new Vector3(3, 0, 4);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();
		crate.AddComponent<Item>();
		pickup = new GameObject("Pickup").AddComponent<SphereCollider>();
		pickup.transform.parent = crate.transform;
		// Send walks the whole list for one message before the next, so every object gets Awake
		// before any object gets Start.
		Send("Awake");
		Send("Start");
	}

	/// <summary>
	/// Objects receive the message in creation order, since that is the order of GameObject.all.
	/// </summary>
	void Send (string message) => GameObject.all.ForEach(o => o.SendMessage(message));

	public void Frame (params object[] pressed) {
		// Inputs are added before any message and cleared only after FixedUpdate, so both Update
		// and FixedUpdate see the same pressed entries.
		Input.pressed.AddRange(pressed);
		player.SendMessage("OnCollisionStay", new Collision());
		Send("Update");
		Send("FixedUpdate");
		Input.pressed.Clear();
		// Axes are cleared too, so a caller must set them again before every frame, as Main does.
		Input.axes.Clear();
	}

	static void Main () {
		var scene = new Scene();
		scene.player.SendMessage("OnTriggerEnter", scene.pickup);
		Input.mousePosition = new Vector3(3, 4, 0);
		// Each element is one frame's input, and its type decides what it matches: KeyCode.Escape
		// matches GetKey, the int 0 matches GetMouseButtonDown(0), and strings match button names.
		foreach (var pressed in new object[] { KeyCode.Escape, 0, "Run", "Walk", "Jump", "Use", "Use" }) {
			Input.axes["Vertical"] = 1;
			scene.Frame(pressed);
			Console.WriteLine($"{pressed}: cursor locked {Screen.lockCursor}, facing {scene.player.transform.rotation * Vector3.forward}, velocity {scene.player.rigidbody.velocity}, crate in {scene.crate.transform.parent.gameObject.name}, hands ignore player {Physics.GetIgnoreCollision(scene.hands.collider, scene.player.collider)}");
		}
	}
}
