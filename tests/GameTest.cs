using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

/// <summary>
/// Each test starts on a reset engine, with the host's scenes, and reads what the game printed.
/// </summary>
[Collection("Engine")]
public abstract class GameTest : System.IDisposable
{
    readonly TextWriter console = System.Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        System.Console.SetOut(output);
    }

    public void Dispose()
    {
        System.Console.SetOut(console);
        Assert.DoesNotContain("Exception", Out);
    }

    protected string Out { get { return output.ToString(); } }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected static void Level()
    {
        Program.Start();
        Run("click 1", "frames 2");
    }

    protected static GameObject Find(string name)
    {
        return Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).First(go => go.name == name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }
}
