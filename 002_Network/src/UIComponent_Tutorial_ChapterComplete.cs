/*
 * Shows the tutorial chapter-complete banner. CreateWindow instantiates it hidden under a parent.
 * SetWindowData fills the localized message with the current chapter number and plays the one-shot
 * intro and a victory sound. Update then polls the intro, and when it stops it calls the handler
 * once and switches to the looping animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Singleton.Data;

public class UIComponent_Tutorial_ChapterComplete : MonoBehaviour
{
    [SerializeField]
    Text ChapterCompleteText;

    protected Animation     _Animation;
    protected bool IsStartAnimattion;
    protected CallbackEmpty OnEventHandler_AnimationDone;

    private void Awake()
    {
        _Animation = GetComponent<Animation>();
    }

    private void Update()
    {
        if (IsStartAnimattion)
        {
            // The flag is cleared on the first check that finds the intro stopped, so the handler
            // runs once per SetWindowData call.
            if (!AnimationUtil.IsPlayingAnimation(_Animation , "Tutorial_Complete"))
            {
                if(OnEventHandler_AnimationDone != null)
                {
                    OnEventHandler_AnimationDone();
                }
                AnimationUtil.PlayAnimation(_Animation, "Tutorial_Complete_Loop", WrapMode.Loop, 1.0f);
                IsStartAnimattion = false;
            }
        }
    }

    /// <summary>
    /// Clears the handler and text, so a reused banner needs SetEventHandler and SetWindowData
    /// called again.
    /// </summary>
    private void OnDisable()
    {
        OnEventHandler_AnimationDone    = null;
        ChapterCompleteText.text        = string.Empty;
    }

    public void SetWindowData()
    {

        int ChapterNum = (int)AbstractGlobalInstance<TutorialManager>.Get().CurrentChapter;

        ChapterCompleteText.text = SingletonData<Localization>.Instance.GetLocalizeStr("LOBBY_TUTORIAL_COMPLETE", new string[] { ChapterNum.ToString() });

        AnimationUtil.PlayAnimation(_Animation, "Tutorial_Complete", WrapMode.Once , 1.0f);
        PlaySound_UI.Play(PlaySound_UI.UISoundType.INGAME_MONOPOLY_VICTORY);
        IsStartAnimattion = true;

        
    }

    public void SetEventHandler(CallbackEmpty handler)
    {
        OnEventHandler_AnimationDone = handler;
    }


    public static UIComponent_Tutorial_ChapterComplete CreateWindow(Transform parent)
    {
        GameObject window = UIUtility.CreateWindow_Ingame("UIComponent_Tutorial_ChapterComplete");
        GameObject obj = GameObject.Instantiate(window) as GameObject;
        obj.transform.localScale = window.transform.localScale;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.SetParent(parent, false);
        obj.SetActive(false);

        return obj.GetComponent<UIComponent_Tutorial_ChapterComplete>();
    }
}
