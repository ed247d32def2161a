/// <summary>
/// Integer-backed command kinds; the ribbon buttons' command handlers are created with Other.
/// </summary>
public enum CommandType : int
{
    GridSort = 0,
    Schedule = 1,
    ScheduleUpdate = 2,
    Dimension = 3,
    Other = 4,
}
