using UnityEngine;
using System.Collections;

/// <summary>
/// Music and sound effects; isFX and isMusic switch them on and off for the whole game.
/// </summary>
public class AudioManager : MonoBehaviour
{
	public bool isFX = true;
	public bool isMusic = true;
	public AudioSource MusicSource;
	public AudioSource FXSource;
	public AudioClip[] FXClips;

	/// <summary>
	/// Sound and music switched off stay off until switched on again, in this and later starts.
	/// </summary>
	void Awake ()
	{
		isFX = PlayerPrefs.GetInt ("isFXOff") == 0;
		isMusic = PlayerPrefs.GetInt ("isMusicOff") == 0;
	}

	public void PlayMusic ()
	{
		if (isMusic)
		{
			MusicSource.Play ();
		}
	}

	public void PlayFX (int id)
	{
		if (isFX)
		{
			FXSource.clip = FXClips [id];
			FXSource.Play ();
		}
	}

	public void PlayFXDelay (int id, float delay)
	{
		StartCoroutine (FXDelay (id, delay));
	}

	IEnumerator FXDelay (int id, float delay)
	{
		yield return new WaitForSeconds (delay);
		PlayFX (id);
	}

	public void FxTweak ()
	{
		isFX = !isFX;
		PlayerPrefs.SetInt ("isFXOff", isFX ? 0 : 1);
	}

	public void MusicTweak ()
	{
		isMusic = !isMusic;
		PlayerPrefs.SetInt ("isMusicOff", isMusic ? 0 : 1);
		if (isMusic)
		{
			MusicSource.Play ();
		}
		else
		{
			MusicSource.Stop ();
		}
	}
}
