/*
 * Drives the daily sign-in panel: each enable fetches the sign-in list, marks each day's cell from
 * its status, and shows either the unavailable sign button sprite or a pulsing available one. The
 * close button appears only after a two-second delay. Clicking sign closes this panel and opens
 * the pass-level dialog, but only while isTodaySign, cleared by the fetch callback, is false.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClockInControl : MonoBehaviour
{
    /// <summary>
    /// 签到按钮
    /// </summary>
    public Image sign_button;
    /// <summary>
    /// 签到关闭按钮
    /// </summary>
    public Image dismiss;
    /// <summary>
    /// 签到状态标记数组
    /// </summary>
    public Image[] selectArray,shadeArray,tagArray;
    /// <summary>
    /// 可选/不可选状态按钮的集合
    /// 0：可选，1：不可选
    /// </summary>
    public Sprite[] buttonArray;
    //全局计时器协程
    private Coroutine showDismissControl;


    private void OnEnable()
    {
        //获取签到数据
        getClockInList();
        dismiss.gameObject.SetActive(false);
        //开始关闭按钮计时
        showDismissControl = StartCoroutine(showDismiss());
        //展示Banner广告
        if (MainControl.isBannerOpen)
        {
            // The cached banner is shown first and another is loaded right after, only when
            // MainControl.isBannerOpen is set.
            AdManager.Instance.ShowCacheBannerAd("banner", "clock_in");
            AdManager.Instance.LoadCacheBannerAd("banner");
        }
    }

    /// <summary>
    /// 获取签到数据，初始化UI
    /// </summary>
    public void getClockInList()
    {
        // Set to true before the request so sign() does nothing until a response arrives; the
        // callback clears it if any day has status 0, and a failed or null response leaves it
        // true.
        isTodaySign = true;
        HttpTool.Instance._Get(NetConfig.URL_SIGN_LIST, null, (List<ClockInData> result) =>
        {
            if (result != null)
            {
                // Entry i drives the i-th cell of shadeArray, tagArray and selectArray, so these
                // need at least result.Count elements; an unknown status leaves its cell
                // unchanged.
                for (int i = 0; i < result.Count; i++)
                {
                    switch (result[i].status)
                    {
                        case 0://签到状态：未签到
                            shadeArray[i].gameObject.SetActive(false);
                            tagArray[i].gameObject.SetActive(false);
                            selectArray[i].gameObject.SetActive(false);
                            // Any day not yet signed makes the sign button available.
                            isTodaySign = false;
                            break;
                        case 1://签到状态：已签到
                            shadeArray[i].gameObject.SetActive(false);
                            tagArray[i].gameObject.SetActive(false);
                            selectArray[i].gameObject.SetActive(true);
                            break;
                        case 2://签到状态：过期
                            shadeArray[i].gameObject.SetActive(true);
                            tagArray[i].gameObject.SetActive(true);
                            selectArray[i].gameObject.SetActive(false);
                            break;
                        default:
                            break;
                    }
                }
                //控制签到按钮是否可选
                if (isTodaySign)
                {//sign_button不可选
                    sign_button.sprite = buttonArray[1];
                    // DOPause freezes a running pulse at its current scale rather than resetting
                    // it to 1.
                    sign_button.gameObject.GetComponent<RectTransform>().DOPause();
                }
                else
                {//sign_button可选
                    sign_button.sprite = buttonArray[0];
                    // Scales to 1.1 over 1 second and back, looping forever until paused; the pulse
                    // of an earlier enable is killed first.
                    sign_button.gameObject.GetComponent<RectTransform>().DOKill();
                    sign_button.gameObject.GetComponent<RectTransform>().DOScale(new Vector3(1.1f, 1.1f, 1.1f), 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                }

            }

        }, (string code, string mes) =>
        {
        });
    }
    /// <summary>
    /// 签到按钮点击事件:触发看广告逻辑
    /// </summary>
    public void sign()
    {
        if (isTodaySign == false)
        {
            EventUtils.OnEvent("signButton_click", "点击签到按钮");
            GameObject.Find("music").GetComponent<MusicControl>().playClickAudio();
            // The panel closes before the pass-level dialog opens; showing it again reruns
            // OnEnable and the fetch.
            GameObject.Find("dialog").GetComponent<DialogControl>().closeClockIn();
            GameObject.Find("dialog").GetComponent<DialogControl>().showPassLevel(3, 1, false,false);
        }
    }
    //设置关闭按钮计时
    private IEnumerator showDismiss()
    {
        // The close button stays hidden for two seconds after each enable; OnEnable hides it again
        // before restarting this wait.
        yield return new WaitForSeconds(2.0f);
        dismiss.gameObject.SetActive(true);
        StopCoroutine(showDismissControl);
    }

    private bool isTodaySign = true;

}
