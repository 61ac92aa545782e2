/*
 * Tracks only the x of the object found by name with characterNumber, holding y at yDistance and z
 * at zDistance.
 */
using UnityEngine;

[System.Serializable]
public class camNearSquish : MonoBehaviour {
	public float zDistance;
	public float yDistance;
	
	public int characterNumber;
	
	public void Update () {
		transform.position = new Vector3 (GameObject.Find("Mario "+characterNumber).transform.position.x, yDistance, zDistance); //moves with player
	}
	public void  Main (){ 
		 
	} 
} 
