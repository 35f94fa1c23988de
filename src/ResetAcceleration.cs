/*
 * Tapping this GUI texture records the current accelerometer reading as MoveAirplane's zero tilt
 * and shows a notice on the text tagged FPS.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ResetAcceleration : MonoBehaviour
{
	public GUIText textGUI;

	public void Start ()
	{
		textGUI = GameObject.FindGameObjectWithTag("FPS").GetComponent(typeof(GUIText)) as GUIText;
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

				// Only the Began phase matches, so holding a finger down does not keep
				// re-recording the baseline.
				if (guiTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended && touch.phase == TouchPhase.Began)
				{
					MoveAirplane.ilkPozisyonX = Input.acceleration.x;
					MoveAirplane.ilkPozisyonY = Input.acceleration.y;
					textGUI.text = "Reset Sensor";
				}
			}
		}

	}
}
