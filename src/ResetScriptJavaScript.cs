/*
 * Holds MoveAirplane.reset true while a touch rests on this button, which pins the plane at its
 * start pose, and clears it when that touch ends on the button.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ResetScriptJavaScript : MonoBehaviour
{
	public MoveAirplane air;
	public Texture2D button1;
	public Texture2D button2;

	public void Start ()
	{
		guiTexture.texture = button1;
	}

	public void Update ()
	{
		Touch touch;
		{
			var touches = (Input.touches);
			int touchCount = touches.Length;
			for (int index=0; index<touchCount; ++index)
			{
				touch = touches[index];

				if (guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended)
				{
					guiTexture.texture = button2;
					MoveAirplane.reset = true;
					// The first touch found on the button decides the state for this frame.
					break;

				}else
				{
					if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
					{
						guiTexture.texture = button1;
						MoveAirplane.reset = false;
						break;
					}
				}
			}
		}

	}
}
