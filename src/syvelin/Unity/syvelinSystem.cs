using UnityEngine;

namespace syvelin.Unity
{
	public static class syvelinSystem
	{
		//! Raised when the screen's size or orientation changes.
		public static System.Action onScreenChangedCallback { get { return _onScreenChangedCallback; } set { _onScreenChangedCallback = value; } }

		private static System.Action _onScreenChangedCallback;
		private static int _width;
		private static int _height;
		private static ScreenOrientation _orientation;

		//! Called once a frame: raises onScreenChangedCallback when the screen has changed since the last call.
		public static void Update()
		{
			if (_width == Screen.width && _height == Screen.height && _orientation == Screen.orientation)
				return;
			bool changed = _width != 0;
			_width = Screen.width;
			_height = Screen.height;
			_orientation = Screen.orientation;
			if (changed && _onScreenChangedCallback != null)
				_onScreenChangedCallback();
		}
	}
}
