/*
 * Drives the menu through simulated taps, key presses, waits and restarts, then checks the screen
 * state, the saved progress and the lines printed for ads, analytics and scene loads. Each test
 * begins from the setup inherited from GameTest. Tests that seed Menu.totalCoins call Restart so
 * the menu reloads with that total. Most assertions read the tail of printed, so the order of
 * calls before each check matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void MainScreenOpensTheAddressesAndGoesToCarChoice() {
		Assert.Equal(new[] { "Start window", "rate button", "more games_button" }, GUI.drawn.Take(3).Select(d => d.what));
		// Each of these two taps prints one Open URL line, and the assertion below checks that the
		// two lines appear together.
		Host.Tap(1190, 90);
		Host.Tap(1190, 246);
		Assert.Contains("Open URL http://play.google.com/store/apps/details?id=com.example.safariracing\nOpen URL http://moregames.example/android?language=en&tag=promo", printed);
		TapPlay();
		Assert.Equal(Menu.STATE_CAR, Menu.state);
	}

	[Fact]
	public void QuitPromptGoesBackOrQuitsAndEndsTheSession() {
		TapExit();
		Assert.Equal(Menu.STATE_QUIT, Menu.state);
		Assert.EndsWith("ShowAd(gameexit)\n", printed);
		// The left button at this height returns to main; the right button, used below, quits and
		// ends the analytics session.
		Host.Tap(380, 540);
		Assert.Equal(Menu.STATE_MAIN, Menu.state);
		TapExit();
		Host.Tap(900, 540);
		Assert.True(Application.hasQuit);
		Assert.EndsWith(": session end\n", printed);
	}

	[Fact]
	public void CarChoicePicksTheCarAndBackGoesToMain() {
		TapPlay();
		// Picking car 3 also moves straight on to the level screen, so two backs are needed to
		// reach main.
		Host.Tap(440, 480);
		Assert.Equal(3, Drive.car);
		Assert.Equal(Menu.STATE_LEVEL, Menu.state);
		Assert.EndsWith(": event Action, Picked car, Car nr. 3, 3\n", printed);
		TapBack();
		TapBack();
		Assert.Equal(Menu.STATE_MAIN, Menu.state);
	}

	[Fact]
	public void LevelScreenShowsCoinsLevelAndCostsAndStartsTheLevel() {
		Menu.totalCoins = 10;
		Restart();
		ToLevelScreen();
		// One frame lets the level screen draw before drawn is read. With 10 coins, the total and
		// every cost all read 10.
		Host.Wait(1);
		Assert.Equal(new[] { "Choose level window", "medal", "10", "10", "10", "10", "10", "1" }, GUI.drawn.Take(8).Select(d => d.what));
		// The three cost labels, in place and white, under the coin total's height.
		Assert.Equal(3, GUI.drawn.Count(d => d.what == "10" && d.color.Equals(Color.white) && d.rect.height < 70));
		Host.Tap(1190, 630);
		Assert.EndsWith("Load scene Level\n", printed);
		Host.Wait(1);
		Assert.EndsWith(": event Level, Played, Level nr. 1, 1\n", printed);
	}

	[Fact]
	public void UpgradeChargesItsCostAndIsRefusedWithTooFewCoins() {
		Menu.totalCoins = 58;
		Restart();
		ToLevelScreen();
		// At 58 coins the first jump upgrade costs 10, which leaves 48 and raises the jump level
		// to 2.
		TapJumpUpgrade();
		Assert.Equal(48, Menu.totalCoins);
		Assert.Equal(2, Menu.jumpLevel);
		Host.Wait(1);
		Assert.True(Drawn("48", Color.white) && Drawn("10", Color.white));
		TapJumpUpgrade();
		Host.Wait(1);
		Assert.Equal(0, Menu.totalCoins);
		// Only the costs turn red; the coin total keeps its own colour.
		Assert.True(Drawn("87", Color.red) && Drawn("10", Color.red) && !Drawn("10", Color.white) && Drawn("0", Color.white));
		// With 0 coins this tap changes nothing, so coins stay at 0 and accLevel stays at 1.
		Host.Tap(640, 330);
		Assert.Equal(0, Menu.totalCoins);
		Assert.Equal(1, Menu.accLevel);
	}

	[Fact]
	public void EscapeStepsBackOneScreen() {
		Menu.state = Menu.STATE_LOSE;
		foreach (int state in new[] { Menu.STATE_LEVEL, Menu.STATE_CAR, Menu.STATE_MAIN, Menu.STATE_QUIT, Menu.STATE_MAIN }) {
			Host.Key(KeyCode.Escape);
			Assert.Equal(state, Menu.state);
		}
		// The exit ad is shown only when stepping into the quit prompt, so it appears once in the
		// whole chain.
		Assert.Single(printed.Split('\n'), l => l.EndsWith("ShowAd(gameexit)"));
	}

	[Fact]
	public void FirstMenuLoadShowsTheStartAdsAndLaterLoadsThePauseAdButOnResults() {
		Assert.EndsWith("InitAdunionUnity(com.unity3d.player.UnityPlayer.currentActivity)\nAndroid com.ltad.unions.JoyAd4Unity.ShowAd(gamestart)\nAndroid com.ltad.unions.JoyAd4Unity.ShowBannerAd(1)\nAndroid com.ltad.unions.JoyAd4Unity.ShowBannerAd(7)\n", printed);
		StartLevel();
		Host.Key(KeyCode.Escape);
		Host.Wait(1);
		Assert.EndsWith("Load scene Menu\nAndroid com.ltad.unions.JoyAd4Unity.ShowAd(gamepause)\n", printed);
		Host.Tap(1190, 630);
		// Dropping the car loses the level, and the menu load that follows a loss shows no pause
		// ad.
		MoveCar(0f, -13f);
		Host.Wait(1);
		Assert.EndsWith(": event Level, Lost, Level nr. 1, 1\nLoad scene Menu\n", printed);
		AdunionIns.Instance.CloseBannerAdCs();
		AdunionIns.Instance.DestroyAdsCs();
		Assert.EndsWith("Load scene Menu\nAndroid com.ltad.unions.JoyAd4Unity.CloseBannerAd()\nAndroid com.ltad.unions.JoyAd4Unity.DestroyAds()\n", printed);
	}

	[Fact]
	public void AnalyticsKeepsTheClientIdAndEndsTheSessionInTheBackground() {
		string id = PlayerPrefs.GetString("google-analytics-client-id", "");
		Assert.StartsWith("Load scene Menu\nAnalytics " + id + ": client for UA-XXXXXXXX-X, Safari Kid Racing quatanex\nAnalytics " + id + ": session start\n", printed);
		// Pausing ends the session and resuming starts a new one under the same client id.
		Application.Send("OnApplicationPause", true);
		Application.Send("OnApplicationPause", false);
		Assert.EndsWith(id + ": session end\nAnalytics " + id + ": session start\n", printed);
		Application.LoadLevel("Menu");
		Host.Wait(1);
		// A resume with no pause before it prints nothing, so the log still ends with the scene
		// load.
		Application.Send("OnApplicationPause", false);
		Assert.EndsWith(": session start\nLoad scene Menu\n", printed);
		Application.Quit();
		Restart();
		// The client line is printed once per start, and the id stays the same across the restart.
		Assert.Equal(2, printed.Split('\n').Count(l => l == "Analytics " + id + ": client for UA-XXXXXXXX-X, Safari Kid Racing quatanex"));
	}

	[Fact]
	public void ProgressSurvivesARestart() {
		Menu.totalCoins = 10;
		Restart();
		ToLevelScreen();
		TapJumpUpgrade();
		Restart();
		Assert.Equal(2, Menu.jumpLevel);
		Application.Quit();
		Restart();
		// Coins stay at 0 after the 10-coin upgrade, and jump level 2 persists even after a quit.
		Assert.Equal(0, Menu.totalCoins);
		Assert.Equal(2, Menu.jumpLevel);
	}
}
