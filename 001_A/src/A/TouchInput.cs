/*
 * Produces an array of touch records on each call, from real touches on multitouch devices and
 * from the mouse in the editor or when multitouch is off. Static dictionaries carry each finger's
 * start position and start time across calls. Static mouse fields carry the previous position and
 * the press point, so results depend on calls being made every frame. ScreenPointAtHeight turns a
 * screen point into a world point on a horizontal plane.
 */
using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class TouchInput
    {
        /// <summary>
        /// Keyed by fingerId; filled when a finger is first seen and cleared when it ends or is
        /// canceled.
        /// </summary>
        private static Dictionary<int, float> startTimes = new Dictionary<int, float>();
        private static Dictionary<int, Vector2> startPositions = new Dictionary<int, Vector2>();
        private static Vector3 lastMousePosition = Vector3.zero;
        private static Vector3 mouseDownPosition = Vector2.zero;
        private static float lastMouseTime = -1f;
        /// <summary>
        /// Reported on mouse records while no button is held; stays -1000 until the first press or
        /// release.
        /// </summary>
        private static int lastFingerId = -1000;

        public static TouchInfo[] GetTouches()
        {
            if (Input.multiTouchEnabled && (!UnityEngine.Application.isEditor)) 
            {
                TouchInfo[] touches = new TouchInfo[Input.touchCount];
                for (int i = 0; i < Input.touchCount; i++)
                {
                    touches[i] = new TouchInfo(Input.touches[i]);
                    TouchPhase phase = touches[i].phase;
                    // A finger first seen in a later phase, with no stored start, uses its current
                    // position and time as its start.
                    if ((phase == TouchPhase.Began) || (!startPositions.ContainsKey(touches[i].fingerId)))
                    {
                        startPositions[touches[i].fingerId] = touches[i].position;
                        startTimes[touches[i].fingerId] = Time.realtimeSinceStartup;
                    }
                    touches[i].initialPosition = startPositions[touches[i].fingerId];
                    touches[i].realStartTime = startTimes[touches[i].fingerId];
                    // Removal comes after the copy, so the ending record still carries its start
                    // values.
                    if ((phase == TouchPhase.Ended) || (phase == TouchPhase.Canceled))
                    {
                        startPositions.Remove(touches[i].fingerId);
                        startTimes.Remove(touches[i].fingerId);
                    }
                }
                return touches;
            }
            TouchInfo touch = new TouchInfo();
            touch.position = Input.mousePosition;
            // Delta is zero on the first mouse call, while lastMouseTime is still -1.
            touch.deltaPosition = (Vector2)((lastMouseTime >= 0f) ? (Input.mousePosition - lastMousePosition) : Vector3.zero);
            touch.deltaTime = Time.deltaTime;
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                mouseDownPosition = Input.mousePosition;
                touch.phase = TouchPhase.Began;
                // The left button maps to fingerId -1 and the right to -2; when both change in one
                // frame, the left wins.
                touch.fingerId = Input.GetMouseButtonDown(0) ? -1 : -2;
            }
            else if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                touch.phase = TouchPhase.Ended;
                touch.fingerId = Input.GetMouseButtonUp(0) ? -1 : -2;
            }
            else if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
            {
                touch.phase = TouchPhase.Moved;
                if (Input.mousePosition == lastMousePosition)
                {
                    touch.phase = TouchPhase.Stationary;
                }
                touch.fingerId = Input.GetMouseButton(0) ? -1 : -2;
            }
            else
            {
                // With no button held, the record is Canceled and keeps the last fingerId.
                touch.phase = TouchPhase.Canceled;
                touch.fingerId = lastFingerId;
            }
            touch.initialPosition = mouseDownPosition;
            // The right button is reported with tapCount 2 and the left with 1.
            touch.tapCount = (touch.fingerId == -2) ? 2 : 1;
            lastFingerId = touch.fingerId;
            // The stored mouse position and time are updated only when Time.time has advanced
            // since the last update.
            if (Time.time > lastMouseTime)
            {
                lastMousePosition = Input.mousePosition;
                lastMouseTime = Time.time;
            }
            return new TouchInfo[] { touch };
        }

        /// <summary>
        /// Intersects the main camera's ray through the screen point with the plane y = height.
        /// Example: origin y 10, direction y -0.5 and height 0 give distance 20, a point 10 units
        /// lower along the ray. A horizontal ray never meets the plane, so the origin's x and z are
        /// used at that height; a negative distance gives a point behind the camera.
        /// </summary>
        public static Vector3 ScreenPointAtHeight(Vector3 screenPosition, float height)
        {
            Ray ray = Camera.main.ScreenPointToRay(screenPosition);
            if (ray.direction.y == 0f)
            {
                return new Vector3(ray.origin.x, height, ray.origin.z);
            }
            else
            {
                var distance = (height - ray.origin.y) / ray.direction.y;
                return ray.origin + (distance * ray.direction);
            }
        }

        /// <summary>
        /// Mutable copy of a touch with extra start data; the mouse path fills it field by field
        /// through the empty constructor.
        /// </summary>
        public sealed class TouchInfo
        {
            public Vector2 position;
            public Vector2 deltaPosition;
            public Vector2 initialPosition;
            public float realStartTime;
            public float deltaTime;
            public TouchPhase phase;
            public int fingerId;
            public int tapCount;

            public TouchInfo(Touch touch)
            {
                position = touch.position;
                deltaPosition = touch.deltaPosition;
                deltaTime = touch.deltaTime;
                phase = touch.phase;
                fingerId = touch.fingerId;
                tapCount = touch.tapCount;
            }

            public TouchInfo() { }

            public override string ToString()
            {
                object[] args = new object[] { this.position, this.deltaPosition, this.initialPosition, this.realStartTime, this.deltaTime, this.phase, this.fingerId, this.tapCount };
                return string.Format("[Touch: position {0}, deltaPosition {1}, initialPosition {2}, realStartTime {3}, deltaTime {4}, phase {5}, fingerId {6}, tapCount {7}]", args);
            }
            
            /// <summary>
            /// True for a record with positive deltaTime or one in its Began phase.
            /// </summary>
            public bool IsValid()
            {
                return (deltaTime > 0f) || (phase == TouchPhase.Began);
            }
        }
    }
}
