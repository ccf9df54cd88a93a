/*
 * Drives the player's car through a level that is generated as it is driven. Update spawns a new
 * tilted ground platform whenever the car nears the end of the last one, and scatters coins, ball
 * obstacles and trees along it. Once the car passes mapLength, a finish platform is placed
 * instead. Touch halves or arrow keys push or lift the rigidbody, triggers count coins and detect
 * the finish, and flipping over or falling ends the run, each outcome setting Menu.state before
 * loading the Menu scene.
 */
using UnityEngine;

public class Drive : MonoBehaviour {
	/// <summary>
	/// Highest allowed end height for a generated platform; generateNextPlatform retries until the
	/// end lies between 0 and this value.
	/// </summary>
	const int maxTop = 17;
	/// <summary>
	/// Per-step coin chance in placeCoin, checked every gap units along a platform.
	/// </summary>
	const float chance = 0.3f;
	const int gap = 10;
	/// <summary>
	/// tgap and tchance set how often the car's position is sampled into tCoords.
	/// </summary>
	const int tgap = 10;
	const float tchance = 0.3f;
	GameObject sky, mountains;
	public static int levelPoints;
	float zPos;
	float xRot,yRot;
	float originY;
	GameObject goSkin;
	public static int car = 1;
	/// <summary>
	/// Tilt in degrees of the most recent generated platform; Update uses it to size the gap before
	/// the next one.
	/// </summary>
	float lift=-1;
	/// <summary>
	/// Far end of the most recent platform; both generation and the finish placement start from it.
	/// </summary>
	Vector2 endPoint = new Vector2(25f, 6f);
	/// <summary>
	/// map gains one braces-wrapped row per generated platform and tCoords one per sampled car
	/// position.
	/// </summary>
	string map = string.Empty;
	string coinCoords = string.Empty;
	string tCoords = string.Empty;
	/// <summary>
	/// X position at which the next tCoords sample is considered; advanced by tgap each time.
	/// </summary>
	int nextT=gap;
	
	/// <summary>
	/// Signed speed (negative when moving left) and time in the level, shared with other scripts.
	/// </summary>
	public static float speed;
	public static float levelTime;
	
	Texture backTexture, playTexture, jumpTexture;
	
