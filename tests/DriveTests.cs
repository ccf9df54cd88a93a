/*
 * Tests for the car's behaviour in a level, run through the host. Each test reaches a level with
 * GameTest's menu taps, then steps frames with taps, keys, waits or direct moves of the car. It
 * then checks velocities, counts of spawned clones, printed lines and the GUI draws of the last
 * frame. Frames last 1/60 s and forces act on a mass of 1, so each expected velocity can be worked
 * out from those two numbers.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class DriveTests : GameTest {
	/// <summary>
	/// The car's private endPoint field, read by reflection anew on each access.
	/// </summary>
	static Vector2 trackEnd { get { return (Vector2)typeof(Drive).GetField("endPoint", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(car); } }

	[Fact]
	public void CarGetsItsSkinDrivesJumpsAndDrawsTheHud() {
		StartLevel();
		Transform skin = car.transform.FindChild("car2(Clone)");
		Assert.NotNull(skin);
		Assert.Equal(6, ((MeshCollider)car.collider).sharedMesh.vertices.Length);
		Assert.False(car.renderer.enabled);
		// The first five draws of the last frame, in the order they were made.
		Assert.Equal(new[] { "back_button", "Jump button", "Play button", "medal", "0" }, GUI.drawn.ConvertAll(d => d.what).GetRange(0, 5));
		Host.Tap(1000, 400, 30);
		Host.Key(KeyCode.RightArrow, 30);
		float speed = car.rigidbody.velocity.x;
		Assert.True(speed > 5f && car.rigidbody.velocity.y == 0f);
		// Pitch rises linearly with forward speed: at 7.5 units a second it would be 1.5.
		Assert.Equal(1f + speed / 15f, car.audio.pitch, 3);
		// Parallax: the sky clone sits at 0.9 of the car's x and the mountain at 0.8.
		Assert.Equal(car.transform.position.x * 0.9f, Application.objects.Find(o => o.name == "sky(Clone)").transform.position.x, 3);
		Assert.Equal(car.transform.position.x * 0.8f, Application.objects.Find(o => o.name == "mountain(Clone)").transform.position.x, 3);
		Host.Tap(200, 400);
		// One jump frame: a force of 300 × 1.1 = 330 over 1/60 s on a mass of 1 adds 5.5 to the
		// vertical velocity.
		Assert.Equal(300f * 1.1f / 60f, car.rigidbody.velocity.y, 3);
		Assert.Equal(1, Count("JumpSound(Clone)"));
	}

	[Fact]
	public void JumpWaitsOneAndAHalfSeconds() {
		StartLevel();
		Host.Key(KeyCode.LeftArrow, 89);
		Assert.Equal(5.5f, car.rigidbody.velocity.y, 3);
		// The first hold covers frames 0 to 88 and jumps on frame 0. This hold covers frames 89 to
		// 91, and frame 90 (1.5 s at 60 frames a second) adds a second 5.5.
		Host.Key(KeyCode.LeftArrow, 3);
		Assert.Equal(11f, car.rigidbody.velocity.y, 3);
	}

	[Fact]
	public void NoForwardForceUpsideDownOrAtTopSpeed() {
		StartLevel();
		// At an x velocity of 17, a frame of forward input leaves the speed unchanged.
		car.rigidbody.velocity = new Vector3(17f, 0f, 0f);
		Host.Key(KeyCode.RightArrow);
		Assert.Equal(17f, car.rigidbody.velocity.x);
		car.rigidbody.velocity = new Vector3(5f, 0f, 0f);
		// Upside down, forward input adds nothing, yet a car still moving at 5 does not lose.
		car.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
		Host.Key(KeyCode.RightArrow);
		Assert.Equal(5f, car.rigidbody.velocity.x);
		Assert.Equal(Menu.STATE_LEVEL, Menu.state);
	}

	[Fact]
	public void SuddenSpeedChangeShakesTheCamera() {
		StartLevel();
		// Speed jumps from 0 to 9 within one frame.
		car.rigidbody.velocity = new Vector3(9f, 0f, 0f);
		Host.Wait(1);
		Assert.NotEqual(new Vector3(0f, 5f, -20f), Camera.main.transform.position);
	}

	[Fact]
	public void TrackGrowsNearItsEndUntilTheFinishIsPlacedOnce() {
		StartLevel();
		Assert.Equal(2, Count("ground(Clone)"));
		// At 36 short of the end, no ground is added.
		MoveCar(trackEnd.x - 36f, 2f);
		Assert.Equal(2, Count("ground(Clone)"));
		for (float x = trackEnd.x - 34f; x < 800f; x += 20f) {
			MoveCar(x, 2f);
		}
		int grounds = Count("ground(Clone)");
		Assert.True(grounds > 15 && Count("coin(Clone)") > 0 && Count("tree1(Clone)") + Count("tree2(Clone)") + Count("tree3(Clone)") > 0);
		Assert.Equal(0, Count("finish(Clone)"));
		// Once x passes 800, the finish is placed; reaching the end again adds neither a second
		// finish nor more ground.
		MoveCar(801f, 2f);
		MoveCar(trackEnd.x, 2f);
		Assert.Equal(1, Count("finish(Clone)"));
		Assert.Equal(grounds, Count("ground(Clone)"));
	}

	[Fact]
	public void CoinCountsIsSavedAndFliesOff() {
		StartLevel();
		// A coin clone at the car's position, so Hit picks it as the nearest coin.
		GameObject coin = (GameObject)Object.Instantiate(Resources.Load("coin"), car.transform.position, Quaternion.identity);
		Host.Hit("coin");
		Assert.Equal(1, Drive.levelPoints);
		// PlayerPrefs.Save writes each key and value joined by a tab, one pair per line.
		Assert.Contains("totalCoins\t1", System.IO.File.ReadAllText(System.AppContext.BaseDirectory + "PlayerPrefs.txt"));
		Assert.Equal(1, Count("coinSound(Clone)"));
		Assert.True(coin.transform.position.x > car.transform.position.x);
		Host.Wait(18);
		// After 18 frames the coin is destroyed, so its bool conversion is false.
		Assert.False(coin);
	}

	[Fact]
	public void FinishWinsRaisesTheLevelAndShowsTheWinScreen() {
		StartLevel();
		MoveCar(801f, 2f);
		Host.Wait(6);
		Host.Hit("finish");
		Assert.Equal(Menu.STATE_WIN, Menu.state);
		Assert.Equal(2, Menu.level);
		Assert.EndsWith(": event Level, Won, Level nr. 1, 1\nLoad scene Menu\n", printed);
		Host.Wait(1);
		Assert.EndsWith("ShowAd(gamegift)\n", printed);
		Assert.Equal(new[] { "end_you_win_window", "0.1 seconds" }, new[] { GUI.drawn[0].what, GUI.drawn[1].what });
		Assert.True(Drawn("0", new Color(144f / 256f, 212f / 256f, 230f / 256f)));
		TapResultButton();
		Assert.Equal(Menu.STATE_LEVEL, Menu.state);
		// Restart resets every static but keeps the preferences file, and level 2 is still found.
		Restart();
		Assert.Equal(2, Menu.level);
	}

	[Fact]
	public void FlippedAndStillOrFallenCarLoses() {
		StartLevel();
		Host.Wait(10);
		Assert.Equal(Menu.STATE_LEVEL, Menu.state);
		car.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
		Host.Wait(1);
		Assert.Equal(Menu.STATE_LOSE, Menu.state);
		Assert.EndsWith(": event Level, Lost, Level nr. 1, 1\nLoad scene Menu\n", printed);
		Host.Wait(1);
		Assert.Equal("end_level_failed_window", GUI.drawn[0].what);
		TapResultButton();
		// A fall to y −12.5 loses too, and the lose event is again the last line printed.
		MoveCar(0f, -12.5f);
		Assert.EndsWith("Lost, Level nr. 1, 1\nLoad scene Menu\n", printed);
		TapBack();
		Assert.Equal(Menu.STATE_LEVEL, Menu.state);
	}

	[Fact]
	public void BackOrEscapeLeavesForTheLevelScreen() {
		StartLevel();
		TapBack();
		Assert.EndsWith("Load scene Menu\n", printed);
		Host.Tap(1190, 630);
		Host.Wait(1);
		Host.Key(KeyCode.Escape);
		Assert.EndsWith("Load scene Menu\n", printed);
		Assert.Equal(Menu.STATE_LEVEL, Menu.state);
	}
}
