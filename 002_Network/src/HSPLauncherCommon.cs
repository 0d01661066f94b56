/// <summary>
/// Launch zone identifiers numbered 0 to 6; the log level enum follows.
/// </summary>
public enum HSPLaunchingZoneType
{
    ALPHA_KR = 0,

    ALPHA_JP = 1,

    KAKAOGAME = 2,

    REAL_JP = 3,

    REAL_US = 4,

    REAL_TOAST = 5,

    REAL_TOAST_CN = 6,
}

public enum HSPLogLevelType
{
    NONE = 0,
    LOW = 1,
    MIDDLE = 2,
    HIGH = 3
}
