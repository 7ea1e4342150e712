/*
 * Connects the menu's leaderboard and achievement buttons to the Singleton<UM_GameServiceManager>
 * service, and shows the signed-in player's name and avatar. Everything except SubmitAchievement
 * checks hasServices first. When the service is not CONNECTED, each action calls Connect()
 * instead, so the player has to tap again once connected. Update polls the connection state every
 * frame and rebuilds the avatar sprite and name text. isAvatarLoaded makes sure the small photo is
 * requested only once.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;
using SA.Common.Models;
using UnityEngine.Analytics;

public class LeaderBoardManager : MonoBehaviour
{
	/// <summary>
	/// Leaderboard id used both for submitting hiScore and for opening the leaderboard view.
	/// </summary>
	public string LeaderBoard = "leaderboard_high_score";

	/// <summary>
	/// Score value sent by SubmitScore.
	/// </summary>
	int hiScore = 100;

	/// <summary>
	/// Set once LoadSmallPhoto has been requested, so Update asks for the photo only once.
	/// </summary>
	public bool isAvatarLoaded;
	public Texture2D defaultIcon;

	public Image PlayerIcon;
	public Text PlayerName;
	/// <summary>
	/// Master switch read by every UI action here except SubmitAchievement.
	/// </summary>
	public bool hasServices;

	/// <summary>
	/// Handlers are subscribed only when hasServices is set, and unsubscribed on disable.
	/// </summary>
	void OnEnable() {
		if (hasServices) {
			UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
			UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
		}
	}

	/// <summary>
	/// Removing a handler that was never added does nothing in C#, so this needs no hasServices
	/// check.
	/// </summary>
	void OnDisable() {
		UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
	}

	private void OnPlayerConnected() {
		if (Singleton<UM_GameServiceManager>.Instance.Player != null) {
			PlayerName.text = Singleton<UM_GameServiceManager>.Instance.Player.Name;

		}
	}

	private void OnPlayerDisconnected() {
		PlayerName.text = string.Empty;
	}

    public void Share()
    {
        IntegrationManager.Instance.Share();
    }

	/// <summary>
	/// Sends the fixed hiScore to the LeaderBoard board.
	/// </summary>
	private void SubmitScore()
	{
		Singleton<UM_GameServiceManager>.Instance.SubmitScore(LeaderBoard, hiScore);
	}
	public void ProfileAction()
    {
		if (hasServices)
		{
			ShowLeaderBoardUI();
		}
	}

	public void ShowAchievementUI () {
		if (hasServices) {
			if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate  ==  UM_ConnectionState.CONNECTED) {
				Singleton<UM_GameServiceManager>.Instance.ShowAchievementsUI();
			} else {
				Singleton<UM_GameServiceManager>.Instance.Connect();
			}
		}
	}

	public void ResetAchievements()
	{
		if (hasServices)
		{
			if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
			{
				Singleton<UM_GameServiceManager>.Instance.ResetAchievements();
			}
			else
			{
				Singleton<UM_GameServiceManager>.Instance.Connect();
			}
		}


	}

	/// <summary>
	/// Incremental achievements add incValue to their progress; other achievements are unlocked
	/// outright.
	/// </summary>
	public void SubmitAchievement(string ACH_ID, bool isInceamentalACH, float incValue) {
		if (isInceamentalACH) {
			Singleton<UM_GameServiceManager>.Instance.IncrementAchievement (ACH_ID, incValue);
		} else {
			Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(ACH_ID);
		}
	}

    public void ShowLeaderBoardUI()
    {
        // When connected, the score is submitted before the board is shown, so the view can
        // include it.
        if (hasServices) {
		if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED)
		{
				SubmitScore();
				Singleton<UM_GameServiceManager>.Instance.ShowLeaderBoardUI(LeaderBoard);
		}
		else
		{
			Singleton<UM_GameServiceManager>.Instance.Connect();
		}
	}
	}

	/// <summary>
	/// On success, reads the player's all-time friends score and shows its value and rank in an iOS
	/// popup.
	/// </summary>
	void OnScoreSubmitted(GK_LeaderboardResult result)
	{
		if (result.IsSucceeded)
		{
			GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.FRIENDS);

			IOSNativePopUpManager.showMessage("Leaderboard " + score.LongScore, "Score: " + score.LongScore + "\nRank:" + score.Rank);
		}
	}

	/// <summary>
	/// On successful Game Center sign-in, shows the player's id and alias, then loads info for the
	/// LeaderBoard board.
	/// </summary>
	void OnAuthFinished(Result res)
	{
		if (res.IsSucceeded)
		{
			IOSNativePopUpManager.showMessage("Player Authed ", "ID: " + GameCenterManager.Player.Id + "\nAlias: " + GameCenterManager.Player.Alias);
			GameCenterManager.LoadLeaderboardInfo(LeaderBoard);
		}
		else
			IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
	}


    // Use this for initialization
    void Start () {
    }
	


	// Update is called once per frame
	void Update () {

		// Runs every frame while services are on; the player's name, once there is a player, or
		// else a status word.
		if (hasServices) {
			if (Singleton<UM_GameServiceManager>.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				UM_PlayerTemplate player = Singleton<UM_GameServiceManager>.Instance.Player;
				if (player != null && player.SmallPhoto != null) {
					Texture2D playerTex = Singleton<UM_GameServiceManager>.Instance.Player.SmallPhoto;

					// The photo is rebuilt into a full-size sprite every frame, with a centre
					// pivot and 100 pixels per unit.
					PlayerIcon.overrideSprite = Sprite.Create (playerTex, new Rect (0, 0, playerTex.width, playerTex.height), new Vector2 (0.5f, 0.5f), 100);
				} else if (player != null && !isAvatarLoaded) {
					isAvatarLoaded = true;
					Singleton<UM_GameServiceManager>.Instance.Player.LoadSmallPhoto ();
				}
			// A connected player object that is still null shows the word "Connected".
			PlayerName.text = player != null ? player.Name : "Connected";
		}
		else
			{
				PlayerName.text = "Disconnected";
			}
		}


	}
}
