// Stand-in for Unity's Standard Assets: the follow camera and the on-screen throttle scrollbar.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public float distance = 10;
        public float height = 5;

        /// <summary>Puts the camera distance behind and height above the target, looking at it.</summary>
        void LateUpdate()
        {
            if (!target) return;
            transform.position = target.position - target.forward * distance + new Vector3(0, height, 0);
            transform.LookAt(target);
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public class InputAxisScrollbar : MonoBehaviour
    {
        public string axis = "Vertical";
        public float axisValue;

        public void HandleInput(float value) => axisValue = value;
    }
}
