using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads and writes login and sync state in PlayerPrefs; every property hits PlayerPrefs on each
/// access, with no caching.
/// </summary>
public static class DataLoginUtils
{
	private const string FACEBOOK_ID_KEY = "FACEBOOK_ID_KEY";
	private const string FACEBOOK_ACCESSTOKEN_KEY = "FACEBOOK_ACCESSTOKEN_KEY";
	private const string GOOGLE_ID = "GOOGLE_ID";
	private const string GOOGLE_AUTH_CODE = "GOOGLE_AUTH_CODE";
	private const string SYNC_USER_NAME = "SYNC_USER_NAME";
	private const string SYNC_FULL_NAME = "SYNC_FULL_NAME";
	private const string SYNC_DEVICE_ID = "SYNC_DEVICE_ID";
	private const string SYNC_LAST_TIME = "SYNC_LAST_TIME";
	private const string SYNC_USER_ID = "SYNC_USER_ID";
	private const string SYNC_LOGIN_TYPE = "SYNC_LOGIN_TYPE";
	private const string SYNC_ALL_DATA = "SYNC_ALL_DATA";
	public const string USE_CUSTOM_SERVER = "USE_CUSTOM_SERVER";
	public const string SYNC_FACEBOOK_NAME = "SYNC_FACEBOOK_NAME";
	public const string SYNC_GOOGLE_NAME = "SYNC_GOOGLE_NAME";
	public const string FORCE_UPDATE_FIELD = "FORCE_UPDATE_FIELD";
	private const string MERGE_DATA_GG_CLOUD = "MERGE_DATA_GG_CLOUD";
	private const string HAS_GG_CLOUD_DATA = "HAS_GG_CLOUD_DATA";
	public const string IS_MERGED_DATA_CLOUD = "is_merged_cloud_data";


	public static int UseCustomServer
	{
		get
		{
			// Int flags read 0 when never set.
			return PlayerPrefs.GetInt(USE_CUSTOM_SERVER);
		}
		set
		{
			PlayerPrefs.SetInt(USE_CUSTOM_SERVER, value);
		}
	}

	public static int IsMergedDataCloud
	{
		get
		{
			return PlayerPrefs.GetInt(IS_MERGED_DATA_CLOUD);
		}
		set
		{
			PlayerPrefs.SetInt(IS_MERGED_DATA_CLOUD, value);
		}
	}

	public static int PushMergedDataToCloudSync
	{
		get
		{
			return PlayerPrefs.GetInt(MERGE_DATA_GG_CLOUD);
		}
		set
		{
			PlayerPrefs.SetInt(MERGE_DATA_GG_CLOUD, value);
		}
	}

	public static int ForceUpdateField
	{
		get
		{
			return PlayerPrefs.GetInt(FORCE_UPDATE_FIELD);
		}
		set
		{
			PlayerPrefs.SetInt(FORCE_UPDATE_FIELD, value);
		}
	}

	public static int HasGGCloudData
	{
		get
		{
			return PlayerPrefs.GetInt(HAS_GG_CLOUD_DATA);
		}
		set
		{
			PlayerPrefs.SetInt(HAS_GG_CLOUD_DATA, value);
		}
	}


	/// <summary>
	/// Gets or sets the facebook identifier.
	/// </summary>
	/// <value>The facebook identifier.</value>
	public static string FacebookId
	{
		get
		{
			return PlayerPrefs.GetString(FACEBOOK_ID_KEY);
		}
		set
		{
			PlayerPrefs.SetString(FACEBOOK_ID_KEY, value);
		}
	}
	public static string SyncFacebookName
	{
		get
		{
			return PlayerPrefs.GetString(SYNC_FACEBOOK_NAME);
		}
		set
		{
			PlayerPrefs.SetString(SYNC_FACEBOOK_NAME, value);
		}
	}
	public static string SyncGoogleName
	{
		get
		{
			return PlayerPrefs.GetString(SYNC_GOOGLE_NAME);
		}
		set
		{
			PlayerPrefs.SetString(SYNC_GOOGLE_NAME, value);
		}
	}

