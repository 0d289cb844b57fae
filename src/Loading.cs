using UnityEngine;

/// <summary>
/// Script of the Loader scene: loads the level named in Level once the loading screen has started.
/// </summary>
public class Loading : MonoBehaviour
{
	public static string Level = string.Empty;

	void Start ()
	{
		Application.LoadLevel (Level);
	}
}
