/*
 * Erases every saved PlayerPrefs key each time this object is enabled.
 */
using UnityEngine;

public class deleteall : MonoBehaviour {

	void OnEnable () {
		PlayerPrefs.DeleteAll();
	}
}
