// Stands in for Essential Kit (VoxelBusters): the result of NotificationServices.RegisterForPushNotifications.
namespace VoxelBusters.EssentialKit
{
    public class NotificationServicesRegisterForPushNotificationsResult
    {
        private string _deviceToken;

        public NotificationServicesRegisterForPushNotificationsResult(string deviceToken) { _deviceToken = deviceToken; }

        public string DeviceToken { get { return _deviceToken; } }
    }
}
