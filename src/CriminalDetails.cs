/*
 * Tracks one opponent in a chain of unlockable criminals, keeping its busted, available and
 * countdown flags mirrored in PlayerPrefs under keys prefixed with myID. RefreshCriminal rebuilds
 * these flags from the stored keys whenever the object is enabled. CriminalBusted marks this
 * criminal beaten and starts a three-hour countdown on next_criminal through EnableTimer. While
 * countdown is set, FixedUpdate launches WaitTimer, which clears the flag, refreshes the display
 * text and waits one second. It then either sets the flag again or marks the criminal available
 * and asks MyDataSetter to redraw.
 */
using System;
using System.Collections;
using UnityEngine;

public class CriminalDetails : MonoBehaviour
{
    public CriminalDataSetter MyDataSetter;
    public ScheduleNotifications Sch_Notifications;
    /// <summary>
    /// Prefix of every PlayerPrefs key used here; for example, an ID of 2 reads and writes
    /// "2_isCriminalBusted".
    /// </summary>
    public int myID;
    public int myspriteID;
    public int myReward;
    public bool isTimer;
    public bool isBusted;
    public bool isAvailable;
    public bool countdown;
    /// <summary>
    /// The criminal whose countdown CriminalBusted starts; no countdown is started from the
    /// criminal whose myID is 3.
    /// </summary>
    public CriminalDetails next_criminal;
    public string CriminalBustTime;
    public string CriminalTimer;
    public DateTime BustedDate;
    public DateTime AvailableDate;
    public TimeSpan timeDifference;
    public OponentsManager oponentmanager;
    public MenuManager menumanager;
    /// <summary>
    /// Compared with myID in RefreshCriminal: a criminal whose ID is below this value is re-marked
    /// busted.
    /// </summary>
    public int CurrentCriminalID;
    public int Time_Seconds;

