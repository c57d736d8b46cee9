// Stands in for Essential Kit (VoxelBusters): VoxelBusters.EssentialKit.NotificationSettings, the app's notification settings.
namespace VoxelBusters.EssentialKit
{
    public class NotificationSettings
    {
        private bool _pushNotificationEnabled;

        public NotificationSettings(bool pushNotificationEnabled) { _pushNotificationEnabled = pushNotificationEnabled; }

        public bool PushNotificationEnabled { get { return _pushNotificationEnabled; } }
    }
}
