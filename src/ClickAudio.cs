/*
 * On enable, finds the AudioManager by tag and maps the MyAudio choice to a sound index from 0 to
 * 6. Each click then plays that index through PlayFX. A value matching no case leaves audioID
 * unchanged, which is 0 at first.
 */
using UnityEngine;

public class ClickAudio : MonoBehaviour 
{
	public AudioManager audiomanager;	
	public MyAudio myaudio;
	private int audioID;
	
	// Use this for initialization

	void OnEnable () 
	{
		audiomanager=GameObject.FindWithTag("AudioManager").GetComponent<AudioManager>();	
		switch(myaudio)
		{
			case MyAudio.CarEquip:
				audioID = 0;
				break;
				
			case MyAudio.CarPurchase:
				audioID = 1;
				break;
			
			case MyAudio.Click:
				audioID = 2;
				break;
			
			case MyAudio.GoRace:
				audioID = 3;
				break;
			
			case MyAudio.Prompt:
				audioID = 4;
				break;
				
			case MyAudio.Reward:
				audioID = 5;
				break;
				
			case MyAudio.Back:
				audioID = 6;
				break;
		}
	}
	
	void OnClick()
	{
		audiomanager.PlayFX(audioID);
	}
}
