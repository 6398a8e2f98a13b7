using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh on the example's scenes, with its own settings file, and
/// plays it through the example's commands.
/// </summary>
public abstract class Play : IDisposable
{
    private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

    protected Play()
    {
        this.Restart();
    }

    /// <summary>
    /// As a new start of the program: nothing but the saved settings is left.
    /// </summary>
    protected void Restart()
    {
        Engine.Reset();
        PlayerPrefs.Path = this.prefs;
        Scenes.Register();
    }

    protected string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Commands commands = new Commands(output);
        lines.ToList().ForEach(commands.Run);
        return output.ToString();
    }

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    protected static GameObject Player => Tagged("Player").Single();

    protected static GameObject Named(string name) => Engine.SceneObjects().First(go => go.name == name && go.activeInHierarchy);

    protected static T Find<T>() => Engine.SceneObjects().Select(go => go.GetComponent<T>()).First(c => c != null);

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(this.prefs);
    }
}
