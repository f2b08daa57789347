/*
 * Carries device language, device name and a push token and user id under the snake_case JSON keys
 * shown.
 */
using Newtonsoft.Json;

public class ClientData
{
	[JsonProperty(PropertyName = "language")]
	public string Language;
	[JsonProperty(PropertyName = "device_name")]
	public string DeviceName;
	[JsonProperty(PropertyName = "onesignal_token")]
	public string Token;
	[JsonProperty(PropertyName = "onesignal_user_id")]
	public string UserId;
}
