/*
 * Places a target board at a random point inside the min/max box each time it is enabled and hides
 * it after deactivatetime seconds unless it is shot first. Both outcomes are reported to the
 * BoardPoolController on the root object.
 */
using UnityEngine;

	public class BoardBehaviourController : MonoBehaviour {

		public float xMin;
		public float xMax;
		public float yMin;
		public float yMax;
		public float zMin;
		public float zMax;
		public float deactivatetime = 5f;
	// Use this for initialization
    void OnEnable () {
			// Clears a timer left over from an earlier activation so it cannot hide the board
			// early.
			CancelInvoke ();
			transform.position = new Vector3 (Random.Range (xMin, xMax), Random.Range (yMin, yMax), Random.Range (zMin, zMax));
			Invoke ("DeactivateObj", deactivatetime);
		}
    public void shootBoard(float accuracy){
        transform.root.GetComponent<BoardPoolController>().boardShot(accuracy,transform.position.z);
        gameObject.SetActive(false);
    }
    void DeactivateObj(){
        transform.root.GetComponent<BoardPoolController>().boardExpired();
        gameObject.SetActive(false);
    }
}
