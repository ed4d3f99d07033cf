/*
 * Writes ad and game events to the Unity log as "event", the event id, then values separated by
 * spaces. The ad events add the entity's platform, slot name, code group and code id, in that
 * order.
 */
using UnityEngine;

/// <summary>
/// 埋点. No analytics SDK is in the game, so each event is written to the log with its values.
/// </summary>
public class EventUtils
{
    public static void OnEvent(string eventId, string label)
    {
        Debug.Log("event " + eventId + " " + label);
    }

    public static void onEventPullSuccess(AdEntity entity)
    {
        AdEvent("pull_success", entity, "");
    }

    public static void onEventPullFail(AdEntity entity, string code, string msg)
    {
        // extra starts with a space, so code and message follow codeId, as in "... codeId 4001 no
        // ad".
        AdEvent("pull_fail", entity, " " + code + " " + msg);
    }

    public static void onEventShowSuccess(AdEntity entity)
    {
        AdEvent("show_success", entity, "");
    }

    public static void onEventShowFail(AdEntity entity)
    {
        AdEvent("show_fail", entity, "");
    }

    public static void onEventAdClick(AdEntity entity)
    {
        AdEvent("ad_click", entity, "");
    }

    public static void onEventAdComplete(AdEntity entity)
    {
        AdEvent("ad_complete", entity, "");
    }

    private static void AdEvent(string eventId, AdEntity entity, string extra)
    {
        // entity is dereferenced for every field, so a null entity throws here.
        Debug.Log("event " + eventId + " " + entity.adPlatform + " " + entity.slotName + " " + entity.codeGroup + " " + entity.codeId + extra);
    }
}
