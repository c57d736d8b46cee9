/*
 * Keeps the list of multimedia devices a remote controller offers; AddMultimediaDevice appends to
 * it, and the property hands out the live list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RemoteControllerModel
{
    #region Private Variables



    private List<MultimediaDeviceModel> _multimediaDevices = new List<MultimediaDeviceModel>(0);

    #region Public Variables

    public List<MultimediaDeviceModel> multimediaDevices
    {
        get
        {
            return _multimediaDevices;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Replaces the list with a new empty one, dropping any devices added before.
    /// </summary>
    public void Init()
    {
        _multimediaDevices = new List<MultimediaDeviceModel>();
    }

    public void AddMultimediaDevice(MultimediaDeviceModel multimediaDevice)
    {
        _multimediaDevices.Add(multimediaDevice);
    }

    #endregion

    #endregion
}
