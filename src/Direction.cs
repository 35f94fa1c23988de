using UnityEngine;
using Boo.Lang;

/// <summary>
/// The steering wheel (direksiyon). A touch on it turns it to the touch's angle around its centre,
/// and MoveAirplane reads GetAngle() as the steering input.
/// </summary>
[System.Serializable]
public class Direction : MonoBehaviour
{
	public Texture2D wheel;
	// The wheel's place on screen, in GUI pixels from the top left.
	public Rect wheelRect;
	float angle;

	public void Update ()
	{
		Touch touch;
		{
			var touches = (Input.touches);
			int touchCount = touches.Length;
			for (int index=0; index<touchCount; ++index)
			{
				touch = touches[index];
				// Touch positions have y up.
				Vector2 p = new Vector2(touch.position.x, Screen.height - touch.position.y);

				if (wheelRect.Contains(p))
				{
					// Degrees from straight up, counter-clockwise positive, held within -90 to 90.
					// A touch that ends on the wheel lets it spring back to 0.
					if (!((touch.phase == TouchPhase.Ended)))
						angle = Mathf.Clamp(Mathf.Atan2(wheelRect.center.x - p.x, wheelRect.center.y - p.y) * Mathf.Rad2Deg, -90, 90);
					else
						angle = 0;
				}
			}
		}
	}

	public void OnGUI ()
	{
		Matrix4x4 m = GUI.matrix;
		// RotateAroundPivot turns clockwise on screen, so the wheel turns by the negative angle.
		GUIUtility.RotateAroundPivot(-angle, wheelRect.center);
		GUI.DrawTexture(wheelRect, wheel);
		GUI.matrix = m;
	}

	public float GetAngle ()
	{
		return angle;
	}
}
