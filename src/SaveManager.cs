/*
 * Keeps game statistics and settings in static fields and mirrors them to PlayerPrefs under fixed
 * string keys. LoadData fills the fields from storage. If the "First Time" marker is absent, it
 * instead writes the current field values, so a first run stores zeros with audio enabled.
 * SaveData writes every field plus the marker and then flushes. Callers change the fields directly
 * and must call SaveData for the changes to persist.
 */
using UnityEngine;

public static class SaveManager
{
	/// <summary>
	/// Each value is stored as an int, so the flag-like fields use nonzero for set.
	/// </summary>
	public static int over100;
	public static int timesOpened;
	public static int gamesPlayed;
	public static int bestScore;
	public static int rateThisApp;
	public static int ratedAlready;
	public static int version001;
	public static int gPlusEnabled;
	public static int adsDisabled;

	public  static int totalEnemyCircles;
	public static int totalEnemySquares;
	public static int totalEnemyTriangles;

	public static int totalPlayerCircles;
	public static int totalPlayerSquares;
	public static int totalPlayerTriangles;

	public static int totalGrumpyCirclesDestroyed;
	public static int totalGrumpySquaresDestroyed;
	public static int totalGrumpyTrianglesDestroyed;

	public static string publicKey = "YOUR_LICENSE_PUBLIC_KEY";
	public static int audioEnabled = 1;
	
	 /// <summary>
	 /// Only the "First Time" key decides between a first-run save and a full read. Each key string
	 /// here must match its counterpart in SaveData exactly, or the value loads as PlayerPrefs'
	 /// default of zero.
	 /// </summary>
	 public static void LoadData()
	{

		//Load Data
		if(!PlayerPrefs.HasKey("First Time"))
		{
			// This writes the current defaults and the marker, so later runs take the else branch.
			SaveData();
		}
		else
		{
			over100 = PlayerPrefs.GetInt("Over 100");
			timesOpened = PlayerPrefs.GetInt("Times Opened");
			gamesPlayed = PlayerPrefs.GetInt("Games Played");
			bestScore = PlayerPrefs.GetInt("Best Score");
			rateThisApp = PlayerPrefs.GetInt("RateThisApp");
			ratedAlready = PlayerPrefs.GetInt("RatedAlready");
			version001 = PlayerPrefs.GetInt("version001");
			audioEnabled = PlayerPrefs.GetInt("AudioEnabled");
			gPlusEnabled = PlayerPrefs.GetInt("GplusEnabled");
			adsDisabled = PlayerPrefs.GetInt("AdsDisabled");

			totalEnemyCircles = PlayerPrefs.GetInt("Total Enemy Circles");
			totalEnemySquares = PlayerPrefs.GetInt("Total Enemy Squares");
			totalEnemyTriangles = PlayerPrefs.GetInt("Total Enemy Triangles");

			totalPlayerCircles = PlayerPrefs.GetInt("Total Player Circles");
			totalPlayerSquares = PlayerPrefs.GetInt("Total Player Squares");
			totalPlayerTriangles = PlayerPrefs.GetInt("Total Player Triangles");

			totalGrumpyCirclesDestroyed = PlayerPrefs.GetInt("Total Grumpy Circles Destroyed");
			totalGrumpySquaresDestroyed = PlayerPrefs.GetInt("Total Grumpy Squares Destroyed");
			totalGrumpyTrianglesDestroyed = PlayerPrefs.GetInt("Total Grumpy Triangles Destroyed");
		}

			


		

	
	}
	 /// <summary>
	 /// Stores every field under its key, overwriting earlier values.
	 /// </summary>
	 public static void SaveData()
	{
		//Save Data
		//Set
		PlayerPrefs.SetInt("Over 100", over100);
		// This marker is what LoadData checks to tell whether data has been stored before.
		PlayerPrefs.SetInt("First Time", 1);
		PlayerPrefs.SetInt("Times Opened", timesOpened);
		PlayerPrefs.SetInt("Games Played", gamesPlayed);
		PlayerPrefs.SetInt("Best Score", bestScore);
		PlayerPrefs.SetInt("RateThisApp", rateThisApp);
		PlayerPrefs.SetInt("RatedAlready", ratedAlready);
		PlayerPrefs.SetInt("version001", version001);
		PlayerPrefs.SetInt("AudioEnabled", audioEnabled);
		PlayerPrefs.SetInt("GplusEnabled", gPlusEnabled);
		PlayerPrefs.SetInt("AdsDisabled", adsDisabled);

		PlayerPrefs.SetInt("Total Enemy Circles", totalEnemyCircles);
		PlayerPrefs.SetInt("Total Enemy Squares", totalEnemySquares);
		PlayerPrefs.SetInt("Total Enemy Triangles", totalEnemyTriangles);

		PlayerPrefs.SetInt("Total Player Circles", totalPlayerCircles);
		PlayerPrefs.SetInt("Total Player Squares", totalPlayerSquares);
		PlayerPrefs.SetInt("Total Player Triangles", totalPlayerTriangles);

		PlayerPrefs.SetInt("Total Grumpy Circles Destroyed", totalGrumpyCirclesDestroyed);
		PlayerPrefs.SetInt("Total Grumpy Squares Destroyed", totalGrumpySquaresDestroyed);
		PlayerPrefs.SetInt("Total Grumpy Triangles Destroyed", totalGrumpyTrianglesDestroyed);



// Flushes the preferences to disk immediately, without waiting for the application to quit.
PlayerPrefs.Save();
	}


}
