using UnityEngine;

namespace syvelin.Unity.Gui
{
	//! The Gui's orthographic camera, at z = -110 looking along +z: behind everything that the code places
	//! (the notification viewer at z -99, the message box 1 in front of the camera).
	public class syvelinGuiCamera
	{
		public Camera					camera						{ get { return _camera; } }
		//! World units per screen pixel.
		public Vector2					pixelSize					{ get { return world(1, 1); } }
		//! World size of the whole screen.
		public Vector2					worldViewDelta				{ get { return world(Screen.width, Screen.height); } }

		private Camera					_camera;

		public syvelinGuiCamera()
		{
			GameObject					obj = new GameObject("syvelinGuiCamera");
			obj.transform.position		= new Vector3(0, 0, -110);
			_camera						= obj.AddComponent<Camera>();
			_camera.orthographic		= true;
		}

		private Vector2 world(float x, float y)
		{
			return _camera.ScreenToWorldPoint(new Vector3(x, y)) - _camera.ScreenToWorldPoint(Vector3.zero);
		}
	}
}
