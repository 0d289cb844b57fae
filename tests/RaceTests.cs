/*
 * Runs races in Miami_Drag and checks the whole loop: the menus that set a race up, the launch and
 * shift ratings, the AI opponent, the summary, and what Continue saves. MissionManager's static
 * fields carry the race set-up across scene loads. Menu code fills them, the race scene reads them
 * when it loads, and the summary reads and rewrites them, so RaceScene and Continue set them
 * directly before loading. The Race helper from GameTest drives a whole race with a gas target and
 * a shift colour, and its result must be positive. Random outcomes are sampled hundreds of times
 * and checked against ranges several standard deviations wide.
 */
using System;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// Player car 13 and enemy car 4 make the activated cars easy to spot. isWin is the intended
    /// result the race scene is set up for.
    /// </summary>
    static void RaceScene(string raceType, bool isWin)
    {
        MissionManager.RaceType = raceType;
        MissionManager.isWin = isWin;
        MissionManager.PlayerIndex = 13;
        MissionManager.EnemyIndex = 4;
        MissionManager.SelectedSeason = 1;
        EngineHost.LoadScene("Miami_Drag");
    }

    [Fact]
    public void TutorialRaceWonEndsTheFirstRun()
    {
        MenuManager menu = Garage();
        // The tutorial race loads the drag scene as a FirstRun race with the same two cars.
        menu.PlayTutorialRace();
        EngineHost.Run(0.1f);
        Assert.Equal(("Miami_Drag", "FirstRun"), (Application.loadedLevelName, MissionManager.RaceType));
        Assert.True(Obj("PlayerCar13").activeSelf && Obj("EnemyCar4").activeSelf);

        // Revving to 0.62 and shifting in the middle colour band wins the tutorial.
        Assert.True(Race(0.62f, Scenes.FillColors[1]) > 0);
        Assert.True(MissionManager.isRaceWon);
        EngineHost.Run(3);
        Get<Summary>("Summary").Continue();
        EngineHost.Run(0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);
        // Continue after a won tutorial clears the first-run flag, pays 60 coins and returns to
        // the garage assistant.
        Assert.Equal((0, 60), (PlayerPrefs.GetInt("isFirstRun"), PlayerPrefs.GetInt("Coins")));
        Assert.True(Shown("Assistant_1st_Menu"));
    }

    [Fact]
    public void TutorialRaceLostMarksTheFirstRunFailed()
    {
        RaceScene("FirstRun", true);
        // Shifting without a colour loses even though isWin was set. Continue then keeps the first
        // run open, marks it failed and shows the Failed screen.
        Assert.True(Race(0.62f, null) > 0);
        Assert.False(MissionManager.isRaceWon);
        Get<Summary>("Summary").Continue();
        EngineHost.Run(0.1f);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("isFirstRun"), PlayerPrefs.GetInt("isFirstRunFailed")));
        Assert.True(Shown("Failed"));
    }

    static BossRaceSubMenuBehaviour BossMenu(int carId = 0)
    {
        // Sets the player's car id before opening the race menu, so the boss menu compares against
        // that car.
        PlayerPrefs.SetInt("Player_C_CarID", carId);
        RaceMenu();
        Click("BossFight");
        return Only<BossRaceSubMenuBehaviour>();
    }

    [Fact]
    public void BossMenuShowsTheOpponentAndPlaysTheBossRace()
    {
        BossRaceSubMenuBehaviour boss = BossMenu();
        // The first opponent of level 1 is shown with its ride, level and score. The lowest hurdle
        // marker and stage 0 are unlocked and stage 1 is locked.
        Assert.Equal(("Bill Tiger", "Street Cruiser", "20", "1000"), (Text("OponentName"), Text("RideName"), Text("RideLevel"), Text("RideScore")));
        Assert.True(Shown("BossRaceMenu._0_lvl_hurdle") && Shown("StagePointer0") && Shown("MainAvatar0") && Shown("Stage1Oponent0") && Shown("StageLock1"));
        Assert.False(Shown("StageLock0") || Shown("BossRaceMenu._2_lvl_hurdle"));

        boss.PlayBossRace();
        // Starting the boss race fills MissionManager: level 1, opponent 0, season 1, reward 1000,
        // enemy score 20, and a win intended because the car is good enough.
        Assert.Equal(("BossRace", 1, 0, 1), (MissionManager.RaceType, MissionManager.PlayerLevel, MissionManager.CurrentOponent, MissionManager.SelectedSeason));
        Assert.Equal((0, 1000, 20, true), (MissionManager.EnemyIndex, MissionManager.RaceReward, MissionManager.EnemyCarScore, MissionManager.isWin));
        Assert.False(Shown("Menues") || Shown("TopBar"));
        // The menus hide at once, and the Loader scene follows a frame later with Miami_Drag
        // queued.
        EngineHost.Frame();
        Assert.Equal(("Loader", "Miami_Drag"), (Application.loadedLevelName, Loading.Level));
    }

    [Fact]
    public void ABetterRivalAsksForAnUpgradeAndAnotherSeasonForAnotherCar()
    {
        // A saved current opponent of 1 brings a stronger rival and the second hurdle, so the boss
        // race first asks for an upgrade and stays in the garage.
        PlayerPrefs.SetInt("Level_1_CurrentOponent", 1);
        BossRaceSubMenuBehaviour boss = BossMenu();
        Assert.True(Shown("BossRaceMenu._2_lvl_hurdle"));
        boss.PlayBossRace();
        Assert.True(Shown("UpgradeReqPopUp"));
        Assert.Equal("Garage", Application.loadedLevelName);

        // After declining, the next attempt runs anyway as an intended loss.
        boss.NoThanks();
        Assert.False(Shown("UpgradeReqPopUp"));
        boss.PlayBossRace();
        Assert.Equal(("BossRace", false, 1), (MissionManager.RaceType, MissionManager.isWin, MissionManager.CurrentOponent));
        // Upgrading the car turns the same rival into an intended win.
        Only<CarsManager>().UpdateCar(1);
        boss.PlayBossRace();
        Assert.True(MissionManager.isWin);

        // Car id 5 does not fit season 1, so a change-car pop-up appears instead. GoToGarage opens
        // the garage under the rig camera.
        boss = BossMenu(carId: 5);
        boss.PlayBossRace();
        Assert.True(Shown("ChangeCarPopUp"));
        Assert.Equal("1", boss.Season_Label.text);
        boss.GoToGarage();
        Assert.True(Shown("GarageMenu") && Shown("Rig_Cam"));
        Assert.Equal(MenuIndex.atGrg_frm_BossRace, boss.menumanager.currentmenuindex);
    }

    [Fact]
    public void RaceAnywayIsALossAndUpgradeCarOpensTheUpgrades()
    {
        BossRaceSubMenuBehaviour boss = BossMenu();
        // The upgrade menu opens after the screen delay, with an index that Back maps to the boss
        // menu.
        boss.UpgradeCar();
        EngineHost.Run(0.1f);
        Assert.True(Shown("CarUpgradeMenu"));
        Assert.Equal(MenuIndex.atUpg_frm_Race, boss.menumanager.currentmenuindex);

        // Racing anyway means a boss race intended as a loss.
        boss.RaceAnyway();
        Assert.Equal(("BossRace", false), (MissionManager.RaceType, MissionManager.isWin));
        EngineHost.Frame();
        Assert.Equal("Loader", Application.loadedLevelName);
    }

    /// <summary>
    /// The opponent ride level is 100 and the player's score is the first column, so the score
    /// share decides the band. Scores of 100 and 96 give band 0, 90 gives band 1, 80 gives band 2
    /// and 50 gives band 3. Only bands 2 and 3 demand an upgrade.
    /// </summary>
    [Theory]
    [InlineData(100, 0, false)]
    [InlineData(96, 0, false)]
    [InlineData(90, 1, false)]
    [InlineData(80, 2, true)]
    [InlineData(50, 3, true)]
    public void DifficultyBandsByScoreShare(int playerScore, int band, bool upgrade)
    {
        ReturningPlayer();
        Garage();
        MyBossSpecifications level = Get<MyBossSpecifications>("BossLevel1");
        level.OponentRidelvl[0] = 100;
        level.carsmanager.C_CarScore = playerScore;
        Assert.Equal(band, level.DifficulityLevelCalculation());
        Assert.Equal(upgrade, level.isUpgradeReq);
    }

    [Fact]
    public void BeatenOpponentsAndFinishedLevelsAreKept()
    {
        ReturningPlayer();
        Garage();
        MyBossSpecifications level = Get<MyBossSpecifications>("BossLevel1");
        // Beating an opponent advances the current one; the beaten flag and the finished level
        // survive a reload, while the next opponent stays unbeaten.
        level.OponentDefaeted();
        level.LevelComplete();
        Assert.Equal(1, level.CurrentOponent);
        Garage();
        level = Get<MyBossSpecifications>("BossLevel1");
        Assert.True(level.OponenetsBeat[0] && level.isFinished);
        Assert.False(level.OponenetsBeat[1]);
    }

    [Fact]
    public void StreetRankingAndMostWantedRacesGoToTheRaceScene()
    {
        ReturningPlayer();
        PlayerPrefs.SetInt("CurrentLevel", 2);
        Garage();
        RaceMenuBehaviour race = Only<RaceMenuBehaviour>();
        race.PlayStreetRace();
        // The street race takes its season from the saved level, 2, queues Miami_Drag through the
        // loader and uses player index 0.
        Assert.Equal(("StreetRace", 2, "Miami_Drag", 0), (MissionManager.RaceType, MissionManager.SelectedSeason, Loading.Level, MissionManager.PlayerIndex));
        EngineHost.Run(0.1f);
        Assert.Equal("Miami_Drag", Application.loadedLevelName);

        Garage();
        Only<RaceMenuBehaviour>().PlayRankingRace();
        Assert.Equal("RankingRace", MissionManager.RaceType);

        Garage();
        // A most wanted race against criminal 2 sets enemy index 2. The race scene then activates
        // CopCar1 and fills the car name and the enemy category.
        Only<RaceMenuBehaviour>().PlayMostWanted(2);
        Assert.Equal(("MostWanted", 2), (MissionManager.RaceType, MissionManager.EnemyIndex));
        EngineHost.Run(0.1f);
        Assert.True(Obj("CopCar1").activeSelf);
        Assert.Equal(("Lamborghini Aventador SV", "E"), (MissionManager.PlayerCarName, MissionManager.EnemyCarCategory));
    }

    [Fact]
    public void StreetRacesAreWonSevenInTenAndPayByTheRivalsScore()
    {
        ReturningPlayer();
        Garage();
        BossRaceSubMenuBehaviour boss = Only<BossRaceSubMenuBehaviour>();
        int wins = 0;
        // A thousand street races check the random set-up. The rival score falls in 10 to 29, and
        // the reward is 1625 above 25 and 1525 otherwise.
        for (int i = 0; i < 1000; i++)
        {
            boss.PlayStreetRace();
            Assert.InRange(MissionManager.EnemyCarScore, 10, 29);
            Assert.Equal(MissionManager.EnemyCarScore > 25 ? 1625 : 1525, MissionManager.RaceReward);
            if (MissionManager.isWin) wins++;
        }
        // At a seven-in-ten win chance, 700 wins are expected with a spread of about 14.5, so the
        // range of ±50 is about 3.4 spreads.
        Assert.InRange(wins, 650, 750);
    }

    static CriminalDetails[] Criminals()
    {
        // Reopens the race menu and the most wanted list, returning the criminals as rebuilt from
        // PlayerPrefs.
        RaceMenu();
        Only<RaceMenuBehaviour>().ShowMostwantedCriminal();
        return Only<OponentsManager>().Criminals;
    }

    /// <summary>The criminals after the first one was busted in a most wanted race.</summary>
    static CriminalDetails[] AfterTheFirstBust()
    {
        // Fights the first criminal, then finishes a won most wanted race against enemy 1, as the
        // summary would.
        Criminals()[0].FightCriminal();
        Continue("MostWanted", true, enemy: 1);
        return Criminals();
    }

    [Fact]
    public void TheFirstCriminalIsOpenAndItsFightIsAMostWantedRace()
    {
        CriminalDetails[] criminals = Criminals();
        Assert.True(Shown("CriminalMenu") && criminals[0].MyDataSetter.Available.activeSelf);
        Assert.True(criminals[1].MyDataSetter.Locked.activeSelf && criminals[2].MyDataSetter.Locked.activeSelf);
        // A locked criminal starts no race and leaves RaceType unset. The open one starts a most
        // wanted race with enemy index 1, its position plus one.
        criminals[1].FightCriminal();
        Assert.Equal("", MissionManager.RaceType);
        criminals[0].FightCriminal();
        Assert.Equal(("MostWanted", 1), (MissionManager.RaceType, MissionManager.EnemyIndex));
    }

    [Fact]
    public void ABustedCriminalStartsTheNextOnesTimerWhichSurvivesARestart()
    {
        CriminalDetails[] criminals = AfterTheFirstBust();
        Assert.True(criminals[0].isBusted && criminals[0].MyDataSetter.Busted.activeSelf);
        // The bust time starts with the current hours and minutes.
        Assert.Equal(DateTime.Now.ToString("HH:mm"), criminals[0].CriminalBustTime.Substring(0, 5));
        Assert.True(criminals[1].isTimer && criminals[1].MyDataSetter.Timer.activeSelf);
        // Busting starts a three-hour timer on the next criminal, just begun at 02:59. The
        // notification delay is set 179 to 180 minutes ahead to match.
        Assert.StartsWith("02:59:", criminals[1].CriminalTimer);
        Assert.InRange((Only<ScheduleNotifications>().CriminalDelay - DateTime.Now).TotalMinutes, 179, 180);

        EngineHost.Run(1.1f);
        // The timer label keeps counting after a second.
        Assert.StartsWith("02:59:", Text("Criminal2.TimerLabel"));

        // Reopening restores the running timer from PlayerPrefs; the third criminal stays locked.
        criminals = Criminals();
        Assert.True(criminals[1].isTimer && criminals[1].countdown && !criminals[1].isAvailable);
        Assert.True(criminals[2].MyDataSetter.Locked.activeSelf);
    }

    [Fact]
    public void AnExpiredTimerOpensTheCriminalAndUnbustLocksIt()
    {
        AfterTheFirstBust();
        // Moves the saved bust time four hours back, past the three-hour timer, in DateTime binary
        // form.
        PlayerPrefs.SetString("1_CriminalBustedTime", DateTime.Now.AddHours(-4).ToBinary().ToString());
        CriminalDetails[] criminals = Criminals();
        Assert.True(criminals[1].isTimer);
        // The expiry is noticed on the next timer tick, within 1.1 seconds. The criminal then
        // opens and its availability is saved.
        EngineHost.Run(1.1f);
        Assert.True(criminals[1].isAvailable && !criminals[1].isTimer && criminals[1].MyDataSetter.Available.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("2_CriminalAvailable"));

        // Unbusting clears the next criminal's availability, timer and time keys.
        criminals[1].UnbustCriminal();
        Assert.Equal((0, 0, ""), (PlayerPrefs.GetInt("2_CriminalAvailable"), PlayerPrefs.GetInt("2_isCriminalTimer"), PlayerPrefs.GetString("2_CriminalAvailableTime")));
        criminals[0].UnbustCriminal();
        criminals = Criminals();
        Assert.True(criminals[0].MyDataSetter.Busted.activeSelf && criminals[2].MyDataSetter.Locked.activeSelf);
    }

    [Fact]
    public void CarsAreActivatedAndTheRevsShowTheLaunchBands()
    {
        RaceScene("StreetRace", true);
        // Only the chosen player and enemy cars are active; no cop car appears in a street race.
        Assert.True(Obj("PlayerCar13").activeSelf && Obj("EnemyCar4").activeSelf);
        Assert.False(Obj("CopCar0").activeSelf);
        MeterScript meter = Only<MeterScript>();
        EngineHost.Run(1);
        AnimationState start = Get<Animation>("PlayerAnim")["CarStart"];
        // With the start clip 2 seconds long and at 0.5 seconds, pressing gas plays it, and
        // normalizedTime is 0.5 / 2 = 0.25.
        start.length = 2;
        start.time = 0.5f;
        Obj("GasPedal").SendMessage("OnPress", true);
        Assert.True(Get<Animation>("PlayerAnim").IsPlaying("CarStart"));
        Assert.Equal(0.25f, start.normalizedTime);
        // While the gas is held, the fill colour changes to each band colour in turn as the fill
        // passes 0.52, 0.55 and 0.6.
        float[] bands = { 0.52f, 0.55f, 0.6f };
        foreach (Color band in Scenes.FillColors)
        {
            float target = bands[Array.IndexOf(Scenes.FillColors, band)];
            while (meter.GasFill.fillAmount < target) EngineHost.Frame();
            Assert.Equal(band, meter.GasFill.color);
        }
        // Holding on settles the fill between 0.7 and 0.75; releasing lets it fall below 0.6
        // within half a second.
        EngineHost.Run(1);
        Assert.InRange(meter.GasFill.fillAmount, 0.7f, 0.75f);
        Obj("GasPedal").SendMessage("OnPress", false);
        EngineHost.Run(0.5f);
        Assert.True(meter.GasFill.fillAmount < 0.6f);
    }

    [Theory]
    [InlineData(80f, "Early", 1.5f, false)]
    [InlineData(89f, "Perfect", 8f, true)]
    [InlineData(120f, "Late", 0.5f, false)]
    [InlineData(30f, null, 0.5f, false)]
    public void TheLaunchIsRatedByTheBandTheRevsAreIn(float revs, string rating, float pull, bool perfect)
    {
        // Both values are set dirty before loading; the race scene must reset them.
        MissionManager.isPerfectStart = true;
        MissionManager.perfectShifts = 3;
        RaceScene("StreetRace", true);
        Assert.False(MissionManager.isPerfectStart);
        Assert.Equal(0, MissionManager.perfectShifts);
        MeterScript meter = Only<MeterScript>();
        // The needle is raised to 120 for one frame, then held at the tested revs until the car
        // launches.
        meter.RPMNeedleRotation = 120;
        EngineHost.Frame();
        while (!meter.launched)
        {
            meter.RPMNeedleRotation = revs;
            EngineHost.Frame();
        }
        FF_DragCarController player = Only<FF_DragCarController>();
        Assert.True(player.move);
        // 80 rates Early with a pull of 1.5, 89 rates Perfect with 8 and a perfect start, and 120
        // rates Late with 0.5. At 30 no rating shows and the pull is 0.5.
        foreach (string shown in new[] { "Early", "Perfect", "Late" }) Assert.Equal(shown == rating, Shown(shown));
        Assert.Equal((1, pull, perfect), (player.currentgear, player.RMP_Multiplier, MissionManager.isPerfectStart));
    }

    [Fact]
    public void ALaunchWithoutRevsStillPullsAway()
    {
        RaceScene("StreetRace", true);
        // With no input at all, the car still launches in first gear after four seconds and moves
        // forward along z.
        EngineHost.Run(4);
        FF_DragCarController player = Only<FF_DragCarController>();
        Assert.Equal(1, player.currentgear);
        Assert.True(player.transform.position.z > 0);
    }

    [Theory]
    [InlineData(0, "Early", 0)]
    [InlineData(1, "Perfect", 1)]
    [InlineData(2, "Late", 0)]
    public void ShiftsAreRatedByTheBandAndCountPerfectOnes(int band, string rating, int perfect)
    {
        RaceScene("StreetRace", true);
        EngineHost.Run(4);
        MeterScript meter = Only<MeterScript>();
        // The shift rating is read from the current fill colour, so setting it picks the band.
        // Only the middle band counts a perfect shift.
        meter.GasFill.color = Scenes.FillColors[band];
        Click("GearButton");
        FF_DragCarController player = Only<FF_DragCarController>();
        Assert.True(Shown(rating));
        Assert.Equal((2, 2, "2", perfect), (player.currentgear, meter.currentGear, meter.GearLabel.text, MissionManager.perfectShifts));
        // The gear button's collider is off right after a shift and back on within 0.3 seconds,
        // blocking double shifts.
        Assert.False(Get<BoxCollider>("GearButton").enabled);
        EngineHost.Run(0.3f);
        Assert.True(Get<BoxCollider>("GearButton").enabled);
    }

    [Fact]
    public void TheLastGearHidesTheButtonAndNitroSlowsTheNeedle()
    {
        RaceScene("StreetRace", true);
        EngineHost.Run(4);
        MeterScript meter = Only<MeterScript>();
        // Four perfect shifts, each half a second apart, reach gear 5 and count 4. The button then
        // hides, as there is no higher gear.
        for (int i = 0; i < 4; i++)
        {
            meter.GasFill.color = Scenes.FillColors[1];
            Click("GearButton");
            EngineHost.Run(0.5f);
        }
        Assert.Equal((5, 4), (Only<FF_DragCarController>().currentgear, MissionManager.perfectShifts));
        Assert.False(Shown("GearButton"));
        meter.MeterSpeed = 30;
        // Nitro halves the meter speed, 30 to 15.
        meter.NOS_Effect();
        Assert.Equal(15f, meter.MeterSpeed);
    }

    [Fact]
    public void TheOpponentLaunchesShiftsAndBrakes()
    {
        RaceScene("StreetRace", false);
        EngineHost.Frame();
        FF_DragAIController enemy = Only<FF_DragAIController>();
        // With the player set to lose, the opponent's gear speeds are 13 to 29 in steps of 4.
        Assert.Equal(new[] { 13, 17, 21, 25, 29 }, enemy.GearSpeed);
        EngineHost.Run(3);
        Assert.True(enemy.move);
        Assert.Equal((1, 35f), (enemy.currentgear, Only<EnemyMeterScript>().MeterUpSpeed));
        while (enemy.currentgear == 1) EngineHost.Frame();
        Assert.True(enemy.GasFill.fillAmount > 0.7f);
        Assert.Equal(2, Only<EnemyMeterScript>().currentGear);

        // After StopCar and ten seconds, the opponent has stopped and its wheel animation has
        // ended.
        enemy.StopCar();
        EngineHost.Run(10);
        Assert.False(enemy.move);
        Assert.False(Get<Animation>("Wheel0").isPlaying);
    }

    [Theory]
    [InlineData("StreetRace", true, 11)]
    [InlineData("FirstRun", true, 10)]
    public void TheOpponentsGearsFollowTheIntendedResult(string raceType, bool isWin, int firstGear)
    {
        RaceScene(raceType, isWin);
        EngineHost.Frame();
        // The first gear speed drops to 11 in a street race the player should win and to 10 in the
        // tutorial, against 13 when the player should lose.
        Assert.Equal(firstGear, Only<FF_DragAIController>().GearSpeed[0]);
    }

    [Fact]
    public void ShiftOddsFollowTheDifficulty()
    {
        RaceScene("StreetRace", true);
        EngineHost.Frame();
        FF_DragAIController enemy = Only<FF_DragAIController>();
        (int early, int perfect, int late) Shifts()
        {
            (int early, int perfect, int late) n = (0, 0, 0);
            for (int i = 0; i < 1500; i++)
            {
                // Resets to gear 0 each time, so every ChangeGear is a single fresh first shift
                // whose multiplier shows the rating drawn.
                enemy.currentgear = 0;
                enemy.ChangeGear();
                if (enemy.RMP_Multiplier == enemy.Early_multiplier) n.early++;
                else if (enemy.RMP_Multiplier == enemy.Perfect_multiplier) n.perfect++;
                else n.late++;
            }
            return n;
        }
        var easy = Shifts();
        // Over 1500 easy shifts, the ranges centre on 300 perfect and 400 late: about one in five
        // perfect and a little over a quarter late.
        Assert.InRange(easy.perfect, 230, 370);
        Assert.InRange(easy.late, 320, 480);
        enemy.isEasy = false;
        enemy.isMedium = true;
        var medium = Shifts();
        // Medium never shifts late and is early about 400 times in 1500.
        Assert.Equal(0, medium.late);
        Assert.InRange(medium.early, 320, 480);
        enemy.isMedium = false;
        enemy.isBoss = true;
        // A boss always shifts perfectly.
        Assert.Equal((0, 1500, 0), Shifts());
    }

    [Fact]
    public void TheFinishDecidesTheWinnerAndTheSummaryCountsTheRewardsUp()
    {
        RaceScene("StreetRace", true);
        MissionManager.VinylReward = 100;
        MissionManager.RaceReward = 200;
        Assert.True(Race(0.62f, Scenes.FillColors[1]) > 0);
        Assert.True(MissionManager.isRaceWon && Shown("PlayerWin") && Shown("SummaryCar13"));
        Assert.False(Shown("EnemyWin") || Shown("RetryButton"));
        // At the finish both cars brake and the meter marks the race as ended.
        Assert.True(Only<FF_DragCarController>().isHandbrake && Only<FF_DragAIController>().isHandbrake && Only<MeterScript>().RaceEnded);
        // The overall score is 100 vinyl + 200 race + 60 for shifts + 0 for the start = 360.
        Assert.Equal(360, MissionManager.OverallScore);
        // The summary labels start at 0 and count up over the next seconds, with the tick sound
        // playing more than once.
        Assert.Equal("0", Text("OverallReward"));
        EngineHost.Run(10);
        Assert.Equal(("100", "200", "60", "0", "360"), (Text("VinylReward"), Text("RaceReward"), Text("PerfectShift"), Text("PerfectStart"), Text("OverallReward")));
        Assert.True(Get<AudioSource>("OverallReward").oneShotCount > 1);
    }

    [Fact]
    public void ALostRaceScoresOnlyShiftsAndStartAndCanBeRetried()
    {
        RaceScene("StreetRace", false);
        MissionManager.RaceReward = 200;
        Assert.True(Race(0.62f, null) > 0);
        Assert.False(MissionManager.isRaceWon);
        Assert.True(Shown("EnemyWin") && Shown("RetryButton"));
        // A lost race keeps only the shift and start parts; here both are 0, and the race reward
        // label stays 0.
        Assert.Equal(0, MissionManager.OverallScore);
        EngineHost.Run(2);
        Assert.Equal("0", Text("RaceReward"));

        int wins = 0;
        // Each retry redraws the intended result; 500 retries centre on 200 wins, four in ten. The
        // spread is about 11, so the range of ±40 is about 3.6 spreads.
        for (int i = 0; i < 500; i++)
        {
            Get<Summary>("Summary").RetryMission();
            if (MissionManager.isWin) wins++;
        }
        Assert.InRange(wins, 160, 240);
        // A retry reloads the drag scene on the next frame.
        EngineHost.Frame();
        Assert.Equal("Miami_Drag", Application.loadedLevelName);
        MissionManager.RaceType = "BossRace";
        MissionManager.isWin = true;
        // A boss race retry keeps the intended result set on it.
        Get<Summary>("Summary").RetryMission();
        Assert.True(MissionManager.isWin);
    }

    [Fact]
    public void BestTimeAndGoldRewardSaveEachStepsGoldOnce()
    {
        PlayerPrefs.SetInt("Gold", 10);
        RaceScene("StreetRace", true);
        // With a win, a best time and a gold reward all flagged at 2 gold, activating the summary
        // raises saved gold from 10 to 18.
        MissionManager.isRaceWon = MissionManager.isBestTime = MissionManager.isGoldReward = true;
        MissionManager.GoldReward = 2;
        Obj("Summary").SetActive(true);
        Assert.Equal(18, PlayerPrefs.GetInt("Gold"));
    }

    static void Continue(string raceType, bool won, int enemy = 1)
    {
        // Sets the fields a finished race leaves behind, 300 points and 2 gold at level 1,
        // opponent 0, season 1, then continues from the summary.
        MissionManager.RaceType = raceType;
        MissionManager.isRaceWon = won;
        MissionManager.EnemyIndex = enemy;
        MissionManager.PlayerLevel = 1;
        MissionManager.CurrentOponent = 0;
        MissionManager.SelectedSeason = 1;
        MissionManager.OverallScore = 300;
        MissionManager.GoldReward = 2;
        EngineHost.LoadScene("Miami_Drag");
        Get<Summary>("Summary").Continue();
    }

    [Fact]
    public void ContinueSavesRewardsAndProgressAndGoesBackToTheGarage()
    {
        PlayerPrefs.SetInt("Season_1_RankingRaceLevel", 100);
        Continue("StreetRace", true);
        // A won street race adds 300 coins and 2 gold, marks street racing played and counts one
        // game.
        Assert.Equal((300, 2, 1, 1), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("Gold"), PlayerPrefs.GetInt("isStreetRacePlayed"), PlayerPrefs.GetInt("GameCount")));
        // The race distance is added to the saved travel total.
        Assert.Equal(0.8046f, PlayerPrefs.GetFloat("DistanceTravel"));
        // The flag makes the next garage load open the race menu; the garage loads after the
        // delay.
        Assert.True(MissionManager.isRacemenu);
        EngineHost.Run(0.1f);
        Assert.Equal("Garage", Application.loadedLevelName);

        Continue("RankingRace", true);
        // A won ranking race improves the saved ranking from 100 to 99.
        Assert.Equal((99, 1), (PlayerPrefs.GetInt("Season_1_RankingRaceLevel"), PlayerPrefs.GetInt("isRankingtRacePlayed")));
        Continue("MostWanted", true, enemy: 2);
        // A won most wanted race busts criminal 2 and moves the current criminal to 3. A loss
        // against 3 busts nothing.
        Assert.Equal((1, 3), (PlayerPrefs.GetInt("2_isCriminalBusted"), PlayerPrefs.GetInt("CurrentCriminalId")));
        Continue("MostWanted", false, enemy: 3);
        Assert.Equal(0, PlayerPrefs.GetInt("3_isCriminalBusted"));
        // Every continue counts a game: four in this case.
        Assert.Equal(4, PlayerPrefs.GetInt("GameCount"));
    }

    [Fact]
    public void BossWinsAdvanceTheRivalThenFinishTheLevel()
    {
        PlayerPrefs.SetInt("CurrentLevel", 1);
        Continue("BossRace", true);
        // A boss win marks opponent 0 of level 1 beaten and advances the current opponent to 1.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("isLevel_1_Boss_0_Beated"), PlayerPrefs.GetInt("Level_1_CurrentOponent")));
        PlayerPrefs.SetInt("Level_1_CurrentOponent", 9);
        // With the saved opponent at 9, a win finishes level 1 and raises the current level to 2,
        // leaving the opponent index at 9.
        Continue("BossRace", true);
        Assert.Equal((1, 2, 9), (PlayerPrefs.GetInt("isLevel_1_finished"), PlayerPrefs.GetInt("CurrentLevel"), PlayerPrefs.GetInt("Level_1_CurrentOponent")));
        // A boss loss leaves the level unchanged.
        Continue("BossRace", false);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }
}
