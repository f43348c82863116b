/*
 * Runs a round-based shape-matching game. Each round, enemy shapes drop into the arena until their
 * count reaches enemyMax, and the player spawns matching shapes through the static spawn methods.
 * When the countdown runs out or the per-type counts match, RoundEnd chooses between the next
 * round, a retry and game over. Update drives everything once per frame: it recounts shapes by tag
 * and reacts to public static flags that either this class or outside code can raise, so the flags
 * act as a state machine. A won round pops the enemies one by one for score and shrinks the spawn
 * scale, three losses end the game, and FullReset then returns all per-game state to round zero.
 * Start must run before the static spawners, because it caches the player prefabs they use.
 */
using UnityEngine;
using GooglePlayGames;

public class Gameplay : MonoBehaviour
{
	public GameObject goButton;
	public GameObject instructions;
	public GameObject arenaDrawn;
	public GameObject timerStar;
	public GameObject attemptsRemaining;
	/// <summary>
	/// Shows playerStrikes during the next-round and retry waits.
	/// </summary>
	public TextMesh livesLeft;
	
	public GameObject creamyCover;
	public GameObject bubblePop;
	
	public GameObject circleExplode;
	public GameObject squareExplode;
	public GameObject triangleExplode;
	
	/// <summary>
	/// Its AudioSource volume is set to 0.5 while playing and to 1 at game over.
	/// </summary>
	public GameObject cameraForVolume;
	
	/// <summary>
	/// PlayerButtonsOn and PlayerButtonsOff read six entries; during play, indices 0, 2 and 4 are
	/// shown and 1, 3 and 5 are hidden.
	/// </summary>
	public GameObject[] playerButtons;

	/// <summary>
	/// Enemy prefabs. SpawnShapes draws only indices 0 to 2, but ResizeShapes also scales entry 3,
	/// so the array needs at least four entries.
	/// </summary>
	public Transform[] shapesToSpawn;
	/// <summary>
	/// Player prefabs in circle, square, triangle order. Start copies them into the static fields
	/// below so the static spawn methods can use them without an instance.
	/// </summary>
	public Transform[] playerShape;
	static Transform playerCircle;
	static Transform playerSquare;
	static Transform playerTriangle;
	
	//enemy count
	GameObject[] circles;
	GameObject[] squares;
	GameObject[] triangles;
	/// <summary>
	/// Per-tag enemy counts, refreshed by CountShapes. RoundEnd and the early-finish check compare
	/// each one with the matching player count.
	/// </summary>
	int circleslength;
	int squareslength;
	int triangleslength;
	
	//grumpies destruct count
	int GrumpyCirclesDestroyed;
	int GrumpySquaresDestroyed;
	int GrumpyTrianglesDestroyed;
	
	
	//player count
	GameObject[] circles2;
	GameObject[] squares2;
	GameObject[] triangles2;

	//spawn shapes timer
	float shapesTimer;
	/// <summary>
	/// Seconds since the last pop in the shapeDestroy cascade. It is reset to 0 after each pop, so
	/// at most one shape bursts per frame, and only after 0.025 s.
	/// </summary>
	float destroyTimer;
	
	//player shapes delay
	float playerTimer = 5;
	/// <summary>
	/// Seconds since all enemies of the round are in. The countdown and the match check in Update
	/// start only once this reaches 1.
	/// </summary>
	float playerTimerDelay;

	//round reset delay
	float retryTimerDelay;

	//player timer display
	public TextMesh playerTimerText;
	
	//player count
	public static int playerCount;
	/// <summary>
	/// Overwritten every frame by CountShapes; static so other code can read the live player
	/// counts.
	/// </summary>
	public static int playerSquareCount;
	public static int playerCircleCount;
	public static int playerTriangleCount;
	public TextMesh playerCircleCounter;
	public TextMesh playerSquareCounter;
	public TextMesh playerTriangleCounter;
	
	//enemy count
	public int enemyStart;
	/// <summary>
	/// Recomputed every frame in Update as the sum of the three enemy counts.
	/// </summary>
	public int enemyCurrent;
	/// <summary>
	/// enemyMax is how many enemies a round spawns. FullReset sets it to 1 and each won round adds
	/// one, so it stays at playerRound + 1.
	/// </summary>
	public int enemyMin = 5;
	public int enemyMax = 10;
	public int shapesTotal;
	
	//strikes
	int playerStrikes = 3; //defaulted to 3 strikes
	
	//enemy spawn increase
	public int enemyIncrease;
	
	//spawn positions
	static float spawnX;
	static float spawnY;
	/// <summary>
	/// Shared by the enemy and player spawners. newPosition overwrites spawnX and spawnY before
	/// each spawn, comparing the new draw against the previous point.
	/// </summary>
	static float spawnZ = -0.5f;
	
	//round timer
	int playerRound;
	/// <summary>
	/// Seconds left in the pause between rounds. The nextRound and retryRound branches count it
	/// down, and every reset sets it back to 2.5.
	/// </summary>
	float roundTimer = 2.5f;
	
	//round end reset
	public static bool roundGo;
	/// <summary>
	/// roundGo runs spawning and play, and roundPause hides the player buttons. roundEnded blocks
	/// spawning until a countdown finishes, while nextRound and retryRound run the 2.5 s waits.
	/// roundRetry delays the go button after a game over, and backToMain restores the title state.
	/// </summary>
	public static bool roundPause;
	public static bool roundEnded;
	public static bool nextRound;
	public static bool retryRound;
	public static bool roundRetry;
	public static bool backToMain;
	
	//next round text
	public TextMesh winLoseNextText;
	public TextMesh bestScoreText;
	
	//score
	static int score; //this is for the previous score when coming back to main menu
	static int bestScore; //previously stored best score

	public GameObject scoreCounter;
	public GameObject scoreCounter2;
	public TextMesh scoreCounter2Text;

	public GameObject scoreParticle;
	public GameObject bestScoreParticle;
	public GameObject newBestScoreCounter;
	public GameObject newBestScoreParticle;
	public TextMesh newBestScoreText;

