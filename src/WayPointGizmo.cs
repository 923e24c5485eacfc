/*
 * Draws the wayPoint.png icon at this object's position in the editor Scene view.
 */
using UnityEngine;

public class WayPointGizmo : MonoBehaviour {
	void OnDrawGizmos () 
	{
		Gizmos.DrawIcon(transform.position,"wayPoint.png",true);
	}
	
}
