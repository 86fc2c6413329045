/*
 * Remembers the screen size at startup and switches between it and a scaled size, calling Generate on the
 * BlendCamera's MakeRenderTexture and RenderTexture on the main camera after each change.
 */
using UnityEngine;
using A;

public class PerformanceController: MonoBehaviour
{
    public int defaultWidth;
    public int defaultHeight;

    private static PerformanceController s_instance = null;
    public static PerformanceController instance
    {
        get
        {
            if (s_instance == null)
                s_instance = A.GameManager.Get<PerformanceController>();
            return s_instance;
        }
    }
    private GameObject blendCamera = null;

    private void Awake()
    {
        defaultWidth = Screen.width;
        defaultHeight = Screen.height;
        blendCamera = GameObject.Find("BlendCamera");
    }

    /// <summary>
    /// Always returns 1, so ApplyScaledResolution targets the startup size; for example, 1920 ×
    /// 1080 stays 1920 × 1080.
    /// </summary>
    public float GetResolutionScale()
    {
        float percResolution = 1.0f;
            return percResolution;
    }

    public void ApplyScaledResolution()
    {
        float percResolution = GetResolutionScale();
        int w = (int)(defaultWidth * percResolution);
        int h = (int)(defaultHeight * percResolution);

        // Returning early when the size already matches avoids resetting the display and repeating
        // the Generate and RenderTexture calls.
        if (Screen.width == w && Screen.height == h)
            return;

        Display.main.SetRenderingResolution(w, h);
        Screen.SetResolution(w, h, true);

        // blendCamera comes from GameObject.Find in Awake, so the scene needs an object named
        // BlendCamera that has a MakeRenderTexture component.
        MakeRenderTexture mrt = blendCamera.GetComponent<MakeRenderTexture>();
        mrt.Generate();
        if (LevelManager.instance.mainCamera != null)
            LevelManager.instance.mainCamera.RenderTexture();
    }

    public void RestoreDefaultResolution()
    {
        if (Screen.width == defaultWidth && Screen.height == defaultHeight)
            return;

        Display.main.SetRenderingResolution(defaultWidth, defaultHeight);
        Screen.SetResolution(defaultWidth, defaultHeight, true);

        MakeRenderTexture mrt = blendCamera.GetComponent<MakeRenderTexture>();
        mrt.Generate();
        if (LevelManager.instance.mainCamera != null)
            LevelManager.instance.mainCamera.RenderTexture();
    }

    }
