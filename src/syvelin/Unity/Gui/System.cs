namespace syvelin.Unity.Gui
{
	//! The Gui's shared state: its skin and its main camera, made on first use.
	public static class System
	{
		public static syvelinGuiSkin		skin			{ get { return _skin ?? (_skin = new syvelinGuiSkin()); } }
		public static syvelinGuiCamera		mainCamera		{ get { return _mainCamera ?? (_mainCamera = new syvelinGuiCamera()); } }

		//! Shows a pop-up (made hidden by msFactory.CreatePopUp) over the page.
		public static void					ShowLayerPopUp(syvelinIGui3dBaseController popUp) { popUp.item.gameObject.SetActive(true); }
		//! The pop-up goes with its close; no layer of its own is left to hide.
		public static void					HideLayerPopUp() { }

		//! A new editor of a timer event.
		public static syvelinIGui3dEventProController CreateEvent()
		{
			return syvelinGui3dEveControls.Widget<syvelinGui3dEventProController>(null, "_event");
		}

		private static syvelinGuiSkin		_skin;
		private static syvelinGuiCamera		_mainCamera;
	}
}
