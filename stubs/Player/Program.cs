// The start: stands in for the Unity player (folders, data install, scene table, player loop; see README).
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>The scenes the start reaches, with the project components that the code shows standing in each
    /// (entries: "Type", or "Name:Type1,Type2" for a named object).</summary>
    private static readonly (string Name, string[] Objects)[] SceneTable =
    {
        ("DownloadData", new[] { "Canvas:Canvas", "MyFirebase", "EasyDownloaderExample", "SocialManager", "UIManager", "APIServerHandler",
                                 "Immortal", "SetData", "TermsAndPolicyController", "RandomMainMenu", "MenuController" }),
        ("DataSync", new[] { "Canvas:Canvas", "UIDataSyncController" }),
        ("Map", new[] { "Canvas:Canvas", "LoadData", "MapController", "UIMapHandle", "CanvasPopupMap", "TopBarMap", "TimerHeart" }),
    };

    /// <summary>Prefabs loaded by Resources.Load that the code uses through a component.</summary>
    private static readonly (string Path, string[] Components)[] PrefabTable =
    {
        ("Prefab/loading", new[] { "LoadingAnimation" }),
    };

    /// <summary>Args: [frame limit (default 3000)] [seconds per frame (default 1/60)]; env GAME_HOME, GAME_FRAMES, GAME_DT,
    /// GAME_REALTIME=1 (frames paced to the wall clock), GAME_OFFLINE=1 (no internet).</summary>
    public static int Main(string[] args)
    {
        string home = Environment.GetEnvironmentVariable("GAME_HOME");
        if (string.IsNullOrEmpty(home))
            home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "cookgame");
        int frames = ParseInt(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_FRAMES"), 3000);
        float dt = ParseFloat(args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAME_DT"), 1f / 60f);

        string dataPath = Path.Combine(home, "data");
        string persistentPath = Path.Combine(home, "persistent");
        Directory.CreateDirectory(dataPath);
        Directory.CreateDirectory(persistentPath);
        Install(FindDataFolder(), dataPath);

        Engine.FixedDeltaTime = dt;
        Engine.ResourcesRoot = Path.Combine(dataPath, "Resources");
        Engine.Reset(dataPath, persistentPath);
        Engine.Scenes.Clear();
        foreach (var scene in SceneTable)
        {
            string[] objects = scene.Objects;
            Engine.Scenes.Add((scene.Name, () => Engine.BuildScene(objects)));
        }
        foreach (var prefab in PrefabTable) Engine.Prefabs[prefab.Path] = prefab.Components;
        Debug.Log("Player: home " + home + ", " + frames + " frames of " + dt + " s");

        SceneManager.LoadScene(0);
        bool realtime = Environment.GetEnvironmentVariable("GAME_REALTIME") == "1";
        var clock = System.Diagnostics.Stopwatch.StartNew();
        int frame = 0;
        while (frame < frames && !Engine.QuitRequested)
        {
            Engine.Step();
            frame++;
            if (realtime)
            {
                int wait = (int)(frame * dt * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0) System.Threading.Thread.Sleep(wait);
            }
        }
        if (!Engine.QuitRequested) Debug.Log("Player: frame limit reached");
        Engine.Shutdown();
        Debug.Log("Player: quit after " + frame + " frames");
        return 0;
    }

    /// <summary>The repo's data/ folder: walk up from the program's folder to the one holding Game.sln.</summary>
    private static string FindDataFolder()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return Path.Combine(d.FullName, "data");
        for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            if (File.Exists(Path.Combine(d.FullName, "Game.sln"))) return Path.Combine(d.FullName, "data");
        return null;
    }

    /// <summary>Copies data/Resources and builds each data/*.sql into dataPath/name.db if that file is absent.</summary>
    private static void Install(string data, string dataPath)
    {
        if (data == null || !Directory.Exists(data))
        {
            Console.WriteLine("Player: no data folder found; nothing installed");
            return;
        }
        string resources = Path.Combine(data, "Resources");
        if (Directory.Exists(resources)) CopyTree(resources, Path.Combine(dataPath, "Resources"));
        foreach (string sql in Directory.GetFiles(data, "*.sql"))
        {
            string db = Path.Combine(dataPath, Path.GetFileNameWithoutExtension(sql) + ".db");
            if (File.Exists(db)) continue;
            try
            {
                using (var connection = new SqliteConnection("Data Source=" + db))
                {
                    connection.Open();
                    using (SqliteTransaction tx = connection.BeginTransaction())
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.Transaction = tx;
                        command.CommandText = File.ReadAllText(sql);
                        command.ExecuteNonQuery();
                        tx.Commit();
                    }
                }
                SqliteConnection.ClearAllPools();
                Console.WriteLine("Player: built " + db);
            }
            catch (Exception e)
            {
                SqliteConnection.ClearAllPools();
                File.Delete(db);
                Console.WriteLine("Player: cannot build " + db + ": " + e.Message);
            }
        }
    }

    private static void CopyTree(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
        foreach (string dir in Directory.GetDirectories(from)) CopyTree(dir, Path.Combine(to, Path.GetFileName(dir)));
    }

    private static int ParseInt(string s, int fallback) { return int.TryParse(s, out int v) && v > 0 ? v : fallback; }

    private static float ParseFloat(string s, float fallback)
    {
        return float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) && v > 0 ? v : fallback;
    }
}
