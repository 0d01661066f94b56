/*
 * Reads the Instance property of each listed SingletonComponent type, in the order written.
 * CreateInstance has an empty body, so evaluating those getters is the only work done, and
 * anything a getter does on first access happens in this order.
 */
using Network.Game;
using Network.Web;
using Singleton.Component;

public static class ComponentSingletons
{
    public static void CreateInstances()
    {
        CreateInstance(SingletonComponent<LoadTaskMgr>.Instance);

        CreateInstance(SingletonComponent<OSFunctions>.Instance);
        CreateInstance(SingletonComponent<SoundMgr>.Instance);
        CreateInstance(SingletonComponent<AnimationUtil>.Instance);
        CreateInstance(SingletonComponent<ChatDataMgr>.Instance);

        // NetProcessor
        CreateInstance(SingletonComponent<NetProcessorManager>.Instance);

        // Protocol
        CreateInstance(SingletonComponent<CommunityHandler>.Instance);
        CreateInstance(SingletonComponent<GameHandler>.Instance);
        CreateInstance(SingletonComponent<WebHandler>.Instance);

        // Platform
        CreateInstance(SingletonComponent<NConnectorAndroid>.Instance);
        CreateInstance(SingletonComponent<NConnectorIOS>.Instance);

        // Network
        CreateInstance(SingletonComponent<CouponMgr>.Instance);

        // Platform Dependency
        CreateInstance(SingletonComponent<AndroidPermissionMgr>.Instance);
    }

    /// <summary>
    /// The body is empty, so a call's only effect is the evaluation of its argument at the call
    /// site.
    /// </summary>
    static void CreateInstance(SingletonComponent _instance)
    {
    }
}
