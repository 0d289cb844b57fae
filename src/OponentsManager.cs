using UnityEngine;

/// <summary>
/// The most wanted criminals: hands each one the current criminal and shows their state.
/// </summary>
public class OponentsManager : MonoBehaviour
{
	public bool isCriminalMenu;
	public CriminalDetails[] Criminals;

	/// <summary>
	/// A missing current criminal is stored as 1, the first one.
	/// </summary>
	public void ShowFileTimer ()
	{
		if (!PlayerPrefs.HasKey ("CurrentCriminalId"))
		{
			PlayerPrefs.SetInt ("CurrentCriminalId", 1);
		}
		int CurrentCriminalID = PlayerPrefs.GetInt ("CurrentCriminalId");
		for (int i = 0; i < Criminals.Length; i++)
		{
			Criminals [i].CurrentCriminalID = CurrentCriminalID;
			Criminals [i].RefreshCriminal ();
			Criminals [i].MyDataSetter.ShowData ();
		}
	}
}
