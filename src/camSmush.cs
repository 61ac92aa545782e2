/*
 * Follows one character's x like a clamped side-scrolling camera and pitches around x in
 * proportion to that character's PlatformWalker momentum.
 */
using UnityEngine;

[System.Serializable]
public class camSmush : MonoBehaviour {

	public float zDistance;
	public float yDistance;
	
	public float xLimitMin;
	public float xLimitMax;
	
	public int characterNumber;

	public GameObject mario ; 
	
	public void Start () {
	   mario = GameObject.Find("Mario "+characterNumber);
	}
	
	public void Update () {
		// We shift the camera position by the same amount the player has moved
		transform.position = new Vector3 (mario.transform.position.x, yDistance, zDistance); //moves with player
		      
        if (xLimitMin > transform.position.x ) {Vector3 clampedPosition = transform.position; clampedPosition.x = xLimitMin; transform.position = clampedPosition;}
        if (xLimitMax < transform.position.x ) {Vector3 clampedPosition = transform.position; clampedPosition.x = xLimitMax; transform.position = clampedPosition;}
        
        // marioMomentum is read before PlatformWalker clamps it, so the ratio can pass 1; at 1.25
        // the target pitch is 89.25 degrees, at 0.625 about 44.6.
        Quaternion targetRotation = Quaternion.Euler ((mario.GetComponent<PlatformWalker>().marioMomentum / 1.25f)*89.25f, 0, 0);
        // Eases toward that pitch at rate 2 per second rather than snapping.
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2);
	}
	public void  Main (){ 
		 
	} 
} 
