/// <summary>
/// Kinds of UPnP entry; type text that names none of them becomes Other.
/// </summary>
public enum EUPnPItemFolderType
{
    Other,
    Folder,
    Audio,
    Video,
    Image
}
