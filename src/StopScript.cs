/*
 * Sets the static StopBool that MoveAirplane reads to slow down, and shows button2 while the flag
 * is set.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class StopScript : MonoBehaviour
{
	public Texture2D button1;
	public Texture2D button2;
	[HideInInspector][System.NonSerialized]public static bool StopBool;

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

				// Only a Stationary touch sets the flag, not one still moving. Ending a touch on
				// the button clears it, and the last matching touch in the list wins.
				if (guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended && touch.phase == TouchPhase.Stationary)
				{
					guiTexture.texture = button2;
					StopBool = true;

				}else
				{
					if (guiTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
					{
						guiTexture.texture = button1;
						StopBool = false;
					}
				}
			}
		}

	}
}
