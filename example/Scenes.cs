// The four scenes, built with the game's own classes wired as the scenes wire them, and the host's frames, clicks
// and drags. What the scenes hold is plain values here; art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Register hands each builder to Engine. When a scene opens, Engine calls its builder, which
/// clears the button list and creates every object; messages wait until the builder returns.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// One frame is 1/60 s. Wait, Drag and Click turn seconds into whole frames of this length.
	/// </summary>
	public const float frame = 1 / 60f;

	/// <summary>The open scene's buttons, each with what its onClick calls.</summary>
	static readonly List<(Button button, MonoBehaviour target, string method, object[] args)> buttons = new List<(Button, MonoBehaviour, string, object[])> ();

	/// <summary>
	/// Build indices follow this order, 0 to 3, so Program's LoadScene (0) opens MainMenuScene.
	/// Both archery scenes share one builder and so are built alike.
	/// </summary>
	public static void Register ()
	{
		Engine.AddScene ("MainMenuScene", mainMenu);
		Engine.AddScene ("ArcherScene1", archery);
		Engine.AddScene ("ArcherScene2", archery);
		Engine.AddScene ("Gameplay", gameplay);
	}

	/// <summary>Runs the frames of that many seconds, one frame at least.</summary>
	public static void Wait (float seconds)
	{
		// The frame count is rounded, then held at one at least. For 0.5 s, 0.5 / (1/60) = 30
		// frames; for 0 s, or anything under half a frame, one frame still runs.
		for (int i = Math.Max (1, (int)Math.Round (seconds / frame)); i > 0; i--) {
			Engine.Frame (frame);
		}
	}

	/// <summary>One finger moving dx, dy pixels a frame for that many seconds (one frame at least), then lifted.</summary>
	public static void Drag (float dx, float dy, float seconds)
	{
		// Each Moved frame carries the same delta, and a last Ended touch with no delta follows.
		// So "drag 5 0 0.25" runs 15 moved frames and then 1 ended frame.
		for (int i = Math.Max (1, (int)Math.Round (seconds / frame)); i > 0; i--) {
			Engine.Frame (frame, new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2 (dx, dy), deltaTime = frame });
		}
		Engine.Frame (frame, new Touch { phase = TouchPhase.Ended, deltaTime = frame });
	}

	/// <summary>Clicks the button on screen whose onClick calls method (with arg), the pointer over the UI for a frame.</summary>
	public static bool Click (string method, string arg = null)
	{
		// Buttons are matched in registration order and the first hit wins. With an arg, only
		// buttons stored with exactly one argument whose text equals it match: "click
		// levelBtnOnClick 3" reaches Level 3. Without one, "click challengeStartOnClick" takes
		// Mode 1. Hidden or locked buttons are passed over.
		var b = buttons.FirstOrDefault (x => x.method == method && (arg == null || x.args.Length == 1 && x.args[0].ToString () == arg)
			&& x.button.gameObject.activeInHierarchy && x.button.interactable);
		// With no match, FirstOrDefault gives the default tuple, whose button is null.
		if (b.button == null) {
			return false;
		}
		try {
			// The stored method is called by reflection with the stored arguments, not through the
			// Button's onClick. An exception inside it is printed, and the click still counts.
			b.target.GetType ().GetMethod (method).Invoke (b.target, b.args);
		} catch (TargetInvocationException e) {
			Console.WriteLine ("exception: " + e.InnerException.Message);
		}
		// One frame follows the call with the pointer over UI, so scripts asking
		// EventSystem.IsPointerOverGameObject in that frame get true.
		Engine.Frame (frame, overUI: true);
		return true;
	}

	/// <summary>Prints the open scene's active objects as a tree, with what each shows.</summary>
	public static void Screen ()
	{
		Scene scene = SceneManager.GetActiveScene ();
		// The time scale prints with at most two decimals, so 1 shows as "1" and 0.5 as "0.5".
		Console.WriteLine ("== " + scene.name + ", time scale " + Time.timeScale.ToString ("0.##"));
		foreach (var go in scene.GetRootGameObjects ()) {
			print (go, "  ");
		}
	}

	static void print (GameObject go, string indent)
	{
		// An inactive object is skipped together with all its children.
		if (!go.activeSelf) {
			return;
		}
		string s = indent + go.name;
		Text text = go.GetComponent<Text> ();
		Image image = go.GetComponent<Image> ();
		Button button = go.GetComponent<Button> ();
		ScrollBehaviour scroll = go.GetComponent<ScrollBehaviour> ();
		s += text == null ? "" : " \"" + text.text + "\"";
		if (image != null) {
			Color c = image.color;
			s += image.enabled ? "" : " (off)";
			s += image.sprite == null || image.sprite.name == "" ? "" : " [" + image.sprite.name + "]";
			// Fill is shown only below 1, for example " fill 0.25".
			s += image.fillAmount < 1 ? " fill " + image.fillAmount.ToString ("0.00") : "";
			// The colour is shown only when it is not full white, that is when the four channels
			// sum under 4. The grey HUD stars (0.3, 0.3, 0.3, 1) sum to 1.9 and show.
			s += c.r + c.g + c.b + c.a < 4 ? string.Format (" colour ({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a) : "";
		}
		s += button != null && !button.interactable ? " (locked)" : "";
		// The anchored position is shown only when it is not zero.
		s += go.transform is RectTransform r && (r.anchoredPosition.x != 0 || r.anchoredPosition.y != 0) ? " at " + r.anchoredPosition : "";
		// Cameras and boards get their world position; cameras also get the direction they face.
		if (go.GetComponent<Camera> () != null || go.GetComponent<BoardMovementController> () != null || go.GetComponent<BoardBehaviourController> () != null) {
			s += " at " + go.transform.position + (go.GetComponent<Camera> () == null ? "" : " facing " + go.transform.forward);
		}
		// For a ScrollBehaviour, the offset is read from the material at its materialIndex on the
		// object's Renderer.
		s += scroll == null ? "" : " offset " + go.GetComponent<Renderer> ().materials[scroll.materialIndex].GetTextureOffset (scroll.textureName);
		Console.WriteLine (s);
		for (int i = 0; i < go.transform.childCount; i++) {
			print (go.transform.GetChild (i).gameObject, indent + "  ");
		}
	}

	/// <summary>
	/// A UI object with a RectTransform. SetParent with false keeps its local values, and a null
	/// parent makes it a root.
	/// </summary>
	static GameObject ui (string name, Transform parent, bool active = true)
	{
		var go = new GameObject (name, typeof (RectTransform));
		go.transform.SetParent (parent, false);
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// A plain object placed at localPosition under parent, or a root when parent is null.
	/// </summary>
	static GameObject child (string name, Transform parent, Vector3 localPosition, bool active = true)
	{
		var go = new GameObject (name);
		go.transform.SetParent (parent, false);
		go.transform.localPosition = localPosition;
		go.SetActive (active);
		return go;
	}

	static Button button (Transform parent, string name, MonoBehaviour target, string method, params object[] args)
	{
		return onClick (ui (name, parent), target, method, args);
	}

	/// <summary>
	/// An Image is added only when the object has none. The Button is recorded in buttons so Click
	/// can find it; its onClick itself is left empty.
	/// </summary>
	static Button onClick (GameObject go, MonoBehaviour target, string method, params object[] args)
	{
		if (go.GetComponent<Image> () == null) {
			go.AddComponent<Image> ();
		}
		var b = go.AddComponent<Button> ();
		buttons.Add ((b, target, method, args));
		return b;
	}

	/// <summary>
	/// Empty assets carrying only the given names, one for each name.
	/// </summary>
	static T[] blank<T> (params string[] names) where T : UnityEngine.Object, new()
	{
		return names.Select (n => new T { name = n }).ToArray ();
	}

	/// <summary>
	/// Creates each unset GameObject, Transform or component field of the behaviour as a child named after the field,
	/// GameObjects as inactive panels; the layout "panel: a b; ..." then puts a and b inside panel.
	/// </summary>
	static void fill (MonoBehaviour b, string layout = "")
	{
		// Only public fields still null whose type's namespace starts with UnityEngine are filled,
		// so fields set before fill is called are kept. GameObjects become inactive panels;
		// Transforms and components get active objects named after the field.
		foreach (var f in b.GetType ().GetFields ().Where (f => f.GetValue (b) == null && f.FieldType.Namespace?.StartsWith ("UnityEngine") == true)) {
			if (f.FieldType == typeof (GameObject)) {
				f.SetValue (b, ui (f.Name, b.transform, false));
			} else if (typeof (Transform).IsAssignableFrom (f.FieldType)) {
				f.SetValue (b, ui (f.Name, b.transform).transform);
			} else if (typeof (Component).IsAssignableFrom (f.FieldType)) {
				f.SetValue (b, ui (f.Name, b.transform).AddComponent (f.FieldType));
			}
		}
		// Gets a named field's transform, whether the field holds a GameObject or a component.
		Transform field (string name) => b.GetType ().GetField (name).GetValue (b) is GameObject go ? go.transform : ((Component)b.GetType ().GetField (name).GetValue (b)).transform;
		// "HUD: arrowsText scoreText" splits on ';' into groups and each group on ':'. The group
		// name is trimmed, then every listed field is moved under HUD with its local values kept.
		foreach (var group in layout.Split (new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
			string[] parts = group.Split (':');
			foreach (var name in parts[1].Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
				field (name).SetParent (field (parts[0].Trim ()), false);
			}
		}
	}

	static void mainMenu ()
	{
		// Each builder starts by dropping the last scene's buttons, so Click can reach only the
		// open scene.
		buttons.Clear ();
		var root = new GameObject ("Main menu", typeof (RectTransform));
		var menu = root.AddComponent<MainMenuController> ();
		root.AddComponent<AudioSource> ();
		menu.musicClips = blank<AudioClip> ("menu music 1", "menu music 2");
		menu.soundSprites = blank<Sprite> ("sound off", "sound on");
		// Fill runs after the arrays are set, and it creates UIBG and the screens used below.
		fill (menu);
		menu.UIBG.AddComponent<Image> ();
		menu.UIBG.AddComponent<UIFadeInController> ();

		Transform home = menu.homeScreen.transform;
		var slide = menu.homeScreen.AddComponent<MainMenuAnimationController> ();
		slide.trainingBtn = (RectTransform)button (home, "Training", menu, "trainingBtnOnClick").transform;
		slide.challengeBtn = (RectTransform)button (home, "Challenge", menu, "challengeBtnOnClick").transform;
		slide.bottomBtnsParent = (RectTransform)ui ("Bottom buttons", home).transform;
		slide.privacyBtn = (RectTransform)button (home, "Privacy policy", slide, "privacyPolicyOnClick").transform;
		slide.trainingBtn.anchoredPosition = new Vector2 (-900, 150);
		slide.challengeBtn.anchoredPosition = new Vector2 (900, -150);
		slide.bottomBtnsParent.anchoredPosition = new Vector2 (0, -300);
		slide.privacyBtn.anchoredPosition = new Vector2 (120, 500);
		// soundImg, made by fill, is moved into the bottom row and made clickable. onClick adds no
		// second Image if it already has one.
		menu.soundImg.transform.SetParent (slide.bottomBtnsParent, false);
		onClick (menu.soundImg.gameObject, menu, "soundBtnOnclick");
		button (slide.bottomBtnsParent, "Leaderboards", menu, "leaderboardBtnOnClick");
		button (slide.bottomBtnsParent, "More games", menu, "moreGamesOnClick");
		button (slide.bottomBtnsParent, "Rate us", menu, "rateUsOnClick");

		var services = ui ("Game services", home).AddComponent<LeaderBoardManager> ();
		// hasServices is set before fill, which leaves non-Unity fields alone.
		services.hasServices = true;
		fill (services);
		button (services.transform, "Leaderboard", services, "ProfileAction");
		button (services.transform, "Achievements", services, "ShowAchievementUI");
		button (services.transform, "Reset achievements", services, "ResetAchievements");
		// This button stores three arguments, so Click can reach it only without an arg.
		button (services.transform, "Submit achievement", services, "SubmitAchievement", "achievement_first_arrow", false, 0f);
		button (services.transform, "Share", services, "Share");

		Transform levels = menu.levelSelectionScreen.transform;
		// Twelve level buttons each pass their own n, so "click levelBtnOnClick 7" opens level 7.
		// Each has a text label and three stars that start hidden.
		for (int n = 1; n <= 12; n++) {
			Button b = button (levels, "Level " + n, menu, "levelBtnOnClick", n);
			ui ("label", b.transform).AddComponent<Text> ().text = n.ToString ();
			var level = b.gameObject.AddComponent<LevelBtnController> ();
			level.levelNumber = n;
			level.lockedSprite = blank<Sprite> ("locked")[0];
			level.stars = Enumerable.Range (1, 3).Select (i => ui ("star " + i, b.transform)).ToArray ();
			level.stars.ToList ().ForEach (s => s.AddComponent<Image> ().enabled = false);
		}
		button (levels, "Back", menu, "backFromLevelSelection");

		// Each mode button passes 1, 2 or 3 to challengeStartOnClick.
		var modes = menu.modeSelectionScreen.AddComponent<DifficultySelectionAnimationController> ();
		modes.button1 = button (modes.transform, "Mode 1", menu, "challengeStartOnClick", 1).gameObject;
		modes.button2 = button (modes.transform, "Mode 2", menu, "challengeStartOnClick", 2).gameObject;
		modes.button3 = button (modes.transform, "Mode 3", menu, "challengeStartOnClick", 3).gameObject;
		button (modes.transform, "Back", menu, "backFromchallengeSelection");
	}

	/// <summary>A board at that depth with its shadow, moving sideways or upwards where asked.</summary>
	static BoardMovementController board (Transform level, float z, bool sideways, bool upwards)
	{
		// The board sits at height 1.5 and depth z. canMove is true when either way of moving is
		// on. Its bounds are x -2 to 2 and y 0.8 to 2.5.
		var board = child ("Board", level, new Vector3 (0, 1.5f, z)).AddComponent<BoardMovementController> ();
		(board.canMoveSideways, board.canMoveUpwards, board.canMove) = (sideways, upwards, sideways || upwards);
		(board.xMin, board.xMax, board.yMin, board.yMax, board.speed) = (-2, 2, 0.8f, 2.5f, 1);
		// The shadow is placed at the level's origin and is given the board's transform.
		child ("Shadow", level, Vector3.zero).AddComponent<ShadowMovementController> ().board = board.transform;
		return board;
	}

	/// <summary>Training level n: five arrows; from level 4 on the board moves; level 1 has no wind.</summary>
	static GameObject trainingLevel (int n)
	{
		// Prefab takes the level out of the open scene, so it gets no messages and serves only as
		// a template. Its three targets are n more than 20, 28 and 36; level 3 gives 23, 31 and
		// 39.
		var level = Engine.Prefab (new GameObject ("Level " + n)).AddComponent<TrainingLevelController> ();
		(level.numberOfArrows, level.targte1, level.target2, level.target3, level.timeToComplete) = (5, 20 + n, 28 + n, 36 + n, 60);
		// Level 1 is all zeros. For n = 2, i % 3 runs 0, 1, 2, 0, 1, which gives 0.2 × (2, 3, 4,
		// 2, 3) = 0.4, 0.6, 0.8, 0.4, 0.6.
		level.windInfo = Enumerable.Range (0, 5).Select (i => n == 1 ? 0 : 0.2f * (n + i % 3)).ToArray ();
		level.startCamPos = new Vector3 (8, 6, 10 + n);
		level.isMoving = n >= 4;
		// Even levels from 4 on move sideways, odd ones from 5 on move upwards, and levels 1 to 3
		// stand still. The board sits at depth 19 + n.
		level.board = board (level.transform, 19 + n, level.isMoving && n % 2 == 0, level.isMoving && n % 2 == 1);
		return level.gameObject;
	}

	static GameObject challengeLevel (int mode)
	{
		var level = Engine.Prefab (new GameObject ("Challenge " + mode)).AddComponent<ChallengeLevelController> ();
		(level.zMin, level.zMax, level.minWind, level.maxWind) = (15 + 5 * mode, 25 + 5 * mode, mode - 1, mode);
		level.startCamPos = new Vector3 (8, 6, 20);
		level.board = board (level.transform, level.zMin, true, false);
		return level.gameObject;
	}

	static void archery ()
	{
		buttons.Clear ();
		var gc = new GameObject ("Game controller").AddComponent<TrainingGameController> ();
		gc.allLevels = Enumerable.Range (1, 12).Select (trainingLevel).ToArray ();
		gc.challengeLevels = Enumerable.Range (1, 3).Select (challengeLevel).ToArray ();
		// This local ui hides the ui method, so the method is called as Scenes.ui below.
		var ui = new GameObject ("Canvas", typeof (RectTransform)).AddComponent<TrainingUIController> ();
		(gc.ui, ui.gc) = (ui, gc);
		// The fader is set before fill (gc), so fill keeps it.
		gc.screenFader = Scenes.ui ("Fader", ui.transform, false);
		gc.screenFader.AddComponent<Image> ();
		gc.screenFader.AddComponent<ScreenFadeOutController> ();
		fill (gc);
		gc.startCam.AddComponent<Camera> ();
		gc.startCam.AddComponent<StartCamAnimationController> ().targetPos = new Vector3 (0, 2, -3);

		// Once fill has made the panels, the layout nests the score texts inside their panels, the
		// panels being nested in turn.
		fill (ui, "HUD: arrowsText scoreText missionBar; levelDetails: levelNumberTxt numberOfArrowsText timeOfLevelText target1 target2 target3;"
			+ " hitTextParent: hitScore; WindParent: windValText windArrow; challegeModeHUD: timerText totalScoreChallengeHUD;"
			+ " challengeTimeUpParent: timeUpHeadingParent totalScoreParent boardHitParent bullzEyeParent accuracyParent timeupBtnsParent;"
			+ " totalScoreParent: totalScoreText; boardHitParent: boardHitsScoreText; bullzEyeParent: bullzEyeScoreText; accuracyParent: accuracyeScoreText");
		// Three HUD stars start grey.
		ui.hudStars = Enumerable.Range (1, 3).Select (i => Scenes.ui ("star " + i, ui.HUD.transform).AddComponent<Image> ()).ToArray ();
		ui.hudStars.ToList ().ForEach (s => s.color = new Color (0.3f, 0.3f, 0.3f));
		Scenes.ui ("Perfect", ui.hitTextParent.transform).AddComponent<Text> ().text = "Perfect!";
		button (ui.levelDetails.transform, "Start", gc, "startLevelOnClick");
		button (ui.challengeDetailsObj.transform, "Start", gc, "startLevelOnClick");
		button (ui.HUD.transform, "Pause", gc, "pausebtnOnClick");
		button (ui.challegeModeHUD.transform, "Pause", gc, "pausebtnOnClick");
		button (ui.pauseMenu.transform, "Resume", gc, "resumeOnClick");
		// The pause menu and the time-up panel each get Restart and Home. Click takes whichever of
		// them is active first.
		foreach (var panel in new[] { ui.pauseMenu, ui.timeupBtnsParent }) {
			button (panel.transform, "Restart", gc, "restartOnClick");
			button (panel.transform, "Home", gc, "returnHomeOnClick");
		}
		button (ui.timeupBtnsParent.transform, "Leaderboard", ui, "leaderboardBtnOnClick");
		var clear = ui.levelClearParent.AddComponent<LevelClearAnimationController> ();
		clear.nextButton = button (clear.transform, "Next", gc, "returnHomeOnClick").gameObject;
		// Fill runs after nextButton is set, so it keeps it and creates starsParent among the
		// rest.
		fill (clear);
		// Three inactive star groups are placed under starsParent.
		new[] { "1 star", "2 stars", "3 stars" }.ToList ().ForEach (s => Scenes.ui (s, clear.starsParent.transform, false));
		var failed = ui.levelFailedParent.AddComponent<LevelFailedAnimationController> ();
		failed.button1 = button (failed.transform, "Restart", gc, "restartOnClick").gameObject;
		failed.button2 = button (failed.transform, "Home", gc, "returnHomeOnClick").gameObject;
		fill (failed);

		var player = new GameObject ("Player camera");
		player.transform.position = new Vector3 (0, 1.5f, 0);
		player.tag = "MainCamera";
		gc.input = player.AddComponent<MobleInputController> ();
		(gc.input.fpsCam, gc.input.gc, gc.input.playerCam) = (player.transform, gc, player.AddComponent<Camera> ());
		gc.input.input = player.AddComponent<InputControl> ();
		player.AddComponent<AudioSource> ();
		gc.input.bow = child ("Bow", player.transform, new Vector3 (0, 0, 0.5f)).AddComponent<WeaponBehavior> ();
		// The board camera starts as an inactive root with the action camera on it.
		var boardCam = child ("Board camera", null, Vector3.zero, false);
		gc.input.boardCam = boardCam.AddComponent<Camera> ();
		var actionCam = boardCam.AddComponent<ActionCamController> ();
		(actionCam.gameController, actionCam.startPos) = (gc, new Vector3 (0, 2, -2));
		// The arrow starts inactive. Its ActionCamController is assigned here, before the arrow is
		// first enabled, because OnEnable hands the arrow to it to follow.
		gc.input.bow.projectile = child ("Arrow", null, Vector3.zero, false);
		var arrow = gc.input.bow.projectile.AddComponent<ArrowController> ();
		(arrow.gc, arrow.actionCam) = (gc, actionCam);

		child ("Flag", null, new Vector3 (-6, 0, 12)).AddComponent<LookAtBehaviour> ().Target = player.transform;
		child ("Tree", null, new Vector3 (6, 0, 15)).AddComponent<LookAtCameraBehaviour> ();
		child ("Windmill", null, new Vector3 (-15, 5, 40)).AddComponent<RotateBehaviour> ().RotationAmount = new Vector3 (0, 0, 45);
		var river = child ("River", null, new Vector3 (0, 0, 30));
		river.AddComponent<Renderer> ();
		river.AddComponent<ScrollBehaviour> ().uvAnimationRate = new Vector2 (0.1f, 0);
	}

	static void gameplay ()
	{
		buttons.Clear ();
		var gc = new GameObject ("Game controller").AddComponent<CasualGameController> ();
		gc.gameObject.AddComponent<AudioSource> ();
		gc.musicClips = blank<AudioClip> ("round music 1", "round music 2");
		// ui is set before fill (gc), so fill keeps it.
		gc.ui = new GameObject ("Canvas", typeof (RectTransform)).AddComponent<UIController> ();
		fill (gc);
		UIController ui = gc.ui;
		fill (ui, "hud: timeCounter bulletsInMagText totalBulletsText scoreText;"
			+ " scoreScreen: headingScore totalScoreRow boardHitsRow bullseyeRow distantShotsRow combosRow accuracyRow buttonsParents;"
			+ " totalScoreRow: totalScoreValText; boardHitsRow: boardsHitValText boardsMultiplyer; bullseyeRow: bullsEyeVal bullsEyeMultiplyer;"
			+ " distantShotsRow: distantShotsVal distantShotsMultiplyer; combosRow: combosVal combosMultiplyer; accuracyRow: accuracyVal accuracyMultiplyer");
		// The five bonus popups start hidden, each with a BonusTextController.
		foreach (var popup in new[] { ui.bonusOnShot, ui.bonusDeductionText, ui.comboText, ui.distanceText, ui.bullzEyeText }) {
			popup.gameObject.SetActive (false);
			popup.gameObject.AddComponent<BonusTextController> ();
		}
		ui.scoreText.text = "0";
		ui.comboText.text = "Combo";
		ui.distanceText.text = "Long shot";
		ui.bullzEyeText.text = "Bullseye";
		button (ui.startMenu.transform, "Start", gc, "startRound");
		button (ui.hud.transform, "Fire", gc, "fireBtnOnClick");
		button (ui.hud.transform, "Reload", gc, "reloadBtnOnClick");
		button (ui.hud.transform, "Pause", gc, "pauseBtnOnClick");
		button (ui.pauseMenuParent.transform, "Resume", gc, "resumeGameOnClick");
		button (ui.pauseMenuParent.transform, "Exit", gc, "ExitGameOnClick");
		// Both the start menu and the score screen's buttons get a Leaderboard button.
		foreach (var panel in new[] { ui.startMenu, ui.buttonsParents }) {
			button (panel.transform, "Leaderboard", gc, "leaderboardBtnOnClick");
		}
		button (ui.buttonsParents.transform, "Restart", gc, "restartOnClick");
		button (ui.buttonsParents.transform, "Main menu", gc, "returnToMainMenuOnClick");

		// The pool allows 3 boards at once.
		gc.boardPool = new GameObject ("Board pool").AddComponent<BoardPoolController> ();
		(gc.boardPool.maxboardsAllowed, gc.boardPool.gc) = (3, gc);
		// Five slots of two inactive boards each makes ten boards. Each is placed within x -6 to
		// 6, y 0.5 to 4 and z 8 to 25, with a sphere collider of radius 1.
		for (int i = 1; i <= 5; i++) {
			var slot = child ("Slot " + i, gc.boardPool.transform, Vector3.zero);
			for (int j = 0; j < 2; j++) {
				var board = child ("Board", slot.transform, Vector3.zero, false);
				var place = board.AddComponent<BoardBehaviourController> ();
				(place.xMin, place.xMax, place.yMin, place.yMax, place.zMin, place.zMax) = (-6, 6, 0.5f, 4, 8, 25);
				board.AddComponent<SphereCollider> ().radius = 1;
			}
		}

		// The player camera starts inactive, so its components get no messages until it is
		// activated.
		var player = child ("Player camera", null, new Vector3 (0, 1.5f, 0), false);
		gc.input = player.AddComponent<MobleInputController> ();
		(gc.input.fpsCam, gc.input.playerCam) = (player.transform, player.AddComponent<Camera> ());
		gc.input.input = player.AddComponent<InputControl> ();
		player.AddComponent<AudioSource> ();
		// The Pistol takes 8 a clip with 24 spare, the Rifle 20 with 60. Each starts with a full
		// clip and inactive.
		gc.weapons = new[] { ("Pistol", 8, 24), ("Rifle", 20, 60) }.Select (w => {
			var gun = child (w.Item1, player.transform, Vector3.zero, false).AddComponent<WeaponBehavior> ();
			(gun.bulletsLeft, gun.bulletsPerClip, gun.ammo) = (w.Item2, w.Item2, w.Item3);
			return gun;
		}).ToArray ();
		gc.playerWeapons = player.AddComponent<PlayerWeapons> ();
		// PlayerWeapons gets the same array as the controller.
		gc.playerWeapons.weapons = gc.weapons;
	}
}
