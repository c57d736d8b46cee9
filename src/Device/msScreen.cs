/*
 * Keeps the app-wide screen settings as static state: the requested orientation, a forced flag, a
 * map-style flag, an alignment mode and three change callbacks. Init stores the orientation,
 * snapshots the camera's world delta, hooks UpdateScreen to the system screen-change callback and
 * applies the orientation through SetOrientation. SetOrientation turns an EMsScreenOrientation
 * into Unity autorotate flags and a Screen.orientation value. UpdateScreen, which msScreenUpdater
 * also calls when it sees the size or orientation change, reapplies the orientation in map style
 * and then notifies the callbacks. The size properties read the safe area live on every call and
 * scale it by the main camera's pixelSize.
 */
using UnityEngine;

//! \~japanese  @brief   displayの向きを定義
//! \~english  @brief   Define the direction of the display
//! \~chinese  @brief   指定显示方向
public enum EMsScreenOrientation
{
    //! \~english  Not Defined
    //! \~chinese  未定义
    Unknown,
    //! \~english  Portrait
    //! \~chinese  纵向竖置
    Portrait,
    //! \~english  Portrait (upside down)
    //! \~chinese  纵向竖置（倒置）
    PortraitUpsideDown,
    //! \~english  Landscape(left)
    //! \~chinese  横向（左侧竖置）
    LandscapeLeft,
    //! \~english  Landscape(right)
    //! \~chinese  横向（右侧竖置）
    LandscapeRight,
    //! \~english  Automatically change
    //! \~chinese  自动切换
    AutoRotation,
    //! \~english  Portrait (both directions)
    //! \~chinese  纵向（正反两个方向）
    Eve,
};

//! \~japanese  @brief   全アプリケーションで使用する画面サイズを管理する
//! \~english  @brief   Manage the screen size to use in all the application
//! \~chinese  @brief   管理 屏幕尺寸，用于全部app
public static class msScreen
{
    /// <summary>
    /// Stays Vector2.zero until Init replaces it, so Delta on a handheld device returns zero before
    /// Init runs.
    /// </summary>
    static private Vector2 _delta = Vector2.zero;
    static private bool _isMapStyle = false;
    /// <summary>
    /// Only SetAlignmentMode changes this and only AlignmentMode reads it; nothing else in this
    /// class uses it.
    /// </summary>
    static syvelinAlignUtility.EMode _alignmentMode = syvelinAlignUtility.EMode.Center;

	public static float AppHeight
	{
		get 
		{
		    // The safe-area height in pixels is multiplied by the camera's pixelSize.y; nothing is
		    // cached, so the value follows rotation at once.
		    return Screen.safeArea.height * syvelin.Unity.Gui.System.mainCamera.pixelSize.y;
		}
	}
	public static float AppWidth
	{
		get
		{
		    return Screen.safeArea.width * syvelin.Unity.Gui.System.mainCamera.pixelSize.x;
		}
	}

	public static float SafeAreaDeltaHeight
	{
		get
		{
			// Half the vertical inset, scaled: with Screen.height 2436 and safeArea.height 2202
			// this is (2436 - 2202) / 2 = 117 times pixelSize.y. Screen.height is an int but
			// safeArea.height is a float, so an odd difference such as 235 gives 117.5 rather than
			// truncating.
			return ((Screen.height - Screen.safeArea.height) / 2) * syvelin.Unity.Gui.System.mainCamera.pixelSize.y;
		}
	}
	public static float SafeAreaDeltaWidth
	{
		get
		{
			return ((Screen.width - Screen.safeArea.width) / 2) * syvelin.Unity.Gui.System.mainCamera.pixelSize.x;
		}
	}

	public static float SafeBarTopSize
	{
		get
		{
			// In either landscape orientation the top bar counts as 0 and SafeBarBottomSize takes
			// the whole vertical inset; the other orientations split the inset evenly between top
			// and bottom.
			if (Screen.orientation == ScreenOrientation.LandscapeLeft || 
				Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				return 0;
			}
			return ((Screen.height - Screen.safeArea.height) / 2) * syvelin.Unity.Gui.System.mainCamera.pixelSize.y;
		}
	}

	public static float SafeBarBottomSize
	{
		get
		{
			if (Screen.orientation == ScreenOrientation.LandscapeLeft ||
				Screen.orientation == ScreenOrientation.LandscapeRight)
			{
				// The difference is not halved here, so with a 40-pixel inset the bottom bar is 40
				// times pixelSize.y while the top stays 0.
				return ((Screen.height - Screen.safeArea.height) ) * syvelin.Unity.Gui.System.mainCamera.pixelSize.y;
			}
			return ((Screen.height - Screen.safeArea.height) / 2) * syvelin.Unity.Gui.System.mainCamera.pixelSize.y;
		}
    }

    public static syvelinAlignUtility.EMode AlignmentMode
    {
        get { return _alignmentMode; }
    }

    public static void SetAlignmentMode(syvelinAlignUtility.EMode alignmentMode)
    {
        _alignmentMode = alignmentMode;
    }

