using System.Collections.Generic;
using UnityEngine;

namespace A
{
    public sealed class TouchInput
    {
        private static Dictionary<int, float> startTimes = new Dictionary<int, float>();
        private static Dictionary<int, Vector2> startPositions = new Dictionary<int, Vector2>();
        private static Vector3 lastMousePosition = Vector3.zero;
        private static Vector3 mouseDownPosition = Vector2.zero;
        private static float lastMouseTime = -1f;
        private static int lastFingerId = -1000;

        public static TouchInfo[] GetTouches()
        {
            if (Input.multiTouchEnabled && (!UnityEngine.Application.isEditor)) 
            {
                TouchInfo[] aiArray = new TouchInfo[Input.touchCount];
                for (int num = 0; num < Input.touchCount; num++)
                {
                    aiArray[num] = new TouchInfo(Input.touches[num]);
                    TouchPhase phase = aiArray[num].phase;
                    if ((phase == TouchPhase.Began) || (!startPositions.ContainsKey(aiArray[num].fingerId)))
                    {
                        startPositions[aiArray[num].fingerId] = aiArray[num].position;
                        startTimes[aiArray[num].fingerId] = Time.realtimeSinceStartup;
                    }
                    aiArray[num].initialPosition = startPositions[aiArray[num].fingerId];
                    aiArray[num].realStartTime = startTimes[aiArray[num].fingerId];
                    if ((phase == TouchPhase.Ended) || (phase == TouchPhase.Canceled))
                    {
                        startPositions.Remove(aiArray[num].fingerId);
                        startTimes.Remove(aiArray[num].fingerId);
                    }
                }
                return aiArray;
            }
            TouchInfo ai = new TouchInfo();
            ai.position = Input.mousePosition;
            ai.deltaPosition = (Vector2)((lastMouseTime >= 0f) ? (Input.mousePosition - lastMousePosition) : Vector3.zero);
            ai.deltaTime = Time.deltaTime;
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                mouseDownPosition = Input.mousePosition;
                ai.phase = TouchPhase.Began;
                ai.fingerId = Input.GetMouseButtonDown(0) ? -1 : -2;
            }
            else if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
            {
                ai.phase = TouchPhase.Ended;
                ai.fingerId = Input.GetMouseButtonUp(0) ? -1 : -2;
            }
            else if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
            {
                ai.phase = TouchPhase.Moved;
                if (Input.mousePosition == lastMousePosition)
                {
                    ai.phase = TouchPhase.Stationary;
                }
                ai.fingerId = Input.GetMouseButton(0) ? -1 : -2;
            }
            else
            {
                ai.phase = TouchPhase.Canceled;
                ai.fingerId = lastFingerId;
            }
            ai.initialPosition = mouseDownPosition;
            ai.tapCount = (ai.fingerId == -2) ? 2 : 1;
            lastFingerId = ai.fingerId;
            if (Time.time > lastMouseTime)
            {
                lastMousePosition = Input.mousePosition;
                lastMouseTime = Time.time;
            }
            return new TouchInfo[] { ai };
        }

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
            
            public bool IsValid()
            {
                return (deltaTime > 0f) || (phase == TouchPhase.Began);
            }
        }
    }
}
