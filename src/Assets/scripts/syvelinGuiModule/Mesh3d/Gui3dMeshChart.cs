/*
 * Holds one chart point: x, y, a name and a color.
 */
using UnityEngine;


public class syvelinGui3dMeshChartData
{
	public float					x							= 0;
	public float					y							= 0;
	public string					name						= "";
	public Color					color						= Color.white;
}
