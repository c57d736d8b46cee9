/*
 * Immutable description of one UPnP media item: every field is set once by the constructor and
 * exposed through a read-only getter.
 */
using System;

public class UPnPItemModel
{
    #region Private Variables

    private string _title = "";
    private string _creator = "";
    private string _artist = "";
    private string _genre = "";

    private string _albumName = "";
    private string _duration = "";
    private string _itemURL = "";
    private string _imageUrl = "";
    private string _uriMetadata = "";

    private EUPnPItemFolderType _type = EUPnPItemFolderType.Other;

    #endregion Private Variables

    #region Constructor

    /// <summary>
    /// Every argument is optional: omitted text fields stay empty strings, and the type falls back
    /// to EUPnPItemFolderType.Other. uriMetadata comes last, after type, so positional callers must
    /// pass the type before it.
    /// </summary>
    public UPnPItemModel(string title = "", string creator = "", string artist = "", string genre = "", string albumName = "", string duration = "", string itemURL = "", string imageUrl = "", EUPnPItemFolderType type = EUPnPItemFolderType.Other, string uriMetadata = "")
    {
        _title = title;
        _creator = creator;
        _artist = artist;
        _genre = genre;
        _albumName = albumName;
        _duration = duration;
        _itemURL = itemURL;
        _imageUrl = imageUrl;
        _type = type;
        _uriMetadata = uriMetadata;
    }

    #endregion Constructor

    #region Public Variables

    public string Title
    {
        get { return _title; }
    }

    public string Creator
    {
        get { return _creator; }
    }

    public string Artist
    {
        get { return _artist; }
    }

    public string Genre
    {
        get { return _genre; }
    }

    public string AlbumName
    {
        get { return _albumName; }
    }

    public string Duration
    {
        get { return _duration; }
    }

    public string ItemURL
    {
        get { return _itemURL; }
    }

    public string ImageUrl
    {
        get { return _imageUrl; }
    }

    public string UriMetadata
    {
        get { return _uriMetadata; }
    }

    public EUPnPItemFolderType Type
    {
        get { return _type; }
    }

    #endregion Public Variables

    /// <summary>
    /// Returns an empty string, so logging an item shows no field values.
    /// </summary>
    public override string ToString()
    {
        return "";
    }
}