	// Use this for initialization
	void Start () {
		// Starting z and x/y rotation are stored so Update can pin the car to this plane and only
		// let it roll around z.
		zPos = transform.position.z;
		xRot = transform.localEulerAngles.x;
		yRot = transform.localEulerAngles.y;
		coinsStyle = new GUIStyle();
		coinsStyle.normal.textColor = coinsStyle.active.textColor = coinsStyle.hover.textColor = coinsStyle.focused.textColor = Color.white;
		coinsStyle.fontSize = Mathf.RoundToInt(Screen.height*0.1f);
		coinsStyle.fontStyle = FontStyle.Bold;
		medal = (Texture)Resources.Load("medal");
		levelTime = 0f;
		levelPoints = 0;
		backTexture = (Texture)Resources.Load("back_button");
		playTexture = (Texture)Resources.Load("Play button");
		jumpTexture = (Texture)Resources.Load("Jump button");
		// Camera shake jitters around this height.
		originY=Camera.main.transform.position.y;
		if(Menu.analytics != null){
			Menu.analytics.Event("Level","Played", "Level nr. "+Menu.level, Menu.level);
		}
		Instantiate(Resources.Load("ground"));
			sky = (GameObject)Instantiate(Resources.Load("sky"));
			mountains = (GameObject)Instantiate(Resources.Load("mountain"));
	}
	/// <summary>
	/// Places coins from a fixed coordinate table, raised 1.2 units, with their Animated spin
	/// turned off.
	/// </summary>
	void loadCoins(){
		double[,] coins = Levels.TEMP_COINS;
		for(int i=0; i<coins.GetLength(0);i++){
			GameObject coin = (GameObject)Instantiate(Resources.Load("coin"), new Vector3((float)coins[i,0],(float)coins[i,1]+1.2f,(float)coins[i,2]), Quaternion.identity);
			coin.transform.FindChild("coin").GetComponent<Animated>().enabled = false;
		}
	}
	void loadTrees(){
		double[,] trees = Levels.TEMP_TREES;
		for(int i = 0; i<trees.GetLength(0); i++){
			// Random.Range with int arguments excludes the top, so the prefab is tree1 to tree3;
			// each is scaled 1 to 3 times.
			GameObject tree = (GameObject)Instantiate(Resources.Load("tree"+Random.Range(1,4)), new Vector3((float)trees[i,0], (float)trees[i,1]-0.5f,14f), Quaternion.identity);
			tree.transform.localScale = Vector3.one*(Random.value*2f+1f);
		}
	}
	void OnTriggerEnter(Collider other){
		// A coin counts toward both the saved total and this run's score, and FadeOut animates it
		// away before destroying it.
		if(other.CompareTag("coin")){
			Menu.totalCoins++;
			levelPoints++;
			Instantiate(Resources.Load("coinSound"));
			other.gameObject.AddComponent<FadeOut>();
		}
		// Reaching the finish records a win and advances Menu.level before the menu scene loads.
		if(other.CompareTag("finish")){
			Menu.state=Menu.STATE_WIN;
			if(Menu.analytics != null){
				Menu.analytics.Event("Level","Won", "Level nr. "+Menu.level, Menu.level);
			}
			Menu.level++;
			Application.LoadLevel("Menu");
		}
	}
	/// <summary>
	/// Builds a level from a table whose rows are scale, x, y and tilt angle, then puts the finish
	/// 25 units past the computed end of the last row.
	/// </summary>
	private void loadLevel(int _level){
		double[,] temp = Levels.getLevel(_level);
		for(int i=0;i<temp.GetLength(0);i++){
			GameObject platform = (GameObject)Instantiate(Resources.Load("ground"));
			platform.transform.position = new Vector3((float)temp[i,1],(float)temp[i,2],0f);
			platform.transform.localEulerAngles = new Vector3(0f,0f,(float)temp[i,3]);
			platform.transform.localScale = new Vector3((float)temp[i,0],1.8f,1f);
			if(i==temp.GetLength(0)-1){//this is the last platform, let's calculate where to place the end!
				endPoint = new Vector2((float)temp[i,1],(float)temp[i,2]);
				//calculate how to move to new place!
				float tempLength = 50f*(float)temp[i,0];
				// A platform is 50 units long per unit of scale.
				float xV = tempLength*Mathf.Cos(Mathf.Deg2Rad*Mathf.Abs((float)temp[i,3]))/2f;
				float yV = tempLength*Mathf.Sin(Mathf.Deg2Rad*(float)temp[i,3]);
				endPoint += new Vector2(xV,yV);
			}
		}
		GameObject finishPlatform = (GameObject)Instantiate(Resources.Load("finish"));
		finishPlatform.transform.position = new Vector3(endPoint.x+25f, endPoint.y-1f,0f);
	}
	void OnGUI(){
		// Set every frame so the screen stays on during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		useGUILayout = false;
		if(GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.05f, Screen.height*0.15f, Screen.height*0.15f), backTexture, GUIStyle.none)){
			Menu.state = Menu.STATE_LEVEL;
			Application.LoadLevel("Menu");
		}
		// Jump and play buttons are only drawn; their clicks are ignored, and input comes from the
		// screen halves read by jump and goForward.
		GUI.Button(new Rect(Screen.width*0.05f, Screen.height*0.8f, Screen.height*0.15f, Screen.height*0.15f), jumpTexture, GUIStyle.none);
		GUI.Button(new Rect(Screen.width*0.95f-Screen.height*0.15f, Screen.height*0.8f, Screen.height*0.15f, Screen.height*0.15f), playTexture, GUIStyle.none);
		GUI.DrawTexture(new Rect(Screen.width*0.95f-Screen.height*0.15f-Screen.height*0.22f, Screen.height*0.05f, Screen.height*0.15f, Screen.height*0.15f), medal);
		OGUI.DrawOutline(new Rect(Screen.width*0.95f-Screen.height*0.2f, Screen.height*0.07f, Screen.height*0.2f, Screen.height*0.15f), levelPoints.ToString(), coinsStyle, new Color(153/256f, 70/256f,15/256f));
	}
	/// <summary>
	/// True while any touch is on the right half of the screen or the right arrow is held.
	/// </summary>
	bool goForward{get{
			foreach(Touch touch in Input.touches){
				if(touch.position.x>Screen.width/2){
					return true;
				}
			}
			if(Input.GetKey(KeyCode.RightArrow)){
				return true;
			}
			return false;
		}}
	/// <summary>
	/// A touch on the left half, including the exact middle, or the left arrow means jump.
	/// </summary>
	bool jump{get{
			foreach(Touch touch in Input.touches){
				if(touch.position.x<=Screen.width/2){
					return true;
				}
			}
			if(Input.GetKey(KeyCode.LeftArrow)){
				return true;
			}
			return false;
		}}
	
	public void OnApplicationQuit(){
		if(Menu.analytics != null){
			Menu.analytics.SessionEnd();
		}
	}
	/// <summary>
	/// Spawns one ground platform of random length and tilt starting at startPoint, records it in
	/// map, moves endPoint to its far end and fills it with pickups.
	/// </summary>
	private void generateNextPlatform(Vector2 startPoint){
		GameObject platform = (GameObject)Instantiate(Resources.Load("ground"));
		float tempLift = -1;
		float tempLength = 0;
		float yOffset = 0f;
		float rScale = 1f;
		
		// Retries until the far end height is between 0 and maxTop. E.g. start y 5, scale 1, lift
		// 10 degrees: yOffset = -50·sin 10° ≈ -8.68, horizontal length 50·cos 10° ≈ 49.24, end y ≈
		// 13.68, which is accepted.
		while(tempLift<0||tempLift>maxTop){
			// Scale range widens by 1% and tilt range by 2 degrees each way per level.
			rScale = Random.Range(1f-Menu.level*0.01f,1f+Menu.level*0.01f);
			tempLength = 50f*rScale;
			if(Random.value>0.5f){
				lift = Random.Range(0, 10+Menu.level*2);
			}else{
				lift = Random.Range(-10-Menu.level*2, 0);
				tempLength = 50f*rScale;
			}
			yOffset = -tempLength*Mathf.Sin(Mathf.Deg2Rad*lift);
			tempLength *= Mathf.Cos(Mathf.Abs(Mathf.Deg2Rad*lift));
			tempLift = startPoint.y-yOffset;
		}
		// Center sits halfway between the two ends in x and y, lowered by 6 units.
		platform.transform.position = new Vector3(startPoint.x+tempLength/2f, tempLift-6f+yOffset/2f, 0f);
		platform.transform.localEulerAngles = new Vector3(0f,0f,lift);
		platform.transform.localScale = new Vector3(rScale,1.8f,1f);
		map+= "{"+string.Format("{0:#,###.##}, {1:#,###.##}, {2:#,###.##}, {3:#,###.##}",rScale,platform.transform.position.x, platform.transform.position.y, lift)+ "},\n";
		endPoint = new Vector2(startPoint.x+tempLength, tempLift);
		
		placeCoin(startPoint,endPoint);
	}
	/// <summary>
	/// Grows by 100 per level; e.g. level 3 gives 1000.
	/// </summary>
	int mapLength {
		get {
			return 700+Menu.level*100;
		}
	}
	void placeCoin(Vector2 startPoint, Vector2 endPoint){
		float xPosition;
		float length;
		length=endPoint.x-startPoint.x;
		float height;
		height=endPoint.y-startPoint.y;
		// Steps from start to end x in units of gap, placing items relative to the straight line
		// between the two points.
		for(xPosition = startPoint.x; xPosition <endPoint.x; xPosition+=gap){
			// A coin appears on 30% of steps, 4 to 7 units below the line.
			if(Random.value<chance){
				float progress = (xPosition-startPoint.x)/(length);
				float yPos = progress*(height)+startPoint.y-7f+Random.value*3f;
				Instantiate(Resources.Load("coin"), new Vector3(xPosition, yPos, transform.position.z), Quaternion.identity);
			}else if(Random.value < 0.05f+Menu.level/500f){
				float progress = (xPosition-startPoint.x)/(length);
				float yPos = progress*(height)+startPoint.y-7f+Random.value*3f;
				// Rounding a value in 0 to 5 picks prefab ball 0 to ball 5; half of them are
				// mirrored in x.
				GameObject ball = (GameObject)Instantiate(Resources.Load("ball "+Mathf.RoundToInt(Random.value*5f)), new Vector3(xPosition, yPos, transform.position.z), Quaternion.identity);
				if(Random.value>0.5f){
					ball.transform.localScale = new Vector3(ball.transform.localScale.x*-1f,ball.transform.localScale.y, 1f);
				}
			}
			// Trees skip the first and last 2 units, appear on half the remaining steps 9 units
			// below the line, and are scaled 1 to 4 times.
			if(xPosition > startPoint.x+2 && xPosition < endPoint.x-2&&Random.value<0.5f){
				float progress = (xPosition-startPoint.x)/(length);
				float yPos = progress*(height)+startPoint.y-9f;
				GameObject tree = (GameObject)Instantiate(Resources.Load("tree"+(Mathf.RoundToInt(Random.value*2f)+1)), new Vector3(xPosition, yPos, transform.position.z), Quaternion.identity);
				tree.transform.localScale*=Random.value*3f+1f;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		// Past mapLength, recorded is set once, a single finish platform appears beyond the last
		// end, and platform generation stops.
		if(transform.position.x>mapLength){
			//END THE GAME!!
			if(!recorded){
				recorded =true;
				GameObject finishPlatform = (GameObject)Instantiate(Resources.Load("finish"));
				finishPlatform.transform.position = new Vector3(endPoint.x+30f, endPoint.y-6f,0f);
			}
		}
		// A new platform is made when the car is within 35 units of the last end. After an upward
		// platform the gap may reach lift × (1 + 0.05·level), and the new start height is random
		// between 0 and just under the old end.
		if(transform.position.x>(endPoint.x-35)){
			if(!recorded){
				float xGap=(lift>0)?Random.Range(0f,lift*(1f+Menu.level*0.05f)):0;
				float yDiff=(lift>0)?Random.Range(-xGap,endPoint.y):0;
				Vector2 startPoint = new Vector2(endPoint.x+xGap,Random.Range(0f,endPoint.y-0.2f));
				generateNextPlatform(startPoint);
			}
		}
		// Every tgap units of x, the car position is appended to tCoords with chance tchance.
		if(transform.position.x>nextT){
			if(Random.value<tchance){
				tCoords+= "{"+string.Format("{0:#,###.##}, {1:#,###.##}, {2:#,###.##}", transform.position.x,transform.position.y, transform.position.z) + "},\n";
			}
			nextT+=tgap;
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
			Menu.state = Menu.STATE_LEVEL;
			Application.LoadLevel("Menu");
		}
		// Until the car skin exists, wait for the CombineChildren component's done flag, then
		// attach the prefab chosen by car, give the mesh collider this object's mesh and hide the
		// base renderer.
		if(!goSkin){
			CombineChildren ch = gameObject.GetComponent<CombineChildren>();
			if(ch==null){
				ch = gameObject.AddComponent<CombineChildren>();
			}
			if(ch.done){
				goSkin = (GameObject)Instantiate(Resources.Load("car"+car));
				goSkin.transform.parent = transform;
				goSkin.transform.localPosition = new Vector3(0f,0.2f,-1f);
				((MeshCollider)collider).sharedMesh = GetComponent<MeshFilter>().mesh;
				transform.renderer.enabled = false;
			}
		}
		// Drives forward only below a speed cap of 15 plus 2 per maxSpeedLevel and only while
		// upright (z roll under 90 or over 270 degrees), adding a small spin and a frame-scaled
		// push.
		if(goForward){
			if(rigidbody.velocity.magnitude<15+Menu.maxSpeedLevel*2){
			if(transform.localEulerAngles.z<90||transform.localEulerAngles.z>270){
				rigidbody.angularVelocity += 
					new Vector3(0,0,Time.deltaTime*0.5f);
				rigidbody.AddForce(new Vector3(Time.deltaTime*(600+Menu.accLevel*100),0,0));
			}
			}
		}
		if(jump){
			// Jumps are spaced by a 1.5 second cooldown; jump force grows 10% per jumpLevel.
			if(jumpCooldown<=0){
				rigidbody.AddForce(new Vector3(0,300*(1f+Menu.jumpLevel/10f),0));
				jumpCooldown = 1.5f;
				Instantiate(Resources.Load("JumpSound"), transform.position, Quaternion.identity);
			}
		}
		if(jumpCooldown>0){
			jumpCooldown-=Time.deltaTime;
		}
		// Pins z position and x/y rotation every frame so physics stays in one plane.
		transform.position = new Vector3(transform.position.x,transform.position.y,zPos);
		// Sky and mountains follow at 90% and 80% of the car's x, so they slowly drift behind it.
		sky.transform.position = new Vector3(transform.position.x*0.9f, sky.transform.position.y, sky.transform.position.z);
		mountains.transform.position = new Vector3(transform.position.x*0.8f, mountains.transform.position.y, mountains.transform.position.z);
		transform.localEulerAngles = new Vector3(xRot,yRot,transform.localEulerAngles.z);
		// Signed by x direction; read by the upside-down check and the engine pitch below.
		speed = rigidbody.velocity.magnitude;
		if(rigidbody.velocity.x<0){
			speed=-speed;
		}
		//if the car is bottomup, and
		if((transform.localEulerAngles.z>=90)&&(transform.localEulerAngles.z<=270)&&(Mathf.Abs(speed)<1)){
			//game over
			Menu.state = Menu.STATE_LOSE;
			if(Menu.analytics != null){
				Menu.analytics.Event("Level","Lost", "Level nr. "+Menu.level, Menu.level);
			}
			Application.LoadLevel("Menu");
		}
		if(rigidbody.velocity.x==0){
			speed = 0;
		}
		// E.g. speed 15 gives pitch 2 and speed -7.5 gives 0.5.
		audio.pitch = 1f+speed/15f;
		levelTime+=Time.deltaTime;
		// Falling below y -12 also counts as a loss.
		if(transform.position.y<-12){
			Menu.state = Menu.STATE_LOSE;
			if(Menu.analytics != null){
				Menu.analytics.Event("Level","Lost", "Level nr. "+Menu.level, Menu.level);
			}
			Application.LoadLevel("Menu");
		}
		// A change of more than 8 in speed within one frame starts a half-second camera shake.
		float accel = Mathf.Abs(oldMagnitude-rigidbody.velocity.magnitude);
		if(accel>8){
			shakeScreen();
		}
		oldMagnitude = rigidbody.velocity.magnitude;
		if(shakeCooldown>0){
			shakeCooldown-=Time.deltaTime;
			// Jitters the camera by up to 0.15 either way in x and around originY in y.
			Camera.main.transform.position = new Vector3(Camera.main.transform.position.x+(Random.value-0.5f)*0.3f,originY+(Random.value-0.5f)*0.3f, Camera.main.transform.position.z);
		}
	}
	private void shakeScreen(){
		shakeCooldown = 0.5f;
	}
	float oldMagnitude=0;
	public static bool childrenMergeDone;
	Texture medal;
	GUIStyle coinsStyle;
	float jumpCooldown;
	float shakeCooldown;
	/// <summary>
	/// Set once the finish platform is placed; blocks further platform generation.
	/// </summary>
	bool recorded;
}
