/*
 * Plays a tutorial speech bubble's animations through a small state machine that FlowControl
 * advances once per Update. StartAnim plays the one-shot start clip, and once it stops, LOOP plays
 * the looping clip. END plays the closing clip and then moves to CLOSED, whose enter handler does
 * nothing. CreateComponenet instantiates the prefab hidden under the given transform, so the
 * caller must activate it.
 */
using UnityEngine;
using UnityEngine.UI;
using Singleton.Data;

public class UIComponent_Tutorial_SpeechBubble : MonoBehaviour
{
    protected Text SpeechBubbleText;
    protected Animation SpeechBubbleAnim;

    private const string ANI_NAME_START = "Tutorial_SpeechBubble_Start";
    private const string ANI_NAME_LOOP = "Tutorial_SpeechBubble_Loop";
    private const string ANI_NAME_END = "Tutorial_SpeechBubble_End";

    private enum StateID
    {
        NONE = 0,
        CLOSED,
        START,
        LOOP,
        END,
    }

    private FlowController_State<StateID> FlowControl = new FlowController_State<StateID>();

    private void Awake()
    {
        // Both the Animation and the Text are taken from the bubble's own GameObject.
        SpeechBubbleAnim    = GetComponent<Animation>();
        SpeechBubbleText    = GetComponent<Text>();
        MakeFlowControl();
    }

    private void Update()
    {
        FlowControl.UpdateState();
    }


    public void StartAnim()
    {
        FlowControl.ChangeState(StateID.START);
    }

    public void CloseAnim()
    {
        // Goes straight to CLOSED rather than through END, so this call does not play the closing
        // clip.
        FlowControl.ChangeState(StateID.CLOSED);
    }

    public void SetText(string message)
    {
        // message is a localization key, looked up with no format arguments.
        SpeechBubbleText.text = SingletonData<Localization>.Instance.GetLocalizeStr(message, new string[0]);
    }


    public static UIComponent_Tutorial_SpeechBubble CreateComponenet(Transform transform)
    {
        GameObject SpeechBubblePrefab = UIUtility.CreateComponent_Ingame("UIComponent_Tutorial_SpeechBubble");
        GameObject obj = GameObject.Instantiate(SpeechBubblePrefab) as GameObject;
        obj.transform.localScale = SpeechBubblePrefab.transform.localScale;
        obj.transform.localPosition = Vector3.zero;
        // worldPositionStays false keeps the prefab scale copied above as the local scale under
        // the new parent.
        obj.transform.SetParent(transform, false);

        obj.SetActive(false);
        return obj.GetComponent<UIComponent_Tutorial_SpeechBubble>();
    }


    private void MakeFlowControl()
    {
        FlowControl.AddState(StateID.CLOSED, StateClosed_OnEnter, null, null);
        FlowControl.AddState(StateID.START , StateStart_OnEnter , StateStart_OnUpdate , null);
        FlowControl.AddState(StateID.LOOP  , StateLoop_OnEnter , null, null);
        FlowControl.AddState(StateID.END   , StateEnd_OnEnter , StateEnd_OnUpdate , null);

    }

    private void StateClosed_OnEnter()
    {
    }

    private void StateStart_OnEnter()
    {
        AnimationUtil.PlayAnimation(SpeechBubbleAnim, ANI_NAME_START , WrapMode.Once, 1.0f);
        
    }

    private void StateStart_OnUpdate()
    {
        if (!AnimationUtil.IsPlayingAnimation(SpeechBubbleAnim, ANI_NAME_START))
        {
            FlowControl.ChangeState(StateID.LOOP);
        }
    }

    private void StateLoop_OnEnter()
    {
        AnimationUtil.PlayAnimation(SpeechBubbleAnim, ANI_NAME_LOOP, WrapMode.Loop, 1.0f);
    }

    private void StateEnd_OnEnter()
    {
        AnimationUtil.PlayAnimation(SpeechBubbleAnim, ANI_NAME_END , WrapMode.Once, 1.0f);
    }

    private void StateEnd_OnUpdate()
    {
        if(!AnimationUtil.IsPlayingAnimation(SpeechBubbleAnim , ANI_NAME_END))
        {
            FlowControl.ChangeState(StateID.CLOSED);
        }
    }
}
