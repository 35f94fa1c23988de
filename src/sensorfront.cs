/*
 * Static flag that is 1 after any collider enters and 0 after any leaves; it is not a count.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class sensorfront : MonoBehaviour
{
	[HideInInspector][System.NonSerialized]public static int triggered;

	public void OnTriggerEnter (Collider other)
	{
		triggered = 1;
	}

	public void OnTriggerExit (Collider other)
	{
		triggered = 0;
	}
}
