/*
 * Spins the object about its Y axis at 15 degrees per second.
 */
using System;
using UnityEngine;
[Serializable]
public class MoebiusSpin : MonoBehaviour
{
	public virtual void Update()
	{
		transform.Rotate(0.0f, 15.0f * Time.deltaTime, 0.0f);
	}
}
