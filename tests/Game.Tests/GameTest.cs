using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player for each test: data and persistent folders in a new temp folder, the shipped Resources.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Root = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected string DataPath => Path.Combine(Root, "data");
    protected string PersistentPath => Path.Combine(Root, "persistent");

    protected GameTest()
    {
        Directory.CreateDirectory(DataPath);
        Directory.CreateDirectory(PersistentPath);
        Engine.ResourcesRoot = Path.Combine(RepoData, "Resources");
        Engine.Reset(DataPath, PersistentPath);
        TutorialController.isTutorial = false; // left by an earlier test's burger level 1 stopped in its tutorial
    }

    /// <summary>The repository's data folder, found upward from this source file.</summary>
    public static string RepoData => FindData();

    static string FindData([CallerFilePath] string here = "")
    {
        for (var dir = new DirectoryInfo(Path.GetDirectoryName(here)); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "Game.sln"))) return Path.Combine(dir.FullName, "data");
        throw new DirectoryNotFoundException("Game.sln");
    }

    /// <summary>Quits the player (PlayerPrefs written) and starts it again on the same folders.</summary>
    protected void Restart()
    {
        Engine.Shutdown();
        Engine.Reset(DataPath, PersistentPath);
    }

    public virtual void Dispose()
    {
        Engine.Reset(DataPath, PersistentPath);
        try { Directory.Delete(Root, true); } catch (IOException) { }
    }
}
