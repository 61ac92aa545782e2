/*
 * Wanders a CharacterController around a rectangular area with gravity. Every 51 physics steps it
 * picks a new direction: back toward the area when outside its x or z bounds, otherwise one of
 * four directions or standing still at random. The direction is turned into world space and scaled
 * by speed, while downward speed keeps building each step until the next choice resets it.
 */
using System;
using UnityEngine;
[Serializable, RequireComponent(typeof(CharacterController))]
public class EnemyMover : MonoBehaviour
{
	public virtual void FixedUpdate()
	{
		if (timer > 50)
		{
			if (transform.position.x > 445.0f)
			{
				leftRight = -1;
				upDown = 0;
			}
			else if (transform.position.x < 360.0f)
			{
				leftRight = 1;
				upDown = 0;
			}
			else if (transform.position.z > 30.0f)
			{
				upDown = -1;
				leftRight = 0;
			}
			else if (transform.position.z < (-20.0f))
			{
				upDown = 1;
				leftRight = 0;
			}
			else
			{
				// The integer Range excludes 5, so values 0 to 3 pick a direction and 4 stops.
				int enemyMove = UnityEngine.Random.Range(0, 5);
				switch (enemyMove)
				{
					case 0:
					{
						leftRight = -1;
						upDown = 0;
						break;
					}

					case 1:
					{
						leftRight = 1;
						upDown = 0;
						break;
					}

					case 2:
					{
						upDown = -1;
						leftRight = 0;
						break;
					}

					case 3:
					{
						upDown = 1;
						leftRight = 0;
						break;
					}

					default:
					{
						upDown = 0;
						leftRight = 0;
						break;
					}
				}
			}

			moveDirection = new Vector3(leftRight, 0.0f, upDown);
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			timer = 0;
		}

		moveDirection.y -= gravity * Time.deltaTime;
		CharacterController controller =
			(CharacterController)GetComponent(typeof(CharacterController));
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		grounded = (flags & CollisionFlags.CollidedBelow) != 0;
		timer++;
	}

	public float speed;
	public float jumpSpeed;
	public float gravity;
	public float upDown;
	public float leftRight;
	public int timer;
	private Vector3 moveDirection;
	private bool grounded;

	public EnemyMover()
	{
		speed = 6.0f;
		jumpSpeed = 8.0f;
		gravity = 20.0f;
		// Starting above 50 makes the first step choose a direction at once.
		timer = 101;
		moveDirection = Vector3.zero;
	}
}
