using UnityEngine;

public class StartCamAnimationController : MonoBehaviour {

    public Vector3 targetPos;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves 1.5 × deltaTime of the remaining distance each frame, so it eases in and never
        // quite arrives.
        transform.position = Vector3.Lerp(transform.position, targetPos, 1.5f * Time.deltaTime);
	}
}
