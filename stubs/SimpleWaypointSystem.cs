// Stand-in for Simple Waypoint System (SWS): a path is its child transforms, and splineMove walks
// its object from waypoint to waypoint at a steady speed.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour { }

    public class splineMove : MonoBehaviour
    {
        public float speed = 5;
        PathManager path;
        int next;
        bool moving, paused, looping;

        /// <summary>Sets the path and starts along it from its first waypoint.</summary>
        public void SetPath(PathManager newPath)
        {
            path = newPath;
            next = 0;
            moving = true;
            paused = false;
        }

        /// <summary>Halts until Resume.</summary>
        public void Pause(float seconds) => paused = true;
        public void Resume() => paused = false;
        public void Stop() => moving = false;
        public void setLoopType() => looping = true;

        void Update()
        {
            if (!moving || paused || path == null) return;
            var points = path.transform;
            Vector3 goal = points.GetChild(next).position, offset = goal - transform.position;
            float step = speed * Time.deltaTime;
            if (offset.magnitude > step)
            {
                transform.position = transform.position + offset / offset.magnitude * step;
                return;
            }
            transform.position = goal;
            if (++next < points.childCount) return;
            next = 0;
            moving = looping;
        }
    }
}
