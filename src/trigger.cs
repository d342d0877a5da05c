/*
 * Relays trigger events up the parents: enemyAlert when a collider tagged FPS enters, enemyGone
 * when any collider leaves.
 */
using UnityEngine;

public class trigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void update () {
	
	}
	void OnTriggerExit(Collider other)
	{
		transform.SendMessageUpwards("enemyGone");				
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("FPS")) {			
						Debug.Log("ENEMY ALERT"); 
						transform.SendMessageUpwards("enemyAlert");				
				}	
	}
}
