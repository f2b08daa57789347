// The start: stands in for the Unity player (folders, data install, scene table, player loop; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The boot scenes, with the project components that the code shows standing in each (entries: "Type", or
    /// "Name:Type1,Type2" for a named object; "-" before a popup hidden until shown). The other scenes stand in the parts.</summary>
    public static readonly (int Index, string Name, string[] Objects)[] Scenes =
    {
        (0, "DownloadData", new[] { "Canvas:Canvas", "MyFirebase", "EasyDownloaderExample", "SocialManager:SocialManager,GoogleManager,FacebookController",
                                    "UIManager", "Immortal", "SoundManager", "SetData", "IAPControler", "TermsAndPolicyController", "RandomMainMenu",
                                    "ShowInterstitialScript", "MenuController" }),
        (1, "DataSync", new[] { "Canvas:Canvas", "APIServerHandler", "UIDataSyncController" }),
    };

    /// <summary>What the scenes' objects hold beyond references, as the code reads it: "Type.field" = a value, or for an
    /// array its length ("N": blank entries; "N Name:Type1,Type2": an object of those components for each entry).</summary>
    public static readonly (string Field, string Value)[] Fields =
    {
        ("LoadingAnimation.ListFood", "5"), ("LoadingAnimation.listSpineFood", "5"),
    };

    /// <summary>Prefabs loaded by Resources.Load that the code uses through a component.</summary>
    public static readonly (string Path, string[] Components)[] Prefabs =
    {
        ("Prefab/loading", new[] { "LoadingAnimation" }),
    };

    /// <summary>The parts of the player's tables (each: Scenes, Fields, Prefabs as above, and Arrange, which lays out what
    /// the tables can't say once a scene or prefab is built). A scene's objects are those of every part that names its index.</summary>
    private static readonly Type[] Parts = { typeof(Program), typeof(MapScene), typeof(MapShopScene), typeof(LevelScenes), typeof(LevelKitchens), typeof(UpgradeScenes), typeof(DecorateScenes) };

    private static readonly Action<List<Component>>[] Arrangers = { MapScene.Arrange, MapShopScene.Arrange, LevelScenes.Arrange, LevelKitchens.Arrange, UpgradeScenes.Arrange, DecorateScenes.Arrange };

    /// <summary>The prefab asset at a Resources path, as a scene's reference to it.</summary>
    internal static GameObject Prefab(string path) { return Resources.Load<GameObject>(path); }

    /// <summary>A serialized field of a component, public or private, as the scene wires it.</summary>
    internal static object Get(object target, string name) { return Field(target, name).GetValue(target); }

    internal static void Set(object target, string name, object value) { Field(target, name).SetValue(target, value); }

    private static FieldInfo Field(object target, string name) { return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

    private static T[] FromParts<T>(string member) { return Parts.SelectMany(p => (T[])p.GetField(member).GetValue(null)).ToArray(); }

    /// <summary>Runs the player loop, and the lines typed on standard input between its frames (see Commands).
    /// Args: [frame limit (default 600)] [seconds per frame (default 1/60)]; env GAME_HOME, GAME_FRAMES, GAME_DT,
    /// GAME_REALTIME=0 (frames not paced to the wall clock), GAME_OFFLINE=1 (no internet).</summary>
    public static int Main(string[] args)
    {
        string home = Environment.GetEnvironmentVariable("GAME_HOME");
        if (string.IsNullOrEmpty(home))
            home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "cookgame");
        int frames = ParseInt(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_FRAMES"), 600);
        float dt = ParseFloat(args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAME_DT"), 1f / 60f);

        string dataPath = Path.Combine(home, "data");
        string persistentPath = Path.Combine(home, "persistent");
        Directory.CreateDirectory(dataPath);
        Directory.CreateDirectory(persistentPath);
        Install(FindDataFolder(), dataPath);

        Engine.FixedDeltaTime = dt;
        Engine.ResourcesRoot = Path.Combine(dataPath, "Resources");
        Engine.Reset(dataPath, persistentPath);
        LoadTables();
        Debug.Log("Player: home " + home + ", " + frames + " frames of " + dt + " s");

        SceneManager.LoadScene(0);
        var commands = new Commands(Console.In);
        bool realtime = Environment.GetEnvironmentVariable("GAME_REALTIME") != "0";
        var clock = System.Diagnostics.Stopwatch.StartNew();
        int frame = 0;
        while (frame < frames && !Engine.QuitRequested)
        {
            commands.RunNext();
            Engine.Step();
            PrintScreen();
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

    /// <summary>Puts the scene and prefab tables into the engine.</summary>
    public static void LoadTables()
    {
        var scenes = FromParts<(int Index, string Name, string[] Objects)>("Scenes");
        Engine.Scenes.Clear();
        for (int i = 0; i <= scenes.Max(s => s.Index); i++)
        {
            string[] objects = scenes.Where(s => s.Index == i).SelectMany(s => s.Objects).ToArray();
            string name = scenes.Where(s => s.Index == i).Select(s => s.Name).FirstOrDefault() ?? "Scene" + i;
            Engine.Scenes.Add((name, () => Arrange(Engine.BuildScene(objects))));
        }
        Engine.Prefabs.Clear();
        foreach (var prefab in FromParts<(string Path, string[] Components)>("Prefabs")) Engine.Prefabs[prefab.Path] = prefab.Components;
        Engine.PrefabBuilt = Arrange;
    }

    /// <summary>Sets the tables' fields of the built components, then lets each part lay out the rest.</summary>
    private static void Arrange(List<Component> made)
    {
        SetFields(made);
        foreach (Action<List<Component>> arrange in Arrangers) arrange(made);
    }

    private static readonly Dictionary<MonoBehaviour, bool> Shown = new Dictionary<MonoBehaviour, bool>();
    private static readonly HashSet<GameObject> ArtShown = new HashSet<GameObject>();
    private static int screenScene = -1;
    private static bool textsPrinted;

    /// <summary>Prints what the screen would show: the project objects that open or close (or are instantiated, art-only copies too), and once a
    /// scene has run a second its texts and where the player's avatar stands.</summary>
    private static void PrintScreen()
    {
        Scene scene = SceneManager.GetActiveScene();
        bool first = scene.buildIndex != screenScene;
        if (first)
        {
            Shown.Clear();
            ArtShown.Clear();
            screenScene = scene.buildIndex;
            textsPrinted = false;
        }
        GameObject[] roots = scene.GetRootGameObjects();
        foreach (MonoBehaviour mb in roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)))
        {
            if (mb.GetType().Assembly != typeof(LoadData).Assembly) continue;
            bool active = mb.gameObject.activeInHierarchy;
            bool known = Shown.TryGetValue(mb, out bool was);
            if (!first && (known ? was != active : active && mb.name.EndsWith("(Clone)"))) Debug.Log("Screen: " + mb.GetType().Name + (active ? " shown" : " hidden"));
            Shown[mb] = active;
        }
        // A copied prefab that holds none of the game's code (art only, e.g. the rating or coming-soon popup) shows by its name.
        foreach (Transform t in roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Where(t => t.name.EndsWith("(Clone)")))
            if (!t.GetComponents<MonoBehaviour>().Any(m => m.GetType().Assembly == typeof(LoadData).Assembly) && ArtShown.Add(t.gameObject) && !first)
                Debug.Log("Screen: " + t.name + " shown");
        if (textsPrinted || Time.timeSinceLevelLoad < 1f) return;
        textsPrinted = true;
        var texts = roots.SelectMany(r => r.GetComponentsInChildren<Text>()).Where(t => !string.IsNullOrEmpty(t.text)).Select(t => t.name + "=" + t.text);
        if (texts.Any()) Debug.Log("Screen: " + scene.name + " texts: " + string.Join(", ", texts));
        if (MapController.instance != null && MapController.instance.avatar.activeInHierarchy)
            Debug.Log("Screen: avatar on " + MapController.instance.avatar.transform.parent.name);
    }

    /// <summary>Sets the tables' Fields of the built components (arrays only while empty).</summary>
    private static void SetFields(List<Component> made)
    {
        var fields = FromParts<(string Field, string Value)>("Fields");
        foreach (Component c in made)
            foreach (var (name, value) in fields)
            {
                string[] parts = name.Split('.');
                FieldInfo field = c.GetType().Name == parts[0] ? c.GetType().GetField(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                if (field == null) continue;
                if (!field.FieldType.IsArray)
                {
                    field.SetValue(c, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                    continue;
                }
                if (field.GetValue(c) is Array old && old.Length > 0) continue;
                string[] words = value.Split(' ', 2);
                Type type = field.FieldType.GetElementType();
                Array array = Array.CreateInstance(type, int.Parse(words[0]));
                for (int i = 0; i < array.Length; i++)
                {
                    if (!typeof(GameObject).IsAssignableFrom(type) && !typeof(Component).IsAssignableFrom(type))
                    {
                        array.SetValue(Activator.CreateInstance(type), i);
                        continue;
                    }
                    GameObject go;
                    if (words.Length > 1)
                    {
                        List<Component> entry = Engine.BuildScene(words[1]);
                        SetFields(entry);
                        go = entry[0].gameObject;
                    }
                    else go = new GameObject(parts[1]);
                    go.name += " " + (i + 1);
                    go.transform.SetParent(c.transform, false);
                    array.SetValue(type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type), i);
                }
                field.SetValue(c, array);
            }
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

    /// <summary>Copies data/Resources and data/StreamingAssets, and builds each data/*.sql into dataPath/name.db if that file
    /// is absent or older than the SQL.</summary>
    public static void Install(string data, string dataPath)
    {
        if (data == null || !Directory.Exists(data))
        {
            Console.WriteLine("Player: no data folder found; nothing installed");
            return;
        }
        string resources = Path.Combine(data, "Resources");
        if (Directory.Exists(resources)) CopyTree(resources, Path.Combine(dataPath, "Resources"));
        string streaming = Path.Combine(data, "StreamingAssets");
        if (Directory.Exists(streaming)) CopyTree(streaming, Path.Combine(dataPath, "StreamingAssets"));
        foreach (string sql in Directory.GetFiles(data, "*.sql"))
        {
            string db = Path.Combine(dataPath, Path.GetFileNameWithoutExtension(sql) + ".db");
            if (File.Exists(db) && File.GetLastWriteTimeUtc(db) >= File.GetLastWriteTimeUtc(sql)) continue;
            File.Delete(db);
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
