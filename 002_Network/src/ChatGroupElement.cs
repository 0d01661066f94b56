/// <summary>
/// Chat group kinds; Max equals End, one past the last real value.
/// </summary>
public enum ChatGroupType
{
    Unknown = -1,

    Normal,

    TopNotice,  // top only.
    Guild,

    End,
    Max = End,
}
public enum ChatElementType
{
    Unknown = -1,

    String,
    User, 
    Guild, 

    End,
}
