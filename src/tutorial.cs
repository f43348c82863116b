/*
 * Shows a hint object for each enemy shape while tutorial mode is on. Every frame it counts the
 * tagged enemy and player objects of each shape, turning a shape's hint on when enemies outnumber
 * player pieces and off otherwise. Start hides all three hints. They also stay hidden whenever the
 * tutorial flag is off.
 */
using UnityEngine;

public class tutorial : MonoBehaviour {
	
	
	public GameObject circleTutorial;
	public GameObject squareTutorial;
	public GameObject triangleTutorial;
	
	private GameObject[] onScreenCircle;
	private GameObject[] onScreenSquare;
	private GameObject[] onScreenTriangle;
	
	private GameObject[] onScreenPlayerCircle;
	private GameObject[] onScreenPlayerSquare;
	private GameObject[] onScreenPlayerTriangle;
	
	private int circleLength;
	private int squareLength;
	private int triangleLength;
	
	private int circlePlayerLength;
	private int squarePlayerLength;
	private int trianglePlayerLength;
	
	// Use this for initialization
	void Start ()
	{
		
		circleTutorial.gameObject.SetActive(false);
		squareTutorial.gameObject.SetActive(false);
		triangleTutorial.gameObject.SetActive(false);
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
		// The scene is searched by tag every frame, so the counts reflect the objects currently
		// present without any registration.
		if (Gameplay.tutorial)
		{
			onScreenCircle = GameObject.FindGameObjectsWithTag ("Circle");
			onScreenSquare = GameObject.FindGameObjectsWithTag ("Square");
			onScreenTriangle = GameObject.FindGameObjectsWithTag ("Triangle");

			onScreenPlayerCircle = GameObject.FindGameObjectsWithTag("PlayerCircle");
			onScreenPlayerSquare = GameObject.FindGameObjectsWithTag("PlayerSquare");
			onScreenPlayerTriangle = GameObject.FindGameObjectsWithTag("PlayerTriangle");

			circleLength = onScreenCircle.Length;
			squareLength = onScreenSquare.Length;
			triangleLength = onScreenTriangle.Length;
			
			circlePlayerLength = onScreenPlayerCircle.Length;
			squarePlayerLength = onScreenPlayerSquare.Length;
			trianglePlayerLength = onScreenPlayerTriangle.Length;
			
			
			// Both counts are non-negative, so this reduces to having more enemies than player
			// pieces. For example, 2 Circle and 1 PlayerCircle shows the hint, while 2 and 2 hides
			// it.
			if (circleLength > 0 && circleLength != circlePlayerLength && circleLength > circlePlayerLength)
			{
				circleTutorial.gameObject.SetActive(true);
			}
			else
			{
				circleTutorial.gameObject.SetActive(false);
			}
			
			if (squareLength > 0 && squareLength != squarePlayerLength && squareLength > squarePlayerLength)
			{
				squareTutorial.gameObject.SetActive(true);
			}
			else
			{
				squareTutorial.gameObject.SetActive(false);
			}
			
			if (triangleLength > 0 && triangleLength != trianglePlayerLength && triangleLength > trianglePlayerLength)
			{
				triangleTutorial.gameObject.SetActive(true);
			}
			else
			{
				triangleTutorial.gameObject.SetActive(false);
			}
			
		}
		else
		{
			// Leaving tutorial mode hides all three hints, even if they were shown on the previous
			// frame.
			circleTutorial.gameObject.SetActive(false);
			squareTutorial.gameObject.SetActive(false);
			triangleTutorial.gameObject.SetActive(false);
		}
		
		
	}
}
