/*
 * Drives a rigidbody character from the input axes while it touches something, and adds its own
 * downward gravity force every physics step. Update records jump and Use presses. FixedUpdate
 * consumes the jump flag, then clears it together with grounded, which the next OnCollisionStay
 * sets again. Trigger enter and exit track a nearby item, and Use either parents that item to the
 * Hands child or drops the held one back under the world object.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]

public class PlayerController : MonoBehaviour {
	
	private bool grounded = false, jump;
	
	public    bool canPickUpItems = true;
	public    bool isPlayerHoldingItem = false;
	
	public GameObject hands;
	public GameObject itemNearPlayer;
	public GameObject itemInHand;
	public GameObject worldObject;
	
	public Collider playerCollider;
	public Collider itemCollider;
	
	public float playerSpeed = 2.5f;
	public float playerSpeedWalk = 1.5f;
	public float playerSpeedRun = 4.5f;
	public float maxVelocityChange = 10.0f;
	public float jumpHeight = 1f;
	public bool canJump = true;
	public float gravity = 10.0f;
	// Use this for initialization
	
	void Start () {
		
		hands = gameObject.transform.FindChild ("Hands").gameObject;
		worldObject = GameObject.FindWithTag("_World");
		playerCollider = gameObject.GetComponent<BoxCollider>();
		
	}
	
	void Awake () {
		// Built-in gravity is off because FixedUpdate applies its own force scaled by mass.
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
	}
	
	void FixedUpdate () {
		if (grounded) {
			// Calculate how fast we should be moving
			
			
			Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			
			targetVelocity = transform.TransformDirection(targetVelocity);
			
			if(Input.GetButton("Walk")) {
				targetVelocity *= playerSpeedWalk;
			}
			else if (Input.GetButton("Run")) {
				targetVelocity *= playerSpeedRun;
			}
			else {
				targetVelocity *= playerSpeed;
			}
			
			Vector3 velocity = rigidbody.velocity;
			
			// The force is the gap to the target speed, clamped per axis; e.g. running from rest
			// gives x 4.5, while a gap of 15 is cut to 10.
			Vector3 velocityChange = (targetVelocity - velocity);
			velocityChange.x = Mathf.Clamp(velocityChange.x,    -maxVelocityChange, maxVelocityChange);
			velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
		
			velocityChange.y = 0;
			rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
			
			//Jump
			
			if(canJump && jump) {
				// With the defaults the upward speed is sqrt(2 * 1 * 10), about 4.47.
				rigidbody.velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(),velocity.z);
			}
			
		}
		// We apply gravity manually for more tuning control
		rigidbody.AddForce(new Vector3 (0, -gravity * rigidbody.mass, 0));
		
		// Both flags reset every step, so moving needs a fresh contact and a jump press is used at
		// most once.
		grounded = jump = false;
	}
	void Update () {
		// OR-ing keeps a press made between physics steps until FixedUpdate reads it.
		jump |= Input.GetButtonDown("Jump");
		if (Input.GetButtonDown("Use")) {
			PlayerUse();
		}
	}
	void PlayerUse () {
		PickUpOrDropItem();
	}
	float CalculateJumpVerticalSpeed () {
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * jumpHeight * gravity);
	}
	
	void OnCollisionStay (Collision collision) {
		// Any contact counts as ground, walls included.
		grounded = true;
		
		Vector3 down = gameObject.transform.TransformDirection(-Vector3.up);		
		if(Physics.Raycast(gameObject.transform.position, down, 1.0f)) {
			canJump = true;
		}
		
		Vector3 fwd = gameObject.transform.TransformDirection(Vector3.forward);
		// Something within 0.5 units straight ahead disables jumping for this contact.
		if(Physics.Raycast(gameObject.transform.position, fwd, 0.5f)) {
			canJump = false;
		}
		else {
			canJump = true;
		}	
	}
	void OnTriggerEnter (Collider trigger) {
		// The trigger sits on a child of the item, so its parent is tracked; a later trigger
		// replaces an earlier one.
		itemNearPlayer = trigger.gameObject.transform.parent.gameObject;
		itemCollider = itemNearPlayer.GetComponent<BoxCollider>();
	}
	void OnTriggerExit (Collider trigger) {
		// Clears only when the trigger belongs to the tracked item.
		if (trigger.transform.parent.gameObject == itemNearPlayer) itemNearPlayer = null;
	}
	void PickUpOrDropItem() {
		// While an item is held canPickUpItems is false, so Use falls through to dropping.
		if(itemNearPlayer != null && canPickUpItems == true)
		{
			itemInHand = itemNearPlayer;
			itemNearPlayer = null;
			Physics.IgnoreCollision(playerCollider, itemCollider, true);
			// Disabling the Pickup sphere stops the carried item from firing trigger events.
			itemInHand.transform.Find("Pickup").gameObject.GetComponent<SphereCollider>().enabled = false;
			itemInHand.transform.parent = hands.transform;
			// Kinematic so physics no longer moves it out of the hands.
			itemInHand.rigidbody.isKinematic = true;
			itemInHand.transform.position = hands.transform.position;
			canPickUpItems = false;
			isPlayerHoldingItem = true;
		}
		else if (itemInHand != null)
		{
			Physics.IgnoreCollision(playerCollider, itemInHand.collider, false);
			itemInHand.rigidbody.isKinematic = false;
			itemInHand.transform.parent = worldObject.transform;
			itemInHand.transform.Find("Pickup").gameObject.GetComponent<SphereCollider>().enabled = true;
			canPickUpItems = true;
			isPlayerHoldingItem = false;
			itemInHand = null;
	
		}
	}
}
