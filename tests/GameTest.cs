using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and empty PlayerPrefs, with the scenes of example/.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Debug.Quiet = true;
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        EngineHost.BuildScene = Scenes.Build;
        SceneKit.AppStart();
        UnityEngine.Advertisements.Advertisement.RewardedVideoReady = true;
    }

    protected static GameObject Obj(string name)
    {
        GameObject go = EngineHost.FindAny(name);
        Assert.NotNull(go);
        return go;
    }

    protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

    protected static T Only<T>() where T : Component =>
        EngineHost.Objects.SelectMany(go => go.GetComponents<T>()).Single();

    protected static bool Shown(string name) => Obj(name).activeInHierarchy;

    protected static string Text(string name) => Get<UILabel>(name).text;

    protected static void Click(string name)
    {
        Assert.True(Shown(name), name + " is not shown");
        Obj(name).SendMessage("OnClick");
        EngineHost.Frame();
    }

    /// <summary>A player who has finished the first run and met the assistant.</summary>
    protected static void ReturningPlayer()
    {
        PlayerPrefs.SetInt("isFirstRun", 0);
        PlayerPrefs.SetInt("isAssistantAppeared", 1);
    }

    protected static MenuManager Garage()
    {
        EngineHost.LoadScene("Garage");
        EngineHost.Frame();
        return Only<MenuManager>();
    }

    /// <summary>A returning player's race menu, opened from the main menu unless a race just ended.</summary>
    protected static MenuManager RaceMenu()
    {
        ReturningPlayer();
        MenuManager menu = Garage();
        if (!Shown("RaceMenu"))
        {
            Click("Race");
            EngineHost.Run(0.1f);
        }
        return menu;
    }

    /// <summary>
    /// Plays the race scene as a player would: revs for the launch, then shifts whenever the meter
    /// shows the given colour band (null: never shifts). Returns the seconds until the finish.
    /// </summary>
    protected static float Race(float revs, Color? shiftAt)
    {
        EngineHost.Run(1);
        Obj("GasPedal").SendMessage("OnPress", true);
        EngineHost.Run(revs);
        Obj("GasPedal").SendMessage("OnPress", false);
        MeterScript meter = Only<MeterScript>();
        for (int frame = 0; frame < 3000; frame++)
        {
            EngineHost.Frame();
            if (Obj("Summary").activeSelf) return Time.time;
            if (shiftAt != null && meter.launched && meter.GearButton.activeInHierarchy && meter.GasFill.color == shiftAt && !meter.changingGear)
                Obj("GearButton").SendMessage("OnClick");
        }
        return -1;
    }
}
