// The namespace that msNotificationManager.cs imports; nothing of its is used.
namespace syvelin.Unity.Gui.Pro { }
