/*
 * Pairs a device UDN with a list of folder items; the UDN is fixed at construction, while the
 * folder list can be swapped through FolderData.
 */
using System.Collections.Generic;

internal class UPnPBrowseModel
{
    #region Private Variables

    private List<UPnPFolderItem> _folderData;

    private string _udn = "";

    #endregion

    #region Public Methods

    public UPnPBrowseModel(string udn, List<UPnPFolderItem> folderData)
    {
        _udn = udn;

        _folderData = folderData;
    }

    #endregion

    #region Public Variables

    public string Udn
    {
        get { return _udn; }
    }

    public List<UPnPFolderItem> FolderData
    {
        get { return _folderData; }
        set { _folderData = value; }
    }

    #endregion Public Variables

    /// <summary>
    /// Returns an empty string, not a description of the model.
    /// </summary>
    public override string ToString()
    {
        return "";
    }
}
