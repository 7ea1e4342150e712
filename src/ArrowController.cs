using UnityEngine;

/// <summary>
/// The bow's arrow: flies along its forward, drifted by the wind, and scores its distance from the board's centre on
/// reaching the board's depth.
/// </summary>
public class ArrowController : MonoBehaviour {
    public TrainingGameController gc;
    public ActionCamController actionCam;
    public float speed = 40f;

    // The action camera follows the arrow, and only while it follows something does time return from slow motion.
    void OnEnable () {
        actionCam.objToFollow = transform;
    }

    void Update () {
        transform.position += (transform.forward * speed + gc.directionVector * gc.currentWindIntensity) * Time.deltaTime;
        Transform board = Globals.isChallengeMode ? gc.challengeLevel.board.transform : gc.level.board.transform;
        if (transform.position.z >= board.position.z) {
            Vector3 offset = transform.position - board.position;
            offset.z = 0;
            gc.boardHit(offset.magnitude);
            gameObject.SetActive(false);
        }
    }
}
