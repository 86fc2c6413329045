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
        float num = this.mCam.rect.yMin * (float)Screen.height;
        float num2 = this.mCam.rect.yMax * (float)Screen.height;
        float num3 = (num2 - num) * 0.5f * this.mTrans.lossyScale.y;
        bool flag = !Mathf.Approximately(this.mCam.orthographicSize, num3);
        if (flag)
        {
            this.mCam.orthographicSize = num3;
        }
    }

    private Camera mCam;

    private Transform mTrans;
}
