/*
 * Holds a list view's icon and two separate lists: IconModel entries built by AddComponent, and
 * scene graph components added directly by AddComponentSceneGraph.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListViewModel : BaseModel
{
    #region Public Variables

    private IconModel _icon = null;

    public IconModel Icon
    {
        get { return _icon; }
    }

    /// <summary>
    /// Components and componentsSceneGraph are filled independently; nothing keeps them the same
    /// length or aligned by index.
    /// </summary>
    public List<IconModel> Components { get { return _components; } set { _components = value; } }
    private List<IconModel> _components = new List<IconModel>(0);


	public List<syvelin.Eden.SceneGraph.Base> componentsSceneGraph { get { return _componentsSceneGraph; } set { _componentsSceneGraph = value; } }
	private List<syvelin.Eden.SceneGraph.Base> _componentsSceneGraph = new List<syvelin.Eden.SceneGraph.Base>(0);



    #endregion

    #region Public Methods

    public ListViewModel(IconModel icon)
    {
        _icon = icon;
    }

	public void AddComponentSceneGraph(syvelin.Eden.SceneGraph.Base baseComponent)
	{
		_componentsSceneGraph.Add (baseComponent);
	}

    /// <summary>
    /// Initialises a fresh IconModel from the normal and selected appearance plus the text and
    /// switch flags, then appends it; isSwitch and switchValue default to false.
    /// </summary>
    public void AddComponent(Texture2D icon, Vector3 iconSize, Vector3 iconOffset, Color32 iconColor, Texture2D iconSelected, Vector3 iconSelectedSize, Vector3 iconSelectedOffset, Color32 iconSelectedColor, string text, bool isSwitch = false, bool switchValue = false)
    {
        IconModel iconModel = new IconModel();

        iconModel.Init(icon, iconSize, iconOffset, iconColor, iconSelected, iconSelectedSize, iconSelectedOffset, iconSelectedColor, text, isSwitch, switchValue);

        _components.Add(iconModel);

       
    }
    #endregion
}
