/*
 * Hides this menu. Each Display or Disable call turns off MyContents, can show another object,
 * then deactivates this whole GameObject after 0.1 seconds. OnEnable turns MyContents back on, so
 * the menu is whole when it is shown again.
 */
using System.Collections;
using UnityEngine;

public class MyBehaviour : MonoBehaviour
{
	
	public GameObject ContentsToHide;
	
	public GameObject MyContentsToDisplay;
	
	public GameObject MyContents;
	
	public bool isToDisplay = false;
	
	public void OnEnable()
	{
		MyContents.SetActive(true);
	}
	
	public void DisplayContents()
	{
		MyContents.SetActive(false);
		
		if(isToDisplay)
		{
			MyContentsToDisplay.SetActive(true);
		}
		        		
		StartCoroutine(DelayDisable());
		
	}
	
	public void DisplayContents(GameObject displayobject)
	{
		MyContents.SetActive(false);
		
		displayobject.SetActive(true);
		
		StartCoroutine(DelayDisable());
		
		
	}
	public void DisableMenu()
	{
		MyContents.SetActive(false);
		StartCoroutine(DelayDisable());
	}
		
	/// <summary>
	/// The coroutine runs on this component and ends when the object deactivates itself, so each
	/// call schedules exactly one deactivation.
	/// </summary>
	private IEnumerator DelayDisable()
	{
    	yield return new WaitForSeconds(0.1f);
		gameObject.SetActive (false);
	}
}
