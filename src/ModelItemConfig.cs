/// <summary>
/// One config row; ModelConfigSync fills all six fields from positional JSON entries.
/// </summary>
[System.Serializable]
public class ModelItemConfig
{
    public string key;
    public string code;
    public int cate_type;
    public int value_type;
    public int is_not_sync;
    public int level;
    public ModelItemConfig()
    {
    }
}
