// Stands in for Unity's Transform and RectTransform (engine stand-in; see README).
namespace UnityEngine
{
    public class Transform : Component
    {
    }

    public sealed class RectTransform : Transform
    {
    }
}
