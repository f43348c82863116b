using UnityEngine;

//Define Class
public class InputManager : MonoBehaviour {

	public GUIManager guiManager;

	/// <summary>
	/// -1 sets every bit, so by default the raycast hits all layers.
	/// </summary>
	public LayerMask mask = -1;
	public bool useTouch;

	private RaycastHit2D hit;
	
	private Vector3 inputPos;
	private Vector3 tempPos;
	
	private Transform button;

	private void Update () { //Update every frame
		if (useTouch) { //check to see if using touch
			GetTouches(); //if so check touches
		} else { //else if not use touch..
			GetClicks(); //check clicks
		}
	}

	private void GetClicks () { //called when not using touch
		// The mouse is sampled every frame, not only on a click, so a held press can be checked
		// against the button it started on.
		inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //Get mouse position
		inputPos.z = 0;
		// A zero direction with a 0.1 distance works as a point test at the cursor.
		hit = Physics2D.Raycast(inputPos, new Vector2(0,0),0.1f, mask);

		if (Input.GetMouseButtonDown(0)) { //When Click Down..
			if(hit.collider != null){ //if we hit something
				ButtonPressed(hit.transform); //Call button pressed function with transform of what was hit
			}
		} else if (Input.GetMouseButton(0)) { // if holding down on mouse button
			// Dragging off the button while held releases it at once and still fires its action.
			if(hit.collider == null && button){ //If we have no colider but have trasnform..
				ButtonReleased(); //Call button released
			}
			
			
		} else if (Input.GetMouseButtonUp(0) && button) { //When button up and have transform..
			ButtonReleased();
		}
	}
	
	private void GetTouches () { //Same as getclicks, but for touch
		foreach (Touch touch in Input.touches) {
			inputPos = Camera.main.ScreenToWorldPoint(touch.position); //Get touch position
			inputPos.z = 0;
			
			if (touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Canceled) { //When touch began
				hit = Physics2D.Raycast(inputPos, new Vector2(0,0),0.1f, mask);
				if(hit.collider != null){ //if we hit something
					ButtonPressed(hit.transform); //Call button pressed function with transform of what was hit
				}
			} else if (touch.phase == TouchPhase.Moved) { //when we are moving our finger...
				hit = Physics2D.Raycast(inputPos, new Vector2(0,0),0.1f, mask);
				if(hit.collider == null && button){ //If we have no collider but have trasnform..
					ButtonReleased(); //Call button released
				}
			} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) { //when we lift our finger off...
				if(button){ //if we have a transform...
				ButtonReleased();
				}
			}
		}
	}

	private void ButtonPressed (Transform b) { //Called from GetClicks
		// Only objects tagged Button are pressed; other hits leave the current button unchanged.
		if(b.tag != "Button"){return;} //if we aren't looking at button; return
		button = b.transform; //Find Button
		tempPos = button.position; //Get button position
		// Moving down 0.05 here and up 0.05 on release brings the button back to its starting
		// height, so each press must be paired with one release.
		tempPos.y = tempPos.y - 0.05f; //Move button down a reduced amount
		button.position = tempPos;
	}
	
	private void ButtonReleased () { //Called from GetClicks
		tempPos = button.position; //Get button position
		tempPos.y = tempPos.y + 0.05f; //Move button up a reduced amount
		button.position = tempPos;
		
		// The action fires on release, not on press, and goes by the GameObject name, so a renamed
		// button no longer matches its case in GUIManager.
		guiManager.ButtonPressed(button.gameObject.name); //Call gui manager button pressed with name of gameObject
		button = null; //Reset button to nothing
	}
}
