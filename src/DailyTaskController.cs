/*
 * Reads one daily task's target from a SQLite table and zeroes that task's saved counter unless
 * the target is met. OnCheckAndResetDailyGoal fills the shared dailyItem from the row whose ID is
 * the DailyType number, taking the name from column 1 and level2 from column 7. OnResetAchievement
 * then compares the stored score with level2.
 */
using UnityEngine;
using System.Linq;
using Mono.Data.Sqlite;

public class DailyTaskController : Singleton<DailyTaskController>
{
    //Database
	public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader;
    string path = string.Empty;
    public DailyItem dailyItem = new DailyItem();
    public DailyItem OnGetDataItemAchievement(DailyType dailyType)
    {
        ConnectDB();
        int indexDailyItem = (int) dailyType;
        var str = "select * from DailyTask where ID=@id";
        _cmd = new SqliteCommand(str, _conn);
        _cmd.Parameters.AddWithValue("@id", indexDailyItem);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            dailyItem.name = _reader.GetString(1);
            dailyItem.level2 = _reader.GetInt32(7);
        }
        dailyItem.dailyType = dailyType;
        _conn.Close();
		_reader.Close();
        return dailyItem;
    }

    public void OnCheckAndResetDailyGoal(DailyType dailyType)
    {
        OnGetDataItemAchievement(dailyType);
        OnResetAchievement(dailyItem);
    }

    public void OnResetAchievement(DailyItem dailyItem)
    {
        dailyItem.scoreCurrent = DailyTaskControl.GetScoreDaily(dailyItem.dailyType);

        // The score survives only if it reached level2 and fewer than 3 levels are done. With
        // target 3 and level-done 1, a score of 5 stays at 5, while a score of 2 becomes 0.
        if (!(dailyItem.scoreCurrent >= dailyItem.level2 && OnGetLevelDone(dailyItem.dailyType) < 3))
        {
            DailyTaskControl.SetScoreDaily(dailyItem.dailyType, 0);
        }
    }

    public int OnGetLevelDone(DailyType type)
    {
        return PlayerPrefs.GetInt("DailyLevelDone" + type, 0);
    }

    void ConnectDB() { // Load the database file from the streaming assets folder.
		try {
			if( Application.platform != RuntimePlatform.Android ){
				path = Application.dataPath + "/" + GameConstan.dataName;
            }else{
				path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            
			// When the file is missing, it is read through the jar URL and written to path, so
			// later runs skip the copy.
			if(!System.IO.File.Exists(path)) {
				WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
				while(!load.isDone){} // Wait for the file to be loaded;
                System.IO.File.WriteAllBytes(path, load.bytes); // Save the file to the editable folder.                 
			}
            // A stored PATH_DATABASE1_1_7 path takes priority when that file exists.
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
        catch (System.Exception err)
        {
            // Exceptions are logged rather than thrown.
            Debug.Log(err.ToString());
        }
	}
}
