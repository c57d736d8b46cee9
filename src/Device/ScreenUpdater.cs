/*
 * Each frame, compares cached screen width, height and orientation with the live values and calls
 * msScreen.UpdateScreen once when any of them differs.
 */
using UnityEngine;

public class msScreenUpdater : MonoBehaviour 
{
	private int resolutionX;
	private int resolutionY;

	private ScreenOrientation actualScreenOrientation;

	// Use this for initialization
	void Awake()
	{
		// Seeding the cache here keeps the first Update from reporting a change.
		resolutionX = Screen.width;
		resolutionY = Screen.height;
		actualScreenOrientation = Screen.orientation;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(resolutionX != Screen.width || resolutionY != Screen.height || actualScreenOrientation != Screen.orientation)
		{
			Debug.Log("Screen changed !!");
			msScreen.UpdateScreen();
			// The cache is refreshed after the call, so one change is reported once rather than
			// every frame.
			resolutionX = Screen.width;
			resolutionY = Screen.height;
			actualScreenOrientation = Screen.orientation;
		}
	}
}
