// Stands in for Unity's Component, Behaviour and MonoBehaviour (engine stand-in; see README).
namespace UnityEngine
{
    public class Component : Object
    {
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
