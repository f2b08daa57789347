/*
 * Static helpers for the sync code: an MD5 hex digest, loading the data-sync config JSON, and
 * writing typed values into PlayerPrefs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class APIServerUtils
{
    /// <summary>
    /// Hashes the UTF-8 bytes and appends each byte as two lowercase hex digits, so the 16-byte
    /// digest always yields 32 characters.
    /// </summary>
    public static string GetMD5Hash(string input)
    {
        string result = string.Empty;
        byte[] bytes = Encoding.UTF8.GetBytes(input);
        MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
        bytes = MD5.ComputeHash(bytes);
        for (int i = 0; i < bytes.Length; i++)
        {
            result += bytes[i].ToString("x2");
        }
        return result;
    }

    public static string LoadLocalDataSyncConfig()
    {
        string json = string.Empty;
        try
        {
            // A config file at SERVER_FILE_CONFIG_PATH takes precedence over the built-in resource
            // GameConfig/server_data_config_sync.
            if (File.Exists(APIServerHandler.SERVER_FILE_CONFIG_PATH))
            {
                json = File.ReadAllText(APIServerHandler.SERVER_FILE_CONFIG_PATH);
            }
            else
            {
                TextAsset asset = Resources.Load("GameConfig/server_data_config_sync") as TextAsset;
                json = asset.text;
            }
        }
        catch (Exception)
        {
            // Any failure, including a missing resource whose asset is null, yields an empty
            // string instead of an exception.
            json = string.Empty;
        }
        return json;
    }

    public static void SetKeyByDataType(string key, object data)
    {
        // Only boxed Int64 and Double are told apart; a boxed int or any other type is stored
        // through ToString, so true becomes "True". For a long outside the int range, int.Parse
        // throws, and nothing here catches it.
        if (data is Int64)
        {
            SetInt(key, int.Parse(data.ToString()));
        }
        else if (data is Double)
        {
            // InvariantCulture keeps the dot as the decimal mark on any device locale, both ways.
            SetFloat(key, float.Parse(Convert.ToString(data, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture.NumberFormat));
        }
        else
        {
            SetString(key, data.ToString());
        }
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
