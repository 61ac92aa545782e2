/*
 * Keeps the camera at a fixed height and depth while following one character's x position, clamped
 * to xLimitMin and xLimitMax.
 */
using UnityEngine;

[System.Serializable]
public class camFollow : MonoBehaviour {

	public float zDistance;
	public float yDistance;
	
	public float xLimitMin;
	public float xLimitMax;
	
	public int characterNumber;

	public GameObject mario ; 
	
	public void Start () {
	   // Looked up once by name with characterNumber appended, so that object must exist at Start.
	   mario = GameObject.Find("Mario "+characterNumber);
	}
	
	public void Update () {
		// We shift the camera position by the same amount the player has moved
		transform.position = new Vector3 (mario.transform.position.x, yDistance, zDistance); //moves with player
		      
        // If xLimitMin exceeds xLimitMax, the max check runs last and wins.
        if (xLimitMin > transform.position.x ) {Vector3 clampedPosition = transform.position; clampedPosition.x = xLimitMin; transform.position = clampedPosition;}
        if (xLimitMax < transform.position.x ) {Vector3 clampedPosition = transform.position; clampedPosition.x = xLimitMax; transform.position = clampedPosition;}
	}
	public void  Main (){ 
		 
	} 
} 
