/*
 * Sets an orthographic camera's size from a fixed world width and the screen ratios held by
 * AdaptationManager, on Awake and on each resize event, and keeps the result readable through
 * getCameraSize.
 */
using UnityEngine;

/// <summary>
/// 2D相机适配
/// </summary>
[RequireComponent(typeof(Camera))]
public class AdaptationCamera2D : AdaptationBase
{
    public float width = 10f;
    public float height = 10f;
    private Camera camera;
    private float cameraSize;

    protected override void Awake()
    {
        // base.Awake subscribes first; camera must be fetched before the immediate OnScreenResize
        // call, which reads it.
        base.Awake();

        camera = GetComponent<Camera>();

        OnScreenResize();
    }

    public float getCameraSize
    {
        get
        {
            return cameraSize;
        }
    }

    protected override void OnScreenResize()
    {
        Debug.Log("OnScreenResize");
        if (!AdaptationManager.Instance.wideMode)
        {
            if (AdaptationManager.Instance.actualRatio < AdaptationManager.Instance.defaultRatio)
            {
                //比例小          
                camera.orthographicSize = width / AdaptationManager.Instance.actualRatio / 2;
                cameraSize = camera.orthographicSize;
            }
            else
            {
                //比例大
                camera.orthographicSize = width * (AdaptationManager.Instance.actualRatio / AdaptationManager.Instance.defaultRatio) / AdaptationManager.Instance.actualRatio / 2;
                cameraSize = camera.orthographicSize;
            }
        }
        else
        {
            float ratio = Screen.height * 1.0f / Screen.width;
            if (ratio < AdaptationManager.Instance.defaultRatio)
            {
                //比例小          
                camera.orthographicSize = width / 2;
                cameraSize = camera.orthographicSize;
            }
            else
            {
                //比例大
                camera.orthographicSize = width * (ratio / AdaptationManager.Instance.defaultRatio) / 2;
                cameraSize = camera.orthographicSize;
            }
        }
    }

}
