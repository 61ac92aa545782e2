/*
 * Hides the cursor, then each frame rotates the object about Y and Z from two input axes times
 * speed.
 */
using System;
using UnityEngine;
[Serializable]
public class CharacterRotate : MonoBehaviour
{
	public virtual void Start()
	{
		Screen.showCursor = false;
	}

	public virtual void Update()
	{
		transform.Rotate(new Vector3(0.0f, Input.GetAxis("RotateX"), Input.GetAxis("RotateY")) * Time.deltaTime * speed);
	}

	public float speed;

	public CharacterRotate()
	{
		speed = 1.0f;
	}
}