	public GameObject endRoundScoreboard;
	
	
	
	//for the end round scoreboard
	public static int endHappyCircles;
	/// <summary>
	/// Snapshot written by CountShapesForScoreboard at game over, for the end scoreboard to
	/// display.
	/// </summary>
	public static int endHappySquares;
	public static int endHappyTriangles;
	public static int endGrumpyCircles;
	public static int endGrumpySquares;
	public static int endGrumpyTriangles;
	public static int endPlayerRound;

	
	
	//spawn size change
	bool shapeDestroy;
	/// <summary>
	/// shapeDestroy is the scored one-at-a-time cascade started by DestroyShapes. shapeDestroy2
	/// removes every tagged shape in a single frame, with no effects and no score.
	/// </summary>
	public static bool shapeDestroy2;
	public static float goDelay;
	/// <summary>
	/// Scale shared by all prefabs. It starts at 1, is shrunk by SpawnSize after each won round,
	/// and is reset to 1 by Start and FullReset.
	/// </summary>
	static float spawnSizeX = 1;
	static float spawnSizeY = 1;
	static float spawnSizeZ = 1;

	//creamy fade
	Color color;
	/// <summary>
	/// Working copies of the creamyCover and questionBackground material colours; the fades in
	/// Update raise their alpha step by step.
	/// </summary>
	Color color2;
	bool creamyFade;

	public GameObject questionBackground;
	public GameObject removeAds;
	public GameObject tryOriginal;
	public GameObject rateGame;
	public bool questionOpen;
	public bool fadeBack;
	/// <summary>
	/// Set by QuestionsOFFGP; Update closes the prompt overlay on the next frame and lowers the
	/// flag again.
	/// </summary>
	public static bool questionOffGP;
	public static bool tutorial;

	
	/// <summary>
	/// Puts the scene in its title state: the go button and instructions are visible, while the
	/// arena, timer, scoreboards and cover are hidden. roundPause is set, the player prefabs are
	/// cached from playerShape, and the stored best score is loaded from SaveManager.
	/// </summary>
	void Start ()
	{
		//resetting first run
		playerRound = 0;
		playerStrikes = 3;
		
		//creamy fade
		creamyFade = false;

		attemptsRemaining.gameObject.SetActive(false);

		roundPause = true; //round pause on load main screen 
		
		//destroy previous round shapes
		shapeDestroy = false;
		shapeDestroy2 = false;
		
		//score board
		endRoundScoreboard.gameObject.SetActive(false);

		// Each colour is read once here so that the fades can change only the alpha and write the
		// whole colour back.
		color = creamyCover.renderer.material.color;
		color2 = questionBackground.renderer.material.color;
		
		//gameplay gui on load
		goButton.gameObject.SetActive(true);
		instructions.gameObject.SetActive(true);
		arenaDrawn.gameObject.SetActive(false);
		timerStar.gameObject.SetActive(false);
		
		//round scoreboard before scoring screen
		scoreCounter.gameObject.SetActive(false);
		scoreCounter2.gameObject.SetActive(false);
		scoreParticle.gameObject.SetActive(false);
		
		//round scoreboard new score screen
		bestScoreParticle.gameObject.SetActive(false);
		newBestScoreCounter.gameObject.SetActive(false);
		newBestScoreParticle.gameObject.SetActive(false);
		
		//creamy cover
		creamyCover.gameObject.SetActive(false);
		
		//grab shapes from array
		playerCircle = playerShape[0];
		playerSquare = playerShape[1];
		playerTriangle = playerShape[2];
		
		//next round info
		winLoseNextText.text = ""; //exists for the next round timer on load main screen
		playerTimerText.text = ""; //exists for the player timer on load main screen
		
		FullReset();
		
		//best scoreboard
		bestScoreText.text = ""; //exists for the best score on load main screen
		bestScore = SaveManager.bestScore;
		
		//reset size
		spawnSizeX = 1;
		spawnSizeY = 1;
		spawnSizeZ = 1;
	}
	
