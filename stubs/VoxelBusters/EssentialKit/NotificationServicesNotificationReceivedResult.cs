// Stands in for Essential Kit (VoxelBusters): what NotificationServices.OnNotificationReceived hands its listeners.
namespace VoxelBusters.EssentialKit
{
    public class NotificationServicesNotificationReceivedResult
    {
        private INotification _notification;

        public NotificationServicesNotificationReceivedResult(INotification notification) { _notification = notification; }

        public INotification Notification { get { return _notification; } }
    }
}
