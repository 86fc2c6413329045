/*
 * Keeps the camera orthographic and sets its size to half its viewport's pixel height times the
 * world Y scale, so at scale 1 one world unit spans one screen pixel.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

[AddComponentMenu("NGUI/UI/Orthographic Camera"), ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class UIOrthoCamera : MonoBehaviour
{
    private void Start()
    {
        this.mCam = base.camera;
        this.mTrans = base.transform;
        this.mCam.orthographic = true;
    }

    private void Update()
    {
        float yMin = this.mCam.rect.yMin * Screen.height;
        float yMax = this.mCam.rect.yMax * Screen.height;
        // Example: a 768-pixel screen with viewport 0 to 1 and scale 1 gives 384.
        float size = (yMax - yMin) * 0.5f * this.mTrans.lossyScale.y;
        if (!Mathf.Approximately(this.mCam.orthographicSize, size))
        {
            this.mCam.orthographicSize = size;
        }
    }

    private Camera mCam;

    private Transform mTrans;
}
