using UnityEngine;

[System.Serializable]
public class camFollow2 : MonoBehaviour {

	public float zDistance;
	public float yDistance;
	
	public float limitEdge;
	
	public void Update () {
		// We shift the camera position by the same amount the player has moved
		transform.position = new Vector3 (GameObject.Find("Second Person Controller").transform.position.x, yDistance, zDistance); //moves with player
		      
        // Follows Second Person Controller on x at a fixed height and depth, never left of
        // limitEdge.
        if (limitEdge > transform.position.x ) {Vector3 clampedPosition = transform.position; clampedPosition.x = limitEdge; transform.position = clampedPosition;}
	}
	public void  Main (){ 
		 
	} 
} 