	//! \~japanese  @brief   AppHeight or AppWidht が変換があった場合にcallback
	//! \~english  @brief   Callback if AppHeight or AppWidht is converted
	//! \~chinese  @brief   当AppHeight或AppWidth发生变化时执行回调
	static public msScreenAppHeigthChange onAppHeigthChange
	{
		get
		{ 
			return _onAppHeigthChange;
		}
        set
        { 
            _onAppHeigthChange = value; 
        }
    }
    /// <summary>
    /// All three callback fields start null, and UpdateScreen checks each one for null before
    /// invoking it. Assigning through a property replaces the stored delegate, while += on the
    /// property combines the handlers through get and then set.
    /// </summary>
    static private msScreenAppHeigthChange _onAppHeigthChange = null;

	static public msScreenAppWidthChange onAppWidthChange
	{
		get
		{ 
			return _onAppWidthChange;
		}
		set
		{ 
			_onAppWidthChange = value; 
		}
	}
	static private msScreenAppWidthChange _onAppWidthChange = null;

	static public msScreenOrientationChange onScreenOrientationChange
	{
		get
		{ 
			return _onScreenOrientationChange;
		}
		set
		{ 
			_onScreenOrientationChange = value; 
		}
	}
    static private msScreenOrientationChange _onScreenOrientationChange = null;

    //! \~japanese  @brief   初期化
    //! \param [in]     orientation 初期の向き
    //! \~english  @brief   Initialization
    //! \param [in]     orientation initial orientation
    //! \~chinese  @brief   初始化
    //! \param [in]     orientation 初始方向
    static public void Init( EMsScreenOrientation orientation , bool isForced, bool fullScreen = false)
    {
        // _isForced is only stored here and exposed through IsForced; this class does not act on
        // it.
        _eOrientation = orientation;
        _isForced = isForced;

        // The world delta is captured once, and handheld devices keep seeing this snapshot through
        // Delta even after the screen changes.
        _delta = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;

        // Each call to Init adds another handler, so calling Init twice makes every screen-change
        // notification run UpdateScreen twice.
        syvelin.Unity.syvelinSystem.onScreenChangedCallback += () =>
        {
            UpdateScreen();
        };
                
        // If IsMapStyle is already true, the requested orientation is recorded but all four
        // rotations are enabled instead.
        SetOrientation( _eOrientation );
    }

    //! \~japanese  @brief   現在の画面の向きを返す
    //! \~english  @brief   Returns the orientation of the current screen
    //! \~chinese  @brief   返回 当前画面方向
	static public EMsScreenOrientation orientation
    {
        get{ return _eOrientation; }
    }
    static private EMsScreenOrientation     _eOrientation;
    
    //! \~japanese  @brief   適用している縦解像度を返す
    //! \~english  @brief   Returns the applied vertical resolution
    //! \~chinese  @brief   返回 适用该方向的纵向分辨率
	static public int Height
    {
		get { return Screen.height; } 
    }

    //! \~japanese  @brief   適用している横解像度を返す
    //! \~english  @brief   Returns the applied lateral resolution
    //! \~chinese  @brief   返回 适用该方向的横向分辨率
	static public int Width
    {
		get { return Screen.width; } 
    }

    //! \~japanese  @brief   World領域の座標を返す
    //! \~english  @brief   returns the coordinates of the World area
    //! \~chinese  @brief   返回 世界坐标 Vector2( x, y )
	static public Vector2 Delta
    {
        get
        {
		    // On non-handheld devices the camera's live value is returned. On handheld devices it
		    // is the value stored by Init.
		    if (SystemInfo.deviceType != DeviceType.Handheld)
		    {
		        return syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
		    }

		    return _delta;
        }
    }

