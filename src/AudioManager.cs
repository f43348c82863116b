using UnityEngine;

//Define Class
public class AudioManager : MonoBehaviour {

	public AudioSource musicPlayer;
	public AudioSource popPlayer1;
	public AudioSource popPlayer2;
	public AudioSource popPlayer3;
	public AudioSource buttonPlayer;
	public AudioSource playerShapeFallPlayer1;
	public AudioSource playerShapeFallPlayer2;
	public AudioSource playerShapeFallPlayer3;
	public AudioSource shapeFallPlayer1;
	public AudioSource shapeFallPlayer2;
	public AudioSource shapeFallPlayer3;

	
	private int popPlay = 0;
	private int shapeFallPlay = 0;
	private int playerShapeFallPlay = 0;

	
	public AudioClip[] menuClickClip;
	public AudioClip popClip;
	public AudioClip playerCircle;
	public AudioClip playerSquare;
	public AudioClip playerTriangle;
	public AudioClip aww;
	public AudioClip cheer;
	public AudioClip winRound;
	
	public bool audioEnabled = false;

	private static AudioManager instance;
	
	/// <summary>
	/// Sets the static instance on Start, so Instance is null for any caller that runs before this
	/// object's Start.
	/// </summary>
	void Start(){
		instance = this;
		// Reads the saved flag, where 1 means audio is on; any other value leaves the music
		// stopped.
		if (SaveManager.audioEnabled == 1) {
			audioEnabled = true;
			if(musicPlayer){
				musicPlayer.Play();
			}
		} else {
			audioEnabled = false;
		}
	}
	
	public static AudioManager Instance
	{
		get { return instance;  }
	}
	
	/// <summary>
	/// Flips audio on or off and saves the new state at once. Turning off stops every player, while
	/// turning on restarts only the music.
	/// </summary>
	public void ChangeAudioState(){
		if (audioEnabled == true) {
			audioEnabled = false;
			SaveManager.audioEnabled = 0;
			if(musicPlayer){
				musicPlayer.Stop();
			}
			if(popPlayer1){
				popPlayer1.Stop();
			}
			if(popPlayer2){
				popPlayer2.Stop();
			}
			if(popPlayer3){
				popPlayer3.Stop();
			}
			if(buttonPlayer){
				buttonPlayer.Stop();
			}
			if(playerShapeFallPlayer1){
				playerShapeFallPlayer1.Stop();
			}
			if(playerShapeFallPlayer2){
				playerShapeFallPlayer2.Stop();
			}
			if(playerShapeFallPlayer3){
				playerShapeFallPlayer3.Stop();
			}
			if(shapeFallPlayer1){
				shapeFallPlayer1.Stop();
			}
			if(shapeFallPlayer2){
				shapeFallPlayer2.Stop();
			}
			if(shapeFallPlayer3){
				shapeFallPlayer3.Stop();
			}
			
		} else {
			audioEnabled = true;
			SaveManager.audioEnabled = 1;
			if(musicPlayer){
				musicPlayer.Play();
			}
		}
		SaveManager.SaveData();
	} //end changeAudioState
	/// <summary>
	/// Index into menuClickClip; it only ever cycles 0 and 1, so the array needs at least two
	/// entries.
	/// </summary>
	public int clickChange;
	public void PlayMenuClick(){
		// The clip is indexed before the enabled check, so an empty menuClickClip throws even
		// while audio is off.
		if (menuClickClip[clickChange] && audioEnabled == true) {
			buttonPlayer.clip = menuClickClip[clickChange];
			buttonPlayer.Play();
			clickChange++;
			// Wraps after two clicks, so the sequence alternates 0, 1, 0, 1.
			if(clickChange >= 2){clickChange = 0;}
		} //end if audio isn't null and is enabled
	} //end play menu click
	
	/// <summary>
	/// The circle, square and triangle sounds share one counter and three sources in rotation. A
	/// new sound lands on the next source instead of cutting off the one just started, so up to
	/// three overlap.
	/// </summary>
	public void PlayCircleButton(){ //player shape fall
		if(playerCircle && audioEnabled == true){
			if(playerShapeFallPlay == 0){
				playerShapeFallPlayer1.clip = playerCircle;
				playerShapeFallPlayer1.Play();
				playerShapeFallPlay = playerShapeFallPlay + 1;
			} else if(playerShapeFallPlay == 1){
				playerShapeFallPlayer2.clip = playerCircle;
				playerShapeFallPlayer2.Play();
				playerShapeFallPlay = playerShapeFallPlay + 1;
			} else if(playerShapeFallPlay == 2){
				playerShapeFallPlayer3.clip = playerCircle;
				playerShapeFallPlayer3.Play();
				playerShapeFallPlay = 0;
			}
		} //end if audio isn't null and is enabled
	} //end play circle button noise
	public void PlaySquareButton(){
		if(playerSquare && audioEnabled == true){
			if(playerShapeFallPlay == 0){
				playerShapeFallPlayer1.clip = playerSquare;
				playerShapeFallPlayer1.Play();
				playerShapeFallPlay = playerShapeFallPlay + 1;
			} else if(playerShapeFallPlay == 1){
				playerShapeFallPlayer2.clip = playerSquare;
				playerShapeFallPlayer2.Play();
				playerShapeFallPlay = playerShapeFallPlay + 1;
			} else if(playerShapeFallPlay == 2){
				playerShapeFallPlayer3.clip = playerSquare;
				playerShapeFallPlayer3.Play();
				playerShapeFallPlay = 0;
			}
		} //end if audio isn't null and is enabled
	} //end play square button noise
	public void PlayTriangleButton(){
		if(playerTriangle && audioEnabled == true){
			if(playerShapeFallPlay == 0){
				playerShapeFallPlayer1.clip = playerTriangle;
				playerShapeFallPlayer1.Play();
				playerShapeFallPlay = playerShapeFallPlay + 1;
			} else if(playerShapeFallPlay == 1){
				playerShapeFallPlayer2.clip = playerTriangle;
				playerShapeFallPlayer2.Play();
				playerShapeFallPlay = playerShapeFallPlay + 1;
			} else if(playerShapeFallPlay == 2){
				playerShapeFallPlayer3.clip = playerTriangle;
				playerShapeFallPlayer3.Play();
				playerShapeFallPlay = 0;
			}
		} //end if audio isn't null and is enabled
	} //end play triangle button noise

