/*
 * Loads scene 1 while the Start button is held, and quits on Escape.
 */
using System;
using UnityEngine;
[Serializable, RequireComponent(typeof(CharacterController))]
public class StartGame : MonoBehaviour
{
	public virtual void FixedUpdate()
	{
		if (Input.GetButton("Start"))
			Application.LoadLevel(1);
		if (Input.GetButton("Escape"))
			Application.Quit();
	}
}
