// Stand-in for the VoxelBusters Utility namespace (third-party asset), which the chart files import.
namespace VoxelBusters.Utility
{
    // A namespace without types is not seen from other assemblies.
    internal static class UtilityNamespace
    {
    }
}
