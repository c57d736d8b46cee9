// Stands in for Essential Kit (VoxelBusters): the result of NotificationServices.RequestPermission.
namespace VoxelBusters.EssentialKit
{
    public class NotificationServicesRequestPermissionResult
    {
        private NotificationPermissionStatus _permissionStatus;

        public NotificationServicesRequestPermissionResult(NotificationPermissionStatus permissionStatus) { _permissionStatus = permissionStatus; }

        public NotificationPermissionStatus PermissionStatus { get { return _permissionStatus; } }
    }

    /// <summary>
    /// Unlike the kit's enum, Authorized is the only status here.
    /// </summary>
    public enum NotificationPermissionStatus { Authorized }
}
