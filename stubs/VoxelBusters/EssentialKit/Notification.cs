// Stands in for Essential Kit (VoxelBusters): the notification that the push service delivers. The host or a test
// fills it in and hands it to NotificationServices.DeliverNotification.
using System.Collections;

namespace VoxelBusters.EssentialKit
{
    public class Notification : INotification
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Body { get; set; }
        public int Badge { get; set; }
        public IDictionary UserInfo { get; set; }
    }
}
