using Singleton.Component;

/// <summary>
/// The objects the NConnector plugin answers on, one per platform; the lobby only makes sure they
/// exist.
/// </summary>
public class NConnectorAndroid : SingletonComponent<NConnectorAndroid>
{
}

public class NConnectorIOS : SingletonComponent<NConnectorIOS>
{
}
