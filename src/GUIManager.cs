using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GooglePlayGames;
using Unibill;

//Define Class
public class GUIManager : MonoBehaviour {

	public GameObject mainMenu; //Get Gameobjects
	public GameObject optionsMenu;
	public GameObject gameGUI;
	public GameObject otherLORSADEX;
	public GameObject questionBackground;
	public GameObject googlePlus;
	public GameObject removeAds;
	public GameObject tryOriginal;
	public GameObject rateGame;
	
	public bool fadeBack; //Fade background for opening pop-ups
	public bool quitGame; //Disable Ads, Log out of G+
	public bool fadeBack2; //Fade background for quitting game
	private float delayBit; //Delay for input until quit anim is done
	
	public SpriteRenderer GPlusToggleButton; //Set textues
	public Sprite[] GPlusToggleButtonTextures;
	public SpriteRenderer audioButton;
	public Sprite[] audioButtonTextures;
	public Transform removeAdsButton1;
	public Transform removeAdsButton2;
	
	public GameObject[] background; //Get backgrounds array for changing order
	public int backgroundOrder = 0; //Counter to increment which background to load
	
	private bool goButtonDelay = false; //Load in from Go Button start round
	
	public static bool questionOpen = false; //Static for question screen state
	
	public static bool guiShapeDestroy2; //Static for back button destroying bubbles
	private float guiShapeDestroyTimer = 0f;
	
	Color color; //Previous Next Menu background fade, only used after starting a round
	Color color2; //Quit Screen Background

	private BannerView bannerView;
	
	private string subject = string.Empty; //For twitter sharing
	private string body = string.Empty;
	
	void Start(){ //Set defaults; only really exists for fadebackground
		
		SaveManager.LoadData(); //Load Preferences
		
		QuestionsOFF(); //Turn all question boxes off
		
		color = questionBackground.renderer.material.color; //Set color to color var
		color2 = questionBackground.renderer.material.color; //Set color to color var
		color.a = 0; //Set alpha to zero
		color2.a = 0; //Set alpha to zero
		
		delayBit = 0; //If quitting, delay to fade out
		
		questionOpen = false; //Question open is false

		quitGame = false; //Not quitting
		
		SaveManager.timesOpened = SaveManager.timesOpened + 1; //Add 1 to number of times opened app
		SaveManager.SaveData(); //Save data
		
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
		
		otherLORSADEX.gameObject.SetActive(true); // Activate screen
		
		mainmenuOFF(); //Set gui off
		optionsOFF(); //Set gui off
		gameGUIOFF(); //Set gui off
		
		backgroundChoose(); //Choose background for main menu
		
		bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Top);
			
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		bannerView.Hide();
		
		Unibiller.onBillerReady += (state) => {
		};
		Unibiller.Initialise();
		
		if(SaveManager.gPlusEnabled != 0){
			Social.localUser.Authenticate((bool success) => {
			});
		}
	
