/*
 * Serializable holder for one string field, config_data_sync_type.
 */
using System;

[Serializable]
public class ModelConfigVersion
{
    public string config_data_sync_type;
}
