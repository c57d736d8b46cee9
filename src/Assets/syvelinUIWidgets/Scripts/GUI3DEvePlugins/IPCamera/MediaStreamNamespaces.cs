// A namespace that MediaStreamManager.cs imports; nothing of it is used yet.
namespace syvelin.Eden.Core { }
