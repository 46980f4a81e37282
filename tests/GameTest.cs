using System;
using System.IO;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game through the host's command reader, each test with fresh static state and a save
/// file of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected CommandReader game;
    readonly string save = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        PlayerPrefs.filePath = save;
        start(OperatingSystemFamily.Windows);
    }

    public void Dispose()
    {
        File.Delete(save);
        Assert.DoesNotContain("error in ", output.ToString());
    }

    /// <summary>Starts the game as a new process would, keeping the save.</summary>
    protected void start(OperatingSystemFamily os)
    {
        initialize();
        game = new CommandReader(output, os);
    }

    /// <summary>Starts the game's static state afresh.</summary>
    protected static void initialize()
    {
        initialize(typeof(GameStatus));
        initialize(typeof(MapBank));
    }

    /// <summary>Runs a type initializer again: reflection's Invoke runs it only once.</summary>
    static void initialize(Type type)
    {
        var method = new DynamicMethod("initialize", null, Type.EmptyTypes, type.Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, type.TypeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
    }

    protected void run(params string[] commands)
    {
        foreach (string command in commands) game.Execute(command);
    }

    protected static GameStatus.sceneState state { get { return GameStatus.currentSceneState; } }

    protected static MapScene scene(int id)
    {
        return MapBank.myMap.sceneList[id];
    }

    protected SpriteRenderer sprite(string name)
    {
        return game.objects[name].GetComponent<SpriteRenderer>();
    }

    protected bool playing(string name)
    {
        return game.objects[name].GetComponent<AudioSource>().isPlaying;
    }

    protected void toTitle()
    {
        run("wait 5.5");
    }

    /// <summary>From the title: a new game, through the opening and the start cell's story, to walk.</summary>
    protected void newGame()
    {
        toTitle();
        run("key Return", "wait 2.5", "key Return", "wait 2.5", "key Return", "wait 2.5", "key Return", "wait 3.5");
        story();
    }

    /// <summary>Reads a one-page story to its end, once its pictures are in.</summary>
    protected void story()
    {
        run("wait 2", "key Return", "wait 1.5");
    }

    protected void turnAround()
    {
        run("key A", "wait 1", "key A", "wait 1");
    }

    /// <summary>Starts the game again and continues the save from the title.</summary>
    protected void continueGame()
    {
        start(OperatingSystemFamily.Windows);
        toTitle();
        run("key Return", "wait 1.1");
    }

    protected void step(int count = 1)
    {
        for (int i = 0; i < count; i++) run("key W", "wait 1");
    }

    /// <summary>Plays a round against the enemy's rock: W (2) wins, Q (1) ties, E (3) loses.</summary>
    protected void round(string key)
    {
        GameStatus.enemyChoice = 1;
        run("key " + key, "wait 2.1");
    }

    /// <summary>From scene 4's start, through its fights, the airwall and the music cells to the volume cell.</summary>
    protected void toVolumeCell()
    {
        step();
        round("W");
        step(2);
        run("key A", "wait 1");
        step(2);
        round("W");
        run("key D", "wait 1");
        step();
    }

    /// <summary>Walks north through scene 2 or 3, winning its fights, to the start of the next scene.</summary>
    protected void crossScene()
    {
        int sceneId = GameStatus.currentSceneId;
        while (GameStatus.currentSceneId == sceneId)
        {
            step();
            if (GameStatus.currentSceneState == GameStatus.sceneState.fight) round("W");
        }
        run("wait 1.2");
    }

    /// <summary>From a new game, walks and fights through to the start of scene id.</summary>
    protected void toScene(int id)
    {
        newGame();
        step();
        step();
        story();
        round("W");
        step(2);
        run("key A", "wait 1");
        for (int i = 0; i < 2; i++) { step(); round("W"); }
        run("key D", "wait 1");
        step();
        round("W");
        step();
        run("wait 1.2");
        for (int s = 2; s < id; s++) crossScene();
    }
}
