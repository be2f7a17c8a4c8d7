using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene 0 behind the expiry check, on fresh saved data, and drives it with the
/// program's own commands.
/// </summary>
static class Play
{
    /// <summary>Presses the start button and waits until the run is on.</summary>
    public const string StartRun = "send GUICamera ButtonStartGame; wait 0.6";
    public static StringWriter Log;
    static Floor[] prefabs;

    /// <summary>track: the one piece the track is built from; null for pieces without props.</summary>
    public static GameMain Start(PropType? track = null, Action beforeLoad = null)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        ZGameClass.shop_Player = ZGameClass.shop_Skateboard = string.Empty;
        GameMain.GameState = Panel_Chest.rewardNumber = 0;
        UnityEngine.Random.InitState(1);
        Log = new StringWriter();
        Console.SetOut(Log);
        if (beforeLoad != null) beforeLoad();
        Engine.AddScene(0, "Main", MainScene.Build);
        Engine.Load(0);
        CheckFloor checkFloor = Get<CheckFloor>();
        prefabs = checkFloor.floorPrefab;
        checkFloor.floorPrefab = new[] { track == null ? checkFloor.startFloor : prefabs[(int)track] };
        Engine.Frame(1f / 30);
        return Get<GameMain>();
    }

    /// <summary>Runs the program's commands, separated by ';'.</summary>
    public static void Run(string commands) { Program.Run(new StringReader(commands.Replace(';', '\n'))); }

    public static T Get<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }

    /// <summary>Puts a copy of the piece that carries this prop on the track, centred at z in the middle lane.</summary>
    public static Prop Place(PropType type, float z)
    {
        Floor floor = UnityEngine.Object.Instantiate(prefabs[(int)type]);
        floor.transform.position = new Vector3(0, 0, z);
        floor.SetUse(true);
        return floor.toProp;
    }

    public static bool Playing(string sound)
    {
        return ZSound.zSound.haveSource.Any(source => source.isPlaying && source.clip.name == sound);
    }
}