	/// <summary>
	/// Runs the game loop in a fixed order each frame. It recounts shapes, runs the player
	/// countdown and tests for the end of a round. It then services each flag in turn: retry delay,
	/// back to main, active play, the two waits, both destroy passes, the two fades, closing the
	/// prompt overlay and the tutorial flag. The totals computed at the top do not change when
	/// later blocks destroy shapes in the same frame.
	/// </summary>
	void Update()
	{
		if(roundPause == true)
		{
			playerTimerText.text = "";
			PlayerButtonsOff();
		}

		// Every count and the round-end test depend on this fresh tally by tag; no event fires
		// when a shape appears or disappears.
		CountShapes(); //count shapes on screen
		//enemy
		enemyCurrent = circleslength + triangleslength + squareslength;
		//player
		playerCount = playerCircleCount + playerSquareCount + playerTriangleCount;
		//total
		shapesTotal = enemyCurrent  + playerCount;
		
		//player
		playerCircleCounter.text = "" + playerCircleCount;
		playerTriangleCounter.text = "" + playerTriangleCount;
		playerSquareCounter.text = "" + playerSquareCount;
		
		// Both timers advance every frame whatever the state; SpawnShapes and the destroy cascade
		// set them back to 0 when they act.
		shapesTimer += Time.deltaTime; //spawn shapes timer
		destroyTimer += Time.deltaTime; //destroy shapes timer (choreographing)
		
		
		//reset the player timer to zero for overtakes
		if(playerTimerDelay >= 1)
		{
			// An exact match per shape type ends the countdown early. Example: enemies of 2
			// circles and 1 triangle need 2 player circles, 0 player squares and 1 player
			// triangle. One extra square leaves the timer running.
			if(playerCircleCount == circleslength && playerTriangleCount == triangleslength && playerSquareCount == squareslength) //if on character count reaches enemy count
			{
				playerTimer = 0;
			}
			
			//display player timer
			if (playerTimer > 0)
			{
				//volume on timer out
				if(SaveManager.audioEnabled == 1)
				{
					// An audioEnabled value of 1 plays the timer sound at 0.4 volume; any other
					// value mutes it.
					timerStar.gameObject.audio.volume = 0.4f;
				}
				else
				{
					timerStar.gameObject.audio.volume = 0f;
				}

				timerStar.gameObject.SetActive(true);
				// Counts down in real seconds and shows one decimal place. It stops once it
				// reaches or passes zero, which the round-end test below picks up.
				playerTimer -= Time.deltaTime;
				playerTimerText.text = "" + playerTimer.ToString ("f1");
			}
		}
		
		
		
		//round end
		if(enemyCurrent >= enemyMax && playerTimer <= 0)
		{
			// A round ends only when every enemy is in and the countdown is at or below zero. Each
			// branch of RoundEnd sets playerTimer to at least 5 and playerTimerDelay to 0, which
			// freezes the countdown again. So this block fires once per round.
			timerStar.gameObject.SetActive(false);
			roundGo = false;
			roundPause = true;
			roundEnded = true;
			AchievementCheck();
			RoundEnd();
		}
		
		//retry the round
		if(roundRetry == true)
		{
			// After a game over, RoundEnd raises roundRetry; the go button returns 1.5 s later.
			retryTimerDelay += Time.deltaTime;
			if (retryTimerDelay > 1.5f)
			{
				goButton.gameObject.SetActive(true);
				retryTimerDelay = 0;
				roundRetry = false;
			}
		}
		
		//back to main
		if(backToMain == true)
		{
			// The cover is written back transparent before FullReset, so the next game-over fade
			// starts from clear.
			color.a = 0f;
			creamyCover.renderer.material.color = color;
			FullReset();
			BackToMain();
		}
		
		if(roundGo == true)
		{
			// During play, the prefabs are rescaled every frame to the current spawn size, and the
			// end-of-game displays are kept hidden.
			CountShapes();
			ResizeShapes();
			
			//active status
			endRoundScoreboard.gameObject.SetActive(false);
			creamyCover.gameObject.SetActive(false);
			scoreCounter.gameObject.SetActive(false);
			scoreCounter2.gameObject.SetActive(false);
			scoreParticle.gameObject.SetActive(false);
			bestScoreParticle.gameObject.SetActive(false);
			newBestScoreCounter.gameObject.SetActive(false);
			newBestScoreParticle.gameObject.SetActive(false);
			
			
			//score reset
			scoreCounter2Text.text = "0";
			
			
			// Removes any leftover bubble effects each frame of play, using the BubblePop tag.
			DestroyBubbles();//destroy counter bubbles
			PlayerButtonsOn();//activate player buttons
			
			//next round if statement
			if(enemyCurrent < enemyMax && roundEnded != true)
			{
				//delayed rounds
				winLoseNextText.text = "";
				// SpawnShapes creates at most one enemy per call, and only while fewer than
				// enemyMax exist, so the count stops at enemyMax.
				SpawnShapes(); //spawn shapes
			}
			
			if(enemyCurrent >= enemyMax)
			{
				// Runs only once every enemy is in; the countdown block above waits until this
				// passes 1 s.
				playerTimerDelay += Time.deltaTime;
			}
		}
		
		if (nextRound == true)
		{
			// After a win, the game waits 2.5 s while showing score and lives, then play resumes.
			// AchievementCheck runs again on every frame of this wait.
			if(roundTimer > 0)
			{
				//lives left
				livesLeft.text = "" + playerStrikes;

				//achievement check
				AchievementCheck();
				
				//score
				scoreCounter2Text.text = "" + score;
				scoreCounter.gameObject.SetActive(true);
				scoreParticle.gameObject.SetActive(true);
				
				//delayed rounds
				winLoseNextText.text = "next round in " + roundTimer.ToString ("f1");
				roundTimer -= Time.deltaTime;
			}
			else
			{
				roundGo = true;
				roundPause = false;
				roundEnded = false;
				nextRound = false;
			}
		}
		
		if (retryRound == true)
		{
			// RoundRetry has already spent a strike, so 2 strikes left shows "try again" and 1
			// shows "one more try".
			if(roundTimer > 0)
			{
				attemptsRemaining.gameObject.SetActive(true);
				
				//lives left
				livesLeft.text = "" + playerStrikes;
				
				//score
				scoreCounter2Text.text = "" + score;
				scoreCounter.gameObject.SetActive(true);
				scoreParticle.gameObject.SetActive(true);
				
				//delayed rounds
				if(playerStrikes >=2)
				{winLoseNextText.text = "try again in " + roundTimer.ToString ("f1");}
				
				if(playerStrikes == 1)
				{winLoseNextText.text = "one more try " + roundTimer.ToString ("f1");}

				roundTimer -= Time.deltaTime;
			}
			else
			{
				// Returning to play clears roundEnded, which lets SpawnShapes run again for the
				// replayed round.
				roundGo = true;
				attemptsRemaining.gameObject.SetActive(false);
				roundPause = false;
				roundEnded = false;
				retryRound = false;
			}
		}

		// Pops shapes one at a time. The else-if chain picks the first non-empty group in this
		// order: enemy circles, squares, triangles, then player circles, squares, triangles.
		// Because destroyTimer is reset inside the loop, only one object per frame passes the
		// 0.025 s test.
		if(shapeDestroy == true)
		{
			CountShapes();
			
			//check circles
			if(circleslength > 0)
			{
				//find all circles in the scene and store them in the circles array variable
				GameObject[] circles2 = GameObject.FindGameObjectsWithTag ("Circle");
				for (int i = 0; i < circles2.Length; i++)
				{
					if(destroyTimer >= 0.025f)
					{
						Instantiate(bubblePop, circles2[i].transform.position, Quaternion.identity);
						Instantiate(circleExplode, circles2[i].transform.position, Quaternion.identity);
						Destroy (circles2[i]);
						AudioManager.Instance.PlayPop();
						destroyTimer = 0;
						
						// Only enemy pops score, at one point each, and none while roundRetry is
						// set. A won round with 3 enemies therefore adds 3 to score and to the
						// lifetime and per-game counters.
						if(roundRetry != true)
						{
						SaveManager.totalGrumpyCirclesDestroyed += 1;
						GrumpyCirclesDestroyed += 1;
							if(SaveManager.gPlusEnabled != 0)
							{
								// When gPlusEnabled is non-zero, each scored pop also advances the
								// incremental achievement by one step.
								PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_GRUMPIES_DESTROYED", 1, (bool success) => {});
							}
						score += 1;
						}
					}
				}
			}
			//check squares
			else if(squareslength > 0)
			{
				//find all squares in the scene and store them in the squares array variable
				GameObject[] squares2 = GameObject.FindGameObjectsWithTag ("Square");
				for (int i = 0; i < squares2.Length; i++)
				{
					if(destroyTimer >= 0.025f)
					{
						Instantiate(bubblePop, squares2[i].transform.position, Quaternion.identity);
						Instantiate(squareExplode, squares2[i].transform.position, Quaternion.identity);
						Destroy (squares2[i]);
						AudioManager.Instance.PlayPop();
						destroyTimer = 0;
						
						if(roundRetry != true)
						{
						SaveManager.totalGrumpySquaresDestroyed += 1;
						GrumpySquaresDestroyed += 1;
							if(SaveManager.gPlusEnabled != 0)
							{
								PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_GRUMPIES_DESTROYED", 1, (bool success) => {});
							}
						score += 1;
						}
					}
				}
			}
			//check triangles
			else if(triangleslength > 0)
			{
				//find all triangles in the scene and store them in the triangles array variable
				GameObject[] triangles2 = GameObject.FindGameObjectsWithTag ("Triangle");
				for (int i = 0; i < triangles2.Length; i++)
				{
					if(destroyTimer >= 0.025f)
					{
						Instantiate(bubblePop, triangles2[i].transform.position, Quaternion.identity);
						Instantiate(triangleExplode, triangles2[i].transform.position, Quaternion.identity);

						Destroy (triangles2[i]);
						AudioManager.Instance.PlayPop();
						destroyTimer = 0;
						
						if(roundRetry != true)
						{
						SaveManager.totalGrumpyTrianglesDestroyed += 1;
						GrumpyTrianglesDestroyed += 1;
							if(SaveManager.gPlusEnabled != 0)
							{
								PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_GRUMPIES_DESTROYED", 1, (bool success) => {});
							}
						score += 1;
						}
					}
				}
			}
			//check player circles
			else if(playerCircleCount > 0)
			{
				//find all player circles in the scene and store them in the circles array variable
				GameObject[] circles2 = GameObject.FindGameObjectsWithTag ("PlayerCircle");
				// Player shapes burst with the same effects, but add nothing to score or to the
				// lifetime counts.
				for (int i = 0; i < circles2.Length; i++)
				{
					if(destroyTimer >= 0.025f)
					{
						Instantiate(bubblePop, circles2[i].transform.position, Quaternion.identity);
						Instantiate(circleExplode, circles2[i].transform.position, Quaternion.identity);
						Destroy (circles2[i]);
						AudioManager.Instance.PlayPop();
						destroyTimer = 0;
					}
				}
			}
			//check player squares
			else if(playerSquareCount > 0)
			{
				//find all player squares in the scene and store them in the squares array variable
				GameObject[] squares2 = GameObject.FindGameObjectsWithTag ("PlayerSquare");
				for (int i = 0; i < squares2.Length; i++)
				{
					if(destroyTimer >= 0.025f)
					{
						Instantiate(bubblePop, squares2[i].transform.position, Quaternion.identity);
						Instantiate(squareExplode, squares2[i].transform.position, Quaternion.identity);
						Destroy (squares2[i]);
						AudioManager.Instance.PlayPop();
						destroyTimer = 0;
					}
				}
			}
			//check player triangles
			else if(playerTriangleCount > 0)
			{
				//find all player triangles in the scene and store them in the triangles array variable
				GameObject[] triangles2 = GameObject.FindGameObjectsWithTag ("PlayerTriangle");
				for (int i = 0; i < triangles2.Length; i++)
				{
					if(destroyTimer >= 0.025f)
					{
						Instantiate(bubblePop, triangles2[i].transform.position, Quaternion.identity);
						Instantiate(triangleExplode, triangles2[i].transform.position, Quaternion.identity);

						Destroy (triangles2[i]);
						AudioManager.Instance.PlayPop();
						destroyTimer = 0;
					}
				}
			}
			
			
			
			//destroy finish statement
			if(shapesTotal == 0)
			{
				// shapesTotal was counted at the top of this frame, so the cascade stops on the
				// first frame that begins with no shapes left.
				shapeDestroy = false;
			}
		}//end

		// Clears every enemy and player shape by tag in one pass, with no effects, sounds or
		// score, and lowers the flag in the same frame.
		if(shapeDestroy2 == true)
		{
			CountShapes();
			
			//find enemy circles and destroy
			GameObject[] circles = GameObject.FindGameObjectsWithTag ("Circle");
			for (int i = 0; i < circles.Length; i++)
			{
				Destroy (circles[i]);
			}
			
			//find enemy squares and destroy
			GameObject[] squares = GameObject.FindGameObjectsWithTag ("Square");
			for (int i = 0; i < squares.Length; i++)
			{
				Destroy (squares[i]);
			}

			//find enemy triangles and destroy
			GameObject[] triangles = GameObject.FindGameObjectsWithTag ("Triangle");
			for (int i = 0; i < triangles.Length; i++)
			{
				Destroy (triangles[i]);
			}

			//find player circles and destroy
			GameObject[] pcircles = GameObject.FindGameObjectsWithTag ("PlayerCircle");
			for (int i = 0; i < pcircles.Length; i++)
			{
				Destroy (pcircles[i]);
			}

			//find player squares and destroy
			GameObject[] psquares = GameObject.FindGameObjectsWithTag ("PlayerSquare");
			for (int i = 0; i < psquares.Length; i++)
			{
				Destroy (psquares[i]);
			}

			//find player triangles and destroy
			GameObject[] ptriangles = GameObject.FindGameObjectsWithTag ("PlayerTriangle");
			for (int i = 0; i < ptriangles.Length; i++)
			{
				Destroy (ptriangles[i]);
			}
			
			shapeDestroy2 = false;
		}
		
		
		//creamy fade on and off
		if(creamyFade == true)
		{
			// Adds 0.01 alpha per frame, so the cover reaches 0.85 after about 85 frames; the
			// speed follows the frame rate rather than time.
			if(color.a < 0.85f) 
			{
				color.a += 0.01f;
				creamyCover.renderer.material.color = color;
			}
			else
			{
				creamyFade = false;
			}
		}
		else
		{
			// While no fade runs, the working alpha is held at 0, so the next fade starts from
			// transparent. The material keeps whatever colour it was last given.
			color.a = 0;
		}

		if(fadeBack == true)
		{
			// Same pattern for the prompt background: 0.02 per frame up to 0.9, about 45 frames.
			if(color2.a < 0.9f) 
			{
				color2.a += 0.02f;
				questionBackground.renderer.material.color = color2;
			}
			else
			{
				fadeBack = false;
			}
		}
		else
		{
			color2.a = 0;
		}


		if(questionOffGP == true)
		{
			// Hides every prompt element and tells GUIManager that no question is open.
			questionBackground.gameObject.SetActive(false);
			removeAds.gameObject.SetActive(false);
			tryOriginal.gameObject.SetActive(false);
			rateGame.gameObject.SetActive(false);
			questionOpen = false;
			color.a = 0f;
			questionBackground.renderer.material.color = color;
			GUIManager.questionOpen = false;
			questionOffGP = false;
		}


		// tutorial is true only while playing one of the first five rounds, playerRound 0 to 4.
		if(playerRound < 5 && roundGo == true)
		{
			tutorial = true;
		}
		else
		{
			tutorial = false;
		}


	}//update




