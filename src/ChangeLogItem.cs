/*
 * Snapshots one change when it is constructed: the event as its integer, the delta as a string,
 * the values of GameConstan.GetGem() and GameData.OnGetLevel() at that moment, and the local time
 * formatted with the current culture.
 */
using GameSupport;
using System;

[Serializable]
public class ChangeLogItem
{
    public int change_type;//EVENT_NAME
    public string value;
    public int value_after;
    public int level;
    public string desc;
    public string detail;
    public string local_time;

    public ChangeLogItem(EVENT_NAME eventName, int delta, string desc, string detail = "")
    {
        this.change_type = (int)eventName;
        this.value = delta.ToString();
        this.value_after = GameConstan.GetGem();
        this.level = GameData.OnGetLevel();
        this.desc = desc;
        this.detail = detail;
        this.local_time = DateTime.Now.ToString();
    }
}
