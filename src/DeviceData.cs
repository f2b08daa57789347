/*
 * Maps a numeric user id, Facebook, Google and device identifiers and a device name to the JSON
 * keys given in each attribute.
 */
using Newtonsoft.Json;
using System;

[Serializable]
public class DeviceData
{
	[JsonProperty(PropertyName = "Id")]
	public int UserId;
	[JsonProperty(PropertyName = "facebook_id")]
	public string FacebookId;
	[JsonProperty(PropertyName = "google_id")]
	public string GoogleId;
	[JsonProperty(PropertyName = "device_id")]
	public string DeviceId;
	[JsonProperty(PropertyName = "device_name")]
	public string DeviceName;

}
