/*
 * Window button identifiers; BUTTON_NONE is zero and so the default value.
 */
namespace RenneRa.Window
{
    public enum ButtonID
    {
        BUTTON_NONE,
        BUTTON_CONFIRM,
        BUTTON_CANCEL,
        BUTTON_ACCEPT
    }
}
