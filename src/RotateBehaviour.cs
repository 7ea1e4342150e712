/*
 * Spins this object each frame by RotationAmount degrees per second on each axis.
 */
using UnityEngine;

public class RotateBehaviour : MonoBehaviour {

	public Vector3 RotationAmount;


	private void Start()
	{
		
	}
	

	private void Update () {

		transform.Rotate(RotationAmount*Time.deltaTime);
		
	}
}
