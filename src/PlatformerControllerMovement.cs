using UnityEngine;

[System.Serializable]
public class PlatformerControllerMovement
{
	// Momentum eases toward the input times walkSpeed or runSpeed; above 0.7 counts as running,
	// and Update caps it at ±1.25.
	public float walkSpeed = 0.6f;
	public float runSpeed = 1.5f;

	public float inAirControlAcceleration = 1.0f;

	public float gravity = 20.0f;
	public float maxFallSpeed = 20.0f;

	public float speedSmoothing = 10.0f;
	public float rotationSmoothing = 10.0f;

	public Vector3 direction = Vector3.zero;
	public float verticalSpeed = 0.0f;
	public float speed = 0.0f;
	public float momentum = 0.0f;
	public bool isMoving = false;
	public CollisionFlags collisionFlags;
	public Vector3 velocity;
	public Vector3 inAirVelocity = Vector3.zero;
	public float hangTime = 0.0f;
}
