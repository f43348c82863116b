/*
 * Shows blinkFace[1] from 2.75 to 2.95 seconds of each cycle, then resets to blinkFace[0].
 */
using UnityEngine;

public class animateblink : MonoBehaviour {
	public SpriteRenderer face;
	public Sprite[] blinkFace;
	float blinkTimer;

	void Start () {
		face.sprite = blinkFace[0];
		// A random start of 0 to 2.5 seconds puts the first blink 0.25 to 2.75 seconds in.
		blinkTimer = Random.Range(0.0f,2.5f);
	}
	
	void Update () {
		blinkTimer += Time.deltaTime;
		if(blinkTimer >= 2.75f){
			face.sprite = blinkFace[1];
		}

			if(blinkTimer >= 2.95f){
			face.sprite = blinkFace[0];
			blinkTimer = 0;
		}
	}
}
