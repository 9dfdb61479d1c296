/*
 * Exercises the start-up and per-frame behavior of the loading and main scenes: restoring prefs,
 * localization, back-key navigation, purchases, sound fades, the ad banner, star-based unlocking,
 * idle animations, effect volume and tutorial text. Each test loads a scene through Play.Start or
 * PlayerLoop.LoadLevel, then drives it with frames, keys or direct calls. Results are read from
 * components, PlayerPrefs, reflected private fields, or GUI.drawn, which records every draw call
 * as a string of call name, rectangle and content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingScreenDrawsTheDeviceLanguageAndLoadsTheMainScene()
	{
		// LANG is process-wide, so it is saved and restored in finally; de_DE makes the loading
		// screen pick German and store de as the language.
		string lang = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
		try
		{
			PlayerPrefs.DeleteAll();
			Scenes.Register();
			PlayerLoop.LoadLevel(Scenes.Loading);
			Play.Frame();
			Assert.Contains("Label (0, 0, 800, 1280) Wird geladen...", GUI.drawn);
			Assert.Contains("DrawTexture (150, 1140, 590, 103) (none)", GUI.drawn);
			Assert.Equal("de", PlayerPrefs.GetString("Language"));
			// Three more frames are enough for the loading scene to switch to Main.
			Play.Frames(3);
			Assert.Equal(Scenes.Main, PlayerLoop.loadedLevel);
			Assert.NotNull(GameObject.Find("Main Camera").GetComponent<GUIManager>());
		}
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}

	[Fact]
	public void StartUpRestoresSettingsProgressLanguageAndPlayedLevels()
	{
		GUIManager gui = Play.Start(() =>
		{
			PlayerPrefs.SetInt("MusicSetting", 0);
			PlayerPrefs.SetInt("WaterSpawners", 7);
			PlayerPrefs.SetString("Language", "fr");
			PlayerPrefs.SetString("Name", "Ana");
			PlayerPrefs.SetInt("Stars1.0", 3);
			PlayerPrefs.SetString("MyPlayed_0_Name", "Cave");
			PlayerPrefs.SetInt("MyPlayed_Cave_stars", 2);
		});
		// MusicSetting 0 mutes Song, while with no FXSetting stored the effect sounds such as
		// BlockSlide stay at 1.
		Assert.Equal(0f, Play.Sound("Song").volume);
		Assert.Equal(1f, Play.Sound("BlockSlide").volume);
		Assert.Equal(7, Play.Controller.GetComponent<gameController>().WaterSpawners);
		Assert.Equal("Ana", gui.Name);
		Assert.Equal("French", gui.Language);
		Assert.Equal("Mur", gui.ObjectList.First(o => o.PrefabName == "Block").ButtonLabel);
		Assert.Equal("Bouton bleu + Porte", gui.ObjectList.First(o => o.PrefabName == "WaterWallButton").ButtonLabel);
		Assert.Equal(3, Play.Field<int[]>(gui, "Chapter1Stars")[0]);
		// GetInt returns 0 for a missing key, so -1 shows that start-up wrote chapter 4 as locked.
		Assert.Equal(-1, PlayerPrefs.GetInt("Stars4.0"));
		Assert.Equal("Cave", Assert.Single(gui.myPlayedLevelList).LevelName);
		Assert.Equal(2, gui.myPlayedLevelList[0].numStars);
		Assert.Equal(0, gui.id);
		Assert.Equal(1.6666666f, Camera.main.aspect);
		Assert.Equal(15f, GameObject.Find("Grid").transform.position.z);
		Assert.Equal("YOUR_FREE_VERSION_BILLING_PUBLIC_KEY", IABAndroid.publicKey);
		Assert.True(FacebookAndroid.initialized);

		// a language file that ends with a newline
		TextAsset english = (TextAsset)Resources.Load("English");
		string text = english.text;
		english.text = text + "\n";
		try
		{
			gui = Play.Start(() => PlayerPrefs.SetString("Language", "en"));
			Assert.Equal("Wall", gui.ObjectList.First(o => o.PrefabName == "Block").ButtonLabel);
		}
		finally { english.text = text; }
	}

	[Fact]
	public void LanguageKeysReloadTheDictionary()
	{
		GUIManager gui = Play.Start();
		// One frame per key: R loads Chinese, U loads Russian and G loads English again, and the
		// welcome string follows the reload.
		Play.Frame(KeyCode.R);
		Assert.Equal("墙", gui.languageDictionary["Wall"]);
		Play.Frame(KeyCode.U);
		Assert.Equal("Стена", gui.languageDictionary["Wall"]);
		Play.Frame(KeyCode.G);
		Assert.Equal("Wall", gui.languageDictionary["Wall"]);
		Assert.Equal("Let us know how we can tailor this game for you!", gui.WelcomeString);
	}

	[Fact]
	public void BackKeyGoesBackAndQuitsOnHome()
	{
		GUIManager gui = Play.Start();
		// Each entry is the view before Escape, the expected view and the expected time scale.
		// Victory starts at time scale 0 and the others at 1, so the check shows whether each step
		// sets the scale or keeps it.
		var back = new[] { ("Options", "Home", 1f), ("PlaySelect", "Home", 1f), ("LevelSelect", "PlaySelect", 0f), ("OriginalPause", "Play", 1f), ("Play", "OriginalPause", 0f), ("Credits", "Options", 0f), ("Victory", "LevelSelect", 0f) };
		foreach (var (from, to, timeScale) in back)
		{
			Time.timeScale = from == "Victory" ? 0 : 1;
			gui.View = from;
			Play.Frame(KeyCode.Escape);
			Assert.Equal(to, gui.View);
			Assert.Equal(timeScale, Time.timeScale);
		}
		// Escape on all of those views leaves quit unset; only Escape on Home sets it.
		Assert.False(PlayerLoop.quit);
		gui.View = "Home";
		Play.Frame(KeyCode.Escape);
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void PurchasesAddWaterUnlockLevelsOrCancel()
	{
		GUIManager gui = Play.Start(() => PlayerPrefs.SetInt("WaterSpawners", 1));
		gameController game = Play.Controller.GetComponent<gameController>();
		// Starting from 1, the expected totals mean small adds 10, medium adds 25 and large adds
		// 150, while infinite sets -100. Each purchase is consumed, which clears checkPurchase and
		// empties Purchase.
		foreach (var (pack, water) in new[] { ("small_pack", 11), ("medium_pack", 36), ("large_pack", 186), ("infinite_pack", -100) })
		{
			PlayerPrefs.SetString("Purchase", pack);
			gui.checkPurchase = true;
			Play.Frame();
			Assert.Equal(water, game.WaterSpawners);
			Assert.Equal(water, PlayerPrefs.GetInt("WaterSpawners"));
			Assert.False(gui.checkPurchase);
			Assert.Equal("", PlayerPrefs.GetString("Purchase"));
		}
		PlayerPrefs.SetString("Purchase", "buy_all_levels");
		gui.checkPurchase = true;
		Play.Frame();
		// Unlocking writes 0 into Stars3.19; Canceled clears the flag and leaves the water count
		// at -100.
		Assert.Equal(0, PlayerPrefs.GetInt("Stars3.19"));
		PlayerPrefs.SetString("Purchase", "Canceled");
		gui.checkPurchase = true;
		Play.Frame();
		Assert.False(gui.checkPurchase);
		Assert.Equal(-100, game.WaterSpawners);
	}

	[Fact]
	public void SteamAndIceSoundsFadeOut()
	{
		GUIManager gui = Play.Start();
		gui.SteamSetting = 0.5f;
		gui.CondenseSetting = 1;
		Play.Frames(2);
		// Two frames take Steam from 0.5 to 0.45 and Ice, set through CondenseSetting, from 1 to
		// 0.95, which is 0.025 per frame. After 60 more frames both reach 0, and SteamSetting
		// stops at 0 rather than going negative.
		Assert.Equal(0.45f, Play.Sound("Steam").volume, 3);
		Assert.Equal(0.95f, Play.Sound("Ice").volume, 3);
		Play.Frames(60);
		Assert.Equal(0f, gui.SteamSetting);
		Assert.Equal(0f, Play.Sound("Steam").volume);
		Assert.Equal(0f, Play.Sound("Ice").volume);
	}

	[Fact]
	public void BannerShowsOnTheVictoryViewOnly()
	{
		GUIManager gui = Play.Start();
		gui.View = "Victory";
		Play.Frames(5);
		Assert.True(AdmobAd.Instance().bannerShown);
		gui.View = "Play";
		Play.Frames(5);
		Assert.False(AdmobAd.Instance().bannerShown);
	}

	[Fact]
	public void ProgressRulesCountStarsAndUnlockChapters()
	{
		// Three stars on all 20 levels of chapters 1 and 2 and on the first 10 of chapter 3 give
		// 60 + 60 + 30 = 150. That opens the first level of chapter 4 but not of chapter 5, and
		// chapter 3 levels from 10 on stay at -1.
		GUIManager gui = Play.Start(() => { for (int i = 0; i < 20; i++) { PlayerPrefs.SetInt("Stars1." + i, 3); PlayerPrefs.SetInt("Stars2." + i, 3); PlayerPrefs.SetInt("Stars3." + i, i < 10 ? 3 : -1); } });
		Assert.Equal(150, Play.Field<int>(gui, "TotalStars"));
		Assert.Equal(0, Play.Field<int[]>(gui, "Chapter4Stars")[0]);
		Assert.Equal(-1, Play.Field<int[]>(gui, "Chapter5Stars")[0]);
		Assert.Equal(-1, Play.Field<int[]>(gui, "Chapter3Stars")[10]);
		// unlockAllLevels turns the locked chapter 3 entries into 0 in both the field and the
		// prefs, keeps earned stars, and leaves Stars4.1 at -1.
		gui.unlockAllLevels();
		Assert.Equal(0, Play.Field<int[]>(gui, "Chapter3Stars")[10]);
		Assert.Equal(0, PlayerPrefs.GetInt("Stars3.10"));
		Assert.Equal(3, PlayerPrefs.GetInt("Stars3.0"));
		Assert.Equal(-1, PlayerPrefs.GetInt("Stars4.1"));

		// Two stars on every chapter 3 level give 60 + 60 + 40 = 160, which opens only the first
		// level of chapter 5.
		gui = Play.Start(() => { for (int i = 0; i < 20; i++) { PlayerPrefs.SetInt("Stars1." + i, 3); PlayerPrefs.SetInt("Stars2." + i, 3); PlayerPrefs.SetInt("Stars3." + i, 2); } });
		Assert.Equal(160, Play.Field<int>(gui, "TotalStars"));
		Assert.Equal(0, Play.Field<int[]>(gui, "Chapter5Stars")[0]);
		Assert.Equal(-1, Play.Field<int[]>(gui, "Chapter5Stars")[1]);
	}

	[Fact]
	public void IdleAnimationPlaysTwiceThenARandomOne()
	{
		GUIManager gui = Play.Start();
		// Assert.Equal compares array contents here. Anim stays the same for two calls while
		// WasIdle counts 1 and 2; the third call resets WasIdle to 0 and picks another animation.
		int[] idle = gui.Anim;
		gui.GetNextAnim();
		Assert.Equal(idle, gui.Anim);
		Assert.Equal(1, gui.WasIdle);
		gui.GetNextAnim();
		Assert.Equal(2, gui.WasIdle);
		gui.GetNextAnim();
		Assert.Equal(0, gui.WasIdle);
		Assert.NotEqual(idle, gui.Anim);
	}

	[Fact]
	public void FXVolumeFollowsTheSetting()
	{
		GUIManager gui = Play.Start(() => PlayerPrefs.SetInt("FXSetting", 0));
		// With FXSetting 0 every listed effect sound is silent while Song plays at 0.8; Steam and
		// Ice are left out because their volumes follow their own fades.
		Assert.All(Scenes.Sounds.Except(new[] { "Song", "Steam", "Ice" }), s => Assert.Equal(0f, Play.Sound(s).volume));
		Assert.Equal(0.8f, Play.Sound("Song").volume);
		gui.FXSetting = 1;
		gui.adjustFX(1);
		Assert.All(Scenes.Sounds.Except(new[] { "Song", "Steam", "Ice" }), s => Assert.Equal(1f, Play.Sound(s).volume));
	}

	[Fact]
	public void TutorialHintIsLocalizedAndOutlined()
	{
		GUIManager gui = Play.Start(() => PlayerPrefs.SetString("Language", "es"));
		GUI.drawn.Clear();
		// The Spanish hint is drawn nine times, at (20, 60) and at one-pixel offsets such as (21,
		// 61), which forms the outline. Font size 50 and a white color are left set afterwards.
		gui.showTutorialString(3, 4);
		string hint = "¡Un bloque de hielo pegado al chicle no se puede mover!";
		Assert.Equal(9, GUI.drawn.Count(d => d.EndsWith(hint)));
		Assert.Contains("Label (20, 60, 200, 600) " + hint, GUI.drawn);
		Assert.Contains("Label (21, 61, 200, 600) " + hint, GUI.drawn);
		Assert.Equal(50, GUI.skin.label.fontSize);
		Assert.Equal(Color.white, GUI.color);
		GUI.drawn.Clear();
		gui.showTutorialString(2, 5);
		// For (2, 5) nine labels are still drawn, each with zero width and height and empty text.
		Assert.Equal(9, GUI.drawn.Count(d => d.EndsWith(", 0, 0) ")));
		// Both outline helpers draw eight labels for Go at (10, 10) sized 5 by 5, one of them
		// shifted to (8, 12).
		foreach (Action<string> outline in new Action<string>[] { w => gui.WhiteChapterOutline(w, 10, 10, 5, 5), w => gui.WhiteButtonOutline(w, 10, 10, 5, 5) })
		{
			GUI.drawn.Clear();
			outline("Go");
			Assert.Equal(8, GUI.drawn.Count);
			Assert.Contains("Label (8, 12, 5, 5) Go", GUI.drawn);
		}
	}
}
