/*
 * Holds one training level's settings, which TrainingGameController reads: star targets, arrow
 * count, start camera position, per-arrow wind and board movement.
 */
using UnityEngine;

public class TrainingLevelController : MonoBehaviour {
    public float timeToComplete;
    public int targte1;
    public int target2;
    public int target3;
    public int numberOfArrows;
    public Vector3 startCamPos;

    public float[] windInfo;

    public BoardMovementController board;
    public bool isMoving;
}
