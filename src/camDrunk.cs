using UnityEngine;

[System.Serializable]
public class camDrunk : MonoBehaviour {

	public float zDistance;
	public float yDistance;
	
	public float limitEdge;
	
	public void Update () {
		// We shift the camera position by the same amount the player has moved
		transform.position = new Vector3 (GameObject.Find("First Person Controller").transform.position.x, yDistance, zDistance); //moves with player
		
		// Follows First Person Controller on x only, never left of limitEdge.
		if (limitEdge > transform.position.x) {Vector3 clampedPosition = transform.position; clampedPosition.x = limitEdge; transform.position = clampedPosition;}
        
        // Yaws 20 degrees per second one way while the camera moves and back while it is still.
        if (GetComponent<Camera>().velocity.magnitude > 0) transform.Rotate (Vector3.up * Time.deltaTime * 20);
		if (GetComponent<Camera>().velocity.magnitude == 0) transform.Rotate (-Vector3.up * Time.deltaTime * 20);
	}
	public void  Main (){ 
		 
	} 
} 
