/*
 * Counts down once a second to the finish time stored under the wait key plus nameKey and handles
 * the end of that wait. If the key is gone, the countdown records the rank and hides itself. When
 * the time is reached or passed, it also recomputes all bonuses through
 * ClickDecorateControl.instance and, in decorate mode, shows a box whose click plays the finish
 * effect.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CountTimeDecorateControl : MonoBehaviour
{
    public Text txtTime;
    public string nameKey;
    string key;
    public Decorate_Type _type_decorate;
    public Button imgBox;
    [SerializeField]
    Image imgParent;

    void OnEnable()
    {       
        // The first tick runs at once and repeats every second until an exit path cancels it.
        InvokeRepeating("CountDownTimeFirst", 0, 1);
    }

    void CountDownTimeFirst()
    {
        key = ListKeyDecorate.instance.KEY_TIME_WAIT + nameKey;
        if (!PlayerPrefs.HasKey(ListKeyDecorate.instance.KEY_TIME_WAIT + nameKey))
        {
            DeleteKeyCountTime();
            gameObject.SetActive(false);
            CancelInvoke("CountDownTimeFirst");
            return;
        }
        System.DateTime dateValue = System.DateTime.Parse(PlayerPrefs.GetString(key));
        // Rebuilding the date drops any fraction of a second from the stored time.
        System.DateTime dt = new System.DateTime(dateValue.Year, dateValue.Month, dateValue.Day, dateValue.Hour, dateValue.Minute, dateValue.Second);
        System.TimeSpan t = dt - System.DateTime.Now;
        // Days are folded into hours, e.g. 1 day and 2 hours shows 26.
        string hours = (t.Hours + t.Days * 24).ToString();
        string minutes;
        string seconds;
        if (t.Minutes >= 10)
            minutes = t.Minutes+"";
        else
            minutes = "0" + t.Minutes;
        if (t.Seconds >= 10)
            seconds = t.Seconds+"";
        else
            seconds = "0" + t.Seconds;
        // Hours appear only when at least an hour remains; otherwise the text is minutes:seconds.
        if (t.Hours > 0 || t.Days > 0)
            txtTime.text = hours + ":" + minutes + ":" + seconds;
        else
            txtTime.text = minutes + ":" + seconds;

        // The wait ends on an exact zero or when any hour, minute or second part is negative, e.g.
        // -3 seconds.
        if (t.Days == 0 && t.Hours == 0 && t.Minutes == 0 && t.Seconds == 0)
        {
            FinishCountTime();
        }
        else if (t.Hours < 0 || t.Minutes < 0 || t.Seconds < 0)
        {
            FinishCountTime();
        }
    }

    void FinishCountTime()
    {
        DeleteKeyCountTime();
        gameObject.SetActive(false);
        CancelInvoke("CountDownTimeFirst");
        ClickDecorateControl.instance.CheckPercentCoinGemAll();
        if (GameSetting.isDecorate)
        {
            Invoke("ShowBoxDoneDecorate", 0.5f);
            DataSyncUtils.DeleteKey(key);
        }
        if(UIDecorateControl.instace)
            UIDecorateControl.instace.UpdatePercent();
    }

    void ShowBoxDoneDecorate()
    {
        if (_type_decorate != Decorate_Type.Table)
            imgParent.enabled = false;
        else
            LoadImageTable();
        imgBox.gameObject.SetActive(true);
        imgBox.onClick.AddListener(() => {
            UIDecorateControl.instace.RunEffectDecorateDone(_type_decorate);
            imgBox.gameObject.SetActive(false);
        });
    }  

    /// <summary>
    /// Treats the last character of nameKey as the rank, e.g. a name ending in 2 sets image 2 for
    /// the rest of the key; names of one character are skipped.
    /// </summary>
    void DeleteKeyCountTime()
    {       
        if (nameKey.Length > 1)
        {
            int length = nameKey.Length;
            string rank = nameKey.Substring(length - 1);
            string slotKey = nameKey.Substring(0, length - 1);
            ListKeyDecorate.instance.SetImageUse(slotKey, System.Int32.Parse(rank));          
        }        
    }
    void LoadImageTable()
    {        
        string nameImage = ListKeyDecorate.instance.keyTable+ "0";
        imgParent.sprite = LoadSprite(nameImage);
    }

    public Sprite LoadSprite(string name)
    {
        Dictionary<string, Sprite> a = new Dictionary<string, Sprite>();
        a = SupportLoadBundle.CheckLoadAssetBundle();
        Sprite img = null;
        try
        {
            a.TryGetValue(name, out img);
        }
        catch (System.Exception)
        {
        }
        return img;
    }
}
