/*
 * Runs one level of a truck pickup-and-delivery game. Start resets the shared GameManager flags,
 * finds scene objects by name and hides every level but the current one. Update counts down the
 * timer in mode 2 and ends the game on timeout or a building hit. Each frame Update also starts
 * LevelProgress, which plays a load animation once both wheels sit in StopPoint, then a drop
 * animation and a win once they sit in FinishPoint. Button handlers set the public drive flags and
 * GameManager steering flags, and most ignore input while isGamePaused is true. Win, loss and
 * pause all go through showDialog, which slides the dialog in and then freezes time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Controlls : MonoBehaviour {
	
private int val;
/// <summary>
/// AccelDown and ReverseDown set this true and the matching up handlers clear it; isDriveEnabled
/// gives the direction, set true by AccelDown and false by ReverseDown and DriveBack.
/// </summary>
public bool isAccelEnabled; 
public bool isBreakEnabled;
public bool isDriveEnabled;
GameObject setDialog;
/// <summary>
/// SetCurrentCamera switches the Camera component on elements 0 and 1, so this needs at least two
/// entries, each with a Camera.
/// </summary>
public GameObject[] cameraArray; 
int randomPatch; 
/// <summary>
/// Holds 1 while the settings dialog is hidden and 2 while it is shown; settingDialog moves between
/// the two.
/// </summary>
int showSettings;

GameObject dialogBox;
GameObject gameOverText;
GameObject winText;
GameObject pauseText;
GameObject nextLevelBtn;
GameObject resumeBtnObj;
GameObject gameStop;
GameObject frontWheel;
GameObject rearWheel;
GameObject helpDialog1;
GameObject helpScreen;
GameObject level;
GameObject Car1onTrailer;
GameObject Car2onTrailer;
GameObject timerObject;
GameObject ManualControls;
public GameObject	parentObject;
/// <summary>
/// enableLevels indexes 0 to 9, so this needs ten entries; entry i holds level i+1.
/// </summary>
public GameObject[] LevelsArry;
bool 				speedZero;
/// <summary>
/// Level time when the countdown began; Update measures elapsed time from it.
/// </summary>
float 				initialTime;
float 				saveInitialTime;

/// <summary>
/// Countdown length in seconds that Update counts down from.
/// </summary>
float 				lapTime;
float				seconds;
float				fraction;
bool 				gameNext;

/// <summary>
/// Keeps the low-time fuel sound from starting more than once per load.
/// </summary>
bool 				isFuelReserve;
/// <summary>
/// Holds "gameover", "win" or "pause"; showDialog uses it to choose what to hide, and replayBtn
/// checks it for "win".
/// </summary>
string 				gameStatus;

GameObject 	mainCamera;
GameObject 	animCamera;
GameObject 	PlayerObj;
GameObject  IceBlock;
GameObject  IceBlockOnVeh;

int isFirstTime;
float childs;
bool cameraFirst;
/// <summary>
/// first is true until the truck stops inside StopPoint; pickedUp is true from the end of the load
/// animation until the drop animation ends. Together they move LevelProgress through pickup, then
/// delivery, then nothing.
/// </summary>
bool first;
bool pickedUp;
/// <summary>
/// Both arrays are indexed by currentLevel-1, so they need an entry for each playable level.
/// </summary>
public GameObject[] 	LevelCars;
public GameObject[] 	AniCars;
GameObject 	finishPoint;
public GameObject 	AnimationCamera;
public GameObject 	MainCamera;
public GameObject     camera2d;
bool pressedLeft;
bool pressedRight;
/// <summary>
/// Set when the load animation ends; left and right start their turn coroutines only after that.
/// </summary>
bool loadedCar;
public GameObject           MapCam;
/// <summary>
/// Once true it stays true for this load and makes isGamePaused return true.
/// </summary>
bool               GameWinStatus;
public GameObject GameoverBar;
void Start () {
		leftup();
		rightup();

		loadedCar=false;
		pressedLeft=false;
		pressedRight=false;
		cameraFirst = true;
		speedZero = false;
		gameNext = false;
		first=true;
		pickedUp=false;
		GameManager.Instance.hitBuilding = false;
		GameManager.Instance.checkLoad = false;

		GameWinStatus = false;
		GameManager.Instance.pauseG = false;
		GameManager.Instance.winG = false;
		GameManager.Instance.overG = false;
		setDialog=GameObject.Find("SettingDialog");

		// GameObject.Find does not return inactive objects, so the dialog is found while active,
		// then hidden; settingDialog toggles the kept reference.
		setDialog.SetActive(false); 
		showSettings=1;


			

		// GetInt returns 0 for a missing key, so 0 here means the key was never saved, and it is
		// then set to 2.
		isFirstTime = PlayerPrefs.GetInt("FirstTime");
		if(isFirstTime == 0)
			PlayerPrefs.SetInt("FirstTime", 2);

		// Runs before the other lookups; enableLevels finds FinishPoint while it is still active
		// and then hides it.
		enableLevels();	
		Time.timeScale = 1;
		isAccelEnabled = false;
		isBreakEnabled = false;
		isDriveEnabled = true;
		AudioListener.pause = false;
		

				//Get Objects
		dialogBox = 	GameObject.Find("DialogBox");
		gameOverText = 	GameObject.Find("GameOverText");
		resumeBtnObj = GameObject.Find("ResumeBtn");
		
		winText = 		GameObject.Find("WinText");
		pauseText = 	GameObject.Find("PauseText");
		frontWheel = 	GameObject.Find("WheelFR");
		ManualControls = GameObject.Find("Manual");
		rearWheel = 	GameObject.Find("WheelRR");
		helpDialog1 = 	GameObject.Find("HelpDialog1");
		nextLevelBtn = 	GameObject.Find("NextButton");
		helpScreen = 	GameObject.Find("HelpScreen");
	
		timerObject =   GameObject.Find("TimerTxt");
		level = 	GameObject.Find("Level");
		mainCamera = 	GameObject.Find("Main_Camera");
		PlayerObj = 	GameObject.Find("Player");
		
		// Hidden only after the lookup, because Find would not return it once inactive.
		timerObject.SetActive(false);
		// Mode 2 starts timerTime at 120 and other modes at 220. Update recomputes timerTime from
		// lapTime only in mode 2.
		if (GameManager.Instance.selectedMode == 2)
		{
			GameManager.Instance.timerTime = 120;
			lapTime = 220;
		}
		else {
			GameManager.Instance.timerTime = 220;
			lapTime = 220;
		}

		isFuelReserve = false;	
		// Parks the dialog off screen at local x = -8; showDialog slides it in to x = 0 and
		// resumeBtn slides it back.
		dialogBox.transform.localPosition = new Vector3(-8,0,6);
		
		GameManager.Instance.countingStatus = false;
		GameManager.Instance.pauseStatus = true;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = false;
		GameManager.Instance.isThiefCaught = false;
				
		// With help off, the timer start is recorded and the start notification shows at once.
		// With help on, hideHelpScreen calls NotificationEnabler later.
		if(!GameManager.Instance.helpEnable) {
			initialTime  = Time.timeSinceLevelLoad;
			saveInitialTime = Time.timeSinceLevelLoad;
			GameManager.Instance.countingStatus = true;
			GameManager.Instance.pauseStatus = false;
			GameManager.Instance.gameoverStatus = false;
			GameManager.Instance.startTimer = true;
			NotificationEnabler();
		}
		// These flags are set whatever helpEnable is, so counting starts in both cases.
		GameManager.Instance.countingStatus = true;
		GameManager.Instance.pauseStatus = false;
		GameManager.Instance.gameoverStatus = false;
		GameManager.Instance.startTimer = true;
		initialTime  = Time.timeSinceLevelLoad;
		// Selected after the pause and game over statuses are reset, which would skip it.
		GameManager.Instance.currentCamera = 0;
		SetCurrentCamera();





	}

public void NotificationEnabler () {
		StartCoroutine(showNotification(helpDialog1));
	}
	
	// Update is called once per frame
	void Update () {
		if(!GameManager.Instance.FreeModeActive )
		{
			
		  // gameOver sets countingStatus false, so this timeout branch runs only once.
		  if((GameManager.Instance.timerTime < 1) && (GameManager.Instance.countingStatus == true))
		    {
		    		speedZero=true;
		    	gameOver();
			GameObject.Find("FuelSound").audio.Stop();
		     }
		  else if ((GameManager.Instance.startTimer == true) && (!GameManager.Instance.pauseStatus) && GameManager.Instance.selectedMode==2)
		    {
		        // For example, 50.4 s after the start with lapTime 220, (int)(-169.6) truncates to
		        // -169 and Abs gives 169 seconds left. Within a second of lapTime the cast gives
		        // 0, which the check above treats as time up.
		        GameManager.Instance.timerTime = Mathf.Abs((int) (Time.timeSinceLevelLoad - initialTime - lapTime));
				
			// Below 30 s left, the fuel sound starts once.
			if((GameManager.Instance.timerTime < 30) && (isFuelReserve == false))
				{
					isFuelReserve = true;
					GameObject.Find("FuelSound").audio.Play();
				}	
		    }
		}
		// Scales velocity by 0.9 every frame while speedZero holds; after 30 frames about 4% of
		// the speed remains.
		if (speedZero)
		PlayerObj.rigidbody.velocity=PlayerObj.rigidbody.velocity*.9f;

		if (GameManager.Instance.hitBuilding == true)
		{
			// Cleared before gameOver so one hit ends the game only once.
			GameManager.Instance.hitBuilding = false;
			gameOver();
		}

		// LevelProgress is started every frame; the first and pickedUp flags keep the pickup and finish
		// branches from running again.
		if(!GameManager.Instance.FreeModeActive)
			StartCoroutine(LevelProgress());
	}
	
public IEnumerator LevelProgress(){
		// Wheel positions are sampled once per call; these locals hide the fields of the same
		// names.
		Vector3 frontWheel=this.frontWheel.transform.position;
		    Vector3 rearWheel=this.rearWheel.transform.position;
		if(GameManager.Instance.countingStatus == true){
			if(first){
				// Both wheels must lie inside the StopPoint collider bounds, so the whole truck
				// has to stop within it.
				if(GameObject.Find("StopPoint").collider.bounds.Contains(frontWheel)){
					if(GameObject.Find("StopPoint").collider.bounds.Contains(rearWheel)){
						
						GameoverBar.SetActive(true);
						// Hidden after use, so Find would no longer return it; first is cleared in
						// the same step, so this branch is not entered again.
						GameObject.Find("StopPoint").SetActive(false);
						speedZero=true;

						first=false;
						 // Swaps the scene's LevelCar for this level's car; currentLevel counts
						 // from 1.
						 LevelCars[GameManager.Instance.currentLevel-1].SetActive(true);
							GameObject.Find("LevelCar").SetActive(false);
					MainCamera.SetActive(false);
					AnimationCamera.SetActive(true);
					camera2d.SetActive(false);
					MapCam.SetActive(false);
AniCars[GameManager.Instance.currentLevel-1].SetActive(true);


						// Slides TruckAni to local x = 5 over 5 s. The 7 s wait covers the tween
						// plus 2 s before control returns.
						iTween.MoveTo(GameObject.Find("TruckAni"),iTween.Hash(
								"position",new Vector3(5,-1.95f,0.22f),"islocal",true,"easeType",iTween.EaseType.linear,"time",5f));
						yield return new WaitForSeconds(2+5);   
	AnimationCamera.SetActive(false);
	camera2d.SetActive(true);
	MapCam.SetActive(true);
	GameManager.Instance.checkLoad=true;
	loadedCar=true;

	// Releases every drive and steering input, so nothing stays pressed from before the animation.
	leftup();
	rightup();
	AccelUp();
	ReverseUp();
	MainCamera.SetActive(true);
						speedZero=false;
						
						
						pickedUp=true;
						// The delivery target appears only once the car is loaded.
						finishPoint.SetActive(true);


	}
}
			}else if(pickedUp){
				// winG is set before the yield, so coroutines started in later frames skip
				// delivery while the drop animation plays.
				if(GameManager.Instance.winG==false){
				if(GameObject.Find("FinishPoint").collider.bounds.Contains(frontWheel)){
					if(GameObject.Find("FinishPoint").collider.bounds.Contains(rearWheel)){
						ManualControls.SetActive(false);
						GameManager.Instance.winG=true;
							Debug.Log("************"+GameManager.Instance.winG);
// The truck cannot be driven during the drop animation or after the win.
PlayerObj.GetComponent<CarController>().enabled=false;
						GameObject.Find("FinishPoint").SetActive(false);
						MainCamera.SetActive(false);
						MapCam.SetActive(false);
						camera2d.SetActive(false);
						AnimationCamera.SetActive(true);
AniCars[GameManager.Instance.currentLevel-1].SetActive(true);

						// The same 5 s slide as the pickup, this time to local x = 0.
						iTween.MoveTo(GameObject.Find("TruckAni"),iTween.Hash(
								"position",new Vector3(0,-1.95f,0.22f),"islocal",true,"easeType",iTween.EaseType.linear,"time",5f));
						yield return new WaitForSeconds(2+5);  
						AnimationCamera.SetActive(false);
						MapCam.SetActive(true);
						camera2d.SetActive(true);
						MainCamera.SetActive(true);
						speedZero=true;
						pickedUp=false;
						gameWin();


					}
				}



			}
			}


		}


	}
	
	//Function to handle Pause Button
	public void pauseButton()  {
		// This line is reached only while pauseStatus is false, so the toggle always sets it true.
		if(!isGamePaused()) {
			GameManager.Instance.pauseG = true;
			GameManager.Instance.pauseStatus = !GameManager.Instance.pauseStatus;
			pauseGame();
		}
	}
		
	//Function to handle Accel button down		
	public void AccelDown () {
		if(!isGamePaused()) {
			isDriveEnabled = true;
			isAccelEnabled = true;
		}
	}
	
	//Function to handle Accel button up
	public void AccelUp ()	{
		if(!isGamePaused())
		isAccelEnabled = false;
	}
	

	//Function to handle Reverse button down
	public void ReverseDown () {
		if(!isGamePaused()) {
			// Reverse uses the same accelerate flag with the direction switched to backwards.
			isDriveEnabled = false;
			isAccelEnabled = true;
		}
	}
	
	//Function to handle Reverse button up	
	public void ReverseUp () {
		if(!isGamePaused())
			isAccelEnabled = false;
	}
	
	//Function to handle Brake button down	
	public void BreakDown () {
		if(!isGamePaused())
			isBreakEnabled = true;
	}	
	public void BreakUp () {
		if(!isGamePaused())
			isBreakEnabled = false;
	}
	
	public void SetCurrentCamera (){ //Function to select the camera at the start of the game
		if(!isGamePaused()) {
			// currentCamera cycles 1, 2, 0. At 1 camera 0 shows; at 2 camera 1 shows and the
			// counter resets, so the next call gives 1 again. Start sets 0 first, so play begins
			// on camera 0.
			GameManager.Instance.currentCamera = GameManager.Instance.currentCamera + 1;
			Debug.Log("CAMERA VALUE" + GameManager.Instance.currentCamera);
			if(GameManager.Instance.currentCamera == 1)
			{
				cameraArray[0].camera.enabled = true;
				cameraArray[1].camera.enabled = false;
			}
			else if (GameManager.Instance.currentCamera == 2)
			{
				cameraArray[0].camera.enabled = false;
				cameraArray[1].camera.enabled = true;
				GameManager.Instance.currentCamera = 0;
			}
		}
		
	}



	
	public void DriveBack () {  //Function to decide the direction of car
		isDriveEnabled = false;
	}


	//Game Over function
	public void gameOver (){ 
			// These flags stop the countdown and make isGamePaused true.
			GameManager.Instance.overG = true;
			GameManager.Instance.isThiefCaught = false;
			GameManager.Instance.startTimer = false;
			GameManager.Instance.gameoverStatus = true;
			GameManager.Instance.countingStatus = false;
			gameStatus = "gameover";
			GameObject.Find("GameOverSound").audio.Play();
			showDialog();
	}
	
	//Function to handle the level win
	public void gameWin() {
		// Counts wins in CountRateUs; GetInt returns 0 when it was never set.
		PlayerPrefs.SetInt("CountRateUs",PlayerPrefs.GetInt("CountRateUs")+1);
			GameManager.Instance.winG = true;
			gameStatus = "win";
			GameManager.Instance.pauseStatus = true;
			GameObject.Find("WinSound").audio.Play();
			GameWinStatus = true;
			showDialog();

		// showDialog has already read currentLevel, so winning level 10 compares 10 and hides the
		// next button.
		GameManager.Instance.currentLevel += 1;
		
		//To set the level for the auto player prefs
		int levelTracker = PlayerPrefs.GetInt("trackcounter",1);
		if ((levelTracker < 10) && (GameManager.Instance.currentLevel > levelTracker))
		{
			levelTracker+= 1;
			PlayerPrefs.SetInt("trackcounter", levelTracker);
		}
	
	}
	
	//Pause the game
	public void	pauseGame() {
		GameManager.Instance.pauseStatus = true;
		gameStatus = "pause";
		showDialog();
	}


	//Fucntion to show dialog box when game over, win or pause
	public void showDialog () {
		// Each status hides the parts that don't belong to it; resetFinalDialog turns the texts
		// and next button back on after a resume.
		if(gameStatus == "gameover") {
			winText.SetActive(false);
			pauseText.SetActive(false);
			resumeBtnObj.SetActive(false);	
			nextLevelBtn.SetActive(false);
		}
		else if(gameStatus == "win") {
			gameOverText.SetActive(false);
			pauseText.SetActive(false);
			resumeBtnObj.SetActive(false);	
			if(GameManager.Instance.currentLevel == 10)
			nextLevelBtn.SetActive(false);
		}
		else if(gameStatus == "pause") {
			winText.SetActive(false);
			gameOverText.SetActive(false);
			nextLevelBtn.SetActive(false);
		}
		// Slides the dialog to x = 0 in 0.5 s; iTween then calls stopEnvironment on this object,
		// which sets timeScale to 0 and pauses audio.
		iTween.MoveTo(dialogBox,iTween.Hash("position",new Vector3(0,dialogBox.transform.position.y,dialogBox.transform.position.z),"easeType", iTween.EaseType.easeOutBounce, "time", 0.5f,"onComplete","stopEnvironment","oncompletetarget",gameObject));
		// resumeBtn destroys this FinalSceneAds component again.
		GameObject.Find("ResettingObject").AddComponent("FinalSceneAds");
	}
	
	//Function for resume button
	public void resumeBtn()		{
		if(!GameManager.Instance.rateUsTrue)	{
			Debug.Log("Resume button clicked !");
			GameManager.Instance.pauseStatus = false;
			// Undoes the freeze that stopEnvironment applied.
			Time.timeScale = 1;
			AudioListener.pause = false;
			// Slides back to local x = -8, then resetFinalDialog re-enables the hidden texts.
			iTween.MoveTo(dialogBox,iTween.Hash("position",new Vector3(-8,dialogBox.transform.position.y,dialogBox.transform.position.z),"easeType", iTween.EaseType.easeOutBounce, "islocal", true, "time", 0.5f,"onComplete","resetFinalDialog","oncompletetarget",gameObject));
			Destroy(GameObject.Find("ResettingObject").GetComponent("FinalSceneAds"));	
		}
	}

	//Fucntion for main menu button
	public void mainMenuBtn()
	{
		if(!GameManager.Instance.rateUsTrue)		{
		Time.timeScale = 1;
		Application.LoadLevel(0);
		}
	}
	
	// Function for replay button
	
	public void replayBtn ()
	{
		// This undoes the increment from gameWin so the same level is replayed, only when it
		// reloads.
		if(gameStatus == "win" && !GameManager.Instance.rateUsTrue)
		GameManager.Instance.currentLevel -= 1;
		if(!GameManager.Instance.rateUsTrue)	{
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);
		}
	}
	
	//function for next button
	public IEnumerator NextBtn ()
	{
		if(!GameManager.Instance.rateUsTrue)	{
			// timeScale is reset first because stopEnvironment left it at 0, and both these tweens
			// and WaitForSeconds run on scaled time.
			Time.timeScale = 1;
			GameManager.Instance.nextlevel = true;
			// The three buttons slide off over 2.5 s, but the scene reloads after 2 s, before they
			// finish.
			iTween.MoveTo(GameObject.Find("RestartBtn"),iTween.Hash("position",new Vector3(7,GameObject.Find("RestartBtn").transform.position.y,GameObject.Find("RestartBtn").transform.position.z),"easeType", iTween.EaseType.linear, "time", 2.5f,"islocal", true));
			iTween.MoveTo(GameObject.Find("MainMenuBtn"),iTween.Hash("position",new Vector3(-7,GameObject.Find("MainMenuBtn").transform.position.y,GameObject.Find("MainMenuBtn").transform.position.z),"easeType", iTween.EaseType.linear, "time", 2.5f,"islocal", true));
			iTween.MoveTo(GameObject.Find("NextButton"),iTween.Hash("position",new Vector3(7,GameObject.Find("NextButton").transform.position.y,GameObject.Find("NextButton").transform.position.z),"easeType", iTween.EaseType.linear, "time", 2.5f,"islocal", true));
			PlayerObj.GetComponent<CarController>().enabled = false;
			yield return new WaitForSeconds(2.0f);
			Application.LoadLevel(Application.loadedLevel);
		}
	}


	
	//Function to reset the dialog options of win, gameover and pause
	public void resetFinalDialog () {
		winText.SetActive(true);
		gameOverText.SetActive(true);
		pauseText.SetActive(true);
		nextLevelBtn.SetActive(true);
	}




	public bool isGamePaused ()		{
		// True while paused, after game over, or after a win in this load.
		return GameManager.Instance.pauseStatus || GameManager.Instance.gameoverStatus || GameWinStatus;
	}

  /// <summary>
  /// Gameplay is held paused for the 2 s the notification shows and the 1 s after it slides away;
  /// then the truck starts.
  /// </summary>
  public IEnumerator showNotification (GameObject gameObj) {
	GameManager.Instance.pauseStatus = true;
	animateDialog(gameObj, new Vector3(0,0,6));
	yield return new WaitForSeconds(2.0f);
	animateDialog(gameObj, new Vector3(-8,0,6));
	yield return new WaitForSeconds(1.0f);
	GameManager.Instance.pauseStatus = false;
	PlayerObj.GetComponent<CarController>().isGameStarted(true);
	} 



  /// <summary>
  /// Slides gameObj to a local position in 0.5 s with a bounce; ignoretimescale lets it move even
  /// while timeScale is 0.
  /// </summary>
  public void animateDialog (GameObject gameObj, Vector3 points) {
	iTween.MoveTo(gameObj,
		       iTween.Hash("position", points, "islocal", true, "easeType",iTween.EaseType.easeOutBounce,"time",0.5f, "ignoretimescale",true));
  }





    public void showHelpScreen () {
	if (!isGamePaused()) {
		// Cleared so that Start takes the no-help path the next time it runs.
		GameManager.Instance.helpEnable = false;
		GameManager.Instance.pauseStatus = true;
		animateDialog(GameObject.Find("HelpScreen"), new Vector3(0, 0, 6));
	}
    }

    public void hideHelpScreen () {
	// No isGamePaused check here, because showHelpScreen itself left pauseStatus true.
	animateDialog(GameObject.Find("HelpScreen"), new Vector3(-8, 0, 6));
	GameManager.Instance.countingStatus = true;
	GameManager.Instance.pauseStatus = false;
	GameManager.Instance.gameoverStatus = false;
	NotificationEnabler();
     }




    /// <summary>
    /// Called by iTween when the dialog arrives. With timeScale at 0, the WaitForSeconds does not
    /// finish until time resumes.
    /// </summary>
    public IEnumerator stopEnvironment () {
	Debug.Log("Stop Environment called!");
	AudioListener.pause = true;
	Time.timeScale = 0;
	yield return new WaitForSeconds(1);		
    }

    public void resumeEnvironment () {
	Time.timeScale = 1;
	AudioListener.pause = false;	
    }
	
//Turn off the levels which are not required;
	public void enableLevels () {
	
		// Hides the ten levels except index currentLevel-1; with currentLevel 3, only
		// LevelsArry[2] stays active.
		for(int i=0; i<10; i++)
		{
			if(i!= GameManager.Instance.currentLevel - 1) 
			{
				LevelsArry[i].SetActive(false);
			}
		}
		// Found while still active, then hidden until the pickup ends.
		finishPoint=GameObject.Find("FinishPoint");
finishPoint.SetActive(false);
		// Free mode hides all ten, the current level included.
		if(GameManager.Instance.FreeModeActive) {
			for(int i=0; i<10; i++)
			LevelsArry[i].SetActive(false);
		}
		GameManager.Instance.isGameActive = true;
	}

//This fucntion is used for left of control steering functionality
public void left () {
	GameManager.Instance.left=true;
	pressedLeft=true;
	// The turn coroutine starts only at speed 20 or below, and only after the car is loaded.
	if(GameManager.Instance.speed<=20)
	{
		if(loadedCar) {
			StartCoroutine(checkTurnLeft()); 
		}
	}
}
//This fucntion is used for left up of control steering functionality
public void leftup () {
	pressedLeft=false;     
	GameManager.Instance.left=false;
}
//This fucntion is used for Right of control steering functionality
public void right () {
	GameManager.Instance.right=true;
	pressedRight=true;
	if(GameManager.Instance.speed<=20)
	{
		if(loadedCar) {
			StartCoroutine(checkTurnRight()); 
		}
	}
}
//This fucntion is used for RightUp of control steering functionality
public void rightup () {
	pressedRight=false;
	GameManager.Instance.right=false;
}
//This fucntion is used for Setting Dialog Box
public void settingDialog () {
	if(!isGamePaused()) {
		if(showSettings==2) {
			setDialog.SetActive(false); 
			showSettings=1;
		}
		else if(showSettings==1) {
			setDialog.SetActive(true);
			showSettings++;
		}
	}
}
public IEnumerator checkTurnLeft () {
			
			// Polls every 0.1 s until leftup clears pressedLeft.
			while(pressedLeft==true) {
				yield return new WaitForSeconds(0.1f);
			}
		}

	public IEnumerator checkTurnRight () {
	// Polls every 0.1 s until rightup clears pressedRight.
	while(pressedRight==true) {
			yield return new WaitForSeconds(0.1f);
		}
	}
public void Main () {
		isFirstTime=0;
}
}
