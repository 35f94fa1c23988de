using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class camsmoothfollow2 : MonoBehaviour
{
	public Transform target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;

	public void Update ()
	{
		// A destroyed target (the plane after a crash) reads as null; the camera then stays where it is.
		if (target == null) return;
		// The wanted point is height above and distance behind the target in its local space, so
		// it turns with the target.
		Vector3 wantedPosition = target.TransformPoint(0,height,-distance);
		// At damping 5 and 60 fps, each frame moves about 8% of the gap.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

		if (smoothRotation)
		{
			Quaternion wantedRotation = Quaternion.LookRotation((target.position - transform.position), target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}else
		{
			transform.LookAt(target, target.up);
		}
	}
}
