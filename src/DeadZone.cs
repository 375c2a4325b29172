/*
 * Sends Damage 1000 on each physics step to non-trigger colliders staying inside the required
 * BoxCollider, and draws the box as a translucent red gizmo that is brighter when selected.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]

public class DeadZone : MonoBehaviour {
	void OnDrawGizmos(){
		Gizmos.color = new Color(0.25f,0f,0f,0.15f);
    	Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);
    	
	}
	
	void OnDrawGizmosSelected(){
    	Gizmos.color = new Color(0.25f,0f,0f,0.75f);
    	Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);
	}
	
	void OnTriggerStay(Collider other){
		if(!other.isTrigger){
			other.SendMessage("Damage", 1000,SendMessageOptions.DontRequireReceiver);
		}
	}
}
