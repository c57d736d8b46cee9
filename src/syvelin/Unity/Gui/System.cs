namespace syvelin.Unity.Gui
{
	//! The Gui's shared state: its skin and its main camera, made on first use.
	public static class System
	{
		public static syvelinGuiSkin		skin			{ get { return _skin ?? (_skin = new syvelinGuiSkin()); } }
		public static syvelinGuiCamera		mainCamera		{ get { return _mainCamera ?? (_mainCamera = new syvelinGuiCamera()); } }

		//! A new editor of a timer event.
		public static syvelinIGui3dEventProController CreateEvent()
		{
			return syvelinGui3dEveControls.Widget<syvelinGui3dEventProController>(null, "_event");
		}

		private static syvelinGuiSkin		_skin;
		private static syvelinGuiCamera		_mainCamera;
	}
}
