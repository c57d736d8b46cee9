/*
 * Lists the skins; syvelinGuiSkin sets and keeps the first, Eve.
 */
namespace syvelin.Unity.Gui.Skin.Pro
{
	public enum syvelinEGui3dSkinPro
	{
		Eve,
		Daltenia,
		GalteNex,
		Cysanex_i,
		MIM1000,
		VelneNix,
		airHome,
		SmartFountain
	}
}
