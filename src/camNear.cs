/*
 * Every frame, moves the camera to the x and y of the object found by name with characterNumber,
 * keeping z at zDistance.
 */
using UnityEngine;

[System.Serializable]
public class camNear : MonoBehaviour {
	public float zDistance;
	public float yDistance;
	
	public int characterNumber;
	
	public void Update () {
		transform.position = new Vector3 (GameObject.Find("Mario "+characterNumber).transform.position.x, GameObject.Find("Mario "+characterNumber).transform.position.y, zDistance); //moves with player
	}
	public void  Main (){ 
		 
	} 
} 
