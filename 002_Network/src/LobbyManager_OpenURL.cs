/*
 * Opens the GLink home screen or its widget through the library's shared instance.
 */
using UnityEngine;

public partial class LobbyManager : AbstractGlobalInstance<LobbyManager>
{
    public void OpenRenlarenCafePlug()
    {
        GLink.sharedInstance().executeHome();
    }

    public void OpenRenlarenCafePlug_Widget()
    {
        GLink.sharedInstance().startWidget();
    }

    public void OnCloseCafeSDK()
    {
    }
}
