using UnityEngine;

/// <summary>
/// Instantiates a prefab under a parent at a local position and scale.
/// </summary>
public static class GameObject_Instantiate
{
    public static GameObject Instantiate(GameObject prefab, Transform parent, Vector3 localPosition, Vector3 localScale)
    {
        GameObject obj = Object.Instantiate(prefab, parent);
        obj.transform.localPosition = localPosition;
        obj.transform.localScale = localScale;
        return obj;
    }
}
