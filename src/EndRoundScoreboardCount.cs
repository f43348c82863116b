/*
 * Copies the end-of-round counts from Gameplay into six count labels and a round heading, only on
 * a frame after another script sets the shared static flag.
 */
using UnityEngine;

public class EndRoundScoreboardCount : MonoBehaviour {
	/// <summary>
	/// Static and public so any script can request a refresh; Update clears it after one write, so
	/// the texts change once per request.
	/// </summary>
	public static bool updateTexts = false;
	public TextMesh happyCircles, happySquares, happyTriangles, grumpyCircles, grumpySquares, grumpyTriangles;
	public TextMesh results;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (updateTexts == true) {
			happyCircles.text = " X " + Gameplay.endHappyCircles.ToString();
			happySquares.text = " X " + Gameplay.endHappySquares.ToString();
			happyTriangles.text = " X " + Gameplay.endHappyTriangles.ToString();
			grumpyCircles.text = " X " + Gameplay.endGrumpyCircles.ToString();
			grumpySquares.text = " X " + Gameplay.endGrumpySquares.ToString();
			grumpyTriangles.text = " X " + Gameplay.endGrumpyTriangles.ToString();
			results.text = "Round " + Gameplay.endPlayerRound.ToString() + " Results:";
			updateTexts = false;
		}	
	}
}
