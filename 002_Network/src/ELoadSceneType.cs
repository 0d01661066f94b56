/// <summary>
/// Whether a scene load goes by name, by build index, or neither.
/// </summary>
public enum ELoadSceneType
{
    LoadType_None = 0,
    LoadType_Name,
    LoadType_Index
}
