/*
 * Holds the skin values that the Gui reads through System.skin, which makes one instance on first
 * use and hands out the same one afterwards. Each instance builds its two materials from shaders
 * looked up by name, and a 1x1 background texture, when it is constructed. Nothing outside can
 * change any value, and eSkin stays Eve.
 */
using UnityEngine;
using syvelin.Unity.Gui.Skin.Pro;

namespace syvelin.Unity.Gui
{
	//! The Eve skin: the mesh materials and the Eve colours.
	public class syvelinGuiSkin
	{
		public syvelinEGui3dSkinPro		eSkin						{ get { return _eSkin; } }
		public Material					rgbaUvMaterial				{ get { return _rgbaUvMaterial; } }
		public Material					rgbaUvStencil1Material		{ get { return _rgbaUvStencil1Material; } }
		public Color					selectionColor				{ get { return _selectionColor; } }
		public Color					eveSelectionColor			{ get { return _eveSelectionColor; } }
		public Color					eveBackgroundColorA			{ get { return _eveBackgroundColorA; } }
		public Color					eveBackgroundColorB			{ get { return _eveBackgroundColorB; } }
		public Texture2D				eveBackgroundTexture		{ get { return _eveBackgroundTexture; } }

		private syvelinEGui3dSkinPro	_eSkin						= syvelinEGui3dSkinPro.Eve;
		private Material				_rgbaUvMaterial				= new Material(Shader.Find("syvelin/rgbaUv"));
		private Material				_rgbaUvStencil1Material		= new Material(Shader.Find("syvelin/rgbaUvStencil1"));
		/// <summary>
		/// Color32 channels of 0-255 become Color's 0-1 range, e.g. 150 becomes about 0.59.
		/// </summary>
		private Color					_selectionColor				= new Color32(0, 150, 255, 255);
		private Color					_eveSelectionColor			= new Color32(255, 140, 0, 255);
		private Color					_eveBackgroundColorA		= new Color32(40, 44, 52, 255);
		private Color					_eveBackgroundColorB		= new Color32(30, 33, 40, 255);
		private Texture2D				_eveBackgroundTexture		= new Texture2D(1, 1);
	}
}
