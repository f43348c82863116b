/*
 * Shows one of three shape objects at a time, switching every 1.5 seconds and wrapping from the
 * third back to the first.
 */
using UnityEngine;

public class BackgroundShapes : MonoBehaviour {

	public GameObject[] shapes = null;
	public float timer;
	public int orderofthings;
	// Use this for initialization
	void Start () {
		// Starting above 1.5 makes the first frame show a shape at once.
		timer = 3;
	}
	
	// Update is called once per frame
	void Update () {
		timer = timer + Time.deltaTime;
		if(timer >1.5f){
			shapes[0].gameObject.SetActive(false);
			shapes[1].gameObject.SetActive(false);
			shapes[2].gameObject.SetActive(false);
			shapes[orderofthings].gameObject.SetActive(true);
			timer = 0;
			orderofthings = orderofthings + 1;
			if(orderofthings >2){
				orderofthings = 0;
			}
		}
	}
}