	/// <summary>
	/// Gets or sets the facebook accesstoken.
	/// </summary>
	/// <value>The facebook accesstoken.</value>
	public static string FacebookAccessToken
	{
		get
		{
			return PlayerPrefs.GetString(FACEBOOK_ACCESSTOKEN_KEY);
		}
		set
		{
			PlayerPrefs.SetString(FACEBOOK_ACCESSTOKEN_KEY, value);
		}
	}

	/// <summary>
	/// Gets or sets the google identifier.
	/// </summary>
	/// <value>The google identifier.</value>
	public static string GoogleId
	{
		get
		{
			return PlayerPrefs.GetString(GOOGLE_ID);
		}
		set
		{
			PlayerPrefs.SetString(GOOGLE_ID, value);
		}
	}

	/// <summary>
	/// Gets or sets the google auth code.
	/// </summary>
	/// <value>The google auth code.</value>
	public static string GoogleAuthCode
	{
		get
		{
			return PlayerPrefs.GetString(GOOGLE_AUTH_CODE);
		}
		set
		{
			PlayerPrefs.SetString(GOOGLE_AUTH_CODE, value);
		}
	}

	/// <summary>
	/// Gets or sets the name of the user.
	/// </summary>
	/// <value>The name of the user.</value>
	public static string SyncUserName
	{
		get
		{
			return PlayerPrefs.GetString(SYNC_USER_NAME);
		}
		set
		{
			PlayerPrefs.SetString(SYNC_USER_NAME, value);
		}
	}

	/// <summary>
	/// Gets or sets the full name.
	/// </summary>
	/// <value>The full name.</value>
	public static string SyncFullName
	{
		get
		{
			return PlayerPrefs.GetString(SYNC_FULL_NAME);
		}
		set
		{
			PlayerPrefs.SetString(SYNC_FULL_NAME, value);
		}
	}

	/// <summary>
	/// Gets or sets the device identifier.
	/// </summary>
	/// <value>The device identifier.</value>
	public static string SyncDeviceId
	{
		get
		{
			return PlayerPrefs.GetString(SYNC_DEVICE_ID);
		}
		set
		{
			PlayerPrefs.SetString(SYNC_DEVICE_ID, value);
		}
	}

	/// <summary>
	/// Gets or sets the last sync time.
	/// </summary>
	/// <value>The last sync.</value>
	public static string SyncLastTime
	{
		get
		{
			return PlayerPrefs.GetString(SYNC_LAST_TIME);
		}
		set
		{
			PlayerPrefs.SetString(SYNC_LAST_TIME, value);
		}
	}

	/// <summary>
	/// Gets or sets the sync user identifier.
	/// </summary>
	/// <value>The sync user identifier.</value>
	public static int SyncUserId
	{
		get
		{
			return PlayerPrefs.GetInt(SYNC_USER_ID, 0);
		}
		set
		{
			// Besides saving, each set also tags the push and analytics user, so setting the same
			// id again still resends both.
			PlayerPrefs.SetInt(SYNC_USER_ID, value);
			OneSignal.SendTag("SERVER_USER_ID", value.ToString());
			MyFirebase.getInstance().SetUserProperty("SERVER_USER_ID", value.ToString());
		}
	}

	/// <summary>
	/// Gets or sets the type of the sync login.
	/// </summary>
	/// <value>The type of the sync login.</value>
	public static int SyncLoginType
	{
		get
		{
			// -1 means no login type stored yet; GetSyncId and GetUserName then fall back to the
			// user id or device id.
			return PlayerPrefs.GetInt(SYNC_LOGIN_TYPE, -1);
		}
		set
		{
			PlayerPrefs.SetInt(SYNC_LOGIN_TYPE, value);
		}
	}

