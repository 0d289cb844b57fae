/*
 * Animates the opponent's rev needle and fill sprite during a drag race. Update raises the needle
 * by MeterSpeed per second while accelerating and lowers it otherwise, until the fill falls back
 * to its floor of 0.25. StarterLaunched and ShiftNow each run ShiftGears. ShiftGears drops the
 * needle fast for a random pause, pulses acceleration and then restores the climb rate taken from
 * the enemy controller's MeterUp.
 */
using System.Collections;
using UnityEngine;

public class EnemyMeterScript : MonoBehaviour
{
    public bool isAccel;
    public bool launched;
    public UISprite GasFill;
    public Transform Needle;
    public float MeterSpeed = .7f;
    public float RPMNeedleRotation;
    public float MeterUpSpeed = 70;
    float ShiftUp;
    float shiftDown = .18f;
    public int currentGear;
    public float shiftDelay = .4f;
    public bool changingGear;
    public FF_DragAIController Enemy;
    public bool RaceEnded;
    bool gearsEnd;
    /// <summary>
    /// Fill added per unit of needle rotation; for example, a rotation of 100 gives 0.25 + 0.3475 =
    /// 0.5975.
    /// </summary>
    public float fill_diff = .003475f;

    void Start()
    {
        // The controller is found by the Enemy tag, and StarterLaunched later copies its MeterUp.
        Enemy = GameObject.FindWithTag("Enemy").GetComponent<FF_DragAIController>();
    }
    // Update is called once per frame
    void Update()
    {
        if (currentGear == 5 && !gearsEnd)
        {
            gearsEnd = true;
        }
        if (launched)
        {
            if (isAccel && !changingGear && !RaceEnded)
            {
                RPMNeedleRotation += MeterSpeed * Time.deltaTime;
                Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x, Needle.transform.eulerAngles.y, -RPMNeedleRotation);
                GasFill.fillAmount = .25f + RPMNeedleRotation * fill_diff;
            }
            else
            {
                if (GasFill.fillAmount > .25)
                {
                    RPMNeedleRotation -= MeterSpeed * Time.deltaTime;
                    Needle.transform.eulerAngles = new Vector3(Needle.transform.eulerAngles.x, Needle.transform.eulerAngles.y, -RPMNeedleRotation);
                    GasFill.fillAmount = .25f + RPMNeedleRotation * fill_diff;
                }
            }
        }
    }
    public void StarterLaunched()
    {
        MeterUpSpeed = Enemy.MeterUp;
        currentGear = 1;
        isAccel = false;
        launched = true;

        StartCoroutine(ShiftGears());
    }
    public void ShiftNow(int gear)
    {
        isAccel = false;
        currentGear = gear;

        ShiftUp = shiftDelay - .29f;

        StartCoroutine(ShiftGears());
    }
    IEnumerator ShiftGears()
    {
        changingGear = true;
        // While changingGear is set and isAccel is off, Update lowers the needle at this fast
        // rate.
        MeterSpeed = 150;
        // Rerolled on every shift, so the pause before acceleration lasts between 0.22 s and 0.32
        // s.
        shiftDelay = Random.Range(0.22f, .32f);
        yield return new WaitForSeconds(shiftDelay);

        // Acceleration flicks on, off and on again in 0.05 s steps before the normal climb rate
        // returns.
        isAccel = true;
        yield return new WaitForSeconds(0.05f);
        isAccel = false;
        yield return new WaitForSeconds(0.05f);
        isAccel = true;

        shiftDelay = ShiftUp;
        MeterSpeed = MeterUpSpeed;
        changingGear = false;
    }
}
