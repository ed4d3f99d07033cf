/*
 * Configures the CanvasScaler to scale UI against AdaptationManager's default resolution, then on
 * resize switches matching between width and height by comparing the actual and default ratios.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Canvas UI适配
/// </summary>
[RequireComponent(typeof(CanvasScaler))]
public class AdaptationCanvas : AdaptationBase
{
    private CanvasScaler canvasScaler;
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    private void Init()
    {
        canvasScaler = GetComponent<CanvasScaler>();
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(AdaptationManager.Instance.defaultWidth, AdaptationManager.Instance.defaultHeight);
        canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        // Awake does not call OnScreenResize, so width matching stays in effect until the first
        // resize event.
        canvasScaler.matchWidthOrHeight = 0;       
    }

    protected override void OnScreenResize()
    {
        //修改UI配置以适应屏幕变化
        if (!AdaptationManager.Instance.wideMode)
        {
            if (AdaptationManager.Instance.actualRatio > AdaptationManager.Instance.defaultRatio)
            {
                //更高,以高进行适配
                canvasScaler.matchWidthOrHeight = 1;
            }
            else
            {
                //更矮
                canvasScaler.matchWidthOrHeight = 0;
            }
        }
    }
}
