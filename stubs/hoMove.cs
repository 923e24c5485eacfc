// Stand-in for the waypoint mover: walks its object along its waypoints at its speed; homove turns
// true at the end of the path. Pause and Resume hold and go on; Stop halts and rewinds the path.
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public Transform[] waypoints = new Transform[0];
    public float speed = 2f;
    public bool homove;
    int next;
    bool moving = true;

    public void Pause() { moving = false; }
    public void Resume() { moving = true; }
    public void Stop() { moving = false; next = 0; }

    void Update()
    {
        if (!moving || homove || next >= waypoints.Length) return;
        var target = waypoints[next].position;
        transform.LookAt(target);
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (transform.position == target && ++next == waypoints.Length) homove = true;
    }
}
