// Stands in for Unity's Vector2, Vector3 and Quaternion (engine stand-in; see README).
namespace UnityEngine
{
    public struct Vector2
    {
    }

    public struct Vector3
    {
    }

    public struct Quaternion
    {
    }
}
