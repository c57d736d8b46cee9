/// <summary>
/// Callbacks that receive the app's new height, width or screen orientation.
/// </summary>
public delegate void msScreenAppHeigthChange(float appHeight);
public delegate void msScreenAppWidthChange(float appWidth);
public delegate void msScreenOrientationChange(EMsScreenOrientation orientation);
