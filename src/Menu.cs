/*
 * Runs the menu scene as an immediate-mode GUI state machine over full-screen textures with
 * invisible buttons, moving between the main, car, level and upgrade, win, lose and quit screens.
 * Coins, the current level, three upgrade levels and unlock flags live in PlayerPrefs behind
 * static properties, so they survive scene loads and restarts. Start fixes the orientation, opens
 * a shared analytics session, loads textures, builds fonts scaled to screen height and shows ads
 * depending on whether this is the first load and which screen the static state names. OnGUI draws
 * the current state, and Update maps Escape to the same back steps. OGUI draws outlined text by
 * layering offset labels.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

using com.tinylabproductions.google_universal_analytics;

/// <summary>
/// Static fields persist across scene reloads, while instance fields such as textures and styles
/// are rebuilt by each Start.
/// </summary>
public class Menu : MonoBehaviour {
	/// <seealso cref="https://developers.google.com/analytics/devguides/collection/protocol/v1/devguide" />
	private const string KEY_CLIENT_ID = "google-analytics-client-id";
	/// <summary>
	/// Google Universal Analytics Client. Don't make too many of these as this generates a random client ID and stores it in PlayerPrefs which is expensive.
	/// </summary>
	public static Client analytics;
	/// <summary>
	/// Set when Start or OnApplicationPause opens a session; OnApplicationQuit ends a session only
	/// while this is true.
	/// </summary>
	private static bool sessionStarted;
	/// <summary>
	/// Static, so the first-run ad setup in Start happens once per process, not on each return to
	/// the menu scene.
	/// </summary>
	private static bool adShown;
	private static int count = 1;
	/// <summary>
	/// Client ID used for analytics. Will be generated randomly if not already found.
	/// </summary>
	/// <value>The client identifier.</value>
	private static string clientId { get { 
		// A missing key yields the default, which the check below treats as no ID yet; a new
		// random ID is then stored so later launches reuse it.
		var clientId = PlayerPrefs.GetString(KEY_CLIENT_ID, string.Empty);
		if (clientId == string.Empty) {
			clientId = Client.randomClientId;
			PlayerPrefs.SetString(KEY_CLIENT_ID, clientId);
		}
		return clientId;
	} }

	/// <summary>
	/// Closes the session only when one is open and the client exists.
	/// </summary>
	public void OnApplicationQuit() {
		if (sessionStarted && analytics != null) analytics.SessionEnd();
	}

	public void OnApplicationPause(bool pauseStatus) {
		if (analytics == null) return;
		// Backgrounding ends the analytics session and returning starts a new one; the resume sent
		// as each menu loads finds the session running and starts none.
		if (pauseStatus) analytics.SessionEnd();
		else if (!sessionStarted) analytics.SessionStart();
		// Records whether a session is now open, which Start and OnApplicationQuit consult.
		sessionStarted = !pauseStatus;
	}

	Texture mainMenu, rateBtn, moreBtn, yesNo, selectCar, selectLevel, backTexture, medal, youLose, youWin, btnTexture;
	GUIStyle btnStyle, textStyle, levelStyle, coinsStyle, compLvlStyle, jumpCostStyle, accCostStyle, maxSpeedCostStyle;
	String secondsText;
	/// <summary>
	/// Static so it keeps its value while another scene runs; Start reads it to pick which ad to
	/// show and OnGUI starts on that screen.
	/// </summary>
	public static int state = STATE_MAIN;

	bool shown;

	bool[] levelsUnlocked = new bool[16];

	/// <summary>
	/// The cost styles must be built before the refresh calls further down, because those methods
	/// write into them.
	/// </summary>
	void Start() {
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		#region Analytics
		// The client is built only when the static field is empty, so every later menu load reuses
		// the first client and its stored ID.
		if (analytics == null) analytics = new Client(
			trackingId: "UA-XXXXXXXX-X",
			clientId: clientId,
			appName: "Safari Kid Racing",
			appVersion: "quatanex"
			);
		if (!sessionStarted && analytics != null) {
			analytics.SessionStart();
			sessionStarted = true;
		}
		#endregion

		useGUILayout = false;

		yesNo = (Texture)Resources.Load("popup_yes_no");

		moreBtn = (Texture)Resources.Load("more games_button");
		rateBtn = (Texture)Resources.Load("rate button");

		mainMenu = (Texture)Resources.Load("Start window");
		selectCar = (Texture)Resources.Load("Choose car window");
		selectLevel = (Texture)Resources.Load("Choose level window");
		youLose = (Texture)Resources.Load("end_level_failed_window");
		youWin = (Texture)Resources.Load("end_you_win_window");
		btnTexture = (Texture)Resources.Load("SkyTexture");
		backTexture = (Texture)Resources.Load("back_button");
		medal = (Texture)Resources.Load("medal");

		btnStyle = new GUIStyle();
		btnStyle.alignment = TextAnchor.MiddleCenter;
		// Sizes follow screen height: at 1080 pixels this font is 54, the text style 65, the level
		// style 146 and the coins style 108.
		btnStyle.fontSize = Mathf.RoundToInt(Screen.height * 0.05f);
		btnStyle.fontStyle = FontStyle.Bold;
	
		textStyle = new GUIStyle();
		textStyle.normal.textColor = 
			textStyle.active.textColor =
			textStyle.hover.textColor =
			textStyle.focused.textColor =
			new Color(144f/256f, 212f/256f, 230f/256f);
		textStyle.fontSize = Mathf.RoundToInt(Screen.height * 0.06f);
		// Truncates to tenths rather than rounding: a time of 12.37 becomes 123 / 10 = 12.3, shown
		// as "12.3 seconds".
		secondsText = (Mathf.FloorToInt(Drive.levelTime*10) / 10f).ToString() + " seconds";
		textStyle.fontStyle = FontStyle.Bold;

		levelStyle = new GUIStyle();
		levelStyle.normal.textColor = 
			levelStyle.active.textColor =
			levelStyle.hover.textColor =
			levelStyle.focused.textColor =
			Color.white;
		levelStyle.fontSize = Mathf.RoundToInt(Screen.height * 0.135f);
		levelStyle.fontStyle = FontStyle.Bold;

		// Copying keeps the white colors and bold weight of levelStyle with only the size changed.
		coinsStyle = new GUIStyle(levelStyle);
		coinsStyle.fontSize = Mathf.RoundToInt(Screen.height * 0.1f);

		compLvlStyle = new GUIStyle(coinsStyle);
		compLvlStyle.alignment = TextAnchor.LowerRight;
		// Padding pushes the upgrade level number into the lower right corner of each upgrade
		// button.
		compLvlStyle.padding.right = Mathf.RoundToInt(Screen.height * 0.04f);
		compLvlStyle.padding.bottom = Mathf.RoundToInt(Screen.height * 0.08f);

		jumpCostStyle = new GUIStyle(coinsStyle);
		jumpCostStyle.alignment = TextAnchor.MiddleCenter;
		refreshJumpUpgradeState();

		accCostStyle = new GUIStyle(coinsStyle);
		accCostStyle.alignment = TextAnchor.MiddleCenter;
		refreshAccUpgradeState();

		maxSpeedCostStyle = new GUIStyle(coinsStyle);
		maxSpeedCostStyle.alignment = TextAnchor.MiddleCenter;
		refreshMaxSpeedUpgradeState();

		// Level 1 is written as unlocked on every launch; the loop then reads levels 1 to 15,
		// leaving index 0 false.
		PlayerPrefs.SetInt("level1", 1);
		PlayerPrefs.Save();
		for (int i = 1; i < 16; i++) {
			levelsUnlocked[i] = (PlayerPrefs.GetInt("level" + i.ToString(), 0) == 1);
		}

		// On return from a won race a gift ad is shown; the branch below excludes the win state,
		// so a later load shows only this one.
		if (state == STATE_WIN) AdunionIns.Instance.ShowFullScreenAdCs ("gamegift");
		
		// Only the first menu load in a process initialises the ad service, shows the start ad and
		// places the top and bottom banners; later loads show a pause ad unless coming back to a
		// result screen.
		if (!adShown) {
			adShown =  true;
			AdunionIns.Instance.InitAdunionInsCs ();
			AdunionIns.Instance.ShowFullScreenAdCs ("gamestart");
			AdunionIns.Instance.ShowBannerAdCs (AdUnionBannerPos.POS_MID_TOP);
			AdunionIns.Instance.ShowBannerAdCs (AdUnionBannerPos.POS_MID_BOTTOM);
		} else if (state != STATE_LOSE && state != STATE_WIN) AdunionIns.Instance.ShowFullScreenAdCs ("gamepause");
	}

	/// <summary>
	/// Paints the cost white when affordable and red otherwise; with 30 coins and jump level 2, the
	/// cost of 48 shows red.
	/// </summary>
	void refreshJumpUpgradeState() {
		jumpCostStyle.normal.textColor = 
			jumpCostStyle.active.textColor =
			jumpCostStyle.hover.textColor =
			jumpCostStyle.focused.textColor =
				(getUpgradeCost(jumpLevel) <= totalCoins)?Color.white:Color.red;
	}

	void refreshAccUpgradeState() {
		accCostStyle.normal.textColor = 
			accCostStyle.active.textColor =
			accCostStyle.hover.textColor =
			accCostStyle.focused.textColor =
				(getUpgradeCost(accLevel) <= totalCoins)?Color.white:Color.red;
	}

	void refreshMaxSpeedUpgradeState() {
		maxSpeedCostStyle.normal.textColor = 
			maxSpeedCostStyle.active.textColor =
			maxSpeedCostStyle.hover.textColor =
			maxSpeedCostStyle.focused.textColor =
				(getUpgradeCost(maxSpeedLevel) <= totalCoins)?Color.white:Color.red;
	}

	/// <summary>
	/// Every write saves at once, so a compound update such as totalCoins -= cost reads, stores and
	/// flushes in one statement.
	/// </summary>
	public static int totalCoins {
		get { return PlayerPrefs.GetInt ("totalCoins", 0); }
		set { 
			PlayerPrefs.SetInt ("totalCoins", value); 
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Relies on Start having created the analytics client; the car number is sent both as the
	/// label text and as the event value.
	/// </summary>
	void doSelectCar (int carNr)
	{
		Drive.car = carNr;
		analytics.Event(category:"Action", action:"Picked car", label:"Car nr. " + carNr, value: carNr);
		state = STATE_LEVEL;
	}

	/// <summary>
	/// Each button is an unstyled rectangle laid over artwork drawn in the full-screen texture, and
	/// all positions are fractions of the screen size.
	/// </summary>
	void OnGUI() {

		switch (state) {
		case STATE_MAIN:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mainMenu);
			
			// At 1920 by 1080, btnSize is 194.4, so both buttons sit at x = 1686.72, with the rate
			// button at y = 38.88 and the more button at y = 272.16.
			float btnSize = Screen.height * 0.18f;
			Rect rateRect = new Rect(Screen.width - btnSize * 1.2f, btnSize * 0.2f, btnSize, btnSize);
			Rect moreRect = new Rect(Screen.width - btnSize * 1.2f, btnSize * 1.4f, btnSize, btnSize);
			
			GUI.DrawTexture(rateRect, rateBtn);
			GUI.DrawTexture(moreRect, moreBtn);

			if (GUI.Button(rateRect, "", GUIStyle.none)){
				Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.safariracing");
			}
			if (GUI.Button(moreRect, "", GUIStyle.none)){
				Application.OpenURL("http://moregames.example/android?language=en&tag=promo");
			}
                     
			// The start and quit buttons share a centred column 40% of the screen wide, stacked at
			// 30% and 50% of its height.
			if (GUI.Button(new Rect(Screen.width/2 - Screen.width*0.20f, Screen.height*0.3f, Screen.width*0.40f, Screen.height*0.2f), "", GUIStyle.none)) {
				state = STATE_CAR;
			}
			if (GUI.Button(new Rect(Screen.width/2 - Screen.width*0.20f, Screen.height*0.5f, Screen.width*0.40f, Screen.height*0.2f), "", GUIStyle.none)) {
				state = STATE_QUIT;
                		AdunionIns.Instance.ShowFullScreenAdCs ("gameexit");
			}
			break;
		case STATE_QUIT:
		// The dialog's left button returns to the main screen and its right button quits the
		// application.
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), yesNo);
		
		if (GUI.Button(new Rect(Screen.width/2 - Screen.width*0.35f, Screen.height*0.65f, Screen.width*0.30f, Screen.height*0.2f), "", GUIStyle.none)) {
				state = STATE_MAIN;
		}
		if (GUI.Button(new Rect(Screen.width/2 + Screen.width*0.05f, Screen.height*0.65f, Screen.width*0.30f, Screen.height*0.2f), "", GUIStyle.none)) {
				Application.Quit();
		}
		break;
		case STATE_CAR:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), selectCar);
			// The four cars form a two by two grid either side of the centre line; the back button
			// returns to the main screen.
			if (GUI.Button(new Rect(Screen.width/2 - Screen.width*0.28f, Screen.height*0.255f, Screen.width*0.25f, Screen.height*0.23f), "", GUIStyle.none)) {
				doSelectCar(1);
			}
			if (GUI.Button(new Rect(Screen.width/2 + Screen.width*0.03f, Screen.height*0.255f, Screen.width*0.25f, Screen.height*0.23f), "", GUIStyle.none)) {
				doSelectCar(2);
			}
			if (GUI.Button(new Rect(Screen.width/2 - Screen.width*0.28f, Screen.height*0.555f, Screen.width*0.25f, Screen.height*0.23f), "", GUIStyle.none)) {
				doSelectCar(3);
			}
			if (GUI.Button(new Rect(Screen.width/2 + Screen.width*0.03f, Screen.height*0.555f, Screen.width*0.25f, Screen.height*0.23f), "", GUIStyle.none)) {
				doSelectCar(4);
			}
			if (GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.height*0.15f, Screen.height*0.15f), backTexture, GUIStyle.none)) {
				state = STATE_MAIN;
			}
			break;
		case STATE_LEVEL:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), selectLevel);
			// The medal icon is drawn just left of the coin total in the top right corner.
			GUI.DrawTexture(new Rect(Screen.width*0.95f - Screen.height*0.15f - Screen.height*0.22f, Screen.height*0.05f, Screen.height*0.15f, Screen.height*0.15f), medal);
			OGUI.DrawOutline(new Rect(Screen.width*0.95f - Screen.height*0.2f, Screen.height*0.07f, Screen.height*0.2f, Screen.height*0.15f), totalCoins.ToString(), coinsStyle, new Color(153f/256f, 70f/256f, 15f/256f));
			OGUI.DrawOutline(new Rect(Screen.width/2 + Screen.width*0.1f, Screen.height*0.1f, Screen.width*0.4f, Screen.height*0.1f), level.ToString(), levelStyle, new Color(153f/256f, 70f/256f, 15f/256f));

			#region  upgrades
			{
				// Three equal columns start at 5% of the width with a 1.5% gap, so their left
				// edges fall at 5%, 35.5% and 66% of the screen width.
				float btnsWidth = Screen.width*0.29f;
				float btnsHeight = Screen.height*0.37f;
				Color btnsColor = new Color(153f/256f, 70f/256f, 15f/256f);

				Rect btnRect = new Rect(Screen.width*0.05f, Screen.height*0.28f, btnsWidth, btnsHeight);
				float iconSize = btnRect.height*0.25f;
				OGUI.DrawOutline(btnRect, "" + jumpLevel.ToString(), compLvlStyle, btnsColor);
				// The icon sits just below the button, offset left of centre by 2.1 icon widths,
				// and the cost label starts 1.1 icon widths to its right.
				Rect iconRect = new Rect(btnRect.x + btnRect.width/2 - iconSize*2.1f, btnRect.y + btnRect.height, iconSize, iconSize);
				OGUI.DrawOutline(new Rect(iconRect.x + iconRect.width*1.1f, iconRect.y, iconRect.width*2, iconRect.height), getUpgradeCost(jumpLevel).ToString(), jumpCostStyle, btnsColor);
				GUI.DrawTexture(iconRect, medal);
				if (GUI.Button(btnRect, "", GUIStyle.none)) {
					upgradeJump();
				}

				btnRect = new Rect(Screen.width*0.065f + btnsWidth, Screen.height*0.28f, btnsWidth, btnsHeight);
				OGUI.DrawOutline(btnRect, "" + accLevel.ToString(), compLvlStyle, btnsColor);
				iconRect = new Rect(btnRect.x + btnRect.width/2 - iconSize*2.1f, btnRect.y + btnRect.height, iconSize, iconSize);
				OGUI.DrawOutline(new Rect(iconRect.x + iconRect.width*1.1f, iconRect.y, iconRect.width*2, iconRect.height), getUpgradeCost(accLevel).ToString(), accCostStyle, btnsColor);
				GUI.DrawTexture(iconRect, medal);
				if (GUI.Button(btnRect, "", GUIStyle.none)) {
					upgradeAcceleration();
				}

				btnRect = new Rect(Screen.width*0.08f + btnsWidth*2, Screen.height*0.28f, btnsWidth, btnsHeight);
				OGUI.DrawOutline(btnRect, "" + maxSpeedLevel.ToString(), compLvlStyle, btnsColor);
				iconRect = new Rect(btnRect.x + btnRect.width/2 - iconSize*2.1f, btnRect.y + btnRect.height, iconSize, iconSize);
				OGUI.DrawOutline(new Rect(iconRect.x + iconRect.width*1.1f, iconRect.y, iconRect.width*2, iconRect.height), getUpgradeCost(maxSpeedLevel).ToString(), maxSpeedCostStyle, btnsColor);
				GUI.DrawTexture(iconRect, medal);
				if (GUI.Button(btnRect, "", GUIStyle.none)) {
					upgradeMaxSpeed();
				}
			}
			#endregion

			// Loads the race scene; state stays at the level screen while that scene runs.
			if (GUI.Button(new Rect(Screen.width-Screen.height*0.25f, Screen.height*0.75f, Screen.height*0.25f, Screen.height*0.25f), "", GUIStyle.none)) {
				Application.LoadLevel("Level");
			}
			if (GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.height*0.15f, Screen.height*0.15f), backTexture, GUIStyle.none)) {
				state = STATE_CAR;
			}
			break;
		case STATE_LOSE:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), youLose);
			// Retry loads the race scene again; back returns to the level screen.
			if (GUI.Button(new Rect(Screen.width/2 - Screen.width*0.25f, Screen.height*0.6f, Screen.width*0.5f, Screen.height*0.2f), "", GUIStyle.none)) {
				Application.LoadLevel("Level");
			}
			if (GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.height*0.15f, Screen.height*0.15f), backTexture, GUIStyle.none)) {
				state = STATE_LEVEL;
			}
			// Drawn after the buttons, so the time and points appear above them.
			results();
			break;
		case STATE_WIN:
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), youWin);
			results();
			
             	// Both the continue button and the back button lead to the level screen.
             	if (GUI.Button(new Rect(Screen.width*0.3f, Screen.height*0.6f, Screen.width*0.4f, Screen.height*0.2f), "", GUIStyle.none)) {
				state = STATE_LEVEL;
			}
			if (GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.height*0.15f, Screen.height*0.15f), backTexture, GUIStyle.none)) {
				state = STATE_LEVEL;
			}
			break;
		}
	}

	/// <summary>
	/// The screens, as the state field holds them and OnGUI draws them.
	/// </summary>
	public const int STATE_MAIN = 0;
	public const int STATE_CAR = 1;
	public const int STATE_LEVEL = 2;
	public const int STATE_LOSE = 3;
	public const int STATE_WIN = 4;
	public const int STATE_QUIT = 5;

	public static int level {
		get { return PlayerPrefs.GetInt ("cLevel", 1); }
		set { PlayerPrefs.SetInt ("cLevel", value); }
	}
	/// <summary>
	/// Level 1 costs round(0 + 10) = 10, level 2 costs round(25 + 22.97) = 48, and level 3 costs
	/// round(50 + 37.37) = 87.
	/// </summary>
	int getUpgradeCost(int upgradeLevel) {
		return Mathf.RoundToInt((upgradeLevel - 1)*25 + 10*Mathf.Pow(upgradeLevel, 1.2f));
	}

	/// <summary>
	/// Each upgrade starts at 1 on a fresh install; like totalCoins, each is saved at once.
	/// </summary>
	public static int jumpLevel {
		get { return PlayerPrefs.GetInt ("jumpLevel", 1); }
		set { PlayerPrefs.SetInt ("jumpLevel", value); PlayerPrefs.Save(); }
	}

	public static int accLevel {
		get { return PlayerPrefs.GetInt ("accLevel", 1); }
		set { PlayerPrefs.SetInt ("accLevel", value); PlayerPrefs.Save(); }
	}

	public static int maxSpeedLevel {
		get { return PlayerPrefs.GetInt ("maxSpeed", 1); }
		set { PlayerPrefs.SetInt ("maxSpeed", value); PlayerPrefs.Save(); }
	}

	/// <summary>
	/// Spends coins only when the balance covers the cost, then raises the level by one; the other
	/// two upgrade methods follow the same steps.
	/// </summary>
	void upgradeJump() {
		if (totalCoins >= getUpgradeCost(jumpLevel)) {
			totalCoins -= getUpgradeCost(jumpLevel);
			jumpLevel++;
			refreshAllUpgradeStates();
		}
	}

	void upgradeAcceleration() {
		if (totalCoins >= getUpgradeCost(accLevel)) {
			totalCoins -= getUpgradeCost(accLevel);
			accLevel++;
			refreshAllUpgradeStates();
		}
	}

	void upgradeMaxSpeed() {
		if (totalCoins >= getUpgradeCost(maxSpeedLevel)) {
			totalCoins -= getUpgradeCost(maxSpeedLevel);
			maxSpeedLevel++;
			refreshAllUpgradeStates();
		}
	}

	/// <summary>
	/// All three colors are refreshed after any purchase, because the coin total that each one
	/// compares against has changed.
	/// </summary>
	void refreshAllUpgradeStates() {
		refreshAccUpgradeState();
		refreshJumpUpgradeState();
		refreshMaxSpeedUpgradeState();
	}

	private const float COOLDOWN_TIME = 0.5f;
	private float cooldown = COOLDOWN_TIME;

	/// <summary>
	/// The time text is fixed when Start runs, while the points are read again on each draw.
	/// </summary>
	void results() {
		OGUI.DrawOutline(new Rect(Screen.width/2 - Screen.width*0.02f, Screen.height*0.38f, Screen.width*0.4f, Screen.height*0.1f), secondsText, textStyle, new Color(48f/256f, 121f/256f, 143f/256f));
		OGUI.DrawOutline(new Rect(Screen.width/2 - Screen.width*0.02f, Screen.height*0.46f, Screen.width*0.4f, Screen.height*0.1f), Drive.levelPoints.ToString(), textStyle, new Color(48f/256f, 121f/256f, 143f/256f));
	}

	void Update() {
		if (cooldown > 0) cooldown -= Time.deltaTime;
		// Escape steps back from a result screen to levels, from levels to cars, from cars to
		// main, from main to the quit dialog with an exit ad, and from the dialog back to main.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (state == STATE_LOSE || state == STATE_WIN) state = STATE_LEVEL;
			else if (state == STATE_LEVEL) state = STATE_CAR;
			else if (state == STATE_CAR) state = STATE_MAIN;
			else if (state == STATE_MAIN) {
				state = STATE_QUIT;
				AdunionIns.Instance.ShowFullScreenAdCs ("gameexit");
			}
			else state = STATE_MAIN;
		}
	}
}

/// <summary>
/// Shares the style passed in, so any change to its normal text color is seen by every later draw
/// that uses the same style.
/// </summary>
public class OGUI {
	public static void DrawOutline (Rect position, string text, GUIStyle style, Color outColor) {
		// Kept so the fill is drawn in the style's own color and the style is left as it was
		// found.
		Color color = style.normal.textColor;

		style.normal.textColor = outColor;
		// Rect is a value type, so shifting position here never moves the caller's rectangle; the
		// labels land 2 pixels left, right, up and down before the position returns to centre.
		int offset = 2;
		position.x -= offset;
		GUI.Label(position, text, style);
		position.x += offset * 2;
		GUI.Label(position, text, style);
		position.x -= offset;
		position.y -= offset;
		GUI.Label(position, text, style);
		position.y += offset * 2;
		GUI.Label(position, text, style);
		position.y -= offset;

		// Restoring first means the centre label covers the outline in the original color.
		style.normal.textColor = color;
		GUI.Label(position, text, style);
	}

	/// <summary>
	/// Same four offset passes, but the fill uses inColor and the style's normal color is left at
	/// inColor after return.
	/// </summary>
	public static void DrawOutline (Rect position, string text, GUIStyle style, Color outColor, Color inColor) {
		style.normal.textColor = outColor;
		position.x -= 2;
		GUI.Label(position, text, style);
		position.x += 4;
		GUI.Label(position, text, style);
		position.x -= 2;
		position.y -= 2;
		GUI.Label(position, text, style);
		position.y += 4;
		GUI.Label(position, text, style);
		position.y -= 2;

		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
	}
}