	/// <summary>
	/// Decides a round from the shape counts and the strikes left. An exact per-type match wins and
	/// calls RoundReset. A miss with more than one strike left calls RoundRetry. The last miss ends
	/// the game: it counts the game, may open a prompt, shows the scoreboard and cover, reports and
	/// saves the score, and finally calls FullReset. score must be read before that call, because
	/// FullReset sets it to 0.
	/// </summary>
	public void RoundEnd()
	{
		if(playerCircleCount == circleslength && playerTriangleCount == triangleslength && playerSquareCount == squareslength)
		{
			//go next round
			nextRound = true;
			AudioManager.Instance.PlayWinRound();
			RoundReset();
		}

		else if (playerStrikes > 1)
		{
			//play sound
			AudioManager.Instance.PlayAww();

			//go to retry
			retryRound = true;
			RoundRetry();
		}

		else
		{
			// The count already includes this game. Remove-ads prompts need no purchase and fire
			// at games 10, 30 and 75; rate prompts need ratedAlready at 0 and fire at 20, 40, 100
			// and 250. Since these thresholds never overlap, at most one of the seven fires per
			// game.
			SaveManager.gamesPlayed += 1;

			if(SaveManager.gamesPlayed == 10 && Unibiller.GetPurchaseCount("removebannerads") == 0)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				removeAds.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(SaveManager.gamesPlayed == 30 && Unibiller.GetPurchaseCount("removebannerads") == 0)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				removeAds.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(SaveManager.gamesPlayed == 75 && Unibiller.GetPurchaseCount("removebannerads") == 0)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				removeAds.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(SaveManager.gamesPlayed == 20 && SaveManager.ratedAlready == 0)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				rateGame.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(SaveManager.gamesPlayed == 40 && SaveManager.ratedAlready == 0)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				rateGame.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(SaveManager.gamesPlayed == 100 && SaveManager.ratedAlready == 0)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				rateGame.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(SaveManager.gamesPlayed == 250 && SaveManager.ratedAlready == 0)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				rateGame.gameObject.SetActive(true);
				fadeBack = true;
			}

			// over100 counts games scoring 100 or more; the offer shows on the 4th, 8th and 16th
			// such game. It is raised further down, so these checks add this game to the count.
			if(score >= 100 && SaveManager.over100 + 1 == 4)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				tryOriginal.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(score >= 100 && SaveManager.over100 + 1 == 8)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				tryOriginal.gameObject.SetActive(true);
				fadeBack = true;
			}

