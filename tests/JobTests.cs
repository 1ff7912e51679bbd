/*
 * Checks the example scene through Scene.Frame and direct messages to the player. xUnit builds a
 * new JobTests, and so a new Scene, for each test, and Scene clears GameObject.all. The static
 * Input.mousePosition and the stub's Physics ignore set still carry over between tests.
 */
using UnityEngine;
using Xunit;

public class JobTests {
	Scene scene = new();

	[Fact]
	public void EscapeUnlocksTheCursorAndAClickLocksIt () {
		scene.Frame(KeyCode.Escape);
		Assert.False(Screen.lockCursor);
		scene.Frame(0);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void PlayerTurnsToTheMouse () {
		Input.mousePosition = new Vector3(-3, 4, 0);
		scene.Frame();
		// Through the stub, a facing of (-3, 0, 4) gives yaw atan2(-3, 4), and rotating forward by
		// it gives (sin, 0, cos) = (-0.60, 0.00, 0.80).
		Assert.Equal("(-0.60, 0.00, 0.80)", (scene.player.transform.rotation * Vector3.forward).ToString());
	}

	[Fact]
	public void HandsIgnoreThePlayer () => Assert.True(Physics.GetIgnoreCollision(scene.hands.collider, scene.player.collider));

	[Fact]
	public void RunMovesAtRunSpeed () {
		Input.axes["Horizontal"] = 1;
		scene.Frame("Run");
		Assert.Equal(4.5f, scene.player.rigidbody.velocity.x);
	}

	[Fact]
	public void JumpUnlessAWallIsAhead () {
		var wall = new GameObject("Wall");
		// The wall's box is centred at (0, 0, 1), so the stub's Raycast reports a hit when a ray
		// ends within 0.5 of that point on each axis and starts outside it.
		wall.AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 1);
		scene.Frame("Jump");
		Assert.True(scene.player.rigidbody.velocity.y < 0);
		// Removing the wall from GameObject.all is enough, because the stub's Raycast only scans
		// that list.
		GameObject.all.Remove(wall);
		scene.Frame("Jump");
		Assert.Equal(4.27, scene.player.rigidbody.velocity.y, 2);
	}

	[Fact]
	public void UsePicksUpTheItemAndUseAgainDropsIt () {
		scene.player.SendMessage("OnTriggerEnter", scene.pickup);
		Input.pressed.Add("Use");
		// Update goes straight to the player without Frame, so this "Use" stays in Input.pressed
		// until the next Frame clears it.
		scene.player.SendMessage("Update");
		Assert.Equal("Hands", scene.crate.transform.parent.gameObject.name);
		Assert.True(Physics.GetIgnoreCollision(scene.player.collider, scene.crate.collider));
		var trigger = new GameObject("Pickup").AddComponent<SphereCollider>();
		trigger.transform.parent = new GameObject("Barrel").transform;
		scene.player.SendMessage("OnTriggerEnter", trigger);
		scene.player.SendMessage("OnTriggerExit", trigger);
		scene.Frame("Use");
		scene.Frame("Use");
		Assert.Equal("World", scene.crate.transform.parent.gameObject.name);
		Assert.False(Physics.GetIgnoreCollision(scene.player.collider, scene.crate.collider));
	}
}
