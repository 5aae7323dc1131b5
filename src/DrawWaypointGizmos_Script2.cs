/*
 * Draws an editor gizmo: a sphere of radius one unit at this object and at every descendant
 * transform.
 */
using UnityEngine;


public class DrawWaypointGizmos_Script2 : MonoBehaviour 
{  
	
    //creates a Physical Path
	virtual public void OnDrawGizmos()
	{
		
		
		Component[] wayPoints= gameObject.GetComponentsInChildren(typeof(Transform));
		foreach (Transform debugWayPoint in wayPoints) {

            Gizmos.DrawSphere(debugWayPoint.position, 1f);

		}
		
		
	}
}
