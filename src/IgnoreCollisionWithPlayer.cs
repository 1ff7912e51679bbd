using UnityEngine;

public class IgnoreCollisionWithPlayer : MonoBehaviour {
	
	private GameObject player;
	
		
	// Use this for initialization
	void Start () {
		// Requires a Player-tagged object with a collider, otherwise this throws.
		player = GameObject.FindWithTag("Player");
		Physics.IgnoreCollision(player.collider, this.collider);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
