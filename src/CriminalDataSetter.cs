using UnityEngine;

/// <summary>
/// Shows one criminal's state: busted with its time, counting down, available or locked.
/// </summary>
public class CriminalDataSetter : MonoBehaviour
{
	public CriminalDetails criminal;
	public GameObject Busted;
	public GameObject Timer;
	public GameObject Available;
	public GameObject Locked;
	public UILabel BustTimeLabel;
	public UILabel TimerLabel;

	public void ShowData ()
	{
		bool isBusted = criminal.isBusted;
		bool isTimer = !isBusted && criminal.isTimer;
		bool isAvailable = !isBusted && !isTimer && criminal.isAvailable;
		Busted.SetActive (isBusted);
		Timer.SetActive (isTimer);
		Available.SetActive (isAvailable);
		Locked.SetActive (!isBusted && !isTimer && !isAvailable);
		BustTimeLabel.text = criminal.CriminalBustTime;
		TimerLabel.text = criminal.CriminalTimer;
	}

	/// <summary>
	/// The countdown is kept current while it is shown.
	/// </summary>
	void Update ()
	{
		if (Timer.activeSelf)
		{
			TimerLabel.text = criminal.CriminalTimer;
		}
	}
}
