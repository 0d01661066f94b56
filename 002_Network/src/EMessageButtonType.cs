/// <summary>
/// Button sets for a message box: OK alone, or OK and Cancel.
/// </summary>
public enum EMessageButtonType
{
    OK = 0,
    OK_Cancel = 1,
}
