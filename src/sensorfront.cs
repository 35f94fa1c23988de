using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class sensorfront : MonoBehaviour
{
	/// <summary>
	/// This is 1 while touching a collider. Leaving any overlapped collider resets it to 0.
	/// </summary>
	[HideInInspector][System.NonSerialized]public static int c;

	public void OnTriggerEnter (Collider other)
	{
		c = 1;
	}

	public void OnTriggerExit (Collider other)
	{
		c = 0;
	}
}
