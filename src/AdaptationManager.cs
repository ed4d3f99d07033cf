using System;
using UnityEngine;

/// <summary>
/// 屏幕适配管理: the design resolution, the screen's ratio, and onScreenResize, raised from Update
/// when the screen's size changes.
/// </summary>
public class AdaptationManager : MonoBehaviour
{
    private static AdaptationManager instance;

    public static AdaptationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("AdaptationManager").AddComponent<AdaptationManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 设计分辨率
    /// </summary>
    public float defaultWidth = 1080;
    public float defaultHeight = 1920;

    /// <summary>
    /// 宽屏模式
    /// </summary>
    public bool wideMode = false;

    public event Action onScreenResize;

    private int lastWidth = Screen.width;
    private int lastHeight = Screen.height;

    public float defaultRatio
    {
        get { return defaultWidth / defaultHeight; }
    }

    /// <summary>
    /// 宽比高
    /// </summary>
    public float actualRatio
    {
        get { return Screen.width * 1.0f / Screen.height; }
    }

    private void Update()
    {
        if (Screen.width != lastWidth || Screen.height != lastHeight)
        {
            lastWidth = Screen.width;
            lastHeight = Screen.height;
            if (onScreenResize != null)
            {
                onScreenResize();
            }
        }
    }
}
