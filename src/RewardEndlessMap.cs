/*
 * Shows the endless-mode reward popup and builds the reward the player collects. On enable it
 * scales the panel in with two chained tweens and reads the current restaurant index from
 * PlayerPrefs. It then loads that restaurant's seven per-level reward rows from an SQLite table
 * into SupportEndless's static arrays. After 0.2 s it builds a ModelReward for the current
 * LevelEndless from those arrays. ClickBtnOke hands that reward to UIManager's gift box, deletes
 * the stored endless level and closes the popup once the box finishes.
 */
using DG.Tweening;
using GameSupport;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class RewardEndlessMap : MonoBehaviour
{
    [SerializeField]
    private Image imgBlack;
    [SerializeField]
    private GameObject panelObject;
    private GameObject box;
    private ModelReward reward;
    #region OPEN_GIFT
    public Mono.Data.Sqlite.SqliteConnection _conn;
    public Mono.Data.Sqlite.SqliteCommand _cmd;
    public Mono.Data.Sqlite.SqliteDataReader _reader;
    private string path = string.Empty;
    private string nameTableReward = string.Empty;
    #endregion
    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        // The panel starts at zero scale, grows to startScale with an OutBack ease, then settles
        // to realScale. SetUpdate(true) makes both tweens ignore Time.timeScale.
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        #region OPEN_GIFT
        // Must run before LoadRewardEndless, because the table name comes from indexRestaurant
        // through CheckNameRestaurant.
        SupportEndless.indexRestaurant = PlayerPrefs.GetInt(SupportEndless.KEY_INDEX_RESTAURANT);
        LoadRewardEndless();
        #endregion
        DOVirtual.DelayedCall(0.2f, () =>
        {
            CreateBoxEndless();
        });

    }
    /// <summary>
    /// Indexes every array with LevelEndless - 1, so LevelEndless must be 1 to 7. Levels 1 to 6
    /// give only the base coin. Level 7 adds a percentage of COIN_EARN_ENDLESS, computed in
    /// integers with the multiplication first: base 500, earned 2000 and percent 10 give 500 +
    /// 2000*10/100 = 700.
    /// </summary>
    void CreateBoxEndless()
    {
        reward = new ModelReward();
        if (SupportEndless.LevelEndless < 7)
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1];
        else
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1] + PlayerPrefs.GetInt(SupportEndless.COIN_EARN_ENDLESS) * SupportEndless.List_Reward_Percent_Coin[SupportEndless.LevelEndless - 1] / 100;
        reward.whisk = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        reward.boostIce = SupportEndless.List_Reward_HappyHour[SupportEndless.LevelEndless - 1];
        reward.boostCake = SupportEndless.List_Reward_Lollipop[SupportEndless.LevelEndless - 1];
        reward.boostServe = SupportEndless.List_Reward_Groceries[SupportEndless.LevelEndless - 1];
        reward.tickets = SupportEndless.List_Reward_Ticket[SupportEndless.LevelEndless - 1];
    }
    void CloseReward()
    {
        ClosePopup();
    }
    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        // Scales the whole popup to endScale, then runs the tutorial check and deactivates it. The
        // close sound plays straight away, not after the tween.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            LoadData.instance.CheckTutorial();
            gameObject.SetActive(false);


        });
        SoundManager.instance.SoundButtonClosed();
    }
    public void ClickBtnOke()
    {
        SingletonPersistent<UIManager>.Instance.CreateGiftBoxAutoDestroy(transform, reward, 9, () =>
        {
            CloseReward();
        });
        // The level key is removed immediately, before the gift box callback closes the popup.
        DataSyncUtils.DeleteKey(SupportEndless.KEY_LEVEL_ENDLESS);
    }
    #region OPEN_GIFT
    /// <summary>
    /// Android uses persistentDataPath and other platforms use dataPath. If the file is missing
    /// there, it reads the bundled copy through a jar:file URL, blocking until done, and writes it
    /// out. A path stored in PlayerPrefs is used instead when that file exists. Any exception is
    /// only logged, so callers go on with whatever _conn holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            //NOT ANDROID
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else//ANDROID
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            if (!File.Exists(path))
            {
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDb.isDone) { }
                File.WriteAllBytes(path, loadDb.bytes);
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE1_1_7") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1_1_7")))
                _conn = new Mono.Data.Sqlite.SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1_1_7"));
            else
                _conn = new Mono.Data.Sqlite.SqliteConnection("URI=file:" + path);
            _conn.Open();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    void LoadRewardEndless()
    {
        nameTableReward = "EndlessReward" + SupportEndless.CheckNameRestaurant();
        ConnectDB();
        string sql;
        for (int i = 0; i < 7; i++)
        {
            // Queries one level at a time into slot i, skipping column 0. Columns 1 to 7 fill
            // coin, gem, happy hour, lollipop, groceries, ticket and coin percent. A level with no
            // row keeps the array's previous value, and with several rows the last one wins.
            sql = "select * from '" + nameTableReward + "' where Level='" + (i + 1) + "'";
            _cmd = new Mono.Data.Sqlite.SqliteCommand(sql, _conn);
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
    #endregion
}
