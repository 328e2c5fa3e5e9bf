/// <summary>
/// Stored as 0 and 1 by SaveLoadData.
/// </summary>
public enum MissionType
{
    Collect,
    Run
}
