// Stands in for Essential Kit (VoxelBusters): VoxelBusters.EssentialKit.NotificationPermissionOptions, the flags of
// what a notification may do. Only a combination given as a number is passed here.
namespace VoxelBusters.EssentialKit
{
    public enum NotificationPermissionOptions
    {
    }
}
