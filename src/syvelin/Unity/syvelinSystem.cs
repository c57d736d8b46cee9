namespace syvelin.Unity
{
	public static class syvelinSystem
	{
		//! Raised when the screen's size or orientation changes.
		public static System.Action onScreenChangedCallback { get { return _onScreenChangedCallback; } set { _onScreenChangedCallback = value; } }

		private static System.Action _onScreenChangedCallback;
	}
}
