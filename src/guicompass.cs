/*
 * Draws a compass strip that slides sideways inside an 80x48 clipping group, drawn before the
 * background image, near the bottom centre of the screen.
 */
using UnityEngine;

public class guicompass : MonoBehaviour {
	public GUISkin mainskin;
	public Texture2D bgImage;
	public Texture2D fgImage;
	public int compass = -95;
	public float eksiHeight = 25;
	public virtual void OnGUI ()
	{
		GUI.skin = mainskin;
		// Each degree moves the strip half a pixel: an angle of 0 gives -185, and 360 gives -5.
		compass = (int)((360 - MoveAirplane.airplaneangley) * (-0.5f) - 5);
		GUI.BeginGroup(new Rect((Screen.width/2)+100,Screen.height-eksiHeight,256,256));
		GUI.BeginGroup(new Rect((24),(40),80,48));
		GUI.Label(new Rect(compass,0,512,512),fgImage);
		GUI.EndGroup();
        GUI.Label(new Rect(0,0,128,128),bgImage);
		GUI.EndGroup();
	}
}
