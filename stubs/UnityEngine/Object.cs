// Stands in for Unity's UnityEngine.Object (engine stand-in; see README).
namespace UnityEngine
{
    public class Object
    {
    }
}
