/*
 * Makes an object pulse in size by changing its local scale a little on every frame, between
 * minSize and maxSize. Update reads the x scale, sets switcha to grow or shrink once x has crossed
 * a bound, then adds or subtracts the same step on all three axes. The step is per frame and not
 * scaled by frame time, so the pulse speed follows the frame rate.
 */
using UnityEngine;

[System.Serializable]
public partial class ScaleUpDown : MonoBehaviour
{		
	public float maxSize;
	public float minSize;
	public float fluckSpeed;
	public float locl;
	public bool switcha;
	public bool tut;

	/// <summary>
	/// Defaults give a step of 0.002 per frame. Moving x from 0.5 to 1.5 then takes about 500
	/// frames.
	/// </summary>
	public ScaleUpDown() {
		maxSize = 1.5f;
		minSize = 0.5f;
		fluckSpeed = 0.2f;
	}
	
	public virtual void Start()
	{

	}

	public virtual void Update()
	{		
		// Only the x scale decides the direction. y and z change by the same amounts, so they keep
		// their starting offset from x.
		locl = this.transform.localScale.x;
		
		// Both checks are strict, so x overshoots each bound by up to one step before turning
		// back. switcha starts false, so the object shrinks first unless x is already below
		// minSize.
		if (locl > maxSize)
		{
			switcha = false;
		}

		if (locl < minSize)
		{
			switcha = true;
		}
		
		// Each axis is written in turn. Every line reads the scale the line before it left, and
		// the three together add fluckSpeed/100 to each axis.
		if (switcha == true)
		{
			if (tut == true)
			{
				this.transform.localScale = new Vector3(this.transform.localScale.x + fluckSpeed/100, this.transform.localScale.y, this.transform.localScale.z);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z + fluckSpeed/100);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y + fluckSpeed/100, this.transform.localScale.z);
			}
			else
			{
				this.transform.localScale = new Vector3(this.transform.localScale.x + fluckSpeed/100, this.transform.localScale.y, this.transform.localScale.z);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z + fluckSpeed/100);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y + fluckSpeed/100, this.transform.localScale.z);	
			}
		}
		else if (switcha == false)
		{
			if (tut == true)
			{
				this.transform.localScale = new Vector3(this.transform.localScale.x + -fluckSpeed/100, this.transform.localScale.y, this.transform.localScale.z);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z + -fluckSpeed/100);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y + -fluckSpeed/100, this.transform.localScale.z);	
			}
			else
			{
				this.transform.localScale = new Vector3(this.transform.localScale.x + -fluckSpeed/100, this.transform.localScale.y, this.transform.localScale.z);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z + -fluckSpeed/100);
				this.transform.localScale = new Vector3(this.transform.localScale.x, this.transform.localScale.y + -fluckSpeed/100, this.transform.localScale.z);	
			}		
		}
	}
	public virtual void Main()
	{

	}
}
