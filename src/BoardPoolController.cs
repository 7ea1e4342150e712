using UnityEngine;

/// <summary>
/// Keeps up to maxboardsAllowed boards active by enabling random child slots and recounting on shot
/// or expiry.
/// </summary>
public class BoardPoolController : MonoBehaviour {
	public int enabledBoardsCount;
	public int maxboardsAllowed;
	public CasualGameController gc;
	// Use this for initialization
	void Start () {
		enabledBoardsCount = 0;
	}
	public void startGeneration(){
		generateBoard ();
	}
	public void generateBoard(){
		if (enabledBoardsCount >= maxboardsAllowed) {
			return;		
		}
		// Picks a random slot and enables its first child; a slot whose board is already active
		// adds no board, so it does not count.
		Transform obj = transform.GetChild (Random.Range (0, transform.childCount)).GetChild (0);
		if (!obj.gameObject.activeSelf) {
			enabledBoardsCount++;
		}
		obj.gameObject.SetActive (true); 
		obj.SetAsLastSibling ();
		// Repeats on the next frame until the limit is reached, filling the field one board per
		// call.
		Invoke ("generateBoard",0f);
	}
    public void boardShot(float accuracy,float distance){
        gc.boardshot(accuracy,distance);
        enabledBoardsCount--;
        generateBoard();
    }
    public void boardExpired(){
        // Expiry lowers the count; the game controller spawns the replacement.
        enabledBoardsCount--;
        gc.boardExpired();
    }
}
