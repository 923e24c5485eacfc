/*
 * Draws the wayPoint.png icon at this object's position in the editor Scene view.
 */
using UnityEngine;

namespace Invector.CharacterController {
public class DoneWayPointGizmo : MonoBehaviour {
	void OnDrawGizmos () 
	{
		Gizmos.DrawIcon(transform.position,"wayPoint.png",true);
	}
	
}
}
