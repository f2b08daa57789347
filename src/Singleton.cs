using UnityEngine;

/// <summary>
/// Scene singleton base: Instance is the component of type T in the loaded scenes, created on a
/// new GameObject the first time it is asked for when none exists.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
