/*
 * Empty base class; MultimediaDeviceModel.More stores any subclass through this type.
 */
using UnityEngine;

public class BaseModel
{
    #region Constructor
    public BaseModel()
    {

    }
    #endregion
}
