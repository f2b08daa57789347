/*
 * Holds a player's level, two currency counts and a merge flag for JSON exchange under the
 * property names given; LastTimeSync and deviceName are left out of serialization.
 */
using Newtonsoft.Json;
using System;

[Serializable]
public class BasicData
{
	[JsonProperty(PropertyName = "Levels")]
	public int Level;
	[JsonProperty(PropertyName = "PlayerGems1")]
	public int Whisks;
	[JsonProperty(PropertyName = "PlayerCoins")]
	public int Coins;
	[JsonProperty(PropertyName = "is_merged_cloud_data")]
	public int IsMergedCloudData;
	[JsonIgnore]
	public string LastTimeSync;
	[JsonIgnore]
	public string deviceName;
    /// <summary>
    /// LastTimeSync starts as an empty string rather than null, while deviceName stays null.
    /// </summary>
    public BasicData()
    {
        Level = 0;
        Whisks = 0;
        IsMergedCloudData = 0;
        LastTimeSync = string.Empty;
    }
}
