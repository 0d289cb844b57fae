/*
 * Each frame reads the scroll wheel, overridden to 0.1 or -0.1 while the up or down arrow is held,
 * and moves this transform's local z by that amount, clamped between -2 and 3.
 */
using UnityEngine;

namespace ProFlares{
public class Zoom : MonoBehaviour {
	
	Transform thisTrans;
	public float current;
	public float prev;
	public float pos;
	public float dif;
	public float offset;
	
	
	// Use this for initialization
	void Start () {
		thisTrans = transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		prev = current;
		current = Input.GetAxis("Mouse ScrollWheel");
		if(Input.GetKey(KeyCode.UpArrow)){
			current = 0.1f;
		}
		// Checked after the up arrow, so holding both keys gives -0.1.
		if(Input.GetKey(KeyCode.DownArrow)){
			current = -0.1f;
		}
		
		
		dif = (prev - current)*-0.3f;
		pos = Mathf.Clamp(pos + dif, -1, 1);
		
		 
		 Vector3 zooms = thisTrans.localPosition;
		zooms.z = Mathf.Clamp(thisTrans.localPosition.z + current, -2, 3);
		thisTrans.localPosition = zooms;
		 
	}
}
}
