/*
 * Each time it is enabled, moves the board to a random depth between zMin and zMax, keeping its x
 * and y, and gives it either sideways or vertical motion at random.
 */
using UnityEngine;

public class ChallengeLevelController : MonoBehaviour {

    public float zMin;
    public float zMax;
    public Vector3 startCamPos;
    public float minWind, maxWind;
    public BoardMovementController board;
    void OnEnable(){
        repositionDepth();
    }
    public void repositionDepth(){
        // Both flags are cleared first so that exactly one ends up set.
        board.canMoveSideways = false;
        board.canMoveUpwards = false;
        board.transform.position = new Vector3(board.transform.position.x, board.transform.position.y, Random.Range(zMin, zMax));
        if(Random.Range(0,2)==0){
            board.canMoveSideways = true;
        }
        else
        {
            board.canMoveUpwards = true;
        }
    }
}
