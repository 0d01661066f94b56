using Singleton.Component;

/// <summary>
/// The operating system's calls; the lobby only makes sure it exists.
/// </summary>
public class OSFunctions : SingletonComponent<OSFunctions>
{
}
