/*
 * Turns touch drags into aim input and a press-and-hold into a bow draw. A release after more than
 * 0.6s fires the arrow and blocks input while the board camera shows the hit. After 2.5s it asks
 * TrainingGameController for the next arrow and lets the board move again, then hands control back
 * to the player camera.
 */
using UnityEngine;

public class MobleInputController : MonoBehaviour
{
    public Transform fpsCam;
    public Transform camLookAtObj;
    public InputControl input;
    private bool isDrawn;
    public WeaponBehavior bow;
    public Camera boardCam;
    public Camera playerCam;
    private bool HasDrawn;
    public bool canDraw = true;
    public TrainingGameController gc;
    private float drawTime;

    private float targetInputX;
    private float targetInputY;



    void Start()
    {

    }

    void Update()
    {
        // Touches over UI elements are ignored, so pressing buttons never aims or draws.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        // Stays false from a release until backToPlayercam, so only one arrow is in flight at a
        // time.
        if (!canDraw) {
            return;
        }

        if (Input.touchCount > 0) {
            Touch aT = Input.GetTouch(0);

            if (aT.phase == TouchPhase.Moved)
            {
                Vector2 td = FixTouchDelta(aT);

                // There is a dead zone of 0.08 in each direction. Beyond it the delta is scaled by
                // 0.03. Example: a corrected delta of 10 px gives a target of 0.3, while 0.05 px
                // gives 0.
                if (td.x < -0.08f)
                {
                    targetInputX = 0.03f * td.x;
                }
                else if (td.x > 0.08f)
                {
                    targetInputX = 0.03f * td.x;
                }
                else
                {
                    targetInputX = 0;
                }

                if (td.y < -0.08f)
                {
                    targetInputY = 0.03f * td.y;
                }
                else if (td.y > 0.08f)
                {
                    targetInputY = 0.03f * td.y;
                }
                else
                {
                    targetInputY = 0;
                }
            }

            // Lifting the finger zeroes the aim at once rather than easing it down.
            if (aT.phase == TouchPhase.Ended)
            {
                targetInputX = 0;
                targetInputY = 0;
                input.lookX = 0;
                input.lookY = 0;
            }

            // Look values ease toward the target at 2 units per second, so aim does not jump.
            input.lookX = Mathf.MoveTowards(input.lookX, targetInputX, 2 * Time.deltaTime);
            input.lookY = Mathf.MoveTowards(input.lookY, targetInputY, 2 * Time.deltaTime);

        }

        if (Input.GetMouseButtonDown(0))
        {
            isDrawn = true;
            input.zoomHold = true;
            drawTime = 0;
            input.fireHold = true;
            HasDrawn = true;
        }

        // HasDrawn makes sure the release belongs to a press that this script saw.
        if (Input.GetMouseButtonUp(0) && HasDrawn)
        {
            HasDrawn = false;
            isDrawn = false;
            input.zoomHold = false;
            // Holds of 0.6s or less cancel without shooting, and drawing can start again at once.
            if (drawTime > 0.6f)
            {
                canDraw = false;
                input.fireHold = false;
                bow.doReleaseFire = true;

                //reset Board camera
                GetComponent<AudioSource>().Play();
                // The short delay lets the release sound and the arrow launch before the board
                // camera takes over.
                Invoke("showBoardCam", 0.1f);

            }

            else
            {
                canDraw = true;
                input.fireHold = false;
            }
        }

        if (input.fireHold)
        {
            // drawTime only grows while the bow is held and is reset on each press.
            drawTime += Time.deltaTime;
        }
    }

    void showBoardCam()
    {
        boardCam.gameObject.SetActive(true);
        Invoke("backToPlayercam", 2.5f);
    }

    /// <summary>
    /// Runs 2.5s after the board camera opens. It prepares the next arrow's wind and lets the board
    /// move again, then returns to the player camera and allows drawing.
    /// </summary>
    void backToPlayercam()
    {
        gc.activateNewArrow();
        Debug.Log("Sending msg to gc");
        gc.moveBoardAgain();
        playerCam.enabled = true;
        boardCam.gameObject.SetActive(false);
        canDraw = true;
        boardCam.GetComponent<ActionCamController>().objToFollow = null;
    }

    public void zoomBtnOnClick()
    {
        input.zoomHold = !input.zoomHold;   
    }

    /// <summary>
    /// Zeroing the look values stops the aim from drifting while input is switched off.
    /// </summary>
    void OnDisable()
    {
        input.lookX = 0;
        input.lookY = 0;
    }

    /// <summary>
    /// Rescales the touch movement from the touch's own sample interval to this frame's length.
    /// Example: frame 0.016s, touch 0.032s gives a factor of 0.5. A touch deltaTime of 0 makes the
    /// factor NaN or infinite, and then 1 is used.
    /// </summary>
    public Vector2 FixTouchDelta(Touch aT)
    {
        float factor = Time.deltaTime / aT.deltaTime;

        if (float.IsNaN(factor) || float.IsInfinity(factor))
        {
            factor = 1.0f;
        }

        return aT.deltaPosition * factor;

    }

}
