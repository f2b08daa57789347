// Stands in for Unity's GameObject (engine stand-in; see README).
namespace UnityEngine
{
    public sealed class GameObject : Object
    {
    }
}