	static public EMsScreenOrientation ToEMsScreenOrientation(ScreenOrientation orientation)
    {
        switch ( orientation )
        {
			case ScreenOrientation.AutoRotation:		return EMsScreenOrientation.AutoRotation;
			case ScreenOrientation.LandscapeLeft:		return EMsScreenOrientation.LandscapeLeft;
			case ScreenOrientation.LandscapeRight:		return EMsScreenOrientation.LandscapeRight;
			case ScreenOrientation.Portrait:			return EMsScreenOrientation.Portrait;
			case ScreenOrientation.PortraitUpsideDown:	return EMsScreenOrientation.PortraitUpsideDown;

			// Unity's Unknown and any other value become Unknown; this overload never returns Eve.
			default:									return EMsScreenOrientation.Unknown;
        }
    }
	static public EMsScreenOrientation ToEMsScreenOrientation( string orientation )
	{
		switch( orientation )
		{
		// Both the digit and the enum name are accepted, and matching is exact, so "portrait", "
		// 1" or null all fall through to Unknown.
		case "4":
		case "AutoRotation":		return EMsScreenOrientation.AutoRotation;
		case "1":
		case "LandscapeLeft":		return EMsScreenOrientation.LandscapeLeft;
		case "2":
		case "LandscapeRight":		return EMsScreenOrientation.LandscapeRight;
		case "0":
		case "Portrait":			return EMsScreenOrientation.Portrait;
		case "3":
		case "PortraitUpsideDown":		return EMsScreenOrientation.PortraitUpsideDown;

		default:									return EMsScreenOrientation.Unknown;
		}
	}
	static public ScreenOrientation ToUnityScreenOrientation( EMsScreenOrientation orientation )
	{
		switch( orientation )
		{
			case EMsScreenOrientation.AutoRotation:		return ScreenOrientation.AutoRotation;
			case EMsScreenOrientation.LandscapeLeft:	return ScreenOrientation.LandscapeLeft;
			case EMsScreenOrientation.LandscapeRight:	return ScreenOrientation.LandscapeRight;
			case EMsScreenOrientation.Portrait:			return ScreenOrientation.Portrait;
			case EMsScreenOrientation.PortraitUpsideDown:	return ScreenOrientation.PortraitUpsideDown;
			// Eve and Unknown both become ScreenOrientation.Unknown, so Eve does not survive a
			// round trip through these converters.
			default:								return ScreenOrientation.Unknown;
		}
	}
    //! \~japanese  @brief   画面の向きを設定
    //! \~english  @brief   Set the screen orientation
    //! \~chinese  @brief   设置 界面方向
    static public void SetOrientation(EMsScreenOrientation orientation)
    {
		// The orientation is recorded before the map-style check, so the orientation property
		// reports the requested value even when map style overrides the device settings.
		_eOrientation = orientation;

		if (IsMapStyle == false)
        {
			switch(orientation)
			{
			// Unknown stores the value but leaves the Unity autorotate flags and
			// Screen.orientation untouched.
			case EMsScreenOrientation.Unknown:
				break;

			case EMsScreenOrientation.AutoRotation:
				Screen.autorotateToPortrait			= true;
		        Screen.autorotateToPortraitUpsideDown=true;
		        Screen.autorotateToLandscapeLeft	= true;
		        Screen.autorotateToLandscapeRight	= true;
				Screen.orientation = ScreenOrientation.AutoRotation;
				break;

			case EMsScreenOrientation.LandscapeLeft:
		        Screen.autorotateToPortrait			= false;
		        Screen.autorotateToPortraitUpsideDown=false;
		        Screen.autorotateToLandscapeLeft	= true;
		        Screen.autorotateToLandscapeRight	= false;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;

			case EMsScreenOrientation.LandscapeRight:
				Screen.autorotateToPortrait			= false;
				Screen.autorotateToPortraitUpsideDown=false;
				Screen.autorotateToLandscapeLeft	= false;
				Screen.autorotateToLandscapeRight	= true;
				Screen.orientation = ScreenOrientation.LandscapeRight;
				break;

			case EMsScreenOrientation.Portrait:
				Screen.autorotateToPortrait			= true;
				Screen.autorotateToPortraitUpsideDown=false;
				Screen.autorotateToLandscapeLeft	= false;
				Screen.autorotateToLandscapeRight	= false;
				Screen.orientation = ScreenOrientation.Portrait;
				break;
			case EMsScreenOrientation.PortraitUpsideDown:
				Screen.autorotateToPortrait			= false;
				Screen.autorotateToPortraitUpsideDown=true;
				Screen.autorotateToLandscapeLeft	= false;
				Screen.autorotateToLandscapeRight	= false;
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				break;

            // Eve allows auto-rotation between the two portrait directions only, by setting
            // Screen.orientation to AutoRotation with both landscape flags off.
            case EMsScreenOrientation.Eve:
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = true;
                Screen.autorotateToLandscapeLeft = false;
                Screen.autorotateToLandscapeRight = false;
                Screen.orientation = ScreenOrientation.AutoRotation;
                break;
            }
        }
        else
        {
            {
                // Map style ignores the argument and enables all four directions with
                // auto-rotation.
                Screen.autorotateToPortrait = true;
                Screen.autorotateToPortraitUpsideDown = true;
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.orientation = ScreenOrientation.AutoRotation;
            }
        }
    }

	static public bool IsForced
	{
		get
		{ 
			return _isForced;
		}
	}
	static private bool _isForced = false;

    static public bool IsMapStyle
    {
        set
        {
            _isMapStyle = value;
        }
		get
		{
			return _isMapStyle;
		}
    }

    static public void UpdateScreen()
    {
		// Derived from Unity's current orientation, so ori is never Eve.
		EMsScreenOrientation ori = ToEMsScreenOrientation(Screen.orientation);

        // In map style, passing ori to SetOrientation overwrites _eOrientation with the current
        // orientation. Outside map style the stored orientation and the Unity settings are left
        // unchanged.
        if (_isMapStyle == true)
        {
			SetOrientation(ori);
		}

		// The callbacks fire in the order height, width, orientation, each with a freshly computed
		// value. All three fire on every call, even when only one quantity changed.
		if (_onAppHeigthChange != null)
		{
			_onAppHeigthChange(AppHeight);
		}

		if (_onAppWidthChange != null)
		{
			_onAppWidthChange(AppWidth);
		}

		if (_onScreenOrientationChange != null)
		{
			_onScreenOrientationChange(ori);
		}
    }
}
