/*
 * Handles the two choices after a failed answer: watching a reward ad to hide the fail dialog and
 * call AnswerEvent.recover, or giving up to hide it and call getQueastion.
 */
using UnityEngine;

public class AnswerFailEvent : MonoBehaviour
{
    public void recover()
    {
        // The dialog is hidden and the answer recovered only inside this callback, so nothing
        // changes until PlayRewardAd invokes it.
        AdUtils.PlayRewardAd("recover", delegate (AdEntity adEntity)
        {
            EventUtils.OnEvent("reward_levelsPacket", "激励视频_过关红包");
            EventUtils.OnEvent("reward_all", "激励视频_过关红包");
            GameObject.Find("dialog").GetComponent<DialogControl>().showAnswerFial(false);
            GameObject.Find("answer").GetComponent<AnswerEvent>().recover();
        });



    }


    public void giveUp()
    {
        GameObject.Find("dialog").GetComponent<DialogControl>().showAnswerFial(false);
        GameObject.Find("answer").GetComponent<AnswerEvent>().getQueastion();
    }
}
