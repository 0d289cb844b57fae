/*
 * Drives the AI opponent in a drag race. Each physics step it moves forward at a speed set by its
 * current gear, fills a progress bar from its distance to the finish, and shifts automatically
 * once the rev fill passes 0.72. Start copies gear top speeds from the player's car: one lower
 * when MissionManager reports a win (except on a first run), and one higher otherwise. Each shift
 * rolls a quality by difficulty, which sets how fast speed builds until the next shift. StopCar
 * switches FixedUpdate to a braking branch that slows the car and wheels to a halt.
 */
using System.Collections;
using UnityEngine;

public class FF_DragAIController : MonoBehaviour
{
    public bool move;
    public bool isHandbrake;
    public float BrakePower;
    public int MaxSpeed;
    public float currentSpeed;
    public float RPM;
    public float RMP_Multiplier;
    public int[] GearSpeed;
    public int currentgear;
    public GameObject[] Wheeles;
    public bool changingGear;
    bool changeNow;
    public GameObject Anim;

    public float wheelSpeed = 4.5f;

    [Space(10)]
    [Header("Car Speed Multiplier")]
    public float Early_multiplier = 1.5f;
    public float Perfect_multiplier = 8;
    public float late_multiplier = 0.5f;


    [Header("Enemy Type")]
    [Space(10)]
    public bool isEasy;
    public bool isMedium;
    public bool isBoss;
    public int MeterUp = 30;

    [Header("Fill Calculation")]
    [Space(10)]
    public Transform FinisObj;
    public float distance;
    float totalDistance;
    bool DistanceCheck;
    public float distancePercentage;
    public UISprite PosFill;
    public UISprite GasFill;
    public bool isWin;
    public FF_DragCarController PlayerCar;
    public EnemyMeterScript myMeter;
    public bool once;


