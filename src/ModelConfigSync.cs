/*
 * Parses a JSON array of positional rows into ModelItemConfig objects and indexes them in two
 * dictionaries, one by code and one by key. The source JSON is kept in configString only when the
 * whole parse succeeds.
 */
using Newtonsoft.Json;
using SimpleJSON;
using System;
using System.Collections.Generic;

[Serializable]
public class ModelConfigSync
{
    public string configString;

    /// <summary>
    /// Initialised here so the parameterless constructor and empty input both leave empty tables
    /// instead of null ones.
    /// </summary>
    public Dictionary<string, ModelItemConfig> listModelItemConfigByKey = new Dictionary<string, ModelItemConfig>();
    public Dictionary<string, ModelItemConfig> listModelItemConfigByCode = new Dictionary<string, ModelItemConfig>();
    public ModelConfigSync(string json)
    {
        // Empty or null input is logged and returned early, so configString stays null.
        if (string.IsNullOrEmpty(json)){
            UnityEngine.Debug.LogError("ModelConfigSync json is empty");
            return;
        }
        try
        {
            var listModelItemConfig = new List<ModelItemConfig>();

            listModelItemConfigByCode = new Dictionary<string, ModelItemConfig>();
            listModelItemConfigByKey = new Dictionary<string, ModelItemConfig>();
            // Each row is read by position as [key, code, value_type, cate_type, is_not_sync,
            // level]; for example ["a","b",1,2,0,3] gives value_type 1, cate_type 2 and level 3.
            JSONNode jsonArray = JSONArray.Parse(json);
            for (int i = 0; i < jsonArray.AsArray.Count; i++)
            {
                JSONArray jsonArrayItem = (JSONArray)jsonArray[i];
                var modelItem = new ModelItemConfig();
                modelItem.key = jsonArrayItem[0];
                modelItem.code = jsonArrayItem[1];
                modelItem.value_type = jsonArrayItem[2].AsInt;
                modelItem.cate_type = jsonArrayItem[3].AsInt;
                modelItem.is_not_sync = jsonArrayItem[4].AsInt;
                modelItem.level = jsonArrayItem[5].AsInt;
                listModelItemConfig.Add(modelItem);
            }
            // The first row with a given code or key wins, and later duplicates are skipped; each
            // map handles this on its own.
            for (int i = 0; i < listModelItemConfig.Count; i++)
            {
                if (!listModelItemConfigByCode.ContainsKey(listModelItemConfig[i].code))
                {
                    listModelItemConfigByCode.Add(listModelItemConfig[i].code, listModelItemConfig[i]);
                }
                if (!listModelItemConfigByKey.ContainsKey(listModelItemConfig[i].key))
                {
                    listModelItemConfigByKey.Add(listModelItemConfig[i].key, listModelItemConfig[i]);
                }
            }

            // This line runs only after both loops finish. A bad row in the first loop therefore
            // leaves both maps empty and configString null.
            this.configString = json;
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.LogError("ModelConfigSync : " + ex);
        }
    }

    public ModelConfigSync()
    {
    }
}
