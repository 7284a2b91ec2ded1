/*
 * Loads the scene named in PlayerPrefs under TO_LOAD, defaulting to MainMenu, asynchronously while
 * updating a progress label and bar each frame. An optional second label shows a trail of the
 * scenes loaded through this screen, which persists across loads in a static string.
 */
using UnityEngine;
using System.Collections;
using System;

public class LoadingScene : MonoBehaviour
{
	public static string SceneToLoad = string.Empty;

	public static string debugger = string.Empty;

	public TextMesh completion;

	public TextMesh completionCena;

	public GameObject completionBar;

	private float percent = 0.0F;

	private static float lastPercent;

	public float maxXScale = 32;

	IEnumerator Start()
	{
		// Forces a garbage collection half a second in, while the load is running.
		Invoke( "Garbage", 0.5F );

		lastPercent = 0.0F;
		
		this.transform.ScreenPlacement(ScreenPosition.LowerMiddle);

		SceneToLoad = PlayerPrefs.GetString( "TO_LOAD" );

        if (SceneToLoad == null || SceneToLoad == string.Empty)
        {
        	SceneToLoad = "MainMenu";
        }

		if (completionCena != null) 
		{
            debugger = debugger + "->" + SceneToLoad;
            completionCena.text = debugger;
		}

		AsyncOperation async = Application.LoadLevelAsync( SceneToLoad );
		
		while(!async.isDone)
		{
			percent = async.progress;

			// If progress ever drops, it is held at its previous value so the bar never shrinks;
			// lastPercent is reset above for each load.
			percent = ( percent < lastPercent ) ? lastPercent : percent;

			completion.text = "LOADING ... " + (int)(percent * 100F) + " %";
	
			// Example: progress 0.45 shows "LOADING ... 45 %" and, with the default maxXScale,
			// scales the bar to 32 × 0.45 = 14.4.
			float actualScale = maxXScale * percent;
			completionBar.transform.localScale = new Vector3(actualScale, 1.5F, 1);
			lastPercent = percent;
			yield return null;
		}
		
		yield return async;		
	}

	void Garbage()
	{
		GC.Collect();
	}
}
