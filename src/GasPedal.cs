/*
 * Drives a MeterScript's acceleration flags and the player's CarStart animation from press and
 * release events, after a short automatic acceleration pulse at scene start. Pressing plays the
 * clip forward at triple speed; releasing plays it backward.
 */
using UnityEngine;
using System.Collections;

public class GasPedal : MonoBehaviour {

	bool pressing = false;
	bool once = false;
	public MeterScript myMeter;
	public FF_DragCarController Player;

	// Use this for initialization
	void Start () {
		// The player object is found by its Player tag, so a scene without such a tagged object
		// with FF_DragCarController fails here.
		Player = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();
		StartCoroutine(FakeStart());
	}

	void OnPress (bool isPressed)
	{
		if(isPressed)
		{
			if(!once)
			{
				once = true;
			}
			myMeter.padelShift = true;
			myMeter.isAccel = true;
			Player.Anim.GetComponent<Animation>()["CarStart"].speed = 3;
			// Setting normalizedTime from the clip's own time and length keeps its current
			// position, so forward play continues from there.
			Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime = Player.Anim.GetComponent<Animation>()["CarStart"].time / Player.Anim.GetComponent<Animation>()["CarStart"].length;
			Player.Anim.GetComponent<Animation>().Play("CarStart");
		}else
		{
			myMeter.isTriggered = false;
			myMeter.padelShift = false;
			myMeter.isAccel = false;
			// Release always starts the reverse play from the clip's end.
			Player.Anim.GetComponent<Animation>()["CarStart"].normalizedTime = 1;
			Player.Anim.GetComponent<Animation>()["CarStart"].speed = -3;
			Player.Anim.GetComponent<Animation>().Play("CarStart");
		}
	}

	void NoPress()
	{
		pressing = false;
	}

	IEnumerator FakeStart()
	{
		myMeter.padelShift = true;
		myMeter.isAccel = true;
		// For 0.2 seconds the meter acts as if the pedal were held, then its flags are cleared as
		// on release.
		yield return new WaitForSeconds(0.2F);
		myMeter.padelShift = false;
		myMeter.isAccel = false;
		myMeter.isTriggered = false;
	}
}
