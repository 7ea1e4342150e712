using UnityEngine;

public class LookAtCameraBehaviour : MonoBehaviour {



	private void Start()
	{
		
	}
	

	private void Update () {

		// Camera.main is null while no enabled camera is tagged MainCamera, and then this frame is skipped.
		if (Camera.main == null)
			return;
		
		// Uses the object's own height so it turns only around the vertical axis and never tilts
		// up or down.
		transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
		
	}
}
