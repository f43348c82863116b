/*
 * Stretches chosen objects horizontally to suit the screen shape, using one scale factor fixed at
 * startup. Start first calls CalculateAspectRatio, which picks the factor from the camera aspect.
 * It then multiplies the x of every toScale local scale and the x position of every toReposition
 * and toCenter item by it. Update writes the live aspect to a text mesh every frame.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour 
{
	public Transform[] toScale;
	public Transform[] toReposition;
	public TextMesh textMesh;

	public Transform[] toCenter;
	
	public float scale4x5, scale3x4, scale2x3, scale10x16, scale9x16, scale16x9, scale3x5, scaleNOOKTablet, scaleNOOKTablet2; // aspect ratio scale
	private float scaleFactor; // overall scale
	
	void Start () 
	{
		
		CalculateAspectRatio();
		
		foreach (Transform item in toScale)
		{
			item.localScale = new Vector3(item.localScale.x * scaleFactor, item.localScale.y, item.localScale.z);
		}
		foreach (Transform item in toReposition)
		{
			item.position = new Vector3(item.position.x * scaleFactor, item.position.y, item.position.z);
		}

		foreach (Transform item in toCenter)
		{
			item.position = new Vector3(item.position.x * scaleFactor, item.position.y, item.position.z);
		}
		
	}
	void Update()
	{
		textMesh.text = "A= " + Camera.main.aspect.ToString();
	}
	
	/// <summary>
	/// Branches are tested in order and the first one within 0.01 wins. An aspect of 0.662 is
	/// within 0.01 of both 0.6660448 and 0.6586621, so it gets scale2x3. An exact 0.75 gets
	/// scale3x4.
	/// </summary>
	void CalculateAspectRatio()
	{

		if (Mathf.Abs(Camera.main.aspect - 0.8003731f) < 0.01f)
		{
			scaleFactor = scale4x5;
		}
		
		else if (Mathf.Abs(Camera.main.aspect - 0.75f) < 0.01f)
		{
			scaleFactor = scale3x4;
		}
		
			else if (Mathf.Abs(Camera.main.aspect - 0.6660448f) < 0.01f)
			{
				scaleFactor = scale2x3;
			}
		
			else if (Mathf.Abs(Camera.main.aspect - 0.625f) < 0.01f)
			{
				scaleFactor = scale10x16;
			}
		
				else if (Mathf.Abs(Camera.main.aspect - 0.5634328f) < 0.01f)
				{
					scaleFactor = scale9x16;
				}
		
					else if (Mathf.Abs(Camera.main.aspect - 1.777778f) < 0.01f)
					{
						scaleFactor = scale16x9;
					}
					
					else if (Mathf.Abs(Camera.main.aspect - 0.6007463f) < 0.01f)
					{
						scaleFactor = scale3x5;
					}

					else if (Mathf.Abs(Camera.main.aspect - 0.5858209f) < 0.01f)
					{
						scaleFactor = scaleNOOKTablet;
					}
					else if (Mathf.Abs(Camera.main.aspect - 0.5391791f) < 0.01f)
					{
						scaleFactor = scaleNOOKTablet2;
					}
					else if (Mathf.Abs(Camera.main.aspect - 0.6586621f) < 0.01f)
					{
						scaleFactor = scale10x16;
					}
					else if (Mathf.Abs(Camera.main.aspect - 0.6486486f) < 0.01f)
					{
						scaleFactor = scale3x5;
					}
					else
					{
						// An aspect that matches no branch falls back to a fixed factor of 1.5
						// instead of an inspector field.
						print("Aspect Ratio not found");
						scaleFactor = 1.5f;
					}
						
	}
}
