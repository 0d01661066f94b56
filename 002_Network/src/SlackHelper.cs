/*
 * Posts a text message to a Slack channel through an incoming webhook and logs the reply.
 * PostMessage builds the JSON payload and sends it as a single form field. A static method cannot
 * start a coroutine, so it creates a throwaway GameObject carrying a SlackHelper to run
 * WaitForSend, and the callback then destroys that object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LitJson;
using common;

public class SlackHelper : MonoBehaviour
{
    private const string WebHookUrl = "https://hooks.slack.com/services/YOUR_WEBHOOK_PATH";
    private const string UserName = "client.verify_gs";

    public static void PostMessage(string channel, string message)
    {
        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add("Content-Type", "application/x-www-form-urlencoded");

        Dictionary<string, object> payload = new Dictionary<string, object>();
        payload.Add("username", UserName);
        payload.Add("icon_emoji", "ghost");

        SlackHelper helper = new GameObject().AddComponent<SlackHelper>();

        WWWForm form = new WWWForm();
        payload.Add("channel", channel);
        payload.Add("text", message);
        form.AddField("payload", JsonMapper.ToJson(payload));

        WWW post = new WWW(WebHookUrl, form.data, header);

        helper.StartCoroutine(helper.WaitForSend(post, () =>
        {
            Destroy(helper.gameObject);
        }));
    }

    /// <summary>
    /// Yielding the WWW waits until the request finishes; a non-empty reply body is logged, and the
    /// callback runs whether or not the post succeeded.
    /// </summary>
    public IEnumerator WaitForSend(WWW www, System.Action callBack = null)
    {
        yield return www;

        if (!string.IsNullOrEmpty(www.text))
        {
            log.info(string.Format("Slack ========> {0}", www.text));
        }

        if (callBack != null)
        {
            callBack();
        }
    }
}
