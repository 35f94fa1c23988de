/*
 * Sets the static ground flag while a collider is inside this trigger, turning the Plane-tagged
 * rigidbody's physics on at contact and back to kinematic on leaving.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class groundtrigger : MonoBehaviour
{
	[HideInInspector][System.NonSerialized]public static int triggered;

	public void Start ()
	{
		triggered = 0;
	}

	public void OnTriggerEnter (Collider other)
	{
		triggered = 1;
		GameObject.FindGameObjectWithTag("Plane").rigidbody.isKinematic = false;
	}

	public void OnTriggerExit (Collider other)
	{
		triggered = 0;
		GameObject.FindGameObjectWithTag("Plane").rigidbody.isKinematic = true;
	}
}
