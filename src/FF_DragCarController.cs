using System.Collections;
using UnityEngine;

/// <summary>
/// The player's drag car, twin of FF_DragAIController: the rev meter rates its launch and shifts,
/// and it drives toward FinisObj until it crosses the line, which ends the race.
/// </summary>
public class FF_DragCarController : MonoBehaviour
{
    public bool move;
    public bool isHandbrake;
    public float BrakePower;
    public int MaxSpeed = 130;
    float currentSpeed;
    public float RMP_Multiplier;
    public int[] GearSpeed;
    public int currentgear;
    bool changingGear;
    public GameObject Anim;

    [Space(10)]
    [Header("Car Speed Multiplier")]
    float Early_multiplier = 1.5f;
    float Perfect_multiplier = 8;
    float late_multiplier = 0.5f;
    public int MeterUp = 30;

    [Header("Fill Calculation")]
    [Space(10)]
    public Transform FinisObj;
    float distance;
    float totalDistance;
    bool DistanceCheck;
    float distancePercentage;
    public UISprite PosFill;
    public MeterScript myMeter;
    public FF_DragAIController Enemy;
    public GameObject SummaryScreen;

    /// <summary>
    /// Every race starts with no perfect shifts and no perfect start counted.
    /// </summary>
    void Awake()
    {
        MissionManager.perfectShifts = 0;
        MissionManager.isPerfectStart = false;
    }

    void FixedUpdate()
    {
        if (!DistanceCheck)
        {
            totalDistance = Vector3.Distance(transform.position, FinisObj.position);
            DistanceCheck = true;
        }
        if (move)
        {
            if (!isHandbrake)
            {
                distance = Vector3.Distance(transform.position, FinisObj.position);
                distancePercentage = (distance / totalDistance) * 100;
                PosFill.fillAmount = ((100 - distancePercentage) / 100);

                if (currentSpeed < GearSpeed[currentgear - 1] && !changingGear)
                {
                    currentSpeed += RMP_Multiplier * Time.deltaTime;
                }

                transform.Translate(Vector3.forward * Time.deltaTime * GearSpeed[currentgear - 1] * currentSpeed / 10);

                // The strip runs along z, so the line is crossed once the car is level with it.
                if (transform.position.z >= FinisObj.position.z)
                {
                    RaceFinished();
                }
            }
            else
            {
                if (currentSpeed > 0.2f && !changingGear)
                {
                    currentSpeed -= BrakePower * Time.deltaTime;
                }

                transform.Translate(Vector3.forward * Time.deltaTime * GearSpeed[currentgear - 1] * currentSpeed / 10);

                if (currentSpeed < .2f)
                {
                    move = false;
                }
            }
        }
    }

    /// <summary>
    /// The start signal: the meter rates the launch, which puts the car in first gear. A launch
    /// with no revs gets no rating, so the car pulls away as on a late launch.
    /// </summary>
    void EnableControls()
    {
        myMeter.StarterLaunched();
        if (currentgear == 0)
        {
            LateShift();
        }
        move = true;
    }

    public void EarlyShift()
    {
        StartCoroutine(ChangingGear());
        currentgear++;
        RMP_Multiplier = Early_multiplier;
    }
    public void PerfectShift()
    {
        StartCoroutine(ChangingGear());
        currentgear++;
        RMP_Multiplier = Perfect_multiplier;
    }
    public void LateShift()
    {
        StartCoroutine(ChangingGear());
        currentgear++;
        RMP_Multiplier = late_multiplier;
    }

    IEnumerator ChangingGear()
    {
        changingGear = true;
        if (currentgear > 1)
        {
            Anim.GetComponent<Animation>()["CarShift"].speed = 4.5f;
            Anim.GetComponent<Animation>().Play("CarShift");
        }
        yield return new WaitForSeconds(0.8f);
        changingGear = false;
    }

    /// <summary>
    /// The player wins when the enemy has not crossed its line yet. Both cars brake and the
    /// summary shows.
    /// </summary>
    void RaceFinished()
    {
        MissionManager.isRaceWon = Enemy.transform.position.z < Enemy.FinisObj.position.z;
        myMeter.RaceEnded = true;
        myMeter.RaceEnd();
        StopCar();
        Enemy.StopCar();
        SummaryScreen.SetActive(true);
    }

    void StopCar()
    {
        isHandbrake = true;
        Anim.GetComponent<Animation>()["CarBrake"].speed = 0.25f;
        Anim.GetComponent<Animation>().Play("CarBrake");
    }
}