	/// <summary>
	/// Enemy falls reuse the player shape clips but keep their own counter and sources, so they
	/// never cut off a player sound.
	/// </summary>
	public void PlayEnemyCircleFall(){ //enemy shape fall
		if(playerCircle && audioEnabled == true){
			if(shapeFallPlay == 0){
				shapeFallPlayer1.clip = playerCircle;
				shapeFallPlayer1.Play();
				shapeFallPlay = 1;
			} else if(shapeFallPlay == 1){
				shapeFallPlayer2.clip = playerCircle;
				shapeFallPlayer2.Play();
				shapeFallPlay = 2;
			} else if(shapeFallPlay == 2){
				shapeFallPlayer3.clip = playerCircle;
				shapeFallPlayer3.Play();
				shapeFallPlay = 0;
			}
		} //end if audio isn't null and is enabled
	} //end play enemy circle fall noise
	public void PlayEnemySquareFall(){
		if(playerSquare && audioEnabled == true){
			if(shapeFallPlay == 0){
				shapeFallPlayer1.clip = playerSquare;
				shapeFallPlayer1.Play();
				shapeFallPlay = 1;
			} else if(shapeFallPlay == 1){
				shapeFallPlayer2.clip = playerSquare;
				shapeFallPlayer2.Play();
				shapeFallPlay = 2;
			} else if(shapeFallPlay == 2){
				shapeFallPlayer3.clip = playerSquare;
				shapeFallPlayer3.Play();
				shapeFallPlay = 0;
			}
		} //end if audio isn't null and is enabled
	} //end play enemy square fall noise
	public void PlayEnemyTriangleFall(){
		if(playerTriangle && audioEnabled == true){
			if(shapeFallPlay == 0){
				shapeFallPlayer1.clip = playerTriangle;
				shapeFallPlayer1.Play();
				shapeFallPlay = 1;
			} else if(shapeFallPlay == 1){
				shapeFallPlayer2.clip = playerTriangle;
				shapeFallPlayer2.Play();
				shapeFallPlay = 2;
			} else if(shapeFallPlay == 2){
				shapeFallPlayer3.clip = playerTriangle;
				shapeFallPlayer3.Play();
				shapeFallPlay = 0;
			}
		} //end if audio isn't null and is enabled
	} //end play enemy triangle fall noise
	
	/// <summary>
	/// Pops rotate over three sources the same way, so three pops in a row all sound together.
	/// </summary>
	public void PlayPop(){
		if(popClip && audioEnabled == true){
			if(popPlay == 0){
				popPlayer1.clip = popClip;
				popPlayer1.Play();
				popPlay = 1;
			} else if(popPlay == 1){
				popPlayer2.clip = popClip;
				popPlayer2.Play();
				popPlay = 2;
			} else if(popPlay == 2){
				popPlayer3.clip = popClip;
				popPlayer3.Play();
				popPlay = 0;
			}
		} //end if audio isn't null and is enabled
	} //end play pop
	
	/// <summary>
	/// Aww, cheer and win round share buttonPlayer with menu clicks, so a click cuts off any of
	/// these still playing.
	/// </summary>
	public void PlayAww(){
		if(aww && audioEnabled == true){
			buttonPlayer.clip = aww;
			buttonPlayer.Play();
		} //end if audio isn't null and is enabled
	} //end PlayAww()
	public void PlayCheer(){
		if(cheer && audioEnabled == true){
			buttonPlayer.clip = cheer;
			buttonPlayer.Play();
		} //end if audio isn't null and is enabled
	} //end PlayCheer()
	public void PlayWinRound(){
		if(winRound && audioEnabled == true){
			buttonPlayer.clip = winRound;
			buttonPlayer.Play();
		} //end if audio isn't null and is enabled
	} //end PlayWinRound()
} //end class
