/// <summary>
/// Two values, Horizontal and Vertical, for a bar graph's orientation.
/// </summary>
public enum EBarGraphOrientation
{
	Horizontal,
	Vertical
}
