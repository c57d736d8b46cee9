// Stands in for Essential Kit (VoxelBusters): VoxelBusters.EssentialKit.NotificationServices. Permission is granted,
// registration gives a device token made on this machine, and OnNotificationReceived fires when the host or a test
// delivers a notification (DeliverNotification, stand-in only). The parameter names of RequestPermission are the
// ones the app calls it with.
using VoxelBusters.CoreLibrary;

namespace VoxelBusters.EssentialKit
{
    public static class NotificationServices
    {
        private static NotificationSettings _cachedSettings = null;
        private static readonly string _deviceToken = global::System.Guid.NewGuid().ToString("N");

        public static NotificationSettings CachedSettings { get { return _cachedSettings; } }

        public static event Callback<NotificationServicesNotificationReceivedResult> OnNotificationReceived;

        /// <summary>
        /// Runs the completion before returning and ignores options; the real service answers
        /// later, after the user chooses.
        /// </summary>
        public static void RequestPermission(NotificationPermissionOptions options, bool registerForPushNotifications, EventCallback<NotificationServicesRequestPermissionResult> completion)
        {
            completion(new NotificationServicesRequestPermissionResult(NotificationPermissionStatus.Authorized), null);
        }

        public static void RegisterForPushNotifications(EventCallback<NotificationServicesRegisterForPushNotificationsResult> callback)
        {
            _cachedSettings = new NotificationSettings(true);
            callback(new NotificationServicesRegisterForPushNotificationsResult(_deviceToken), null);
        }

        public static void DeliverNotification(INotification notification)
        {
            if (OnNotificationReceived != null) OnNotificationReceived(new NotificationServicesNotificationReceivedResult(notification));
        }
    }
}
