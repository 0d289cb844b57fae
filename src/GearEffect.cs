/*
 * Plays the first configured camera-target animation on each click, at most four times.
 */
using UnityEngine;

public class GearEffect : MonoBehaviour {
	public Transform CamTarget;
	private int currentgear;
	private int maxGear = 4;
	public string[] anims;
	public float speed= 0.8F;

	// Use this for initialization
	void Awake () {
	
	}
	
	
	void OnClick()
	{
		if(currentgear < maxGear)
		{
			// Layer 1 lets this clip play above layer-0 clips on the same Animation.
			CamTarget.GetComponent<Animation>()[anims[0]].layer = 1;
			CamTarget.GetComponent<Animation>()[anims[0]].speed= speed;
			CamTarget.GetComponent<Animation>().Play(anims[0]);
			currentgear ++;
		}
	}
}
