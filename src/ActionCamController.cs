/*
 * Follows a target with a chase camera that starts each activation in near-frozen slow motion and
 * eases back to normal speed. OnEnable resets position and time scale, and Update chases the
 * target and raises Time.timeScale once the delayed Invoke sets canIncreaseSpeed.
 */
using UnityEngine;

		public class ActionCamController : MonoBehaviour {

			public Transform objToFollow;
			public TrainingGameController gameController;
			private bool canIncreaseSpeed;
			public Vector3 startPos;
			// Use this for initialization
			void OnEnable () {
				canIncreaseSpeed = false;
				transform.position = startPos;
				Time.timeScale = 0.005f;
				CancelInvoke ();
				// Invoke counts scaled time, so at a time scale of 0.005 this 0.01 s delay lasts
				// about 2 real seconds.
				Invoke ("setCanIncreaseTimeScale", 0.01f);
			}
			
			// Update is called once per frame
			void Update () {
				if (objToFollow != null) {
					Vector3 pos = objToFollow.position; 
					pos.z -= 5.0f;
					pos.y += 0.1f;
					transform.position = Vector3.MoveTowards (transform.position, pos, 20f * Time.deltaTime);
					transform.LookAt (objToFollow);
					// Scaling the physics step with timeScale keeps about 100 physics steps per
					// real second.
					Time.fixedDeltaTime = 0.01f * Time.timeScale;
					if (canIncreaseSpeed) {
						Time.timeScale = Mathf.MoveTowards (Time.timeScale, 1f, 6f * Time.deltaTime);
					}

				} 
			}
			private void setCanIncreaseTimeScale ()	{
				canIncreaseSpeed = true;
			}
		}
