/*
 * Parses a JSON array of UPnP folder entries into UPnPFolderItem objects. Each carries the shared
 * item fields of UPnPItemModel plus an id. GetFolderItems walks the array, reads each field as
 * text through field, and maps the type text onto EUPnPItemFolderType.
 */
using System;
using System.Collections.Generic;

// An entry of a browsed UPnP folder: a sub-folder or an item, with the id to browse or play it by.
public class UPnPFolderItem : UPnPItemModel
{
    #region Private Variables

    private string _id = "";

    #endregion Private Variables

    #region Constructor

    public UPnPFolderItem(string id, string title = "", string creator = "", string artist = "", string genre = "", string albumName = "", string duration = "", string itemURL = "", string imageUrl = "", EUPnPItemFolderType type = EUPnPItemFolderType.Other, string uriMetadata = "")
        : base(title, creator, artist, genre, albumName, duration, itemURL, imageUrl, type, uriMetadata)
    {
        _id = id;
    }

    #endregion Constructor

    #region Public Variables

    public string Id
    {
        get { return _id; }
    }

    #endregion Public Variables

    #region Public Methods

    // json: [{"id":..,"title":..,"creator":..,"artist":..,"genre":..,"albumName":..,"duration":..,"itemURL":..,"imageUrl":..,"type":"folder",
    // "uriMetadata":..}, ...]; missing fields are empty, an unknown type is Other.
    public static List<UPnPFolderItem> GetFolderItems(string json)
    {
        List<UPnPFolderItem> ret = new List<UPnPFolderItem>();
        // Anything but a JSON array, such as a single object, yields the empty list.
        List<object> items = fastJSON.JSON.Parse(json) as List<object>;
        if (items == null)
        {
            return ret;
        }
        foreach (object o in items)
        {
            // Entries that are not objects are skipped rather than failing the whole list.
            Dictionary<string, object> i = o as Dictionary<string, object>;
            if (i == null)
            {
                continue;
            }
            EUPnPItemFolderType type;
            // The parse ignores case, so "folder" and "Folder" both give Folder. IsDefined also
            // rejects a number with no name, so "9" gives Other while "2" gives Audio.
            if (!Enum.TryParse(field(i, "type"), true, out type) || !Enum.IsDefined(typeof(EUPnPItemFolderType), type))
            {
                type = EUPnPItemFolderType.Other;
            }
            ret.Add(new UPnPFolderItem(field(i, "id"), field(i, "title"), field(i, "creator"), field(i, "artist"), field(i, "genre"), field(i, "albumName"),
                field(i, "duration"), field(i, "itemURL"), field(i, "imageUrl"), type, field(i, "uriMetadata")));
        }
        return ret;
    }

    #endregion Public Methods

    private static string field(Dictionary<string, object> item, string key)
    {
        object v;
        // A number or boolean value comes back in its ToString form; a null value is treated like
        // a missing key.
        return item.TryGetValue(key, out v) && v != null ? v.ToString() : "";
    }
}
