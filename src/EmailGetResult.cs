/*
 * Models a received email and its gift. EmailData holds the gift as a raw JSON string, and once
 * ParseGiftData is called it also holds it as a GiftData object whose counters all start at zero.
 */
using System;

[Serializable]
public class EmailData
{
    public EmailData()
    {
    }

    /// <summary>
    /// Leaves giftData unchanged when gift is null or empty, or when the JSON fails to parse,
    /// because the exception is caught and dropped.
    /// </summary>
    public void ParseGiftData()
    {
        if (String.IsNullOrEmpty(gift))
        {
            return;
        }

        try
        {
            giftData = UnityEngine.JsonUtility.FromJson<GiftData>(gift);
        }
        catch (Exception e)
        {
        }
    }
    public int id;
    public string title;
    public string content;
    public string time_send;
    public string sent_by;
    public string expire_time;
    public int email_type;
    public int is_read;
    public string gift;
    public GiftData giftData = new GiftData();
}

[Serializable]
public class GiftData
{
    public GiftData()
    {
    }

    public int boost_ice = 0;
    public int boost_serve = 0;
    public int boost_pan = 0;
    public int boost_x2 = 0;
    public int boost_time = 0;
    public int boost_cake = 0;
    public int gem = 0;
    public int coin = 0;
    public int infinite_heart = 0;
    public int ticket = 0;
    public int set_levels = 0;
    public int set_stars = 0;
    public int set_tier = 0;
}
