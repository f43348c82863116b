/*
 * Turns the object every frame by spinx, spiny and spinz degrees about its own axes, so the spin
 * rate follows the frame rate.
 */
using UnityEngine;

[System.Serializable]
public partial class Spin : MonoBehaviour
{	
	public float spinx;
	public float spiny;
	public float spinz;

	public Spin() {
	}
	
	public virtual void Update()
	{
        this.transform.Rotate(spinx, spiny, spinz);
	}

	public virtual void Main()
	{

	}
}
