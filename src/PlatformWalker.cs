/*
 * Drives a CharacterController as a side-scrolling character and also handles its sounds, deaths,
 * respawns and level changes. Each Update reads input, clamps momentum, then runs
 * UpdateSmoothedMovementDirection, ApplyGravity and ApplyJumping in that order, carries the
 * character with any recorded platform, and calls Move with momentum, vertical speed and in-air
 * velocity. A jump press is stored as a time; ApplyJumping launches when grounded within the
 * timeout, and SendMessage routes DidJump back here to record the jump. Lava, unstomped
 * Goomba-tagged objects and the idle timer start the OnDeath coroutine, which freezes control and
 * respawns after three seconds, while a Goal trigger swaps the active level object.
 */
using UnityEngine;
using System.Collections;

// Require a character controller to be attached to the same game object
// these two attributes help setup your game object to be usable for the
// component you develop

[AddComponentMenu ("2D Platformer/Platformer Controller")]
[RequireComponent(typeof(CharacterController))]
[System.Serializable]
public class PlatformWalker : MonoBehaviour
{
	public bool canControl = true;
	
	public Transform spawnPoint;
	
	public bool deathTimer;
	
	public float deathRate = 2;
	
	public float nextDeath;
    
    /// <summary>
    /// Holds momentum as read before Update clamps it, for other components such as camSmush.
    /// </summary>
    public float marioMomentum;
    public bool marioJumping ;
    public int marioDirection;
    /// <summary>
    /// Raw horizontal axis cast to int, recorded even while control is off.
    /// </summary>
    public int marioButton;
    /// <summary>
    /// Set on death and at the goal, cleared by Spawn; while it is set, the death timer keeps
    /// pushing its deadline forward.
    /// </summary>
    public bool marioDead;
    /// <summary>
    /// When set, OnDeath also stretches the object named Death along z and later resets it.
    /// </summary>
    public bool multiple;
    
    public float marioVolume = 1;
    
    /// <summary>
    /// FixedUpdate forces the z coordinate to this value, keeping the character on one plane.
    /// </summary>
    public float marioPosition;
    
    /// <summary>
    /// Holds the Object array loaded from Resources/Sounds, cast back and indexed when a clip is
    /// played; indexes up to 22 are used, so the folder must yield at least 23 clips.
    /// </summary>
    public object myClips;

	/// <summary>
	/// Loads sounds and caches the controller before Spawn, which touches audio and spawnPoint.
	/// </summary>
	public void Awake () {
        myClips = Resources.LoadAll("Sounds", typeof(AudioClip));
        
		// Initial facing is the object's forward axis in world space until horizontal input
		// replaces it.
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = GetComponent (typeof(CharacterController)) as CharacterController;
	    
	    Spawn();
	}
    
    public void Spawn ()
    {
        // Momentum is not cleared here; OnDeath clears it before calling Spawn.
        movement.verticalSpeed = 0;
        movement.speed = 0;
        
        canControl = true;
        marioDead = false;
        audio.volume = marioVolume;
        
        // spawnPoint must be assigned, since its position is read directly.
        transform.position = spawnPoint.position;
    }
    
    
    /// <summary>
    /// Run through StartCoroutine; both branches wait three seconds in total before respawning.
    /// </summary>
    public IEnumerator OnDeath ()
    {
        if (multiple)
        {
            // Vector3 is a struct, so the scale is copied, edited and written back.
            Vector3 deathScale = GameObject.Find("Death").transform.localScale; deathScale.z = 8; GameObject.Find("Death").transform.localScale = deathScale;
        }
        
        canControl = false; 
        marioDead = true;
        
        movement.verticalSpeed = 0;
        movement.speed = 0;
        movement.momentum = 0;

        audio.clip = ((UnityEngine.Object[])myClips)[13] as AudioClip;
        audio.Play();

        if(multiple) {
            yield return new WaitForSeconds(2);
            Vector3 resetScale = GameObject.Find("Death").transform.localScale; resetScale.z = 0; GameObject.Find("Death").transform.localScale = resetScale;
            yield return new WaitForSeconds(1f);
        } else {
            yield return new WaitForSeconds(3);
        }
        
        Spawn();
    }
	
