using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    [Fact]
    public void Tuning()
    {
        MissionManager.RaceType = "FirstRun"; MissionManager.isWin = true; MissionManager.PlayerIndex = 13; MissionManager.EnemyIndex = 4;
        EngineHost.LoadScene("Miami_Drag");
        float t = Race(0.62f, Color.green);
        var p = Only<FF_DragCarController>(); var e = Only<FF_DragAIController>();
        System.Console.WriteLine($"good: t={t} won={MissionManager.isRaceWon} shifts={MissionManager.perfectShifts} start={MissionManager.isPerfectStart} enemyz={e.transform.position.z}");
        EngineHost.Reset(); EngineHost.LoadScene("Miami_Drag");
        t = Race(0.62f, null);
        e = Only<FF_DragAIController>();
        System.Console.WriteLine($"noshift: t={t} won={MissionManager.isRaceWon} enemyz={e.transform.position.z}");
        EngineHost.Reset(); EngineHost.LoadScene("Miami_Drag");
        t = Race(0.62f, Color.red);
        e = Only<FF_DragAIController>();
        System.Console.WriteLine($"late: t={t} won={MissionManager.isRaceWon} enemyz={e.transform.position.z}");
        MissionManager.RaceType = "StreetRace"; MissionManager.isWin = false;
        EngineHost.Reset(); EngineHost.LoadScene("Miami_Drag");
        t = Race(0.62f, Color.green);
        e = Only<FF_DragAIController>();
        System.Console.WriteLine($"good vs hard: t={t} won={MissionManager.isRaceWon} enemyz={e.transform.position.z}");
        MissionManager.isWin = true;
        EngineHost.Reset(); EngineHost.LoadScene("Miami_Drag");
        t = Race(0.62f, null);
        e = Only<FF_DragAIController>();
        System.Console.WriteLine($"noshift vs easy: t={t} won={MissionManager.isRaceWon} enemyz={e.transform.position.z}");
    }
}
