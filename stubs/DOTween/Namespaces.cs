// Stands in for DOTween's DG.Tweening.Core, DG.Tweening.Enums and DG.Tweening.Plugins.Core.PathCore namespaces, which the scripts import but take no type from (stand-in; see README).
namespace DG.Tweening.Core
{
    internal static class CoreNamespace
    {
    }
}

namespace DG.Tweening.Enums
{
    internal static class EnumsNamespace
    {
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    internal static class PathCoreNamespace
    {
    }
}