			if(score >= 100 && SaveManager.over100 + 1 == 16)
			{
				GUIManager.questionOpen = true;
				questionBackground.gameObject.SetActive(true);
				tryOriginal.gameObject.SetActive(true);
				fadeBack = true;
			}

			//end scoreboard
			endRoundScoreboard.gameObject.SetActive(true);
			creamyCover.gameObject.SetActive(true);

			//creamy fade
			creamyFade = true;
			
			// CountShapes must run first, because CountShapesForScoreboard copies these fresh
			// counts into the static end fields.
			CountShapes(); //count
			CountShapesForScoreboard(); //count scoreboard only
			cameraForVolume.gameObject.audio.volume = 1f; //full volume

			if(SaveManager.gPlusEnabled != 0)
			{
			// Submits this game's score to the leaderboard when gPlusEnabled is non-zero; the
			// empty callback ignores the result.
			Social.ReportScore(score, "LEADERBOARD_ID_BEST_SCORE", (bool success) => {});
			}

			// Scores of 100 or more raise over100, which the checks above read before this game counts.
			if(score >= 100)
			{SaveManager.over100 += 1;
				Debug.Log(SaveManager.over100);
			}


			//best score
			bestScore = SaveManager.bestScore;
			
			//check new best score
			if(score > bestScore)
			{
				//newbest
				AudioManager.Instance.PlayCheer();
				newBestScoreCounter.gameObject.SetActive(true);
				newBestScoreParticle.gameObject.SetActive(true);
				bestScoreParticle.gameObject.SetActive(true);
				
				//save newbest
				SaveManager.bestScore = score;
				// A new best is saved here, and again by the shared SaveData call below.
				bestScore = SaveManager.bestScore;
				SaveManager.SaveData();
			}
			else
			{
				//not new best
				AudioManager.Instance.PlayAww();
				// When no new best was set, the plain score counters show this game's score
				// instead.
				scoreCounter.gameObject.SetActive(true);
				scoreCounter2.gameObject.SetActive(true);
				scoreCounter2Text.text = "" + score;

			}

