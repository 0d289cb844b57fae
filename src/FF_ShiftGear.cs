/*
 * Advances the player's gear on each click up to MaxGears and tells MeterScript to shift. It then
 * disables the button's BoxCollider for shiftDelay seconds so clicks in that window are ignored.
 */
using System.Collections;
using UnityEngine;

public class FF_ShiftGear : MonoBehaviour
{
    public int currentGear;
    public MeterScript myMeter;
    public float shiftDelay;
    public int MaxGears;
    // Use this for initialization
    void Start()
    {
    }

    void OnClick()
    {
        if(currentGear < MaxGears)
        { 
        currentGear++;
        myMeter.ShiftNow(currentGear);
        StartCoroutine(ChangeGear());
        }
    }
    IEnumerator ChangeGear()
    {
        GetComponent<BoxCollider>().enabled = false;

        yield return new WaitForSeconds(shiftDelay);

        GetComponent<BoxCollider>().enabled = true;
    }
}
