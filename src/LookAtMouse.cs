/*
 * Each physics step turns the object toward the point where the mouse's camera ray meets a
 * horizontal plane through the object.
 */
using UnityEngine;

public class LookAtMouse : MonoBehaviour {
 public float rotationSpeed = 2500;
	
	void FixedUpdate() {
		var playerPlane = new Plane(Vector3.up, transform.position);
     	var ray = Camera.main.ScreenPointToRay (Input.mousePosition);
     
     	var hitdist = 0.0f;

     		if (playerPlane.Raycast (ray, out hitdist)) {
        		var targetPoint = ray.GetPoint(hitdist);
        		var targetRotation = Quaternion.LookRotation(targetPoint - transform.position);

        		// At a 0.02 s step, t is 50, which Slerp clamps to 1, so the rotation snaps to the
        		// target.
        		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);
   				}    
  		}
 }
