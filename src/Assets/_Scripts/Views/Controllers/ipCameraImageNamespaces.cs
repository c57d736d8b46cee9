// A namespace that ipCameraImageMVController.cs imports; nothing of it is used yet.
namespace syvelin.Common { }
