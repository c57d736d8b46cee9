// Stands in for Essential Kit (VoxelBusters): VoxelBusters.CoreLibrary.Callback, the type of a service's events.
namespace VoxelBusters.CoreLibrary
{
    public delegate void Callback<TResult>(TResult result);
}
