/*
 * Base for components that react to screen resizes: Awake subscribes OnScreenResize to the
 * manager's event and OnDestroy removes it.
 */
using UnityEngine;

/// <summary>
/// 屏幕适配基类
/// </summary>
public abstract class AdaptationBase : MonoBehaviour
{
    protected virtual void Awake()
    {
        AdaptationManager.Instance.onScreenResize += OnScreenResize;
    }

    protected virtual void OnDestroy()
    {
        AdaptationManager.Instance.onScreenResize -= OnScreenResize;
    }

    /// <summary>
    /// 更新适配
    /// </summary>
    protected abstract void OnScreenResize();
}
