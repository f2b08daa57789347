/*
 * Login record holding Facebook and Google credentials, server user id, names, device id, login
 * type and last sync time, under the JSON keys in each attribute.
 */
using Newtonsoft.Json;
using System;

[Serializable]
public class LoginData
{
	[JsonProperty(PropertyName = "facebook_id")]
	public string FacebookId;
	[JsonProperty(PropertyName = "facebook_access_token")]
	public string FacebookAccessToken;
	[JsonProperty(PropertyName = "google_id")]
	public string GoogleId;
	[JsonProperty(PropertyName = "google_auth_code")]
	public string GoogleAuthCode;
	[JsonProperty(PropertyName = "Id")]
	public int UserId;
    [JsonProperty(PropertyName = "Username")]
    public string UserName;
    [JsonProperty(PropertyName = "FullName")]
    public string FullName;
    [JsonProperty(PropertyName = "device_id")]
	public string DeviceId;
	/// <summary>
	/// DataLoginUtils stores its own login type in which 1 selects Facebook, 2 selects Google, and
	/// -1 is the default when none is saved.
	/// </summary>
	[JsonProperty(PropertyName = "loginType")]
	public int LoginType;
    [JsonProperty(PropertyName = "last_time_sync")]
    public string LastTimeSync;

}
