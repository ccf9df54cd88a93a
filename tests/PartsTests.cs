/*
 * Checks three small pieces the game uses: the tiled texture animation inside the coin prefab, the
 * switch that turns that animation on or off, and the helper that draws outlined text.
 */
using UnityEngine;
using Xunit;

public class PartsTests : GameTest {
	[Fact]
	public void AnimatedStepsThroughTheTilesLeftToRightTopRowFirst() {
		GameObject coin = (GameObject)Object.Instantiate(Resources.Load("coin"));
		Animated animated = coin.transform.FindChild("coin").GetComponent<Animated>();
		animated.uvAnimationTileX = 2;
		animated.uvAnimationTileY = 2;
		animated.framesPerSecond = 60f;
		// At 60 fps each Wait moves one tile. On a 2x2 sheet the cycle runs along the top row (y
		// offset 0.5) left then right, then along the bottom row, and the first wait lands on the
		// second tile.
		foreach (Vector2 offset in new[] { new Vector2(0.5f, 0.5f), new Vector2(0f, 0f), new Vector2(0.5f, 0f), new Vector2(0f, 0.5f) }) {
			Host.Wait(1);
			Assert.Equal(offset, animated.renderer.material.GetTextureOffset("_MainTex"));
		}
		Assert.Equal(new Vector2(0.5f, 0.5f), animated.renderer.material.GetTextureScale("_MainTex"));
	}

	[Fact]
	public void EnableAnimatedSwitchesTheChildCoin() {
		GameObject on = (GameObject)Object.Instantiate(Resources.Load("coin"));
		GameObject off = (GameObject)Object.Instantiate(Resources.Load("coin"));
		off.GetComponent<EnableAnimated>().turnOn = false;
		// The switch takes effect on the first frame.
		Host.Wait(1);
		Assert.True(on.transform.FindChild("coin").GetComponent<Animated>().enabled);
		Assert.False(off.transform.FindChild("coin").GetComponent<Animated>().enabled);
	}

	[Fact]
	public void DrawOutlineDrawsFourShiftedCopiesThenTheText() {
		GUIStyle style = new GUIStyle();
		style.normal.textColor = Color.white;
		Color blue = new Color(0f, 0f, 1f);
		GUI.drawn.Clear();
		OGUI.DrawOutline(new Rect(10, 10, 50, 20), "7", style, Color.red);
		// Four copies are drawn shifted by 2 pixels left, right, up and down in the outline
		// colour, then the text is drawn in place in the style's colour.
		float[] xs = { 8, 12, 10, 10, 10 }, ys = { 10, 10, 8, 12, 10 };
		for (int i = 0; i < 5; i++) {
			Assert.Equal(("7", new Rect(xs[i], ys[i], 50, 20), i < 4 ? Color.red : Color.white), GUI.drawn[i]);
		}
		// The optional last colour is used for the text and remains set on the style afterwards;
		// drawn[9] is the fifth draw of this second call.
		OGUI.DrawOutline(new Rect(10, 10, 50, 20), "7", style, Color.red, blue);
		Assert.Equal(blue, GUI.drawn[9].color);
		Assert.Equal(blue, style.normal.textColor);
	}
}
