/*
 * Drives the Game scene's HUD through its public methods and checks dialogs, highlights, buttons,
 * GameData.State, time scale, gold and saved values. Each test loads a fresh scene through Hud,
 * and Program.Wait advances the clock so that frame-delayed effects and tweens can be observed.
 * State reads 1 while playing, 2 while paused or in a dialog, and 3 once the win or over screen is
 * up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests {

	/// <summary>
	/// Loads Game, runs its first frame and returns the new GameScreen, so each call starts from a
	/// freshly started HUD.
	/// </summary>
	static GameScreen Hud() {
		Scene.Start("Game");
		return Scene.Find<GameScreen>();
	}

	[Fact]
	public void StartHidesTheHintsAndShowsTheBalance() {
		GameData.B = string.Empty;
		GameData.Level = 3;
		GameData.IsUseCZ = 1;
		GameData.IsUseClip = 0;
		GameData.State = 2;
		GameData.score = 7;
		GameData.gold = 12;
		// Start moves State from 2 to 1, zeroes score, stamps B because it was empty, and swaps
		// IsUseCZ 1 and IsUseClip 0 to 0 and 1.
		GameScreen hud = Hud();
		Assert.False(hud.m_Mask.enabled || hud.m_CZTS.enabled || hud.m_JZTS.enabled || hud.m_ImageFast.enabled || hud.m_MaskFast.enabled);
		Assert.False(hud.m_ImageClip.enabled || hud.m_MaskClip.enabled || hud.m_ImageLighting.enabled || hud.m_MaskLighting.enabled);
		Assert.Equal(1, GameData.State);
		Assert.Equal(0, GameData.score);
		Assert.NotEqual(string.Empty, GameData.B);
		Assert.Equal(1, GameData.IsUseClip);
		Assert.Equal(0, GameData.IsUseCZ);
		Assert.Equal("", hud.m_LuBi.m_Text.text);
		// The balance label is empty on the first frame and shows the gold, 12, only after one
		// more frame.
		Program.Wait(1 / 60f);
		Assert.Equal("12", hud.m_LuBi.m_Text.text);
		Assert.Equal("12", Scene.Saved("Gold"));
	}

	[Fact]
	public void PauseMenuPausesResumesAndLeaves() {
		Hud();
		GameButtonEvent menu = Scene.Find<GameButtonEvent>();
		menu.PauseGame();
		Assert.True(menu.m_PauseScreen.activeSelf && menu.m_Mask.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(2, GameData.State);
		menu.ResumeGame();
		Assert.False(menu.m_PauseScreen.activeSelf || menu.m_Mask.enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, GameData.State);

		menu.PauseGame();
		GameData.Level = 5;
		menu.ResetGameFrom1();
		Assert.Equal(1, GameData.Level);
		Assert.Equal(1, Time.timeScale);
		Assert.False(menu.m_PauseScreen.activeSelf);

		menu.PauseGame();
		// ResetGame reloads Game on the next frame, so the old menu object is gone and time runs
		// again.
		menu.ResetGame();
		Program.Wait(1 / 60f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.DoesNotContain(menu.gameObject, Engine.Objects);

		foreach (var (leave, level) in new (System.Action<GameButtonEvent>, string)[] {
				(m => m.BackHome(), "BeginScene"), (m => m.RePlayLearn2(), "NewLearn") }) {
			Hud();
			Scene.Find<GameButtonEvent>().PauseGame();
			leave(Scene.Find<GameButtonEvent>());
			Program.Wait(1 / 60f);
			Assert.Equal(level, Application.loadedLevelName);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void DialogsShowAndSetTheState() {
		GameScreen hud = Hud();
		hud.ShowPause();
		Assert.True(hud.m_PauseScreen2.activeSelf && hud.m_Mask.enabled);
		Assert.Equal(2, GameData.State);
		hud.HidePause();
		Assert.False(hud.m_PauseScreen2.activeSelf || hud.m_Mask.enabled);
		Assert.Equal(1, GameData.State);

		hud.ShowBuyScreen();
		Assert.True(hud.m_BuyScreen.activeSelf);
		Assert.Equal(2, GameData.State);
		hud.HideBuyScreen();
		Assert.Equal(1, GameData.State);

		GameData.Level = 7;
		GameData.gold = 10;
		GameData.maxScore = 0;
		GameData.E = "4";
		int wins = GameData.O;
		// With 5 and 2, the labels show 5 and 2, score becomes 3, gold goes from 10 to 13,
		// maxScore from 0 to 7, E gains ~3 and O grows by one.
		hud.ShowWinScreen(5, 2);
		Assert.True(hud.m_WinScreen.activeSelf);
		WinScreen win = hud.m_WinScreen.GetComponent<WinScreen>();
		Assert.Equal("5", win.m_HelpNum.m_Text.text);
		Assert.Equal("2", win.m_Num.m_Text.text);
		Assert.Equal("13", hud.m_LuBi.m_Text.text);
		Assert.Equal("13", Scene.Saved("Gold"));
		Assert.Equal(3, GameData.score);
		Assert.Equal(7, GameData.maxScore);
		Assert.Equal(3, GameData.State);
		Assert.Equal("4~3", GameData.E);
		Assert.Equal(wins + 1, GameData.O);

		// After a win, the buy dialog leaves State at 3 instead of returning it to 1.
		hud.ShowBuyScreen();
		hud.HideBuyScreen();
		Assert.Equal(3, GameData.State);

		hud = Hud();
		hud.ShowOverScreen(1);
		OverScreen over = hud.m_OverScreen.GetComponent<OverScreen>();
		Assert.True(hud.m_OverScreen.activeSelf);
		Assert.Equal(new[] { false, true }, over.m_Tips.Select(t => t.activeSelf));
		Assert.Equal(3, GameData.State);

		hud = Hud();
		// Past level 60, the win shows m_TongScreen; HideTong then resets Level to 1, saves it and
		// loads BeginScene.
		GameData.Level = 61;
		hud.ShowWinScreen(5, 2);
		Assert.True(hud.m_TongScreen.activeSelf);
		Assert.False(hud.m_WinScreen.activeSelf);
		hud.HideTong();
		Program.Wait(1 / 60f);
		Assert.Equal(1, GameData.Level);
		Assert.Equal("1", Scene.Saved("Level"));
		Assert.Equal("BeginScene", Application.loadedLevelName);
	}

	[Fact]
	public void PowerUpsToggleTheirHighlights() {
		GameScreen hud = Hud();
		hud.ClearHinder();
		Assert.True(hud.m_MaskClearHinder.enabled && hud.m_ImageClearHinder.enabled);
		// Hinder switches the clear-hinder highlight off, Clip and Lightning switch the hinder
		// image off, and a second Clip or Lightning turns its own highlight off again.
		hud.Hinder();
		Assert.False(hud.m_MaskClearHinder.enabled || hud.m_ImageClearHinder.enabled);
		Assert.True(hud.m_MaskHinder.enabled && hud.m_ImageHinder.enabled);
		hud.Clip();
		Assert.False(hud.m_ImageHinder.enabled);
		Assert.True(hud.m_MaskClip.enabled && hud.m_ImageClip.enabled);
		hud.Clip();
		Assert.False(hud.m_MaskClip.enabled || hud.m_ImageClip.enabled);
		hud.Hinder();
		Assert.True(hud.m_ImageHinder.enabled);

		hud.Lightning();
		Assert.True(hud.m_MaskLighting.enabled && hud.m_ImageLighting.enabled);
		Assert.False(hud.m_ImageHinder.enabled);
		hud.Lightning();
		Assert.False(hud.m_MaskLighting.enabled || hud.m_ImageLighting.enabled);

		hud.Fast();
		Assert.True(hud.m_ImageFast.enabled);
		Assert.False(hud.m_Fast.interactable);
		hud.OverFast();
		Assert.False(hud.m_ImageFast.enabled);
		Assert.True(hud.m_Fast.interactable);
	}

	[Fact]
	public void HandPointsAtTheTargetAndComesBack() {
		GameScreen hud = Hud();
		hud.ShowUseCZ(new Vector3(1, 2, 0));
		Assert.True(hud.m_Mask.enabled && hud.m_CZTS.enabled);
		Assert.True(hud.m_Hand.gameObject.activeSelf && hud.m_HandClick.gameObject.activeSelf);
		// For target (1,2,0) the hand starts at (-260,-520,0) and reaches (100,170,0) after 1.55
		// s.
		Assert.Equal(new Vector3(-260, -520, 0), hud.m_Hand.transform.position);
		Program.Wait(1.55f);
		Assert.Equal(new Vector3(100, 170, 0), hud.m_Hand.transform.position);
		// The first HideHand only sends the hand back over 1.5 s; the second hides hand, click,
		// hint and mask and sets State 1.
		hud.HideHand();
		Assert.True(hud.m_Hand.gameObject.activeSelf);
		Program.Wait(1.5f);
		Assert.Equal(new Vector3(-260, -520, 0), hud.m_Hand.transform.position);
		hud.HideHand();
		Assert.False(hud.m_Hand.gameObject.activeSelf || hud.m_HandClick.gameObject.activeSelf || hud.m_CZTS.enabled || hud.m_Mask.enabled);
		Assert.Equal(1, GameData.State);

		hud.ShowUseClip(new Vector3(-1, 0, 0));
		Assert.True(hud.m_JZTS.enabled);
		// For target (-1,0,0) the start mirrors to x 260 and the end is (-100,-30,0).
		Assert.Equal(new Vector3(260, -520, 0), hud.m_Hand.transform.position);
		Program.Wait(1.55f);
		Assert.Equal(new Vector3(-100, -30, 0), hud.m_Hand.transform.position);
	}

	[Fact]
	public void MusicPlaysAcrossScenesAndTheSoundButtonPausesIt() {
		BeginScene.IsPlay = true;
		GameScreen hud = Hud();
		AudioSource music = Scene.Find<AudioSource>();
		Assert.True(music.isPlaying);
		Scene.Start("NewLearn");
		Scene.Start("Game");
		// Going to NewLearn and back keeps a single Audio object and the same source playing.
		Assert.Single(Engine.Objects, o => o.GetComponent<Audio>() != null);
		Assert.True(music.isPlaying);

		hud = Scene.Find<GameScreen>();
		// PlaySound toggles the music and mirrors the result in BeginScene.IsPlay.
		hud.PlaySound();
		Assert.False(music.isPlaying);
		Assert.False(BeginScene.IsPlay);
		hud.PlaySound();
		Assert.True(music.isPlaying);
		Assert.True(BeginScene.IsPlay);
	}
}
