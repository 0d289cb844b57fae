/*
 * Spins this transform every frame by Speed degrees per second around its local axes; the default
 * turns 20 degrees per second about Y.
 */
using UnityEngine;

public class RotateTransform : MonoBehaviour
{

	#region Public_Variables

	public Vector3 Speed = new Vector3 (0, 20, 0);
	#endregion
	#region Local_Variables
	private Transform thisTransform;
	#endregion
	#region BeforeStart

	void Start ()
	{
		thisTransform = transform;
	}

	// Update is called once per frame
	void Update ()
	{	
		Quaternion DeltaRotation = Quaternion.Euler (Speed * Time.deltaTime);
		thisTransform.localRotation = thisTransform.localRotation * DeltaRotation;
	}
	#endregion
}
