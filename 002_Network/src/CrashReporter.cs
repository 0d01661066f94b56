/*
 * Sends the last native crash report once through ExceptionHandler, then deletes the stored
 * reports. Send creates a scene-surviving host object for the coroutine the first time it is
 * called, and _inProcessing makes further calls return until the upload finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CrashReporter : MonoBehaviour
{
    private static CrashReporter _instance;

    private static IEnumerator _inProcessing = null;
    public static void Send()
    {
        if (null != _inProcessing) return;
        if (null == _instance)
        {
            GameObject go = new GameObject("CrashReporter");
            _instance = go.AddComponent<CrashReporter>();
            DontDestroyOnLoad(go);
        }
        _inProcessing = _instance.UploadProcess();
        _instance.StartCoroutine(_inProcessing);
    }

    IEnumerator UploadProcess()
    {
        var report = UnityEngine.CrashReport.lastReport;
        if (null != report)
        {
            ExceptionHandler.Instance.SendLog("[CrashReporter] \n" + report.text);
            // Waits one frame after logging before RemoveAll runs.
            yield return null;
            UnityEngine.CrashReport.RemoveAll();
        }
        // Cleared even when there was no report, so a later Send can run again.
        _inProcessing = null;
    }
}
