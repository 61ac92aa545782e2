/*
 * Destroys its GameObject timeOut seconds after Awake, first detaching children when
 * detachChildren is set so they remain.
 */
using UnityEngine;

[System.Serializable]
public class TimedObjectDestructor : MonoBehaviour { 
	public float timeOut = 1.0f; 
	public bool detachChildren = false; 
		
	public void  Awake (){ 
		Invoke( "DestroyNow" , timeOut); 
	}
		
	public void  DestroyNow (){ 
		if(detachChildren) { 
			transform.DetachChildren(); 
		} 
		DestroyObject(gameObject); 
	} 
	public void  Main (){ 
		 
	} 
} 
