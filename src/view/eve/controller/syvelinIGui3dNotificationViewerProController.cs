/*
 * Declares the notification list: the interface only adds items, and reading is reported through
 * one callback.
 */
using System;

//! The list of received push notifications.
public interface syvelinIGui3dNotificationViewerProController : syvelinIGui3dBaseController
{
  Action<syvelinIGui3dNotificationViewerProController, bool> onReadNotification { get; set; }
  void                                  AddNotificationItem(string title, string body, IconModel icon);
}