    private void OnEnable()
    {
        RefreshCriminal();
    }
    private void FixedUpdate()
    {
        // Only one WaitTimer runs at a time, because it clears countdown before its first wait and
        // sets it again only while time remains.
        if (countdown)
        {
            StartCoroutine(WaitTimer());
        }
    }
    public IEnumerator WaitTimer()
    {
        countdown = false;
        timeDifference = AvailableDate.Subtract(DateTime.Now);
        CriminalTimer = string.Format("{0:D2}:{1:D2}:{2:D2}", timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);

        // Remaining time flattened to seconds; for example, 01:02:03 gives 62 minutes, then 62 *
        // 60 + 3 = 3723.
        Time_Seconds = (timeDifference.Hours * 60) + timeDifference.Minutes;
        Time_Seconds = (Time_Seconds * 60) + timeDifference.Seconds;


        yield return new WaitForSeconds(1);
        {
            // Uses the difference computed before the one-second wait.
            if (timeDifference.Hours <= 0 && timeDifference.Minutes <= 0 && timeDifference.Seconds <= 0)
            {
                isTimer = false;
                isAvailable = true;
                PlayerPrefs.SetInt(myID + "_CriminalAvailable", 1);
                Criminal_Avaiable();
                MyDataSetter.ShowData();
            }
            else
            {
                countdown = true;
            }
        }
    }
    public void FightCriminal()
    {
        // Racing is allowed only after the countdown has finished and while the criminal is
        // unbeaten; the race is chosen by myID.
        if (isAvailable && !isBusted && !isTimer)
        {
            menumanager.RaceMenu.GetComponent<RaceMenuBehaviour>().PlayMostWanted(myID);
        }
    }
    public void CriminalBusted()
    {
        PlayerPrefs.SetInt(myID + "_isCriminalBusted", 1);
        PlayerPrefs.SetInt(myID + "_isCriminalTimer", 0);
        isBusted = true;
        isAvailable = false;
        BustedDate = DateTime.Now;
        // Reads the bust time back from PlayerPrefs; an empty one, which RefreshCriminal and
        // UnbustCriminal store, is first saved as the DateTime.Now set just above.
        if (PlayerPrefs.GetString(myID + "_CriminalBustedTime") == string.Empty)
        {
            PlayerPrefs.SetString(myID + "_CriminalBustedTime", BustedDate.ToBinary().ToString());
        }
        long busted = Convert.ToInt64(PlayerPrefs.GetString(myID + "_CriminalBustedTime"));
        BustedDate = DateTime.FromBinary(busted);

        if (myID != 3)
        {
            next_criminal.EnableTimer(BustedDate);
        }
        // Cleared last because this criminal's own countdown no longer applies once it is busted.
        isTimer = false;
        countdown = false;
    }
    public void EnableTimer(DateTime datetime)
    {
        // A busted criminal never gets a countdown.
        if (!isBusted)
        {
            PlayerPrefs.SetInt(myID + "_isCriminalTimer", 1);
            // Unlock time is the given time plus three hours, stored as a DateTime.ToBinary string
            // and read back. For example, a bust at 14:00 gives 17:00, and at 15:30 the timer
            // reads 01:30:00.
            PlayerPrefs.SetString(myID + "_CriminalAvailableTime", datetime.AddHours(3).ToBinary().ToString());
            long available = Convert.ToInt64(PlayerPrefs.GetString(myID + "_CriminalAvailableTime"));
            AvailableDate = DateTime.FromBinary(available);
            // Hands the unlock time to the notification scheduler.
            Sch_Notifications.CriminalDelay = AvailableDate;
            timeDifference = AvailableDate.Subtract(DateTime.Now);
            CriminalTimer = string.Format("{0:D2}:{1:D2}:{2:D2}", timeDifference.Hours, timeDifference.Minutes, timeDifference.Seconds);
            isTimer = true;
            countdown = true;
        }
    }
    public void Criminal_Avaiable()
    {
        // Clears only the countdown state; callers set isAvailable themselves.
        isTimer = false;
        countdown = false;
        PlayerPrefs.SetInt(myID + "_isCriminalTimer", 0);
    }
    public void RefreshCriminal()
    {
        // Earlier criminals are re-marked busted, and CriminalBusted also calls EnableTimer on
        // next_criminal.
        if (CurrentCriminalID > myID)
        {
            CriminalBusted();
            isBusted = true;
        }
        // Criminal 1 is available without a countdown while it is the current one.
        if (myID == 1 && CurrentCriminalID == 1)
        {
            PlayerPrefs.SetInt(myID + "_CriminalAvailable", 1);
            isAvailable = true;
            PlayerPrefs.SetInt(myID + "_isCriminalTimer", 0);
            isTimer = false;
            countdown = false;
            Criminal_Avaiable();
        }

        // Each of the three blocks below loads one flag and creates its key with 0 when it is
        // absent. A missing availability key also empties the stored unlock time, and a missing
        // timer key empties the stored bust time.
        if (PlayerPrefs.HasKey(myID + "_isCriminalBusted"))
        {
            if (PlayerPrefs.GetInt(myID + "_isCriminalBusted") == 1)
            {
                isBusted = true;
            }
            else
            {
                isBusted = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt(myID + "_isCriminalBusted", 0);
            isBusted = false;
        }
        if (PlayerPrefs.HasKey(myID + "_CriminalAvailable"))
        {
            if (PlayerPrefs.GetInt(myID + "_CriminalAvailable") == 1)
            {
                isAvailable = true;
                Criminal_Avaiable();
            }
            else
            {
                isAvailable = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt(myID + "_CriminalAvailable", 0);
            isAvailable = false;
            PlayerPrefs.SetString(myID + "_CriminalAvailableTime", string.Empty);
        }
        if (PlayerPrefs.HasKey(myID + "_isCriminalTimer"))
        {
            if (PlayerPrefs.GetInt(myID + "_isCriminalTimer") == 1)
            {
                isTimer = true;
            }
            else
            {
                isTimer = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt(myID + "_isCriminalTimer", 0);
            isTimer = false;
            PlayerPrefs.SetString(myID + "_CriminalBustedTime", string.Empty);
        }
        // Busted overrides the other flags; CriminalBustTime holds the clock time of the bust, not
        // a remaining time.
        if (isBusted)
        {
            isAvailable = false;
            isTimer = false;
            countdown = false;
            long busted = Convert.ToInt64(PlayerPrefs.GetString(myID + "_CriminalBustedTime"));
            BustedDate = DateTime.FromBinary(busted);
            CriminalBustTime = string.Format("{0:D2}:{1:D2}:{2:D2}", BustedDate.Hour, BustedDate.Minute, BustedDate.Second);
        }
        // A pending countdown resumes from the saved unlock time, so it carries over between
        // sessions.
        if (isTimer && !isBusted)
        {
            long available = Convert.ToInt64(PlayerPrefs.GetString(myID + "_CriminalAvailableTime"));
            AvailableDate = DateTime.FromBinary(available);
            countdown = true;
        }
        else
        {
            countdown = false;
        }
    }
    public void UnbustCriminal()
    {
        // Returns the criminal to its locked state, both in memory and in PlayerPrefs; the empty
        // time strings let the next bust record a fresh time.
        isBusted = false;
        isAvailable = false;
        isTimer = false;
        PlayerPrefs.SetInt(myID + "_isCriminalBusted", 0);
        PlayerPrefs.SetInt(myID + "_isCriminalTimer", 0);
        PlayerPrefs.SetInt(myID + "_CriminalAvailable", 0);
        PlayerPrefs.SetString(myID + "_CriminalBustedTime", string.Empty);
        PlayerPrefs.SetString(myID + "_CriminalAvailableTime", string.Empty);
    }
}
