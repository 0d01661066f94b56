/// <summary>
/// Compile-time settings: a login client id and secret, cafe and community ids, a consumer key and
/// a language string.
/// </summary>
internal static class GLinkConfig
{
    public const string RenlarenLoginClientId = "YOUR_RENLAREN_CLIENT_ID";
    public const string RenlarenLoginClientSecret = "YOUR_RENLAREN_CLIENT_SECRET";
    public const int CafeId = 0;
    public const string NeoIdConsumerKey = "YOUR_NEOID_CONSUMER_KEY";
    public const int CommunityId = 0;
    public const string Language = "";
}
