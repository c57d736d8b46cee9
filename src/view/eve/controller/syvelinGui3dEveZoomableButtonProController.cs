/*
 * Provides a zoomable container: a background image item that hosts child widgets and can be
 * dragged, scaled and rotated by gestures. onAwake must run before anything else. It prepares the
 * base image, creates the manipulator and routes selection events from the base and its children
 * to it. Children are added in one of two ways. Plain children are stretched over the whole base.
 * Map children keep a position and size relative to the base size and are laid out again on every
 * size or screen change. Move and transform gestures write straight to the base transform after
 * stopping any running position animation.
 */
using UnityEngine;
using syvelin.Eden;
using syvelin.Eden.SceneGraph;
using syvelin.Gui3d.Gui2x;
using syvelin.Gui3d.Model;
using System.Collections.Generic;
using System.Linq;
using System;

public interface syvelinIGui3dEveZoomableButtonProController : syvelinIGui3dBaseController
{
    Texture2D backgroundImage { get; set; }
    bool isZoomableAreaGesturable { get; set; }
    List<syvelinIGui3dBaseController> allItems { get; }
    void addChildren(syvelinIGui3dBaseController children);
}

public class syvelinGui3dEveZoomableButtonProController : syvelinIGui3dEveZoomableButtonProController
{
    /// <summary>
    /// Draws the background and supplies the item and text that this controller exposes.
    /// </summary>
    private syvelinGui3dImageProController _base = new syvelinGui3dImageProController();
    private List<syvelinIGui3dBaseController> _allItems = new List<syvelinIGui3dBaseController>();
    /// <summary>
    /// Relative sizes and positions, kept parallel to _allItems by index. Only the positioned
    /// addChildren overload fills them.
    /// </summary>
    private List<Vector3> allItemsSize = new List<Vector3>();
    private List<Vector3> allItemsPosition = new List<Vector3>();

    private syvelinImageManipulatorCallbacks oManipulator;

    private bool _isZoomableAreaGesturable = true;

    /// <summary>
    /// Selects the map layout in update_presentation. The positioned addChildren sets it to true,
    /// and only the IsMapComponents setter turns it back off.
    /// </summary>
    private bool _isMapComponents = false;

	private Texture2D _backgroundImage;

	private float _zHeight;

    public bool IsMapComponents
    {
        get
        {
            return _isMapComponents;
        }
        set
        {
            _isMapComponents = value;
        }
    }

    public Texture2D backgroundImage
    {
        get
        {
            return _backgroundImage;
        }
        set
        {
            _backgroundImage = value;
            
            _base.image = _backgroundImage;

			// A null image is drawn with a clear colour so the empty background stays invisible. A
			// texture is tinted white so it shows unaltered.
			if (value != null)
			{
				_base.imageColor = Color.white;
			}
			else
			{
				_base.imageColor = Color.clear;
			}

			_base.Update();
        }
    }

	public bool isZoomableAreaGesturable
	{
		get
		{
			return _isZoomableAreaGesturable;
		}
		// Attaches or detaches the four gesture callbacks. This needs onAwake to have run first,
		// since the manipulator is created there.
		set
		{
			_isZoomableAreaGesturable = value;
			if (_isZoomableAreaGesturable)
			{
				oManipulator.onStartMoveCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnStartCallback(onStartMove);
				oManipulator.onMoveCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnMoveCallback(onMove);

				oManipulator.onStartTransformCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnStartCallback(onStartTransform);
				oManipulator.onTransformCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnTransformCallback(onTrasform);
			}
			else
			{
				oManipulator.onStartMoveCallback = null;
				oManipulator.onMoveCallback = null;

				oManipulator.onStartTransformCallback = null;
				oManipulator.onTransformCallback = null;
			}
		}
	}

	public List<syvelinIGui3dBaseController> allItems
    {
        get
        {
            return _allItems;
        }
    }

    public syvelinIGui3dItem item
    {
        get
        {
            return _base.item;
        }
    }

    public syvelinIGui3dMeshText text
    {
        get
        {
            return _base.text;
        }
    }

	public float zHeight
	{
		get
		{
			return _zHeight;
		}
	}

    public void Update()
    {
        _base.Update();
        update_presentation();
    }


