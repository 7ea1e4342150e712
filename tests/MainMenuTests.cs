using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void HomeScreenShowsAfterTheBackgroundAndTheSoundButtonFlipsTheSavedSetting ()
	{
		MainMenuController menu = null;
		Engine.AddScene ("MainMenuScene", () => {
			menu = new GameObject ("Menu").AddComponent<MainMenuController> ();
			menu.gameObject.AddComponent<AudioSource> ();
			menu.musicClips = new[] { new AudioClip (), new AudioClip () };
			menu.soundSprites = new[] { new Sprite (), new Sprite () };
			menu.soundImg = new GameObject ("Sound").AddComponent<Image> ();
			menu.buttonSound = menu.gameObject.AddComponent<AudioSource> ();
			foreach (var f in new[] { "UIBG", "homeScreen", "levelSelectionScreen", "modeSelectionScreen", "loadingScreen" }) {
				var panel = new GameObject (f);
				panel.SetActive (false);
				typeof (MainMenuController).GetField (f).SetValue (menu, panel);
			}
		});
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		Wait (1.45f);
		Assert.True (menu.UIBG.activeSelf);
		Assert.False (menu.homeScreen.activeSelf);
		Wait (0.1f);
		Assert.True (menu.homeScreen.activeSelf);
		Assert.Same (menu.soundSprites[1], menu.soundImg.sprite);

		menu.soundBtnOnclick ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Sounds", 1));
		Assert.Equal (0f, AudioListener.volume);
		Assert.Same (menu.soundSprites[0], menu.soundImg.sprite);
	}
}
