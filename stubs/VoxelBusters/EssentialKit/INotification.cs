// Stands in for Essential Kit (VoxelBusters): VoxelBusters.EssentialKit.INotification, a received notification.
using System.Collections;

namespace VoxelBusters.EssentialKit
{
    public interface INotification
    {
        string Id { get; }
        string Title { get; }
        string Body { get; }
        int Badge { get; }
        IDictionary UserInfo { get; }
    }
}
