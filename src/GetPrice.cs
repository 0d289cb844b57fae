/*
 * Shows one reward figure on a UILabel, chosen in Awake by ScoreType from MissionManager's static
 * results, then counts it up from zero after mydelay. For the overall score a sound also plays.
 */
using UnityEngine;
using System.Collections;

public class GetPrice : MonoBehaviour {

	int MyPrize = 0;
	int Prize = 0;
	public ScoreType ScoreType;
	public AudioClip clip;
	bool countingDone ;
	public float mydelay;
	// Use this for initialization
	void Start () {
		StartCoroutine(WaitPrize());
		StartCoroutine(PrizeSound());
	}
	
	void Awake () {
	
	// Rewards that need a win stay 0 on a loss; perfect shifts pay 15 each, so 4 shifts give 60.
	switch (ScoreType) {
		case ScoreType.Vinyl:
 			if(MissionManager.isRaceWon)
				MyPrize = MissionManager.VinylReward;
		break;
		case ScoreType.RaceReward:
			if(MissionManager.isRaceWon)
				MyPrize = MissionManager.RaceReward;
		break;
		case ScoreType.PerfectShift:
			MyPrize = MissionManager.perfectShifts * 15;
		break;
		case ScoreType.PerfectStart:
			if(MissionManager.isPerfectStart)
				MyPrize = 30;
		break;
		case ScoreType.GoldReward:
			if(MissionManager.isRaceWon)
				MyPrize = MissionManager.GoldReward;
		break;
		case ScoreType.OverAll:
			MyPrize = MissionManager.OverallScore;
		break;
		}
	
	} 

	public IEnumerator WaitPrize()
	{
		yield return new WaitForSeconds(mydelay);
		// The value rises by one per wait and the loop ends on exact equality with MyPrize.
		while (Prize != MyPrize) {
			Prize ++;
			// Both waits are shorter than a frame, so each step still takes about a frame.
			if(MyPrize > 100)
				yield return new WaitForSeconds(0.00005f);
			else
				yield return new WaitForSeconds(0.0005f);
			gameObject.GetComponent<UILabel>().text = Prize.ToString();
		}
		countingDone = true;
		
	}

	public IEnumerator PrizeSound()
	{
		// countingDone is read once, when Start runs this, before counting can have finished.
		if(!countingDone )
		{
		if(ScoreType == ScoreType.OverAll)
		{
		gameObject.GetComponent<AudioSource>().PlayOneShot(clip);
		// Waits out the clip plus a small margin before sending PrizeSound to this object's
		// components.
		yield return new WaitForSeconds(clip.length +0.005f);
		gameObject.SendMessage("PrizeSound");
		Debug.Log("overall");
		}
		}
	}



}
