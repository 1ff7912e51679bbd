using UnityEngine;

public class LockMouse : MonoBehaviour {
	// Use this for initialization
	public    bool isMouseLocked;
	void Start () {
		Screen.lockCursor = true;
		isMouseLocked = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape only unlocks; a left click while Escape is up relocks.
		if(Input.GetKey(KeyCode.Escape))
		{
			if(isMouseLocked)
			{
				Screen.lockCursor = false;
				isMouseLocked = false;
			}
		}
		else if(Input.GetMouseButtonDown(0))
		{
			Screen.lockCursor = true;
			isMouseLocked = true;
		}
	}
}
