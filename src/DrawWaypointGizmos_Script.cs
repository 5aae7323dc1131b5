/*
 * Draws an editor gizmo: a sphere at this object and at each descendant, joined by yellow lines in
 * hierarchy order. The first line starts from wherever the previous drawing pass ended.
 */
using UnityEngine;


public class DrawWaypointGizmos_Script : MonoBehaviour {  
	
	// Use this for initialization
	Vector3 lastWayPoint;
	void Start()
	{
		lastWayPoint = gameObject.transform.position;
		
	}	
	
	//creates a Physical Path
	virtual public void OnDrawGizmos()
	{
		
		
		Component[] wayPoints= gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform debugWayPoint in wayPoints) {
			
			Gizmos.DrawSphere(debugWayPoint.position,0.2f);
			Gizmos.color = Color.yellow;
			Gizmos.DrawLine(lastWayPoint,debugWayPoint.position);
			lastWayPoint = debugWayPoint.position;
		}
		
		
	}
}
