/// <summary>
/// Four bar shapes for a bar graph; Square is the zero default.
/// </summary>
public enum EBarGraphVisual
{
	Square,
	SquareIncrease,
	SquareDecrease,
	Circle
}
