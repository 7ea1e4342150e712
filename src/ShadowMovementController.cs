/*
 * Keeps a shadow under the board: x follows the board's world x, while the starting local y stays
 * and z is 0.
 */
using UnityEngine;

public class ShadowMovementController : MonoBehaviour {

   float yPos;
   public Transform board;

    void OnEnable () {
        yPos = transform.localPosition.y;
    }

    void LateUpdate () {
        Vector3 v = new Vector3(board.position.x, yPos, 0);
        transform.localPosition = v;
    }
}
