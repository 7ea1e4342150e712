using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {



	private void Start()
	{
		
	}
	

	private void Update () {

		// Camera.current can be null outside rendering, and then this frame is skipped.
		if (Camera.current == null)
			return;
		
		// Uses the object's own height so it turns only around the vertical axis and never tilts
		// up or down.
		transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
		
	}
}
