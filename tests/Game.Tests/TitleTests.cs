/*
 * Checks the title scene: the two splash logos fading in turn, the music and its volume, and the
 * Continue button shown only when a save file exists. It also covers the hint screen's blur,
 * starting the game, and the goddess screen under keyboard and gamepad. Menu fetches the menu
 * handler from MenuCanvas, and Vol reads the "vol" parameter from its allMusic mixer.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class TitleTests : Play
{
	static MenuEventHandler Menu { get { return Get<MenuEventHandler>("MenuCanvas"); } }
	static float Vol { get { Menu.allMusic.GetFloat("vol", out float vol); return vol; } }

	[Fact]
	public void SplashFadesBothLogosThenOffersContinueOnlyWithASave()
	{
		string save = Path.Combine(Application.persistentDataPath, "havalana.dat");
		Directory.CreateDirectory(Application.persistentDataPath);
		// Runs once with no save file and once with an empty one; an empty file is enough to show
		// Continue.
		foreach (bool saved in new[] { false, true })
		{
			if (saved) File.WriteAllText(save, "");
			else File.Delete(save);
			Load(0, 36);
			Assert.InRange(Menu.splash0.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color.a, 0.95f, 1);
			Do("170");
			Assert.True(Shown("splash1"));
			Do("10");
			Assert.False(Shown("splash1"));
			Assert.True(Shown("splash0"));
			Assert.False(Menu.music.isPlaying);
			Do("175");
			Assert.False(Shown("splash0"));
			Assert.True(Menu.music.isPlaying);
			Assert.Equal(saved, Shown("Continue"));
			// Continue is selected only when shown; otherwise nothing is selected.
			Assert.Equal(saved ? "Continue" : null, EventSystem.current.currentSelectedGameObject?.name);
			Do("60");
			Assert.InRange(Vol, 2, 2.5f);
		}
		File.Delete(save);
	}

	[Fact]
	public void HintScreenBlursInAndBackWindsTheBlurDown()
	{
		Load(0, 400);
		Do("click Hint", "30");
		Assert.True(Shown("hintScreenHolder"));
		Assert.False(Shown("mainScreenHolder"));
		// Blur iterations are 9 with the hint screen open, fall to between 1 and 8 shortly after
		// Back, and the blur is off once fully wound down.
		Assert.Equal(9, Menu.bl.iterations);
		Do("click Back", "4");
		Assert.True(Shown("mainScreenHolder"));
		Assert.InRange(Menu.bl.iterations, 1, 8);
		Do("20");
		Assert.False(Menu.bl.enabled);
	}

	[Fact]
	public void StartShowsTheLoadingScreenAndFadesTheMusicOut()
	{
		Load(0, 450);
		Do("click Start", "60", "click Hint");
		// After Start, a Hint click no longer opens its screen; the loading component is on, the
		// menu canvas off, and the volume faded to between -100 and -40.
		Assert.False(Shown("hintScreenHolder"));
		Assert.False(Shown("bebPanel"));
		Assert.True(Menu.lc.enabled);
		Assert.False(Menu.GetComponent<Canvas>().enabled);
		Assert.True(Menu.colorOver.transition);
		Assert.InRange(Vol, -100, -40);
	}

	[Theory]
	[InlineData(false, "E", "Escape", "press esc to cancel")]
	[InlineData(true, "JoystickButton0", "JoystickButton1", "press B to cancel")]
	public void GoddessScreenKeepsThePanelAndCancels(bool gamepad, string first, string cancel, string hint)
	{
		Load(0, 400);
		Do("key " + first, "1", "click Goddess", "1");
		Assert.True(Shown("bebPanel"));
		Assert.True(Menu.lc.enabled);
		// The cancel hint, and whether "beb" gets selected, depend on whether the first key came
		// from the keyboard or a gamepad; cancelling always restores the canvas and selects Start.
		Assert.Equal(hint, Menu.backText.text);
		Assert.Equal(gamepad ? "beb" : null, EventSystem.current.currentSelectedGameObject?.name);
		Do("key " + cancel, "1");
		Assert.True(Menu.GetComponent<Canvas>().enabled);
		Assert.False(Menu.lc.enabled);
		Assert.False(Menu.colorOver.transition);
		Assert.Equal("Start", EventSystem.current.currentSelectedGameObject.name);
	}
}