	/// <summary>
	/// On the ground, speed and momentum chase the input with Lerp: with speedSmoothing 10 and a
	/// 0.02 s frame, smoothness is 0.2, so at walkSpeed 3 speed goes from 0 to 0.6 while momentum,
	/// at half the rate, goes from 0 to 0.3.
	/// </summary>
	public void UpdateSmoothedMovementDirection () {
		// Get the input vector from keyboard or analog stick
		var h = Input.GetAxisRaw ("Horizontal");

        marioButton = (int)Input.GetAxisRaw("Horizontal");
        
        // Zeroing h stops new movement but leaves marioButton holding the raw input.
        if(!canControl)
			h = 0; 
        
        // Setup player to face facing right or left
    	movement.isMoving = Mathf.Abs (h) > 0.1f;
    	
    	// Direction keeps its last value while idle, so facing persists.
    	if (movement.isMoving)
			movement.direction = new Vector3 (h, 0, 0);

		
		if (controller.isGrounded) {
			var smoothness = movement.speedSmoothing * Time.deltaTime;
			var targetSpeed = Mathf.Clamp (h, -1.0f, 1.0f);
			if (Input.GetButton ("Run") && canControl)
			    targetSpeed *= movement.runSpeed;
			else
			    targetSpeed *= movement.walkSpeed;
			// speed is unsigned; momentum keeps the sign of the input and is what Move actually
			// uses.
			movement.speed = Mathf.Lerp (movement.speed, Mathf.Abs (targetSpeed), smoothness);

			smoothness *= 0.5f;
			
			movement.momentum = Mathf.Lerp(movement.momentum, targetSpeed, smoothness);
			
			movement.hangTime = 0;
		} else {
			movement.hangTime += Time.deltaTime;
			
			// Acceleration is added only while inAirVelocity.x is at most 1.25; Update clamps x to
			// ±1.25 every frame.
			if (movement.isMoving && !(movement.inAirVelocity.x > 1.25f))
			    movement.inAirVelocity += new Vector3 (Mathf.Sign (h), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
		}
	}






	
	/// <summary>
	/// Runs on the physics step, undoing any z drift from Move.
	/// </summary>
	public void  FixedUpdate ()
	{
        Vector3 pinnedPosition = transform.position; pinnedPosition.z = marioPosition; transform.position = pinnedPosition;
	}
	
	public void ApplyJumping () {
		// Blocks a new jump until repeatTime has passed since the last one.
		if (!(jump.lastTime + jump.repeatTime <= Time.time))
			return;
	    
		// Buffered press: with timeout 0.15, a press at 5.00 s still jumps if the character is
		// grounded at 5.10 s.
		if (controller.isGrounded && jump.enabled && !(Time.time >= jump.lastButtonTime + jump.timeout)) {
			audio.clip = ((UnityEngine.Object[])myClips)[10] as AudioClip;
			audio.Play();
			
			movement.verticalSpeed = CalculateJumpVerticalSpeed (jump.height);

			// The jump starts with the velocity of the platform left behind, so jumps off moving
			// platforms keep its motion.
			movement.inAirVelocity = lastPlatformVelocity;
			// DidJump on this component receives this message, marking the jump and clearing the
			// buffered press.
			SendMessage ("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Gravity is skipped while an extra power jump holds: rising, holding jump, below the allowed
	/// height and not touching the ceiling.
	/// </summary>
	public void ApplyGravity () {
		var jumpButton = Input.GetButton ("Jump");

		if (!canControl)
			jumpButton = false;
	
		// The first non-rising frame of a jump marks the apex; OnTriggerEnter uses reachedApex to
		// tell stomps from hits.
		if (jump.jumping && !jump.reachedApex && !(movement.verticalSpeed > 0)) {
			jump.reachedApex = true;
			SendMessage ("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}

		bool extraPowerJump;
		// Above 0.7 momentum the allowed height grows: extraHeight 1, momentum 1.2 and speedBoost
		// 1 give 1 + 1.2/1.2 × 1 = 2 units above lastStartHeight.
		if (Mathf.Abs(movement.momentum) > 0.7f)
			extraPowerJump = jump.jumping && movement.verticalSpeed > 0 && jumpButton && transform.position.y < jump.lastStartHeight + jump.extraHeight + Mathf.Abs(movement.momentum) / 1.2f * jump.speedBoost && !IsTouchingCeiling();
		else
			extraPowerJump = jump.jumping && movement.verticalSpeed > 0 && jumpButton && transform.position.y < jump.lastStartHeight + jump.extraHeight && !IsTouchingCeiling();
		if (extraPowerJump)
			return;
	
		// On the ground, a small downward speed each frame keeps Move pressing into the floor so
		// isGrounded stays true.
		if (controller.isGrounded)
			movement.verticalSpeed = -movement.gravity * Time.deltaTime;
	    else
		    movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
	}

	public float CalculateJumpVerticalSpeed (float targetJumpHeight) {
		// From v² = 2gh: height 1 and gravity 20 give about 6.32 units per second.
		return Mathf.Sqrt (2 * targetJumpHeight * movement.gravity);
	}
	
	public void DidJump () {
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;		
		// Pushes the press time into the past so the same press cannot trigger a second jump.
		jump.lastButtonTime = -10;
	}
	
	public void UpdateEffects () {
		var wasOn = areEmittersOn;
		// Emitters run only while rising in a jump; child emitters are updated only when that
		// state changes.
		areEmittersOn = jump.jumping && movement.verticalSpeed > 0;
		if (wasOn != areEmittersOn) {
			foreach (ParticleEmitter e in GetComponentsInChildren(typeof(ParticleEmitter)))
				e.emit = areEmittersOn;
		}
	}
	
	public void  Update (){       
		if (Input.GetButtonDown("Escape"))
			Application.Quit();
        
		
		if (Input.GetButtonDown ("Jump") && canControl) {
			// Records the press time that ApplyJumping checks against jump.timeout.
			jump.lastButtonTime = Time.time;
		}
	
		// Collision flags come from the previous frame's Move; zeroing vertical speed makes a head
		// bump start the fall, and the clip restarts every frame the flag stays set.
		if (IsTouchingCeiling()){
			movement.verticalSpeed = 0;

			audio.clip = ((UnityEngine.Object[])myClips)[4] as AudioClip;
			audio.Play();
		}
        
		if (IsTouchingWall())
			movement.momentum = 0;
        
        marioJumping = IsJumping ();

        marioDirection = (int)movement.direction.x;
        
		marioMomentum = movement.momentum;
		// Clamps momentum and in-air x velocity to ±1.25 units per second before they feed this
		// frame's movement.
		if (movement.momentum > 1.25f) movement.momentum = 1.25f;
		if (movement.momentum < -1.25f) movement.momentum = -1.25f;
		if (movement.inAirVelocity.x > 1.25f) movement.inAirVelocity.x = 1.25f;
		if (movement.inAirVelocity.x < -1.25f) movement.inAirVelocity.x = -1.25f;
		UpdateSmoothedMovementDirection ();
		// Apply gravity
		// - extra power jump modifies gravity
		ApplyGravity ();
		
		// Apply jumping logic
		ApplyJumping ();
		
		// Calculate actual motion
		if (activePlatform != null) {
			// A recorded platform's motion since last frame is added to the character before its
			// own move, and its rate becomes lastPlatformVelocity for jumps.
			var newGlobalPlatformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			var moveDistance = (newGlobalPlatformPoint - activeGlobalPlatformPoint);
			transform.position = transform.position + moveDistance;
			lastPlatformVelocity = (newGlobalPlatformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		} else {
			lastPlatformVelocity = Vector3.zero;
		}
		
		// Cleared before Move, so the block after Move sees a platform only if one is recorded
		// during this frame's Move.
		activePlatform = null;
		
		var oldPosition = transform.position;
		// Example: momentum 1.25, vertical speed -0.4 and a 0.02 s frame give an offset of (0.025,
		// -0.008, 0).
		var currentMovementOffset = new Vector3 (movement.momentum, movement.verticalSpeed, 0) + movement.inAirVelocity;
		
		// We always want the movement to be framerate independent.  Multiplying by
		// Time.deltaTime does this.
		currentMovementOffset *= Time.deltaTime;
		
		// Move our character!
		movement.collisionFlags = controller.Move (currentMovementOffset);
		
		// Actual velocity after collisions, which can be smaller than requested.
		movement.velocity = (transform.position - oldPosition) / Time.deltaTime;
		
		// Moving platforms support
		if (activePlatform != null) {
			activeGlobalPlatformPoint = transform.position;
	    	activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
	    }

		// Set rotation to the move direction
		if (movement.direction.sqrMagnitude > 0.01f)
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (movement.direction), Time.deltaTime * movement.rotationSmoothing);
		
		// We are in jump mode but just became grounded
        if (controller.isGrounded)
		{
			// In-air velocity is zeroed on the ground, so the landing direction below comes from
			// direction and speed alone.
			movement.inAirVelocity = Vector3.zero;		
			if (jump.jumping)
			{
				jump.jumping = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				
				var jumpMoveDirection = movement.direction * movement.speed + movement.inAirVelocity;
				if (jumpMoveDirection.sqrMagnitude > 0.01f)
				    movement.direction = jumpMoveDirection.normalized;
			}
		}
		
		UpdateEffects ();
		
		///////////////// Control Code /////////////////
        
        if (deathTimer == true && (nextDeath == 0 || marioDead)) nextDeath = Time.time + deathRate;
		
		// With the death timer on, standing nearly still (|momentum| ≤ 0.1) past nextDeath kills
		// the player and restarts the timer. The timer holds while the player is dead, so it runs
		// from the respawn.
		if (deathTimer == true && Time.time > nextDeath && !(movement.momentum > 0.1f) && !(movement.momentum < -0.1f))
		{
		    // Restarting the deadline here prevents another death on the very next frame.
		    nextDeath = Time.time + deathRate;
			StartCoroutine(OnDeath());
		}		
	}		

	public void OnControllerColliderHit (ControllerColliderHit hit)
	{    
        if (hit.gameObject.tag == "Brick")
        {
            
        }	   
	}
	
	/// <summary>
	/// Runs as a coroutine so the goal branch can wait; each tag check is independent.
	/// </summary>
	public IEnumerator OnTriggerEnter (Collider other)
  	{  
		if (other.gameObject.tag == "Goomba")
		{
			// A touch after the jump apex while airborne is a stomp; any other touch, including on
			// the ground, kills.
			if (jump.reachedApex && !(controller.isGrounded))
			{
				audio.clip = ((UnityEngine.Object[])myClips)[19] as AudioClip;
				audio.Play();

				// Treats the stomp as a fresh jump press, so a jump starts if the character is
				// grounded within jump.timeout.
				jump.lastButtonTime = Time.time;
				Destroy(other.gameObject);
			}
			else
			{
				StartCoroutine(OnDeath());
			}
		}
		
		if (other.gameObject.tag == "Spawner")
		{
			// Clones the object named Goomba at the player's position on every entry.
			Instantiate(GameObject.Find("Goomba"), transform.position, transform.rotation);
		}	
	
		if (other.gameObject.tag == "Lava")
		{
			StartCoroutine(OnDeath());
		}
		
		if (other.gameObject.tag == "Goal")
		{
			// Freezes the character like OnDeath but without calling Spawn, so control stays off
			// after the level swap.
			canControl = false; 
			marioDead = true;
			movement.verticalSpeed = 0;
			movement.speed = 0;
			movement.momentum = 0;
			
			audio.clip = ((UnityEngine.Object[])myClips)[8] as AudioClip; //win
			audio.Play();
			
			yield return new WaitForSeconds(1);

			audio.clip = ((UnityEngine.Object[])myClips)[22] as AudioClip; //win
			audio.Play();
			
			yield return new WaitForSeconds(6);
            
            // Deactivates the current Level object's children, keeps its root active, then
            // activates the next numbered level; both names must exist or Find returns null.
            var level = GameObject.Find("Level " + levelChanger.levelNumber);
            level.SetActiveRecursively(false);
            level.active = true;
            
            levelChanger.levelNumber++;
            
            level = GameObject.Find("Level " + levelChanger.levelNumber);
            level.SetActiveRecursively(true);
		}
	}
	
	// Various accessors needed for implementing custom AI
    public float GetSpeed () {
		return movement.speed;
	}

	public Vector3 GetVelocity () {
		return movement.velocity;
	}
            
	public bool IsMoving () {
		return movement.isMoving;
	}

	public bool IsJumping () {
		return jump.jumping;
	}
	
	public bool IsTouchingCeiling () {
		return (movement.collisionFlags & CollisionFlags.CollidedAbove) != 0;
	}

    public bool IsTouchingWall () {
        return (movement.collisionFlags & CollisionFlags.Sides) != 0;
    }

	public bool IsTouchingBelow () {
		return (movement.collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}

	public Vector3 GetDirection () {
		return movement.direction;
	}

	public float GetHangTime () {
		return movement.hangTime;
	}
	
    // Reset is called when the user hits the Reset button in the Inspector's
    // context menu or when adding the component the first time.    
    public void Reset () {
		// Gives the object the Player tag.
		gameObject.tag = "Player";
	}
	
	Vector3 lastPlatformVelocity; // The last platform velocity (if current platform is mobile)
	bool areEmittersOn;

	public void  SetControllable ( bool controllable  ){
		canControl = controllable;
	}
    
    Transform activePlatform;
    Vector3 activeLocalPlatformPoint;
    Vector3 activeGlobalPlatformPoint;
    
	/// <summary>
	/// Movement settings and per-frame state shared by every step of Update.
	/// </summary>
	public PlatformerControllerMovement movement;
	public PlatformerControllerJumping jump;
	
	/// <summary>
	/// Cached in Awake; RequireComponent ensures the component exists.
	/// </summary>
	CharacterController controller ;

	public void  Main (){
	    
	}
}
