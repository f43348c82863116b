/*
 * Copies inspector sorting layer and order onto this renderer, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetRenderingLayer : MonoBehaviour 
{
	public string sortingLayer;
	public int sortingOrder;
	
	void Start () 
	{
		renderer.sortingLayerName= sortingLayer;
		renderer.sortingOrder = sortingOrder;
	}
}
