// Stands in for Essential Kit (VoxelBusters): VoxelBusters.CoreLibrary.EventCallback, a service's completion callback.
namespace VoxelBusters.CoreLibrary
{
    public delegate void EventCallback<TResult>(TResult result, Error error);
}