			SaveManager.SaveData();
			bestScoreText.text = "" + bestScore;
			newBestScoreText.text = "" + bestScore;

			// roundRetry drives the 1.5 s go-button delay in Update. While it is set, enemy pops
			// in the destroy cascade add no score.
			roundRetry = true;
			// FullReset resets score, round, strikes and spawn size, but leaves the shapes already
			// in the arena untouched.
			FullReset();
		}	
	}
	
	/// <summary>
	/// Prepares the next round after a win. Counts and timers return to their start, playerRound
	/// and enemyMax each rise by one, and the countdown grows a little. The scored destroy cascade
	/// then starts and the spawn size shrinks. Example: winning round 2 makes playerRound 3 and
	/// enemyMax 4, with a countdown of 3 × 0.05 + 5 = 5.15 s.
	/// </summary>
	public void RoundReset()
	{
		circleslength = 0;
		squareslength = 0;
		triangleslength = 0;
		
		shapesTimer = 1;
		playerTimerDelay = 0;
		roundTimer = 2.5f;
		
		//player
		playerCount = 0;
		playerSquareCount = 0;
		playerCircleCount = 0;
		playerTriangleCount = 0;
		
		//enemy round adjust
		enemyStart = 0;
		enemyCurrent = 0;
		enemyIncrease = 0;
		// Integer division halves the old enemyMax; for example, 5 gives 2.
		enemyMin = enemyMax/2;
		enemyMax += 1;
		playerRound += 1;
		
		//player timer adjust
		playerTimer = playerRound * 0.05f + 5;
		
		//destroy enemy shapes
		DestroyShapes();
		// SpawnSize reads playerRound, so it must come after the increment above.
		SpawnSize();
	}
	
	/// <summary>
	/// Replays the same round after a loss. Counts and timers reset and one strike is spent, while
	/// playerRound, enemyMax and the spawn size stay. The countdown is playerRound × 0.1 + 5, for
	/// example 5.3 s at round 3. The scored cascade is not started; only
	/// GUIManager.guiShapeDestroy2 is raised.
	/// </summary>
	public void RoundRetry()
	{
		circleslength = 0;
		squareslength = 0;
		triangleslength = 0;
		shapesTimer = 1;
		
		playerTimerDelay = 0;
		roundTimer = 2.5f;
		
		//player
		playerCount = 0;
		playerSquareCount = 0;
		playerCircleCount = 0;
		playerTriangleCount = 0;
		
		//enemy round adjust
		enemyStart = 0;
		enemyCurrent = 0;
		playerStrikes -= 1;
		
		//other adjust
		enemyIncrease = 0;
		playerTimer = playerRound * 0.1f + 5;
		
		//destroy player + enemy shapes
		GUIManager.guiShapeDestroy2 = true;
	}
	
	/// <summary>
	/// Returns all per-game state to round zero: three strikes, one enemy, scale 1, score 0 and a 5
	/// s countdown. It changes no GameObjects and no flags, so callers must handle the display and
	/// round flags themselves.
	/// </summary>
	public void FullReset()
	{
		playerRound = 0;
		playerStrikes = 3;
		
		circleslength = 0;
		squareslength = 0;
		triangleslength = 0;
		GrumpyCirclesDestroyed = 0;
		GrumpySquaresDestroyed = 0;
		GrumpyTrianglesDestroyed = 0;
		
		//resetting spawn size on round / not retry
		spawnSizeX = 1;
		spawnSizeY = 1;
		spawnSizeZ = 1;
		
		shapesTimer = 1;
		score = 0;
		
		
		//player
		playerTimer = 5;
		playerTimerDelay = 0;
		roundTimer = 2.5f;
		playerCount = 0;
		playerSquareCount = 0;
		playerCircleCount = 0;
		playerTriangleCount = 0;
		
		//enemy round adjust
		enemyStart = 0;
		enemyCurrent = 0;
		enemyIncrease = 0;
		enemyMin = 1;
		enemyMax = 1;
		color.a = 0;

	}

	/// <summary>
	/// Static entry point for code without an instance; the overlay itself closes in the next
	/// Update.
	/// </summary>
	public static void QuestionsOFFGP()
	{
		questionOffGP = true;
	}
	
	/// <summary>
	/// Restores the title layout after FullReset, then lowers backToMain so that Update runs this
	/// only once per request.
	/// </summary>
	public void BackToMain()
	{
		scoreCounter.gameObject.SetActive(false);
		newBestScoreCounter.gameObject.SetActive(false);
		scoreCounter2.gameObject.SetActive(false);
		winLoseNextText.text = "";
		playerTimerText.text = "";
		
		bestScoreText.text = "";
		
		instructions.gameObject.SetActive(true);
		arenaDrawn.gameObject.SetActive(false);
		endRoundScoreboard.gameObject.SetActive(false);
		backToMain = false;
	}
	
	/// <summary>
	/// Spawns one random enemy once shapesTimer passes a threshold drawn fresh on each call. The
	/// window narrows in later rounds: rounds 0 to 10 use 0.5 to 1.25 s, 11 to 19 use 0.40 to 1.15
	/// s, and 20 onward use 0.30 to 1.05 s, because the later ifs overwrite the earlier values.
	/// </summary>
	public void SpawnShapes()
	{
		//spawn boundaries
		float timeMin = 0;
		float timeMax = 0;
		
		if(playerRound <= 10)
		{
			timeMin = 0.5f;
			timeMax = 1.25f;
		}
		if(playerRound >= 11)
		{
			timeMin = 0.40f;
			timeMax = 1.15f;
		}
		if(playerRound >= 20)
		{
			timeMin = 0.30f;
			timeMax = 1.05f;
		}
		
		
		// The threshold is redrawn every frame, so each frame is a new chance to pass it, and
		// waits tend to end nearer timeMin.
		if(shapesTimer > Random.Range(timeMin,timeMax))
		{
			//spawn shapes
			newPosition();
			// Random.Range with int arguments excludes the upper bound, so shapeType is 0, 1 or 2.
			int shapeType = Random.Range(0,3); //0 = circle, 1 = square, 2 = triangle
			Instantiate(shapesToSpawn[shapeType],
			            new Vector3(spawnX, spawnY, spawnZ),
			            Quaternion.identity);
			
			if (shapeType == 0)
			{
				// The lifetime spawn totals in SaveManager grow with each enemy, and each type
				// plays its own falling sound.
				SaveManager.totalEnemyCircles += 1;
				AudioManager.Instance.PlayEnemyCircleFall();
			}
			else if (shapeType == 1)
			{
				SaveManager.totalEnemySquares += 1;
				AudioManager.Instance.PlayEnemySquareFall();
			}
			else if (shapeType == 2)
			{
				SaveManager.totalEnemyTriangles += 1;
				AudioManager.Instance.PlayEnemyTriangleFall();
			}
			
			shapesTimer = 0;
		}
	}
	
	/// <summary>
	/// Shrinks the shared scale by a percentage of its current value, and the percentage drops as
	/// rounds pass: 2.25% up to round 30, 1% for 31 to 60, and 0.45% after that. Example: 1 becomes
	/// 0.9775 after the first win, and about 0.505 after 30 wins.
	/// </summary>
	public void SpawnSize()
	{
		//change size scale
		if(playerRound <= 30)
		{
			spawnSizeX -= spawnSizeX * 0.0225f;
			spawnSizeY -= spawnSizeY * 0.0225f;
			spawnSizeZ -= spawnSizeZ * 0.0225f;
		}
		else if (playerRound > 30 && playerRound <61 )
		{
			spawnSizeX -= spawnSizeX * 0.01f;
			spawnSizeY -= spawnSizeY * 0.01f;
			spawnSizeZ -= spawnSizeZ * 0.01f;
		}
		else if (playerRound > 60)
		{
			spawnSizeX -= spawnSizeX * 0.0045f;
			spawnSizeY -= spawnSizeY * 0.0045f;
			spawnSizeZ -= spawnSizeZ * 0.0045f;
		}
	}
	
	/// <summary>
	/// Writes the shared scale into all seven prefab transforms, so later spawns pick it up; Update
	/// calls this every frame during play.
	/// </summary>
	public void ResizeShapes()
	{
		//make smaller enemies
		shapesToSpawn[0].transform.localScale = new Vector3 (spawnSizeX, 
		                                                     spawnSizeY, 
		                                                     spawnSizeZ);
		
		shapesToSpawn[1].transform.localScale = new Vector3 (spawnSizeX, 
		                                                     spawnSizeY, 
		                                                     spawnSizeZ);
		shapesToSpawn[2].transform.localScale = new Vector3 (spawnSizeX, 
		                                                     spawnSizeY, 
		                                                     spawnSizeZ);
		shapesToSpawn[3].transform.localScale = new Vector3 (spawnSizeX, 
		                                                     spawnSizeY, 
		                                                     spawnSizeZ);
		
		//make smaller player shapes
		playerShape[0].transform.localScale = new Vector3 (spawnSizeX, 
		                                                   spawnSizeY, 
		                                                   spawnSizeZ);
		
		playerShape[1].transform.localScale = new Vector3 (spawnSizeX, 
		                                                   spawnSizeY, 
		                                                   spawnSizeZ);
		
		playerShape[2].transform.localScale = new Vector3 (spawnSizeX, 
		                                                   spawnSizeY, 
		                                                   spawnSizeZ);
	}
	
	
	
	/// <summary>
	/// Only raises the flag; Update carries out the cascade over the following frames.
	/// </summary>
	void DestroyShapes()
	{
		shapeDestroy = true;
	}
	
	/// <summary>
	/// Static, so it can run without an instance; it finds every BubblePop-tagged object and
	/// destroys it.
	/// </summary>
	public static void DestroyBubbles()
	{
		//find particles and destroy
		GameObject[] bubblePop = GameObject.FindGameObjectsWithTag ("BubblePop");
		for (int i = 0; i < bubblePop.Length; i++)
		{
			Destroy (bubblePop[i]);
		}
	}

	/////////////

	public static void newPosition()
	{
		//enemy positions
		float currentPosx = spawnX;
		// Picks a spawn point with x from −1.5 to 1.5 and y from 4.15 to 6.15. If the draw lands
		// within 0.25 of the previous point on either axis, it draws again by recursion. Example:
		// after (0.2, 5.0), a draw with x = 0.4 is rejected.
		float currentPosx1 = currentPosx - 0.25f;
		float currentPosx2 = currentPosx + 0.25f;
		
		float currentPosy = spawnY;
		float currentPosy1 = currentPosy - 0.25f;
		float currentPosy2 = currentPosy + 0.25f;
		
		//positions reset
		spawnX = Random.Range (-1.5f, 1.5f);
		spawnY = Random.Range (4.15f, 6.15f);
		
		//if statement if overlapping
		if ((currentPosx1 <= spawnX) && spawnX <= currentPosx2)
		{
			newPosition();
		}
		if(currentPosy1 <= spawnY && spawnY <= currentPosy2)
		{
			newPosition();
		}
	}	
	
	//count how many shapes and find tags
	public void CountShapes()
	{
		//ENEMY COUNT
		circles = GameObject.FindGameObjectsWithTag ("Circle");
		// Counting is done with FindGameObjectsWithTag, so a spawned shape is counted only if it
		// carries one of these six tags.
		circleslength = circles.Length; 
		
		squares = GameObject.FindGameObjectsWithTag ("Square");
		squareslength = squares.Length; 
		
		triangles = GameObject.FindGameObjectsWithTag ("Triangle");
		triangleslength = triangles.Length; 
		
		//PLAYER COUNT
		circles2 = GameObject.FindGameObjectsWithTag ("PlayerCircle");
		playerCircleCount = circles2.Length; 
		
		squares2 = GameObject.FindGameObjectsWithTag ("PlayerSquare");
		playerSquareCount = squares2.Length;
		
		triangles2 = GameObject.FindGameObjectsWithTag ("PlayerTriangle");
		playerTriangleCount = triangles2.Length; 
	}
	
	public void CountShapesForScoreboard()
	{
		//count score for end round
		endHappyCircles = 0 + playerCircleCount;
		endHappySquares = 0 + playerSquareCount;
		endHappyTriangles = 0 + playerTriangleCount;
		
		endGrumpyCircles = 0 + circleslength;
		endGrumpySquares = 0 + squareslength;
		endGrumpyTriangles = 0 + triangleslength;
		
		// playerRound starts at zero, so the scoreboard shows it plus one.
		endPlayerRound = 1 + playerRound;
		
		// Signals the scoreboard to refresh its texts from these static fields.
		EndRoundScoreboardCount.updateTexts = true;
	}
	
	
	///////////////
	
	public static void SpawnPlayerCircle()
	{
		//spawn circle
		newPosition();
		// Relies on Start having filled playerCircle. After the instance is created, the prefab's
		// scale is set to the current spawn size, and the lifetime player-circle total grows by
		// one.
		Instantiate(playerCircle, new Vector3(spawnX, spawnY, spawnZ), Quaternion.identity);
		//resize
		playerCircle.transform.localScale = new Vector3 (spawnSizeX, 
		                                                 spawnSizeY, 
		                                                 spawnSizeZ);
		
		SaveManager.totalPlayerCircles += 1;
		
	}
	
	public static void SpawnPlayerSquare()
	{
		//spawn square
		newPosition();
		// Same steps as the circle spawner, using the cached square prefab and its lifetime total.
		Instantiate(playerSquare, new Vector3(spawnX, spawnY, spawnZ), Quaternion.identity);
		//resize
		playerSquare.transform.localScale = new Vector3 (spawnSizeX, 
		                                                 spawnSizeY, 
		                                                 spawnSizeZ);
		
		SaveManager.totalPlayerSquares += 1;
	}
	
	public static void SpawnPlayerTriangle()
	{
		//spawn triangle
		newPosition();
		// Same steps as the circle spawner, using the cached triangle prefab and its lifetime
		// total.
		Instantiate(playerTriangle, new Vector3(spawnX, spawnY, spawnZ), Quaternion.identity);
		//resize
		playerTriangle.transform.localScale = new Vector3 (spawnSizeX, 
		                                                   spawnSizeY, 
		                                                   spawnSizeZ);
		
		SaveManager.totalPlayerTriangles += 1;
	}
	
	///////////////////////
	/////PLAYER BUTTONS////
	///////////////////////
	
	//activate
	public void PlayerButtonsOn()
	{
		// Called every frame while roundGo is set. It shows entries 0, 2 and 4, hides 1, 3 and 5,
		// lowers camera audio to half, and swaps the title items for the arena.
		playerButtons[0].gameObject.SetActive(true);
		playerButtons[1].gameObject.SetActive(false);
		playerButtons[2].gameObject.SetActive(true);
		playerButtons[3].gameObject.SetActive(false);
		playerButtons[4].gameObject.SetActive(true);
		playerButtons[5].gameObject.SetActive(false);
		
		cameraForVolume.gameObject.audio.volume = 0.5f;
		
		goButton.gameObject.SetActive(false);
		instructions.gameObject.SetActive(false);
		arenaDrawn.gameObject.SetActive(true);
		
		//score display
		bestScoreText.text = "";
	}
	
	//deactivate
	public void PlayerButtonsOff()
	{
		// Hides all six entries; Update calls this every frame while roundPause is set.
		playerButtons[0].gameObject.SetActive(false);
		playerButtons[1].gameObject.SetActive(false);
		playerButtons[2].gameObject.SetActive(false);
		playerButtons[3].gameObject.SetActive(false);
		playerButtons[4].gameObject.SetActive(false);
		playerButtons[5].gameObject.SetActive(false);
	}
	
	/// <summary>
	/// When gPlusEnabled is non-zero, reports every score achievement whose threshold the current
	/// score has reached, plus two lifetime totals. The same achievement can be reported many
	/// times, for example on every frame of the next-round wait.
	/// </summary>
	public void AchievementCheck()
	{
		if(SaveManager.gPlusEnabled != 0)
		{
			// The thresholds follow running totals of won rounds: winning rounds with 1, 2 and 3
			// enemies scores 1 + 2 + 3 = 6, and six such wins score 21.
			if(score >= 6)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_6", 100.0, (bool success) => {});
			}
			
			if(score >= 21)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_21", 100.0, (bool success) => {});
			}

			if(score >= 45)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_45", 100.0, (bool success) => {});
			}

			if(score >= 78)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_78", 100.0, (bool success) => {});
			}

			if(score >= 120)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_120", 100.0, (bool success) => {});
			}

			if(score >= 171)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_171", 100.0, (bool success) => {});
			}

			if(score >= 231)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_231", 100.0, (bool success) => {});
			}

			if(score >= 300)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_SCORE_300", 100.0, (bool success) => {});
			}

			// Lifetime totals kept in SaveManager, summed across all three shape types.
			if(SaveManager.totalGrumpyCirclesDestroyed + SaveManager.totalGrumpySquaresDestroyed + SaveManager.totalGrumpyTrianglesDestroyed >= 2500)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_GRUMPIES_DESTROYED", 100.0, (bool success) => {});
			}

			if(SaveManager.totalPlayerCircles + SaveManager.totalPlayerSquares + SaveManager.totalPlayerTriangles >= 5000)
			{
				Social.ReportProgress("ACHIEVEMENT_ID_PLAYER_SHAPES", 100.0, (bool success) => {});
			}
		}
	}
}
