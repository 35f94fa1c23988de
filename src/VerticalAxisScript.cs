/*
 * Provides on-screen pitch buttons. Axis is 1 while a touch rests on the Up-tagged texture, -1 on
 * the Down-tagged one, and 0 when a touch ends on either. MoveAirplane negates Axis and disables
 * this script in tilt mode.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class VerticalAxisScript : MonoBehaviour
{
	public Texture2D button1_1;
	public Texture2D button2_1;
	public Texture2D button1_2;
	public Texture2D button2_2;
	GUITexture upTexture;
	GUITexture downTexture;
	[HideInInspector][System.NonSerialized]public static float Axis;

	public void Start ()
	{
		upTexture = GameObject.FindGameObjectWithTag("Up").GetComponent(typeof(GUITexture)) as GUITexture;
		downTexture = GameObject.FindGameObjectWithTag("Down").GetComponent(typeof(GUITexture)) as GUITexture;
		upTexture.texture = button1_1;
		downTexture.texture = button1_2;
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

				// Each touch is tested against both buttons with the down check last, so with
				// several touches the last match in the list sets Axis.
				if (upTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended && touch.phase == TouchPhase.Stationary)
				{
					upTexture.texture = button2_1;
					Axis = 1;

				}else
				{
					if (upTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
					{
						upTexture.texture = button1_1;
						Axis = 0;
					}
				}
				if (downTexture.HitTest(touch.position) && touch.phase != TouchPhase.Ended && touch.phase == TouchPhase.Stationary)
				{
					downTexture.texture = button2_2;
					Axis = -1;

				}else
				{
					if (downTexture.HitTest(touch.position) && touch.phase == TouchPhase.Ended)
					{
						downTexture.texture = button1_2;
						Axis = 0;
					}
				}
			}
		}

	}
}
