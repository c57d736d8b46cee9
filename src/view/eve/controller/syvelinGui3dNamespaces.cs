// Namespaces that syvelinGui3dEveZoomableButtonProController.cs imports; nothing of theirs is used.
namespace syvelin.Gui3d.Gui2x { }
namespace syvelin.Gui3d.Model { }
