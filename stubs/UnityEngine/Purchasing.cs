// Stands in for the Unity IAP namespaces (UnityEngine.Purchasing, .Security) that scripts import without using a type (stand-in; see README).
namespace UnityEngine.Purchasing
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Purchasing.Security
{
    internal static class NamespacePlaceholder
    {
    }
}
