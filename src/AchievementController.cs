/*
 * Reads achievement definitions from the SQLite table Achivement. OnLoadListAchievement fills
 * AchievementControl.listAchi, and OnGetDataItemAchievement fetches one row by type to get tier
 * thresholds and goals. Each query opens a connection through ConnectDB, reuses the shared _conn,
 * _cmd and _reader fields, and closes the connection when it is done. The reset methods compare
 * the stored total with those thresholds and with LevelDone, and write scores back through
 * AchievementControl.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class AchievementController : Singleton<AchievementController>
{
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    string path = string.Empty;

    /// <summary>
    /// Replaced by OnCheckAndResetAchievement, and OnResetAchievement takes its thresholds from
    /// here.
    /// </summary>
    public AchievementItem achievementItem = new AchievementItem();

    public AchievementItem OnGetDataItemAchievement(AchievementType achievementType)
    {
        AchievementItem achievement = new AchievementItem();
        ConnectDB();
        int type = (int)achievementType;
        // Table types are one higher than the enum values, so enum value 0 queries TypeAchievement
        // 1. OnLoadListAchievement subtracts 1 for the same reason.
        type++;
        string sqlQuery = "select * from Achivement where TypeAchievement=@type";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        _cmd.Parameters.AddWithValue("@type", type);
        _reader = _cmd.ExecuteReader();
        // If several rows match, the last one wins. If none match, the levels and goals stay 0 and
        // the name stays null.
        while (_reader.Read())
        {
            achievement.name = _reader.GetString(1);
            achievement.level1 = _reader.GetInt32(3);
            achievement.level2 = _reader.GetInt32(4);
            achievement.level3 = _reader.GetInt32(5);
            achievement.goal1 = _reader.GetInt32(9);
            achievement.goal2 = _reader.GetInt32(10);
            achievement.goal3 = _reader.GetInt32(11);

        }

        _conn.Close();
        _reader.Close();
        achievement.archivnetType = achievementType;
        return achievement;
    }

    /// <summary>
    /// Fills AchievementControl.listAchi from the Achivement table, one entry per row in table order
    /// up to its 40 slots, with the score and tier the player has reached.
    /// </summary>
    public void OnLoadListAchievement()
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from Achivement", _conn);
        _reader = _cmd.ExecuteReader();
        // Stops at whichever runs out first, the 40 slots or the rows, so rows beyond slot 40 are
        // ignored.
        for (int i = 0; i < AchievementControl.listAchi.Length && _reader.Read(); i++)
        {
            AchievementType type = (AchievementType)(_reader.GetInt32(0) - 1);
            string content = _reader.GetString(2);
            AchievementControl.listAchi[i] = new AchievementObj(type, _reader.GetString(1), new[] { content, content, content },
                _reader.GetInt32(3), _reader.GetInt32(4), _reader.GetInt32(5), _reader.GetInt32(6), _reader.GetInt32(7), _reader.GetInt32(8),
                AchievementControl.GetScoreAchiment(type), AchievementControl.GetLevelDoneAchiment(type),
                _reader.GetInt32(9), _reader.GetInt32(10), _reader.GetInt32(11), _reader.GetString(1));
        }
        _conn.Close();
        _reader.Close();
    }

    public void OnCheckAndResetAchievement(AchievementType achievementType)
    {
        achievementItem.archivnetType = achievementType;
        achievementItem = OnGetDataItemAchievement(achievementType);

        OnResetAchievement(achievementItem);
    }

    /// <summary>
    /// Uses the parameter's type but the thresholds in the achievementItem field, so it expects
    /// both to describe the same achievement. The total is set to 0 with refresh only when no tier
    /// above the stored LevelDone has been reached. Every tier counter reset goes through
    /// OnResetScoreAchievement without refresh.
    /// </summary>
    public void OnResetAchievement(AchievementItem achievemeItem)
    {
        achievementItem.scoreCurrent = AchievementControl.GetScoreAchiment(achievemeItem.archivnetType);
        if ((achievementItem.scoreCurrent >= achievementItem.level3 && OnGetLevelDone(achievemeItem.archivnetType) < 3))
        {
        }
        else if ((achievementItem.scoreCurrent >= achievementItem.level2 && OnGetLevelDone(achievemeItem.archivnetType) < 2))
        {
        }
        else if ((achievementItem.scoreCurrent >= achievementItem.level1 && OnGetLevelDone(achievemeItem.archivnetType) < 1))
        {
        }
        else
        {
            AchievementControl.SetScoreAchiment(achievemeItem.archivnetType, 0, 0, true);
        }
        AchievementControl.OnResetScoreAchievement(achievemeItem.archivnetType, 0);
    }

    public int OnGetLevelDone(AchievementType type)
    {

        return PlayerPrefs.GetInt("LevelDone" + type, 0);
    }

    /// <summary>
    /// Opens _conn on the database file, copying it out of the app package first if it is missing.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            // The jar URL reads from the APK assets. The empty loop blocks the calling thread
            // until the download finishes, and then the bytes are written to path.
            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // An existing file at the path stored under this key takes precedence over path.
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();

        }
        catch (System.Exception ex)
        {
            // Exceptions are logged and swallowed, so callers go on with whatever _conn last held.
            Debug.Log(ex.ToString());
        }
    }
}
