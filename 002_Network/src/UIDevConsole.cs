/*
 * Developer console window with a scrolling message log and a text field for cheat commands. Code
 * registers commands with AddCommand and a single handler with AddListener_OnGetCommand. Each
 * entered line is matched against the registered names and passed to the handler as an upper-cased
 * name plus its argument text. A matched line is echoed in green, and an unmatched one is reported
 * in red. CreateInstance places the console prefab under the top-most canvas, and Awake starts it
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Singleton.Data;

public class UIDevConsole : AbstractGlobalInstance<UIDevConsole>
{
    /// <summary>
    /// A registered command: the name matched at the start of an input line, plus an example string
    /// kept alongside it.
    /// </summary>
    protected class CmdInfo
    {
        public string Name;
        public string Example;
        public CmdInfo(string name, string example)
        {
            Name = name;
            Example = example;
        }
    }

    protected Transform ChatWindow;         // 글이 나타나는 곳
    protected Transform ChatBoxContent;     // ChatWindow는 스크롤에 있고, 스크롤의 자식으로 ChatBoxContent가 있다. content꼴
    protected GameObject goPrefabChatBoxText;

    protected InputField CheatInput;        // Cheat명령이 입력 되는 곳

    private List<CmdInfo> consoleCommands = new List<CmdInfo>();

    public delegate void OnGetCommand(string cmd, string Params);
    protected OnGetCommand OnGetCmd;

    void Awake()
    {
        ChatWindow = transform.FindChild("ChatWindow");
        ChatBoxContent = transform.FindChild("ChatWindow/Viewport/Contents");
        goPrefabChatBoxText = SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, "DevConsole_ChatBox_Text");
        CheatInput = transform.FindChild("InputField").GetComponent<InputField>();
        
        // Starts hidden; ToggleOpenClose shows the log and the input together.
        Close();
    }

    public void AddConsoleMessage( string Msg, Color color )
    {
        GameObject backMessage = (GameObject)Instantiate(goPrefabChatBoxText);
        Text text = backMessage.GetComponent<Text>();
        
        text.text = Msg;
        text.color = color;
        // SetParent keeps world placement by default, so the scale is reset afterwards to keep the
        // prefab's size on the canvas.
        backMessage.transform.SetParent(ChatBoxContent.transform);
        backMessage.transform.localScale = Vector3.one;
    }
    public void OnEnterCheat(string cheatline)
    {
        ExecuteCommand(cheatline);

        // Refocuses the field so the next command can be typed straight away.
        CheatInput.Select();
        CheatInput.text = string.Empty;
    }

    public void ToggleOpenClose()
    {
        if (IsOpen) Close();
        else Open();
    }
    public bool IsOpen { get; protected set; }

    void Open()
    {
        ChatWindow.gameObject.SetActive(true);
        CheatInput.gameObject.SetActive(true);
        IsOpen = true;
    }
    void Close()
    {
        ChatWindow.gameObject.SetActive(false);
        CheatInput.gameObject.SetActive(false);
        IsOpen = false;
    }


    public static void CreateInstance()
    {
        // Only one console is built; later calls do nothing while Get returns an instance.
        if(null == UIDevConsole.Get())
        {
            Transform trans_parent = MostTopWindowRoot.CheckAndCreateMostTopWindowCanvas();
            GameObject objUIDevConsole = SingletonData<ResourceMgr>.Instance.Load<GameObject>(ResourceMgr.ResType.USE_RESDIR_BEGIN, "DevConsole");
            GameObject obj = (GameObject)GameObject.Instantiate(objUIDevConsole);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.SetParent(trans_parent, false);
            obj.transform.localScale = Vector3.one;
        }
    }

    public void AddListener_OnGetCommand(OnGetCommand listener_getcommand)
    {
        // Replaces any earlier listener, so only one handler receives commands.
        OnGetCmd = listener_getcommand;
    }


    private void ExecuteCommand(string command)
    {
        ExecuteCommandInternal(command);
    }
    private void ExecuteCommand(string command, string args)
    {
        ExecuteCommandInternal(command + " " + args);
    }
    private void ExecuteCommandInternal(string command)
    {
        for (int i = 0; i < consoleCommands.Count; i++)
        {
            // Case-insensitive prefix test in registration order, so the first registered name
            // that begins the line wins.
            if (command.ToUpper().StartsWith(consoleCommands[i].Name.ToUpper()))
            {
                // Example: with "gold" registered, "Gold 100" yields ("GOLD", "100") and "gold"
                // alone yields ("GOLD", ""). One extra character after the name is skipped
                // whenever the line contains a space.
                OnGetCmd(consoleCommands[i].Name.ToUpper(), command.Substring(consoleCommands[i].Name.Length + (command.Contains(" ") ? 1 : 0)));
                AddConsoleMessage(command, Color.green);
                return;
            }
        }
        AddConsoleMessage(string.Format("Not Command : {0}", command), Color.red);
    }
    public void AddCommand(string cmd_name, string cmd_example) //커맨드 입력 -> 커맨드 등록
    {
        // Names that differ only in case count as duplicates, and a duplicate keeps the first
        // entry's example.
        if (!CommandExists(cmd_name))
            consoleCommands.Add(new CmdInfo(cmd_name, cmd_example));
    }
    private bool CommandExists(string commandName) //중복된 커맨드인가?
    {
        foreach (CmdInfo info in consoleCommands)
        {
            if (info.Name.ToUpper() == commandName.ToUpper())
                return true;
        }
        return false;
    }
    private void RemoveCommand(string commandName)
    {
        foreach (CmdInfo info in consoleCommands)
        {
            if (info.Name == commandName)
            {
                consoleCommands.Remove(info);
                // Returning right after Remove keeps the foreach from stepping over the changed
                // list; matching here is case-sensitive.
                return;
            }
        }
    }
}