	public void onAwake(MonoBehaviour behaviour)
    {
        _base.onAwake(behaviour);
        item.onScreenChangedCallback += onScreenChanged;
        item.onLayerChangedCallback += onLayerChanged;
        item.onSizeChangedCallback += onSizeChanged;
        item.onTransparencyCallback += onTransparencyChanged;


        // The base is first cleared to a transparent, letterboxed image, and then the stored
        // background (possibly still null) is assigned.
        _base.image = null;
        _base.imageColor = Color.clear;
        _base.letterBox = true;
        
        _base.image = _backgroundImage;

        _base.text.text = "";
        _base.text.Update();

        // A fully transparent mesh colour leaves only the image visible behind the children.
        _base.item.mesh.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        _base.item.name = "_zoomableButtonPro";
        _base.item.mesh.Update();

        item.isGesturable = true;

		oManipulator = new syvelinImageManipulatorCallbacks();

		// Selection events feed the manipulator only while gestures are enabled. A completed click
		// resets it, so the next gesture starts fresh.
		_base.item.selectable.onSelectionCallBack += delegate (syvelinSelectionManager.SelectionData oData)
		{
			if (_isZoomableAreaGesturable)
			{
				oManipulator.Parse(oData);
			}
		};

		_base.item.selectionCallbacks.onClickedCallback += delegate (syvelinSelectionManager.SelectionData oData)
		{
			if (_isZoomableAreaGesturable)
			{
				oManipulator.Reset();
			}
		};

		_base.item.selectable.onChildrenNotify += delegate (syvelinSelectionManager.SelectionData oData)
		{
			if (_isZoomableAreaGesturable)
			{
				oManipulator.Parse(oData);
			}
		};

		// The manipulator is bound to the base's game object, and gesture callbacks are attached
		// by default, matching the initial true value of _isZoomableAreaGesturable.
		oManipulator.Init(_base.item.gameObject);
        oManipulator.onStartMoveCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnStartCallback(onStartMove);
        oManipulator.onMoveCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnMoveCallback(onMove);

        oManipulator.onStartTransformCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnStartCallback(onStartTransform);
        oManipulator.onTransformCallback = new syvelinImageManipulatorCallbacks.syvelinImageManipulatorOnTransformCallback(onTrasform);

		// zHeight sits just below the base's own z value. For example, a base zHeight of 0.5 gives
		// 0.499.
		Vector3 zeroPosition = Vector3.zero;
		zeroPosition.z = (_base.zHeight + (float)-0.001000000047497451);
		_zHeight = zeroPosition.z;
	}

    public void onDestroy()
    {
        _base.onDestroy();
    }
	
	private void onScreenChanged(float w ,float h)
	{
		update_presentation();
	}

	/// <summary>
	/// Copies the new layer to every non-null child and the base, so the children keep rendering on
	/// the same layer as the container.
	/// </summary>
	private void onLayerChanged(GameObject oObj,int previousLayer)
	{
        foreach ( syvelinIGui3dBaseController child in allItems)
        {
            if (child != null)
            {
                child.item.layer = oObj.layer;
            }
        }

        _base.item.layer = oObj.layer;
	}

	private void onSizeChanged(syvelinIGui3dItem oObj,Vector3 newSize,Vector3 previousSize)
	{
		update_presentation();
	}

	/// <summary>
	/// Applies the new transparency to every child and to the base item.
	/// </summary>
	private void onTransparencyChanged(float transparency)
	{
        foreach (syvelinIGui3dBaseController child in allItems)
        {
            if (child != null)
            {
                child.item.transparency = transparency;
            }
        }

        foreach (syvelinIGui3dBaseController child in _allItems)
        {
            child.item.transparency = transparency;
        }

        _base.item.transparency = transparency;
    }

