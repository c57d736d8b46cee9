// A namespace that hueLightMVController.cs imports; nothing of it is used.
namespace syvelin.Unity.Gui.Screens { }
