// Stand-in for the VoxelBusters Utility namespace (third-party asset), which the chart files import.
namespace VoxelBusters.Utility
{
}