		if(SaveManager.timesOpened == 1 && SaveManager.gPlusEnabled == 0){
			questionOpen = true;
			questionBackground.gameObject.SetActive(true);
			googlePlus.gameObject.SetActive(true);
			fadeBack = true;
		}
		if(SaveManager.timesOpened == 3 && Unibiller.GetPurchaseCount("removebannerads") == 0){
			questionOpen = true;
			questionBackground.gameObject.SetActive(true);
			removeAds.gameObject.SetActive(true);
			fadeBack = true;
		}
		if(SaveManager.timesOpened == 5){
			questionOpen = true;
			questionBackground.gameObject.SetActive(true);
			tryOriginal.gameObject.SetActive(true);
			fadeBack = true;
		}
		if(SaveManager.timesOpened == 10 && SaveManager.ratedAlready == 0){
			questionOpen = true;
			questionBackground.gameObject.SetActive(true);
			rateGame.gameObject.SetActive(true);
			fadeBack = true;
		}
		
	}
	
	public void ButtonPressed(string name){ //Switch for GUI button pressed with name of object and it's function
		switch (name)
		{
		case "GoButton":
			if(questionOpen == false){
				guiShapeDestroy2 = true; //Destroy random shapes in world
				goButtonDelay = true; //Controls starting a match
				if(Unibiller.GetPurchaseCount("removebannerads") != 1){
					bannerView.Show();
				}
			}
			break;
		case "CircleButton":
			if(Gameplay.roundGo == true){
				Gameplay.playerCircleCount = Gameplay.playerCircleCount + 1; //Add one to round counter
				Gameplay.SpawnPlayerCircle(); //Spawn player circle
				AudioManager.Instance.PlayCircleButton();} //Play Button Noise
			break;
		case "SquareButton":
			if(Gameplay.roundGo == true){
				Gameplay.playerSquareCount = Gameplay.playerSquareCount + 1; //Add one to round counter
				Gameplay.SpawnPlayerSquare(); //Spawn player square
				AudioManager.Instance.PlaySquareButton();} //Play Button Noise
			break;
		case "TriangleButton":
			if(Gameplay.roundGo == true){
				Gameplay.playerTriangleCount = Gameplay.playerTriangleCount + 1; //Add one to round counter
				Gameplay.SpawnPlayerTriangle(); //Spawn player triangle
				AudioManager.Instance.PlayTriangleButton();} //Play Button Noise
			break;
		case "Options":
			if(questionOpen == false){
				optionsON(); //Options on
				backgroundChoose(); //Change background
				mainmenuOFF(); //Main off
				ToggleRefresh(); //Refresh toggles for logged in etc
				AudioManager.Instance.PlayMenuClick(); //Play Menu Noise
			}
			break;
		case "Back":
			gameGUIOFF(); //GUI Off
			optionsOFF(); //Options Off
			backgroundChoose(); //Change background
			mainmenuON(); //Main on
			AudioManager.Instance.PlayMenuClick(); //Play Menu Noise
			QuestionsOFF(); //Questions off
			Gameplay.QuestionsOFFGP(); //Questions off from gameplay
			break;
		case "Back2":
			AudioManager.Instance.PlayMenuClick(); //Play Menu Noise
			Gameplay.QuestionsOFFGP(); //Questions off from gameplay
			break;
		case "BackFromGame":
			if(questionOpen == false){
				bannerView.Hide();//Hide banner ads menu
				
				Gameplay.backToMain = true; //Reset Gameplay
				guiShapeDestroy2 = true; //Destroy random shapes in world
				Gameplay.DestroyBubbles(); //Destroy on background shapes
				AudioManager.Instance.PlayMenuClick(); //Play Menu Noise
				backgroundChoose(); //Change background
				mainmenuON(); //Main on
				gameGUIOFF(); //Game off
				optionsOFF(); //Options Off
			}
			break;
		case "PlayNow":
			if(questionOpen == false){
				AudioManager.Instance.PlayMenuClick();
				StartGame();}
			break;
		
		case "AudioEnabler":
			AudioManager.Instance.ChangeAudioState();
			AudioManager.Instance.PlayMenuClick();
			AudioToggle(); //Toggle button
			break;
		case "LeaderBoards":
			if(questionOpen == false){
				LeaderBoards();
				AudioManager.Instance.PlayMenuClick();}
			break;
		case "Achievements":
			if(questionOpen == false){
				Achievements();
				AudioManager.Instance.PlayMenuClick();}
			break;
		case "RateThisApp":
			RateThisApp();
			QuestionsOFF();
			Gameplay.QuestionsOFFGP();
			AudioManager.Instance.PlayMenuClick();
			break;
		case "RateThisApp2":
			RateThisApp2();
			QuestionsOFF();
			Gameplay.QuestionsOFFGP();
			AudioManager.Instance.PlayMenuClick();
			break;
		case "TurnOffAds":
			if(Unibiller.GetPurchaseCount("removebannerads") == 0){
				Unibiller.initiatePurchase("removebannerads", string.Empty);}
			else{ Unibiller.restoreTransactions();}
			removeAdsRefresh();
			QuestionsOFF();
			Gameplay.QuestionsOFFGP();
			AudioManager.Instance.PlayMenuClick();
			break;
		case "GPlusToggle":
			GPlusToggle();
			QuestionsOFF();
			Gameplay.QuestionsOFFGP();
			AudioManager.Instance.PlayMenuClick();
			break;
		case "Twitter":
			UnityEngine.Application.OpenURL ("http://twitter.com/cysanex");
			break;
		case "TweetScore":
			string stringScore = SaveManager.bestScore.ToString();
			subject = "rabbl Beginners on Android";
			body = "I scored " + stringScore + " in rabbl Beginners by @cysanex #android http://play.google.com/store/apps/details?id=com.LORSADEX.rabblBeginners";
			shareText();
			break;
		case "Website":
			UnityEngine.Application.OpenURL ("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
			break;
		
		case "QuitGame":
			if(questionOpen == false){
				SaveManager.SaveData();
			questionBackground.gameObject.SetActive(true);
			fadeBack2 = true;
			quitGame = true; //Start quitting
			AudioManager.Instance.PlayMenuClick();}
			break;
		case "closeOtherLORSADEX":
			AudioManager.Instance.PlayMenuClick();
			SaveManager.SaveData();
			HideOtherLORSADEX();
			break;
		}
		
		
	}
	
	
	void HideOtherLORSADEX() //Called from ButtonPressed
	{
		otherLORSADEX.gameObject.SetActive(false);
		mainmenuON(); //Set gui on
		optionsOFF(); //Set gui off
		gameGUIOFF(); //Set gui off
		
	}
	
	void Update(){
	if(guiShapeDestroyTimer >= 0){
		guiShapeDestroyTimer = guiShapeDestroyTimer - Time.deltaTime;
	}
	//Destroy all shapes from back button, return to main and main extra bits
		if(guiShapeDestroy2 == true){
			GameObject[] bubbles = GameObject.FindGameObjectsWithTag("Circle"); //Find Bubbles
			for (var i = 0 ; i < bubbles.Length ; i ++){ //Start loop
				Destroy(bubbles[i]); //Destroy bubbles
			}
			bubbles = GameObject.FindGameObjectsWithTag("Square"); //Find Bubbles
			for (var i1 = 0 ; i1 < bubbles.Length ; i1 ++){ //Start loop
				Destroy(bubbles[i1]); //Destroy bubbles
			}
			bubbles = GameObject.FindGameObjectsWithTag("Triangle"); //Find Bubbles
			for (var i2 = 0 ; i2 < bubbles.Length ; i2 ++){ //Start loop
				Destroy(bubbles[i2]); //Destroy bubbles
			}
			bubbles = GameObject.FindGameObjectsWithTag("PlayerCircle"); //Find Bubbles
			for (var i3 = 0 ; i3 < bubbles.Length ; i3 ++){ //Start loop
				Destroy(bubbles[i3]); //Destroy bubbles
			}
			bubbles = GameObject.FindGameObjectsWithTag("PlayerSquare"); //Find Bubbles
			for (var i4 = 0 ; i4 < bubbles.Length ; i4 ++){ //Start loop
				Destroy(bubbles[i4]); //Destroy bubbles
			}
			bubbles = GameObject.FindGameObjectsWithTag("PlayerTriangle"); //Find Bubbles
			for (var i5 = 0 ; i5 < bubbles.Length ; i5 ++){ //Start loop
				Destroy(bubbles[i5]); //Destroy bubbles
			}
			guiShapeDestroy2 = false;
		}
		
		if(goButtonDelay == true){ //Start rounds
			Gameplay.roundPause = false; //Release from pause for round go
			Gameplay.roundEnded = false; //Round isn't endec
			Gameplay.roundGo = true; //Enable spawning
			AudioManager.Instance.PlayMenuClick(); //Play Menu Noise
			goButtonDelay = false;} //reset goButtonDelay
		
		if(fadeBack == true){ //Messy custom fade
			if (color.a < 0.85f) {
				color.a += 0.02f;
				questionBackground.renderer.material.color = color;
	        } else {
				fadeBack = false;
	        }
		} else {
			color.a = 0f;
		}
		if(fadeBack2 == true){ //Messier custom fade 2
			if (color2.a < 0.95f) {
				color2.a += 0.05f;
				questionBackground.renderer.material.color = color2;
	        } else {
				fadeBack2 = false;
	        }
		} else {
			color2.a = 0f;
		}
		if (quitGame == true) {
			delayBit += Time.deltaTime;
			if (delayBit >= 0.25f && delayBit - Time.deltaTime < 0.25f) {
				PlayGamesPlatform.Instance.SignOut ();
			}
			if(delayBit >= 0.5f){
				bannerView.Destroy();
				quitGame = false;
				UnityEngine.Application.Quit();
			}
		}
	}
	
	void StartGame(){ //Custom Funcion for moving to next menu/starting game
		mainmenuOFF(); //Main off
		optionsOFF(); //Options Off
		gameGUION(); //Game on
		backgroundGUI(); //Game background
	}
	
	void ToggleRefresh(){ //Called when next menu loads
		if(SaveManager.gPlusEnabled == 1){ //If logged in with G+, load yellow button
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[0];
		} else { //else load red button
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[1];
		}
		if(SaveManager.audioEnabled == 1){ //If audio is on, load yellow button
			audioButton.sprite = audioButtonTextures[0];
		} else { //else load red button
			audioButton.sprite = audioButtonTextures[1];
		}
		
		if(Unibiller.GetPurchaseCount("removebannerads") >= 1){ //If ads are off...
			removeAdsButton1.gameObject.SetActive(false); //Disable
			removeAdsButton2.gameObject.SetActive(true); //Enable
		} else {
			removeAdsButton1.gameObject.SetActive(true);
			removeAdsButton2.gameObject.SetActive(false);
		}
	}//end ToggleRefresh
	
	public void GPlusToggle(){
		if(GPlusToggleButton.sprite == GPlusToggleButtonTextures[1]){
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[0];
			SaveManager.gPlusEnabled = 1;
			Social.localUser.Authenticate((bool success) => {
			});
			Debug.Log ("GooglePlus Logging In Toggle");
			SaveManager.SaveData();
		} else {
			GPlusToggleButton.sprite = GPlusToggleButtonTextures[1];
			PlayGamesPlatform.Instance.SignOut();
			SaveManager.gPlusEnabled = 0;
			SaveManager.SaveData();
		}
	}//end GPLusToggle
	
	public void RateThisApp(){
		UnityEngine.Application.OpenURL ("market://details?id=com.LORSADEX.rabblBeginners");
		SaveManager.ratedAlready = 1; //Disable prompt
		SaveManager.SaveData();
	}
	public void RateThisApp2(){
		UnityEngine.Application.OpenURL ("market://details?id=com.LORSADEX.rabbl");
	}
	
	public void AudioToggle(){ //Called from button push
		if(audioButton.sprite == audioButtonTextures[1]){ //If audio is off...
			audioButton.sprite = audioButtonTextures[0]; //Set red button to yellow
		} else { //Else...
			audioButton.sprite = audioButtonTextures[1]; //Set yellow button to red
		}
	}//end AudioToggle
	
	public void LeaderBoards(){ //Custom Fuction for Leaderboard GUI button pressed
		if(SaveManager.gPlusEnabled != 0){Social.ShowLeaderboardUI();} //If Logged in open leaderboards..
		else{GPlusToggle();} //else login
	}
	
	public void Achievements(){ //Custom Fuction for Achievements GUI button pressed
		if(SaveManager.gPlusEnabled != 0){Social.ShowAchievementsUI();} //If Logged in open achievements..
		else{GPlusToggle();} //else login
	}
	
	public void removeAdsRefresh(){
			if(Unibiller.GetPurchaseCount("removebannerads") >= 1){ //If ads are off...
				removeAdsButton1.gameObject.SetActive(false); //Disable
				removeAdsButton2.gameObject.SetActive(true); //Enable
			} else {
				removeAdsButton1.gameObject.SetActive(true);
				removeAdsButton2.gameObject.SetActive(false);
			}
	}
	
	public void mainmenuON(){ //activate gameObject
		mainMenu.gameObject.SetActive(true);
	}
	public void mainmenuOFF(){ //disable gameObject
		mainMenu.gameObject.SetActive(false);
	}
	public void optionsON(){ //activate gameObject
		optionsMenu.gameObject.SetActive(true);
	}
	public void optionsOFF(){ //disable gameObject
		optionsMenu.gameObject.SetActive(false);
	}
	public void gameGUION(){ //activate gameObject
		gameGUI.gameObject.SetActive(true);
	}
	public void gameGUIOFF(){ //disable gameObject
		gameGUI.gameObject.SetActive(false);
	}
	public void backgroundChoose(){ //Turn off all backgrounds and turn one on for main menu
		background[0].gameObject.SetActive(false);
		background[1].gameObject.SetActive(false);
		background[2].gameObject.SetActive(false);
		background[3].gameObject.SetActive(false);
		if(backgroundOrder == 0){ //If counter is 0 pick one of the first two (random)
			int rand = UnityEngine.Random.Range(0,2);
			background[rand].gameObject.SetActive(true);

			backgroundOrder = UnityEngine.Random.Range(1,3); //Set counter randomly
		}else if(backgroundOrder == 1){
			background[0].gameObject.SetActive(true);
			backgroundOrder = 2;
		}else if(backgroundOrder == 2){
			background[1].gameObject.SetActive(true);
			backgroundOrder = 3;
		}else if(backgroundOrder == 3){
			background[2].gameObject.SetActive(true);
			backgroundOrder = 1;
		}
	}
		public void backgroundGUI(){ //Turn off all backgrounds and turn one on for game
			background[0].gameObject.SetActive(false);
			background[1].gameObject.SetActive(false);
			background[2].gameObject.SetActive(false);
			background[3].gameObject.SetActive(false);
			background[3].gameObject.SetActive(true);
		
	}
	public void QuestionsOFF(){ //Disable all questions and their background, set bool
		questionBackground.gameObject.SetActive(false);
		
		googlePlus.gameObject.SetActive(false); //Disable all
		removeAds.gameObject.SetActive(false);
		tryOriginal.gameObject.SetActive(false);
		rateGame.gameObject.SetActive(false);
		
		questionOpen = false; //set questions open to false
		
		color.a = 0; //Reset fade alpha
		questionBackground.renderer.material.color = color; //Save
	}
	public void shareText()
	{
#if UNITY_ANDROID
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
		
			var unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			var currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share...");
			currentActivity.Call("startActivity", jChooser);
#endif
	}
	
}
