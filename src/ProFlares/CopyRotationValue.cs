/*
 * Each LateUpdate copies the target's world rotation into this object's local rotation. Start
 * disables the component when no target is set.
 */
using UnityEngine;



namespace ProFlares
{
	public class CopyRotationValue : MonoBehaviour 
	{	
		public Transform target;
		
		Transform thisTrans;
		
		
		void Start () 
		{
			thisTrans = transform;
			if( target == null )
			{
				enabled = false;
			}
		}
		
		void LateUpdate () 
		{
			thisTrans.localRotation = target.rotation;
		}
	}
}
