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
	}

	public void MusicTweak ()
	{
		isMusic = !isMusic;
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