	/// <summary>
	/// Gets or sets the need sync all data.
	/// </summary>
	/// <value>The need sync all data.</value>
	public static int NeedSyncAllData
	{
		get
		{
			return PlayerPrefs.GetInt(SYNC_ALL_DATA, 0);
		}
		set
		{
			PlayerPrefs.SetInt(SYNC_ALL_DATA, value);
		}
	}
	public static string GetSyncId()
	{
		// Login type 1 maps to Facebook and 2 to Google, compared as strings.
		if (GetLoginType().Equals("1"))
		{
			return FacebookId;
		}
		else if (GetLoginType().Equals("2"))
		{
			return GoogleId;
		}
		// For other login types this returns "0" when no user id was stored.
		return SyncUserId.ToString();
	}

	public static string GetUserName()
	{
		if (GetLoginType().Equals("1"))
		{
			return FacebookId;
		}
		else if (GetLoginType().Equals("2"))
		{
			return GoogleId;
		}
		// This may create and store a device id as a side effect.
		return GetDeviceID();
	}

	/// <summary>
	/// The id is cached in preferences on first call, so it does not change later unless
	/// SyncDeviceId is cleared.
	/// </summary>
	public static string GetDeviceID()
	{
		if (!string.IsNullOrEmpty(SyncDeviceId))
		{
			return SyncDeviceId;
		}
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		// These placeholder values are not unique per device, so a random id is generated instead.
		if (string.IsNullOrEmpty(deviceId) || deviceId == "Default" || deviceId == "=" || deviceId == "AndroidDefault")
		{
			CreateNewDeviceID();
		}
		else
		{
			SyncDeviceId = deviceId;
		}
		return SyncDeviceId;
	}

	/// <summary>
	/// Gets the login type.
	/// </summary>
	/// <returns>The login type.</returns>
	public static string GetLoginType()
	{
		return (SyncLoginType.ToString());
	}

	/// <summary>
	/// Gets the type of the login type enum.
	/// </summary>
	/// <returns>The login type enum.</returns>
	public static LOGIN_TYPE GetLoginTypeEnum()
	{
		return (LOGIN_TYPE)SyncLoginType;
	}

	/// <summary>
	/// Creates the new device identifier.
	/// </summary>
	public static void CreateNewDeviceID()
	{
		// The platform name is prefixed to a GUID, as in "Android" followed by the GUID text.
		var deviceId = Application.platform.ToString() + Guid.NewGuid().ToString();
		SyncDeviceId = deviceId;
	}

    public static string GetOneSignalToken()
	{
		// These keys are read as they are here; this class never writes them, so they return empty
		// until something else stores them.
		return PlayerPrefs.GetString("OneSignal_Token");
	}

	public static string GetOneSignalUserId()
	{
		return PlayerPrefs.GetString("OneSignal_UserId");
	}

	/// <summary>
	/// Levels are sent as a string while coins and gems keep their own types.
	/// </summary>
	public static string GetBasicDataInJson()
	{
		var basicData = new Dictionary<string, object>()
			{
				{"pCoin", GameConstan.GetCoin()},
				{"pGem", GameConstan.GetGem()},
				{"levels", GameConstan.GetLevelOpen().ToString()},
				{"last_time_sync", DataLoginUtils.SyncLastTime}
			};
        string basicDataInJson = string.Empty;
        try
        {
            // Returns an empty string when serialization fails, so callers must handle an empty
            // payload.
            basicDataInJson = JsonConvert.SerializeObject(basicData);
        }
        catch (Exception ex)
        {
            Debug.LogError("GetBasicDataInJson SerializeObject : " + ex);
        }
        return basicDataInJson;
	}
    
    public static string GetClientDataInJson()
    {
        var clientData = new Dictionary<string, object>()
            {
                {"language", Application.systemLanguage.ToString()},
                { "os", SystemInfo.operatingSystem },
                {"onesignal_token", GetOneSignalToken() },
                {"onesignal_user_id", GetOneSignalUserId() },
                {"device_name", SystemInfo.deviceName}
            };
        string clientDataInJson = string.Empty;
        try
        {
            clientDataInJson = JsonConvert.SerializeObject(clientData);
        }
        catch (Exception ex)
        {
            Debug.LogError("GetClientDataInJson SerializeObject : " + ex);
        }
        return clientDataInJson;
    }
}
