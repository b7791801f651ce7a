/******************************************
*
*	FPS.cs
*	Write FPS to a GUIText.
*	
*	GuiText + script + assign
*
*******************************************/
using UnityEngine;

public class FPS : MonoBehaviour {
 
	public float updateInterval = 0.5f;
 
	private float accum;
	private int frames;
	private float timeleft;
 
	public virtual void Start (){
		if( !guiText )	{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
 
	public virtual void Update () {
		timeleft -= Time.deltaTime;
		// Each frame adds its instant rate scaled by timeScale, so the shown value is the mean of
		// per-frame rates, e.g. thirty frames at 60 fps add 1800 and display 1800/30 = 60.00.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Once updateInterval has run out, the average is written and both sums restart.
		if(timeleft <= 0.0f){
			guiText.text = ""+(accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
