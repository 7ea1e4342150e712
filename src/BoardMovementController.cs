/*
 * Moves a board back and forth between bounds, either sideways along local x or up and down along
 * world y. Sideways takes precedence when both flags are set. OnEnable picks a random starting
 * direction, and Update moves by speed per second and flips moveDirection once a bound is reached
 * or passed.
 */
using UnityEngine;

public class BoardMovementController : MonoBehaviour {
    public bool canMoveSideways;
    public bool canMoveFrontways;
    public bool canMoveUpwards;
    public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
    public int moveDirection;
    public bool canMove;
    public float speed;
	// Use this for initialization
    void OnEnable () {
        setRandomDirection();
    }
	
	// Update is called once per frame
    void Update () {
        if(canMove == false){
            return;
        }
        if(canMoveSideways){
            if(moveDirection == -1){
                if(transform.localPosition.x > xMin){
                    // Translate moves along the board's own axes, while the bound is checked
                    // against localPosition.
                    transform.Translate(Vector3.right * Time.deltaTime * moveDirection * speed);
                }
                else{
                    moveDirection = 1;
                }
            }
            else if(moveDirection == 1){
                // The bound is checked before moving, so the board can pass it by one step. With
                // speed 2 and a 0.5 s frame, x = xMax - 0.5 moves to xMax + 0.5, and the board
                // turns back on the next frame.
                if(transform.localPosition.x < xMax){
                    transform.Translate(Vector3.right * Time.deltaTime * moveDirection * speed);
                }
                else{
                    moveDirection = -1;
                }
            }
        }
        else if(canMoveUpwards){
            if(moveDirection == -1){
                // Vertical bounds use the world position, unlike the local x used for sideways
                // motion.
                if(transform.position.y > yMin){
                    transform.Translate(Vector3.up * Time.deltaTime * moveDirection * speed);
                }
                else{
                    moveDirection = 1;
                }
            }
            else if(moveDirection == 1){
                if(transform.position.y < yMax){
                    transform.Translate(Vector3.up * Time.deltaTime * moveDirection * speed);
                }
                else{
                    moveDirection = -1;
                }
            }
        }
	}
    /// <summary>
    /// Random.Range(0,2) returns 0 or 1, giving each direction an even chance.
    /// </summary>
    void setRandomDirection(){
        if(Random.Range(0,2) == 0){
            moveDirection = 1;
        }else{
            moveDirection = -1;
        }
    }
}
