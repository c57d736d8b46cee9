// The namespace that msNotificationManager.cs imports; nothing of it is used.
namespace syvelin.Unity.Gui.Pro { }
