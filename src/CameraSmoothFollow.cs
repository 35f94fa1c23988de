using UnityEngine;

/*
This camera smoothes out rotation around the y-axis and height.
Horizontal Distance to the target is always fixed.

There are many different ways to smooth the rotation but doing it this way gives you a lot of control over how the camera behaves.

For every of those smoothed values we calculate the wanted value and the current value.
Then we smooth it using the Lerp function.
Then we apply the smoothed values to the transform's position.
*/

// Place the script in the Camera-Control group in the component menu
[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class CameraSmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	/// <summary>
	/// Damping times Time.deltaTime is the Lerp fraction. At 2 and 60 fps, each frame closes about
	/// 3% of the gap.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	void LateUpdate () {
		// The target is looked up by the "Plane" tag every frame instead of being kept from the
		// Inspector. If no object has that tag (the plane has crashed), the camera stays where it is.
		var plane = GameObject.FindGameObjectWithTag("Plane");
		if (plane == null) return;
		target = plane.transform;
	
		// Calculate the current rotation angles
		var wantedRotationAngle = target.eulerAngles.y;
		// Only yaw and height follow the target. The target's pitch and roll never move the
		// camera.
		var wantedHeight = target.position.y + height;
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// With yaw 0 and distance 10, the camera sits 10 units along -z from the target before its
		// height is replaced.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);
	}
}
