/*
 * Holds the same ten login fields as LoginData, but without JsonProperty names.
 */
using System;

[Serializable]
public class ModelLoginData
{
    public string FacebookId;
    public string FacebookAccessToken;
    public string GoogleId;
    public string GoogleAuthCode;
    public int UserId;
    public int LoginType;
    public string LastTimeSync;
    public string DeviceId;
    public string UserName;
    public string FullName;
}