    /// <summary>
    /// Runs at most once, guarded by once, and makes every gear one faster than the player's;
    /// GearSpeed must be no longer than the player's array.
    /// </summary>
    public void SetSpeed()
    {
        if (!once)
        {
            for (int i = 0; i < GearSpeed.Length; i++)
            {
                GearSpeed[i] = PlayerCar.GearSpeed[i] + 1;
            }
            once = true;
        }
    }
    // Use this for initialization
    void Start()
    {        
        PlayerCar = GameObject.FindWithTag("Player").GetComponent<FF_DragCarController>();        
        MeterUp = PlayerCar.MeterUp;
        isWin = MissionManager.isWin;        
        if (isWin)
        {
            // A won first run keeps the gear speeds set on the object.
            if (MissionManager.RaceType == "FirstRun")
            {
            }
            else
            {
                for (int i = 0; i < GearSpeed.Length; i++)
                {
                    GearSpeed[i] = PlayerCar.GearSpeed[i] - 1;
                }
            }            
        }
        else
        {
            for (int i = 0; i < GearSpeed.Length; i++)
            {
                GearSpeed[i] = PlayerCar.GearSpeed[i] + 1;
            }
        }
    }
    void FixedUpdate()
    {
        if (!DistanceCheck)
        {
            // Taken once, on the first step, as the 100% distance for the progress bar.
            totalDistance = Vector3.Distance(transform.position, FinisObj.position);
            DistanceCheck = true;
        }
        if (move)
        {
            if (!isHandbrake)
            {
                distance = Vector3.Distance(transform.position, FinisObj.position);
                // For example, a total of 400 and a distance of 100 give 25%, so the bar fills to
                // 0.75.
                distancePercentage = (distance / totalDistance) * 100;
                PosFill.fillAmount = ((100 - distancePercentage) / 100);

                // currentgear counts from 1, so the array index is one lower. Speed grows at the
                // rate set by the last shift until it reaches that gear's speed, but not while
                // shifting.
                if (currentSpeed < GearSpeed[currentgear - 1] && !changingGear)
                {
                    currentSpeed += RMP_Multiplier * Time.deltaTime;
                }

                transform.Translate(Vector3.forward * Time.deltaTime * GearSpeed[currentgear - 1] * currentSpeed / 10);
            
                // changeNow blocks new shifts until ChangingGear clears it, and no shift starts in
                // the top gear.
                if (GasFill.fillAmount > .72 && !changeNow && currentgear < GearSpeed.Length)
                {
                    ChangeGear();
                }
      
            }
            else
            {
                if (currentSpeed > 0.2f && !changingGear)
                {
                    currentSpeed -= BrakePower * Time.deltaTime;
                }

                transform.Translate(Vector3.forward * Time.deltaTime * GearSpeed[currentgear - 1] * currentSpeed / 10);

                // The wheel animation slows by 3.5 per second and stops below 0.03; the car itself
                // stops once its speed drops under 0.2.
                if (wheelSpeed > 0.01)
                {
                    wheelSpeed -= 3.5f * Time.deltaTime;
                    foreach (GameObject W in Wheeles)
                    {
                        W.GetComponent<Animation>()["WheelRotate"].speed = wheelSpeed;
                    }
                }
                if (wheelSpeed < 0.03)
                {
                    foreach (GameObject W in Wheeles)
                    {
                        W.GetComponent<Animation>().Stop();
                    }
                }

                if (currentSpeed < .2f)
                {
                    move = false;
                    foreach (GameObject W in Wheeles)
                    {
                        W.GetComponent<Animation>().Stop();
                    }
                }
            }
        }
    }
    void EnableControls()
    {
        // StarterLaunched reads MeterUp from the controller tagged Enemy, so this adjustment must
        // come before that call.
        if (isWin)
        {
            MeterUp = MeterUp - 5;
        }
        else
        {
            MeterUp = MeterUp + 5;
        }
        // Shifts before move is set, so a gear is selected before FixedUpdate indexes GearSpeed.
        ChangeGear();
        myMeter.StarterLaunched();
        move = true;
        foreach (GameObject W in Wheeles)
        {            
                W.GetComponent<Animation>()["WheelRotate"].speed = wheelSpeed;
                W.GetComponent<Animation>().Play("WheelRotate");
        }
    }
    public void EarlyShift()
    {
        // Started before the increment, so ChangingGear's code before its first wait sees the
        // previous gear.
        StartCoroutine(ChangingGear());
        currentgear++;
        // This multiplier is the acceleration rate until the next shift.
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

    public void ChangeGear()
    {
        changeNow = true;

        // The integer roll runs from 0 to 14. Easy gives 3 in 15 perfect, 4 in 15 late and 8 in 15
        // early shifts; medium gives 4 in 15 early and 11 in 15 perfect; boss always shifts
        // perfectly.
        int roll = Random.Range(0, 15);
        if(isEasy)
        {
            if (roll == 3 || roll == 7 || roll == 10)
            {
                PerfectShift();
            }
            else if (roll == 1 || roll == 4 || roll == 9 || roll == 13)
            {
                LateShift();
            }
            else
            {
                EarlyShift();
            }
        }
        else if(isMedium)
        {
            if (roll == 3 || roll == 7 || roll == 10 || roll == 12)
            {
                EarlyShift();
            }
            else
            {
                PerfectShift();
            }
        }
        else if(isBoss)
        {
            PerfectShift();
        }
        // First gear is set on the meter by StarterLaunched instead.
        if (currentgear > 1)
        {
            myMeter.ShiftNow(currentgear);
        }
    }
    public IEnumerator ChangingGear()
    {
        changingGear = true;
        wheelSpeed = 8;
        // Sees the gear before the caller's increment, so the shift animation plays only when
        // leaving gear 2 or higher.
        if (currentgear > 1)
        {
            Anim.GetComponent<Animation>()["CarShift"].speed = 4.5f;
            Anim.GetComponent<Animation>().Play("CarShift");
            
        }
        // For 0.8 s, speed stops building and no automatic shift can start.
        yield return new WaitForSeconds(0.8f);
        changingGear = false;
        changeNow = false;
    }
    public void StopCar()
    {
        // FixedUpdate takes the braking branch from the next step.
        isHandbrake = true;
        Anim.GetComponent<Animation>()["CarBrake"].speed = 0.25f;
        Anim.GetComponent<Animation>().Play("CarBrake");
    }
}