	private void onGfxState(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
	{

	}

	/// <summary>
	/// In the plain layout, each child takes the base's full size at local z -0.01 and is updated,
	/// and the base scale is reset to 1. In the map layout, each child is scaled from its stored
	/// fractions.
	/// </summary>
	private void update_presentation()
    {
        if (_isMapComponents == false)
        {
            foreach (syvelinIGui3dBaseController child in allItems)
            {
                if (child != null)
                {
                    child.item.size = _base.item.size;
                    child.item.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
                    child.Update();
                }
            }

            _base.item.transform.localScale = new Vector3(1, 1, 1);
        }
        else 
        {

            // Map layout runs only when all three lists have the same length; otherwise the
            // children are left where they are.
            if (allItems.Count == allItemsPosition.Count && allItems.Count == allItemsSize.Count)
            {
                for (int p = 0; p < allItems.Count; p++)
                {
                    // Fractions are multiplied by the base size, and y is negated so positive
                    // values move downward. For example, with base size (400, 200), position
                    // (0.25, 0.5, -0.01) becomes (100, -100, -0.01) and size (0.5, 0.5) becomes
                    // (200, 100).
                    allItems[p].item.transform.localPosition = new Vector3(allItemsPosition[p].x * _base.item.size.x, -allItemsPosition[p].y * _base.item.size.y, allItemsPosition[p].z);
                    allItems[p].item.size = new Vector3(allItemsSize[p].x * _base.item.size.x, allItemsSize[p].y * _base.item.size.y);
                    allItems[p].Update();
                }
            }
        }
    }

    /// <summary>
    /// Plain children are made non-interactive and report their selections to the parent, so
    /// gestures on them move the whole container.
    /// </summary>
    public void addChildren(syvelinIGui3dBaseController children)
    {
        if (children != null)
        {
            allItems.Add(children);
            children.item.transform.parent = _base.item.transform;
            children.item.layer = _base.item.layer;
            children.item.isInteractive = false;
            children.item.selectable.onChildrenNotify += onParentNotify;
            children.item.selectable.parentNotify = true;
            update_presentation();
        }
    }

    /// <summary>
    /// Map children stay interactive and also notify the parent. Their position and size are stored
    /// so later layouts can rescale them.
    /// </summary>
    public void addChildren(syvelinIGui3dBaseController children, Vector3 position, Vector2 size)
    {
        if (children != null)
        {
            allItems.Add(children);
            _isMapComponents = true;
            children.item.transform.parent = _base.item.transform;
            children.item.layer = _base.item.layer;
            children.item.isInteractive = true;
            children.item.selectable.onChildrenNotify += onParentNotify;
            children.item.selectable.parentNotify = true;
            children.item.transform.localPosition = new Vector3(position.x * _base.item.size.x, -position.y * _base.item.size.y, position.z);
            children.item.size = new Vector3(size.x * _base.item.size.x, size.y * _base.item.size.y);
            allItemsPosition.Add(position);
            allItemsSize.Add(size);
            update_presentation();
        }
    }

    /// <summary>
    /// Destroys every child's game object after clearing its notify handlers, then starts all three
    /// lists afresh. _isMapComponents is left as it is.
    /// </summary>
    public void removeAllComponents()
    {
        foreach (syvelinIGui3dBaseController child in allItems)
        {
            if (child != null)
            {
                child.item.selectable.onChildrenNotify = null;
                UnityEngine.GameObject.Destroy(child.item.gameObject);
            }
        }

        _allItems = new List<syvelinIGui3dBaseController>();
        allItemsPosition = new List<Vector3>();
        allItemsSize = new List<Vector3>();
    }

    /// <summary>
    /// Forwards child selection events to the manipulator. Only a null manipulator stops this; the
    /// gesture flag is not checked here.
    /// </summary>
    private void onParentNotify(syvelinSelectionManager.SelectionData oData)
    {
        if (oManipulator != null)
            oManipulator.Parse(oData);
    }

    private void onStartMove(syvelinImageManipulatorCallbacks sender, Vector3 localScale, Quaternion rot, Vector3 position)
    {
    }

    /// <summary>
    /// Keeps the item's current z, so dragging only moves it within its depth plane.
    /// </summary>
    private void onMove(syvelinImageManipulatorCallbacks sender, Vector3 position)
    {
        if (_isZoomableAreaGesturable)
        {
            _base.item.animator.syvelinIAnimatorPosition.Stop();
            position.z = _base.item.transform.position.z;
            _base.item.transform.position = position;
        }
    }

    private void onStartTransform(syvelinImageManipulatorCallbacks sender, Vector3 localScale, Quaternion rot, Vector3 position)
    {
    }

    /// <summary>
    /// Applies scale, rotation and position from the gesture, but keeps the current z of both scale
    /// and position so depth stays fixed.
    /// </summary>
    private void onTrasform(syvelinImageManipulatorCallbacks sender, Vector3 localScale, Quaternion rot, Vector3 position)
    {
        if (_isZoomableAreaGesturable)
        {
            _base.item.animator.syvelinIAnimatorPosition.Stop();
            localScale.z = _base.item.transform.localScale.z;
            position.z = _base.item.transform.position.z;
            _base.item.transform.localScale = localScale;
            _base.item.transform.rotation = rot;
            _base.item.transform.position = position;
        }
    }
}
