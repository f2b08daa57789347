/*
 * Sets up an endless-mode session. When the object is enabled it resets the stage counter and
 * builds table names for the current restaurant. At Start, and only when GameSetting.isEndlessLv
 * is set, it reads seven goal rows and seven reward rows from a local SQLite file into
 * SupportEndless arrays and applies stage 0 through LevelUp. Both loaders call ConnectDB first and
 * close the connection at the end, so each pass opens its own connection. LevelUp copies one
 * stage's values from those arrays into GameSetting and GameConstan, so the arrays must be filled
 * before it runs.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndlessManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static EndlessManager instance;
    /// <summary>
    /// Reused by both loaders; ConnectDB replaces it on every call.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    [SerializeField]
    private GameObject objLevelUp;
    [SerializeField]
    private GameObject popupFinish;
    [SerializeField]
    private GameObject popupExit;
    public GameObject FxError;

    /// <summary>
    /// Filled by ConnectDB with the database location for the current platform.
    /// </summary>
    string path = string.Empty;
    /// <summary>
    /// Both names are built in OnEnable as a fixed prefix plus
    /// SupportEndless.CheckNameRestaurant(). OnEnable runs before Start, so the loaders see the
    /// filled names.
    /// </summary>
    private string nameTableGoal = string.Empty;
    private string nameTableReward = string.Empty;

    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        ResetLevel();
        nameTableGoal = "EndlessGameplay" + SupportEndless.CheckNameRestaurant();
        nameTableReward = "EndlessReward" + SupportEndless.CheckNameRestaurant();
        // Stores the restaurant index chosen on the map in synced data.
        DataSyncUtils.SetInt("KEY_INDEX_RESTAURANT", SupportEndless.indexRestaurant);
    }

    void Start()
    {
        // The loading and stage-0 setup run only when the map screen set isEndlessLv before
        // loading this scene. The cloud upload below runs in either case.
        if (GameSetting.isEndlessLv)
        {
            LoadGoalEndless();
            LoadRewardEndless();
            // Applies the row for Level 1. Because numLevel is not above 0, no round-up effect
            // plays and no level is saved.
            LevelUp(0);
            AchievementControl.AddScoreAchiment(AchievementType.Type50, 1, false);
            TopBar.instance.SetStageEndlessStart();
        }

        PlayerGameData.UpDataToCloud();
    }

    public void ConnectDB()
    {
        try
        {
            // Android keeps the writable copy in persistentDataPath. Other platforms read it next
            // to the game data.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }

                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A path stored under this PlayerPrefs key takes precedence, but only if a file exists
            // there. Otherwise the default path is used.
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
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    private void LoadGoalEndless()
    {
        ConnectDB();

        // Reads stages 1 to 7 into indexes 0 to 6, binding the level as a string parameter. If
        // several rows share a level, the last one read wins. If no row matches, the slot keeps
        // its earlier value.
        for (var i = 0; i < 7; i++)
        {
            string line = "select * from " + "'" + nameTableGoal + "' where Level=@level";
            _cmd = new SqliteCommand(line, _conn);
            _cmd.Parameters.AddWithValue("@level", (i + 1).ToString());
            _reader = _cmd.ExecuteReader();
            while (_reader.Read())
            {
                // Column 0 is skipped; columns 1 to 5 fill the five per-stage arrays in order.
                SupportEndless.List_Time_Init_Cus[i] = _reader.GetInt32(1);
                SupportEndless.List_Time_Cus[i] = _reader.GetInt32(2);
                SupportEndless.List_Goal_Endless[i] = _reader.GetInt32(3);
                SupportEndless.List_Time_Burn[i] = _reader.GetInt32(4);
                SupportEndless.List_Coin_Init_Vip[i] = _reader.GetInt32(5);
            }
        }

        _reader.Close();
        _conn.Close();
    }

    private void LoadRewardEndless()
    {
        ConnectDB();

        for (var i = 0; i < 7; i++)
        {
            string line = "select * from " + "'" + nameTableReward + "'" + " where Level=@level";
            _cmd = new SqliteCommand(line, _conn);
            _cmd.Parameters.AddWithValue("@level", (i + 1).ToString());
            _reader = _cmd.ExecuteReader();
            while (_reader.Read())
            {
                SupportEndless.List_Reward_Coin[i] = _reader.GetInt32(1);
                SupportEndless.List_Reward_Gem[i] = _reader.GetInt32(2);
                SupportEndless.List_Reward_HappyHour[i] = _reader.GetInt32(3);
                SupportEndless.List_Reward_Lollipop[i] = _reader.GetInt32(4);
                SupportEndless.List_Reward_Groceries[i] = _reader.GetInt32(5);
                SupportEndless.List_Reward_Ticket[i] = _reader.GetInt32(6);
                SupportEndless.List_Reward_Percent_Coin[i] = _reader.GetInt32(7);
            }
        }

        _reader.Close();
        _conn.Close();
    }

    private void ResetLevel()
    {
        SupportEndless.LevelEndless = 0;
    }

    public void LevelUp(int numLevel)
    {
        // Only stages above 0 play the round-up effect. They also save the stage number, but only
        // while the game state is ENDLESS.
        if (numLevel > 0)
        {
            TopBar.instance.PlayEffectRoundUpEndless();
            if (GameSupport.GameData.gameState == GameState.ENDLESS)
            {
                DataSyncUtils.SetInt("KEY_LEVEL_ENDLESS", numLevel);
            }
        }

        GameManage.instance.numberChacterVip = 0;
        // The arrays hold seven entries. For numLevel 7 or more, the previous stage's timings and
        // goal stay in place, while achievements and daily tasks still receive the number. For
        // example, LevelUp(3) reads index 3, which holds the row for Level 4.
        if (numLevel < 7)
        {
            // Both bounds get the same initial time, so customers arrive at a fixed interval
            // within a stage.
            GameSetting.ListTimeCusRandom = new float[2];
            GameSetting.ListTimeCusRandom[0] = SupportEndless.List_Time_Init_Cus[numLevel];
            GameSetting.ListTimeCusRandom[1] = SupportEndless.List_Time_Init_Cus[numLevel];
            GameSetting.TIME_CUS = SupportEndless.List_Time_Cus[numLevel];
            GameConstan.TimeBurnItem = SupportEndless.List_Time_Burn[numLevel];
            GameConstan.TimeBurnItemBurger = SupportEndless.List_Time_Burn[numLevel];
            SupportEndless.GoalEndless = SupportEndless.List_Goal_Endless[numLevel];
        }

        AchievementControl.AchievementReachXStageTimes(numLevel);
        DailyTaskControl.DailyGoalCompleteEndlessLevelFromStage(numLevel);
    }

    public void PlayEffectLevelUp()
    {
        // The copy is parented to the game canvas, then reset to unit scale at the canvas origin.
        GameObject go = Instantiate<GameObject>(objLevelUp);
        go.transform.SetParent(GameManage.instance.canvasParent.transform);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(true);
    }

    public void ShowPopupFinish()
    {
        popupFinish.SetActive(true);
    }

    public void ShowPopupQuitEndless()
    {
        // Each call creates a new popup instance under the gameplay canvas.
        GameObject popup = Instantiate<GameObject>(popupExit);
        popup.transform.SetParent(UIGamePlayHandle.Instance.canvasParent.transform);
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = Vector3.one;
        popup.SetActive(true);
    }
}
