// Stands in for the SpineJob namespace, which DragButton imports but takes no type from (stand-in; see README).
namespace SpineJob
{
    internal static class SpineJobNamespace
    {
    }
}
